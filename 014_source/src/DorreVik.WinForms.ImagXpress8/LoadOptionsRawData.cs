/*
 * Layout of raw pixel data: dimensions, stride, bit and byte depth, high-bit index and pixel
 * format flags.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct LoadOptionsRawData
	{
		internal int width;
		internal int height;
		internal int stride;
		internal int bitsPerPixel;
		internal int bytesPerPixel;
		internal int highBitIndex;
		internal ImageXPixelFormat pixelFormat;
	}
}
