/*
 * JPEG-specific load options: the enhanced and cosited flags.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct LoadOptionsJpegData
	{
		internal bool enhanced;
		internal bool cosited;
	}
}
