/*
 * Sixteen 32-bit reserved fields, 64 bytes in all, laid over EventData's shared area at offset 24
 * as the reserved member.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct InternalEventInfo
	{
		internal int Reserved0;
		internal int Reserved1;
		internal int Reserved2;
		internal int Reserved3;
		internal int Reserved4;
		internal int Reserved5;
		internal int Reserved6;
		internal int Reserved7;
		internal int Reserved8;
		internal int Reserved9;
		internal int Reserved10;
		internal int Reserved11;
		internal int Reserved12;
		internal int Reserved13;
		internal int Reserved14;
		internal int Reserved15;
	}
}
