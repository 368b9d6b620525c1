/*
 * Payload of EventData's imageStatus member: an Operation value and its ImageStatus flags.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct ImageStatusEventInfo
	{
		internal Operation operation;
		internal ImageStatus status;
	}
}
