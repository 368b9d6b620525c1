/*
 * Metafile load options: whether to convert to a DIB, and the resolution to use.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct LoadOptionsMetafileData
	{
		internal bool convertToDib;
		internal ResolutionData resolution;
	}
}
