/*
 * Stage codes held in CallbackEventInfo.id: open (0), read (1) and close (2).
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal enum CallbackEventId: int
	{
		Open = 0,
		Read = 1,
		Close = 2
	}
}
