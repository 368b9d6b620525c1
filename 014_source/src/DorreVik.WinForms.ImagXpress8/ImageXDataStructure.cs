/*
 * Describes an image: dimensions, stride, byte size, bit depth, file format, compression, color
 * space, progressive flag and resolution.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct ImageXDataStructure
	{
		internal int width;
		internal int height;
		internal int stride;
		internal int size;
		internal int bitsPerPixel;
		internal ImageXFormat format;
		internal Compression compression;
		internal ColorSpace colorSpace;
		internal bool progressive;
		internal ResolutionData resolution;
	}
}
