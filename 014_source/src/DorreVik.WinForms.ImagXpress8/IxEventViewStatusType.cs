/*
 * Kinds of view status change; no member has the value 1.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal enum IxEventViewStatusType: int
	{
		VCB_BUF = 0,
		VCB_SCALE = 2,
		VCB_ORIENTATION = 3,
		VCB_SIZE = 4,
		VCB_OPTIONS = 5
	}
}
