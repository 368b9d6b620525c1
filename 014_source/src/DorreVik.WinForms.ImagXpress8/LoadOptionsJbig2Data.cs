/*
 * JBIG2-specific load option: whether black and white are swapped.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct LoadOptionsJbig2Data
	{
		internal bool swapBlackAndWhite;
	}
}
