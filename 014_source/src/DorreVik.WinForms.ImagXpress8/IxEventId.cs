/*
 * Event kind codes stored in EventData.Id. The values are grouped by hundreds, and related kinds
 * share a group, such as 600–603 and 500/505.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal enum IxEventId: int
	{
		NullEvent = 0,
		ProgressEvent = 100,
		CBEvent = 300,
		TimerTickEvent = 400,
		ViewStatusEvent = 500,
		ImageStatusEvent = 505,
		MenuingEvent = 600,
		ToolbarEvent = 601,
		ToolbarOpenEvent = 602,
		ToolbarCloseEvent = 603,
		ToolUseEvent = 650,
		ScrollEvent = 700
	}
}
