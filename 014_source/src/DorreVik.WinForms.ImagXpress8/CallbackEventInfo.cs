/*
 * Payload of EventData's callback member: stage id, async flag, a sync handle stored as int, and
 * data length.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct CallbackEventInfo
	{
		internal CallbackEventId id;
		internal bool @async;
		internal int eventResponseThreadSyncEventHandle;
		internal int dataLength;
	}
}
