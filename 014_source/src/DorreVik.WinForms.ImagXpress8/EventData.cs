/*
 * Native event record laid out byte by byte. Header fields sit at offsets 0, 4, 8 and 20, and
 * every per-event info struct starts at offset 24. Because these members overlap, they share the
 * same bytes, so writing one changes how the others read. Only one view at a time is meaningful.
 * Id holds an IxEventId value.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Explicit)]
	internal struct EventData
	{
		[FieldOffset(0)]
		internal int lockCount;

		[FieldOffset(4)]
		internal IxEventId Id;

		[FieldOffset(8)]
		internal IxEventInterface reservedInterfacePointer;

		[FieldOffset(20)]
		internal int ImageId;

		[FieldOffset(24)]
		internal ProgressEventInfo progress;

		[FieldOffset(24)]
		internal CallbackEventInfo callback;

		[FieldOffset(24)]
		internal ImageStatusEventInfo imageStatus;

		[FieldOffset(24)]
		internal ViewStatusEventInfo viewStatus;

		[FieldOffset(24)]
		internal MenuEventInfo menu;

		[FieldOffset(24)]
		internal ToolbarEventInfo toolbar;

		[FieldOffset(24)]
		internal ToolbarOpenEventInfo toolbarOpen;

		[FieldOffset(24)]
		internal ToolbarCloseEventInfo toolbarClose;

		[FieldOffset(24)]
		internal ToolUseEventInfo tooluse;

		[FieldOffset(24)]
		internal ScrollEventInfo scroll;

		[FieldOffset(24)]
		internal InternalEventInfo reserved;
	}
}
