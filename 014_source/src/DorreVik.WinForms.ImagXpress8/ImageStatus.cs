using System;

namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the Status of the <see cref="DorreVik.WinForms.ImagXpress8.ImageX"/> component.
	/// Used by <see cref="DorreVik.WinForms.ImagXpress8.ImageXView.ImageStatus"/> and <see cref="DorreVik.WinForms.ImagXpress8.ImageX.ImageStatusChangedEventHandler"/>. 
	/// </summary>
	[Flags]
	public enum ImageStatus : int
	{
		Empty = 0,

		Defined = 1,

		Opened = 2,

		Decoded = 4,

		Decoding = 8,    

		/// <summary>
		/// Error is bit 28, far above the other flags, so it can be combined with any of them. Test
		/// it with a bitwise AND.
		/// </summary>
		Error = 0x10000000,

		Wait = 16,

		Canceled = 32,

		Shutdown = 64,

		ImageProcessing = 256,

		ImageProcessed = 512,

		Saving = 1024,

		Saved = 2048
	}
}
