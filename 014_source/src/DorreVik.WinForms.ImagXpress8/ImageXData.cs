namespace DorreVik.WinForms.ImagXpress8
{
	using System.Drawing;

	/// <summary>
	/// The resolution of an image.
	/// </summary>
	public class Resolution
	{
		private ResolutionData _data;

		/// <summary>
		/// Wraps the resolution part of a query result; the properties only read from it.
		/// </summary>
		internal Resolution(ResolutionData data)
		{
			_data = data;
		}

		/// <summary>
		/// The horizontal and vertical resolution, in Units.
		/// </summary>
		public SizeF Dimensions
		{
			get { return _data.dimensions; }
		}

		/// <summary>
		/// The unit of Dimensions (dots per Inch, or per Millimeter).
		/// </summary>
		public GraphicsUnit Units
		{
			get { return _data.units; }
		}
	}

	/// <summary>
	/// What ImageX.QueryFile tells about an image file.
	/// </summary>
	public class ImageXData
	{
		/// <summary>
		/// A snapshot of one QueryFile result. Stride and Size come straight from the worker. For
		/// example, 101 pixels at 24 bits is 303 bytes, padded to a stride of 304; with a Height of
		/// 50, Size is 15200.
		/// </summary>
		private ImageXDataStructure _data;

		/// <summary>
		/// Only ImageX.QueryFile creates this type.
		/// </summary>
		internal ImageXData(ImageXDataStructure data)
		{
			_data = data;
		}

		/// <summary>Width in pixels.</summary>
		public int Width { get { return _data.width; } }

		/// <summary>Height in pixels.</summary>
		public int Height { get { return _data.height; } }

		/// <summary>Bytes of one row of the image (DIB rows, padded to 4 bytes).</summary>
		public int Stride { get { return _data.stride; } }

		/// <summary>Bytes of the image data (Stride times Height).</summary>
		public int Size { get { return _data.size; } }

		/// <summary>Bits of one pixel.</summary>
		public int BitsPerPixel { get { return _data.bitsPerPixel; } }

		/// <summary>The file format.</summary>
		public ImageXFormat Format { get { return _data.format; } }

		/// <summary>The compression of the image data.</summary>
		public Compression Compression { get { return _data.compression; } }

		/// <summary>The color space of the image data.</summary>
		public ColorSpace ColorSpace { get { return _data.colorSpace; } }

		/// <summary>Whether the image is stored progressively.</summary>
		public bool Progressive { get { return _data.progressive; } }

		/// <summary>The resolution of the image.</summary>
		public Resolution Resolution { get { return new Resolution(_data.resolution); } }
	}
}
