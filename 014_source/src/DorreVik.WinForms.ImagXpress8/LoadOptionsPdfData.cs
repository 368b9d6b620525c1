/*
 * PDF-specific load option: whether black and white are swapped.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct LoadOptionsPdfData
	{
		internal bool swapBlackAndWhite;
	}
}
