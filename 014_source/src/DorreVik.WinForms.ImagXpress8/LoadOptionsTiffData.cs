/*
 * TIFF load options: the IFD offset and a special-handling flag.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct LoadOptionsTiffData
	{
		internal int ifdOffset;
		internal bool specialHandling;
	}
}
