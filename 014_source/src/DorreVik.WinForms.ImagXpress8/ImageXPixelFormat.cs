/*
 * Flags enum whose members are each a single bit, so they combine with bitwise OR. For example,
 * Gray | BigEndian is 0x20 | 0x4 = 0x24.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	using System;
	
	/// <summary>
	/// Specifies the pixel format in the image.
	/// </summary>
	[Serializable]
	[FlagsAttribute]
	public enum ImageXPixelFormat: int
	{
		Dib = 1,

		Raw = 2,

		BigEndian = 4,

		TopDown = 8,

		Signed = 0x10,

		Gray = 0x20,

		HighGray = 0x40,

		Alpha = 0x80,

		Rgb = 0x100,

		Rgb555 = 0x400,

		Rgb565 = 0x800,

		Argb = 0x1000,

		ColorMapped = 0x10000,

		Cmyk = 0x20000,

		Compressed = 0x100000,

		NonInterleaved = 0x200000,

		NoDibPad = 0x400000
	}
}
