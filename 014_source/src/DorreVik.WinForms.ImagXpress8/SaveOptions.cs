namespace DorreVik.WinForms.ImagXpress8
{
	using System.Drawing;

	/// <summary>
	/// Options for saving an image: the format (Default picks it from the file name's extension, else the
	/// format the image was loaded from) and options for single formats.
	/// </summary>
	public class SaveOptions
	{
		internal SaveOptionsData _data;
		/// <summary>
		/// Sub-option objects are created once and exposed without setters; callers change them in
		/// place, and each belongs to exactly one SaveOptions.
		/// </summary>
		private SaveGifOptions _gif = new SaveGifOptions();
		private SaveIconOptions _icon = new SaveIconOptions();
		private SaveJbig2Options _jbig2 = new SaveJbig2Options();
		private SaveJlsOptions _jls = new SaveJlsOptions();
		private SaveJp2Options _jp2 = new SaveJp2Options();
		private SaveJpegOptions _jpeg = new SaveJpegOptions();
		private SaveLjpOptions _ljp = new SaveLjpOptions();
		private SavePdfOptions _pdf = new SavePdfOptions();
		private SavePngOptions _png = new SavePngOptions();
		private SavePortableOptions _portable = new SavePortableOptions();
		private SaveTiffOptions _tiff = new SaveTiffOptions();
		private SaveWsqOptions _wsq = new SaveWsqOptions();

		/// <summary>
		/// Creates the default options.
		/// </summary>
		public SaveOptions()
		{
		}

		/// <summary>The format of the file written.</summary>
		public ImageXFormat Format
		{
			// Options of the other formats stay set but are not used for a file of a different
			// format.
			get { return _data.format; }
			set { _data.format = value; }
		}

		/// <summary>Options for saving GIF images.</summary>
		public SaveGifOptions Gif { get { return _gif; } }

		/// <summary>Options for saving icons.</summary>
		public SaveIconOptions Icon { get { return _icon; } }

		/// <summary>Options for saving JBIG2 images.</summary>
		public SaveJbig2Options Jbig2 { get { return _jbig2; } }

		/// <summary>Options for saving JPEG-LS images.</summary>
		public SaveJlsOptions Jls { get { return _jls; } }

		/// <summary>Options for saving JPEG 2000 images.</summary>
		public SaveJp2Options Jp2 { get { return _jp2; } }

		/// <summary>Options for saving JPEG images, also inside TIFF and PDF files.</summary>
		public SaveJpegOptions Jpeg { get { return _jpeg; } }

		/// <summary>Options for saving lossless JPEG images.</summary>
		public SaveLjpOptions Ljp { get { return _ljp; } }

		/// <summary>Options for saving PDF files.</summary>
		public SavePdfOptions Pdf { get { return _pdf; } }

		/// <summary>Options for saving PNG images.</summary>
		public SavePngOptions Png { get { return _png; } }

		/// <summary>Options for saving PBM, PGM and PPM images.</summary>
		public SavePortableOptions Portable { get { return _portable; } }

		/// <summary>Options for saving TIFF images.</summary>
		public SaveTiffOptions Tiff { get { return _tiff; } }

		/// <summary>Options for saving WSQ fingerprint images.</summary>
		public SaveWsqOptions Wsq { get { return _wsq; } }
	}

	/// <summary>
	/// Options for saving GIF images.
	/// </summary>
	public class SaveGifOptions
	{
		internal SaveOptionsGifData _data;

		/// <summary>
		/// Internal, as are the other sub-option constructors, so code outside this assembly gets
		/// instances only through the getters of SaveOptions.
		/// </summary>
		internal SaveGifOptions()
		{
			// TransparencyColor starts as white, but TransparencyMatch decides whether it is used
			// at all.
			_data.type = GifType.Standard;
			_data.transparencyColor = Color.White;
		}

		/// <summary>Whether the rows are interlaced.</summary>
		public bool Interlaced
		{
			get { return _data.interlaced; }
			set { _data.interlaced = value; }
		}

		/// <summary>The color saved as transparent.</summary>
		public Color TransparencyColor
		{
			get { return _data.transparencyColor; }
			set { _data.transparencyColor = value; }
		}

		/// <summary>Whether TransparencyColor is used.</summary>
		public TransparencyMatch TransparencyMatch
		{
			get { return _data.transparencyMatch; }
			set { _data.transparencyMatch = value; }
		}

		/// <summary>The GIF version written.</summary>
		public GifType Type
		{
			get { return _data.type; }
			set { _data.type = value; }
		}
	}

	/// <summary>
	/// Options for saving icons.
	/// </summary>
	public class SaveIconOptions
	{
		internal SaveOptionsIconData _data;

		internal SaveIconOptions()
		{
		}

		/// <summary>Whether the image is added to an existing file.</summary>
		public bool MultiPage
		{
			// When false, the file is written with this image alone.
			get { return _data.multiPage; }
			set { _data.multiPage = value; }
		}
	}

	/// <summary>
	/// Options for saving JBIG2 images.
	/// </summary>
	public class SaveJbig2Options
	{
		internal SaveOptionsJbig2Data _data;

		internal SaveJbig2Options()
		{
		}

		/// <summary>The encoding mode.</summary>
		public Jbig2EncodeModeCompression EncodeModeCompression
		{
			get { return _data.compression; }
			set { _data.compression = value; }
		}

		/// <summary>The file organization of the bitstream.</summary>
		public Jbig2FileOrganization FileOrganization
		{
			get { return _data.fileOrganization; }
			set { _data.fileOrganization = value; }
		}

		/// <summary>Whether the bits are inverted before symbol analysis.</summary>
		public bool InvertedRegion
		{
			get { return _data.invertedRegion; }
			set { _data.invertedRegion = value; }
		}

		/// <summary>How loosely symbols are matched in the lossy modes (0 to 100).</summary>
		public int LoosenessCompression
		{
			// Applies only to the lossy encoding modes; the lossless modes ignore it.
			get { return _data.loosenessCompression; }
			set { _data.loosenessCompression = value; }
		}
	}

	/// <summary>
	/// Options for saving JPEG-LS images.
	/// </summary>
	public class SaveJlsOptions
	{
		internal SaveOptionsJlsData _data;

		internal SaveJlsOptions()
		{
		}

		/// <summary>The interleave mode of multi-component images.</summary>
		public int Interleave
		{
			get { return _data.interleave; }
			set { _data.interleave = value; }
		}

		/// <summary>The largest sample value.</summary>
		public int MaxValue
		{
			// Sets the largest sample value written; for example, 255 for 8-bit samples.
			get { return _data.maxValue; }
			set { _data.maxValue = value; }
		}

		/// <summary>The error allowed for near-lossless compression.</summary>
		public int Near
		{
			// 0 is lossless; 3 allows each sample to differ from the original by up to 3.
			get { return _data.near; }
			set { _data.near = value; }
		}

		/// <summary>The precision of the point transform.</summary>
		public int Point
		{
			get { return _data.point; }
			set { _data.point = value; }
		}
	}

	/// <summary>
	/// Options for saving JPEG 2000 images.
	/// </summary>
	public class SaveJp2Options
	{
		internal SaveOptionsJp2Data _data;

		internal SaveJp2Options()
		{
			// LRCP is the starting order; the other settings start at zero, false or empty, which
			// gives a single tile and no size limit.
			_data.order = ProgressionOrder.LRCP;
		}

		/// <summary>The size in bytes to compress to; 0 for no limit.</summary>
		public int CompressSize
		{
			// With a positive value, the encoder aims at this file size instead of a fixed
			// quality.
			get { return _data.compressSize; }
			set { _data.compressSize = value; }
		}

		/// <summary>Whether the image is saved as gray scale.</summary>
		public bool Grayscale
		{
			get { return _data.grayscale; }
			set { _data.grayscale = value; }
		}

		/// <summary>The progression order.</summary>
		public ProgressionOrder Order
		{
			get { return _data.order; }
			set { _data.order = value; }
		}

		/// <summary>The tile size; empty for one tile.</summary>
		public Size TileSize
		{
			get { return _data.tileSize; }
			set { _data.tileSize = value; }
		}

		/// <summary>The kind of file written.</summary>
		public Jp2Type Type
		{
			get { return _data.type; }
			set { _data.type = value; }
		}
	}

	/// <summary>
	/// Options for saving JPEG images, also inside TIFF and PDF files.
	/// </summary>
	public class SaveJpegOptions
	{
		internal SaveOptionsJpegData _data;

		internal SaveJpegOptions()
		{
			// Both losses start at 10, toward the small-loss end of the 0 to 255 range.
			_data.chrominance = 10;
			_data.luminance = 10;
			// 4:2:2 halves the horizontal chroma resolution, so a 640-wide image keeps 320 chroma
			// samples per row.
			_data.subSampling = SubSampling.Subsampling_422;
			_data.colorSpace = ColorSpace.YCbCrRec709;
		}

		/// <summary>The loss allowed in the color components (0 to 255; more is smaller and worse).</summary>
		public int Chrominance
		{
			get { return _data.chrominance; }
			// Also used for JPEG inside TIFF and PDF files, so a change affects those formats too.
			set { _data.chrominance = value; }
		}

		/// <summary>The color space written.</summary>
		public ColorSpace ColorSpace
		{
			get { return _data.colorSpace; }
			set { _data.colorSpace = value; }
		}

		/// <summary>Whether the chrominance samples are cosited.</summary>
		public bool Cosited
		{
			get { return _data.cosited; }
			set { _data.cosited = value; }
		}

		/// <summary>Whether the image is saved as gray scale.</summary>
		public bool Grayscale
		{
			get { return _data.grayscale; }
			set { _data.grayscale = value; }
		}

		/// <summary>The loss allowed in the brightness (0 to 255; more is smaller and worse).</summary>
		public int Luminance
		{
			get { return _data.luminance; }
			set { _data.luminance = value; }
		}

		/// <summary>Whether the image is saved progressively.</summary>
		public bool Progressive
		{
			get { return _data.progressive; }
			set { _data.progressive = value; }
		}

		/// <summary>The subsampling of the color components.</summary>
		public SubSampling SubSampling
		{
			get { return _data.subSampling; }
			set { _data.subSampling = value; }
		}
	}

	/// <summary>
	/// Options for saving lossless JPEG images.
	/// </summary>
	public class SaveLjpOptions
	{
		internal SaveOptionsLjpData _data;

		internal SaveLjpOptions()
		{
		}

		/// <summary>The kind of lossless JPEG written.</summary>
		public LjpType Type
		{
			get { return _data.type; }
			set { _data.type = value; }
		}
	}

	/// <summary>
	/// Options for saving PDF files.
	/// </summary>
	public class SavePdfOptions
	{
		internal SaveOptionsPdfData _data;

		internal SavePdfOptions()
		{
		}

		/// <summary>The color space written.</summary>
		public ColorSpace ColorSpace
		{
			get { return _data.colorSpace; }
			set { _data.colorSpace = value; }
		}

		/// <summary>The compression of the image.</summary>
		public Compression Compression
		{
			get { return _data.compression; }
			set { _data.compression = value; }
		}

		/// <summary>Whether the image is added to an existing file.</summary>
		public bool MultiPage
		{
			// When false, a new file replaces an existing one.
			get { return _data.multiPage; }
			set { _data.multiPage = value; }
		}

		/// <summary>Whether black and white are swapped in bitonal images.</summary>
		public bool SwapBlackAndWhite
		{
			get { return _data.swapBlackAndWhite; }
			set { _data.swapBlackAndWhite = value; }
		}
	}

	/// <summary>
	/// Options for saving PNG images.
	/// </summary>
	public class SavePngOptions
	{
		internal SaveOptionsPngData _data;

		internal SavePngOptions()
		{
		}

		/// <summary>Whether the rows are interlaced.</summary>
		public bool Interlaced
		{
			get { return _data.interlaced; }
			set { _data.interlaced = value; }
		}

		/// <summary>The color saved as transparent.</summary>
		public Color TransparencyColor
		{
			get { return _data.transparencyColor; }
			set { _data.transparencyColor = value; }
		}

		/// <summary>Whether TransparencyColor is used.</summary>
		public TransparencyMatch TransparencyMatch
		{
			get { return _data.transparencyMatch; }
			set { _data.transparencyMatch = value; }
		}
	}

	/// <summary>
	/// Options for saving PBM, PGM and PPM images.
	/// </summary>
	public class SavePortableOptions
	{
		internal SaveOptionsPortableData _data;

		internal SavePortableOptions()
		{
		}

		/// <summary>Binary or ASCII samples.</summary>
		public PortableType Type
		{
			get { return _data.type; }
			set { _data.type = value; }
		}
	}

	/// <summary>
	/// Options for saving TIFF images.
	/// </summary>
	public class SaveTiffOptions
	{
		internal SaveOptionsTiffData _data;

		internal SaveTiffOptions()
		{
		}

		/// <summary>The byte order of the file.</summary>
		public ByteOrder ByteOrder
		{
			get { return _data.byteOrder; }
			set { _data.byteOrder = value; }
		}

		/// <summary>The color space written.</summary>
		public ColorSpace ColorSpace
		{
			get { return _data.colorSpace; }
			set { _data.colorSpace = value; }
		}

		/// <summary>The compression: None (also Default), Lzw, PackBits, Flate, Group3_1D, Group3_2D, Group4 or Jpeg.</summary>
		public Compression Compression
		{
			// Default writes no compression, the same as None.
			get { return _data.compression; }
			set { _data.compression = value; }
		}

		/// <summary>The offset of the image file directory, used when UseIFDOffset is set.</summary>
		public int IFDOffset
		{
			// Held as an int, so an offset above int.MaxValue cannot be given; it has no effect
			// unless UseIFDOffset is true.
			get { return _data.dwIFDOffset; }
			set { _data.dwIFDOffset = value; }
		}

		/// <summary>Whether the image is added as a page to an existing file.</summary>
		public bool MultiPage
		{
			get { return _data.multiPage; }
			set { _data.multiPage = value; }
		}

		/// <summary>The rows of one strip; 0 for the default.</summary>
		public int RowsPerStrip
		{
			// For example, 16 on a 100-row image gives 7 strips, the last holding 4 rows.
			get { return _data.rowsPerStrip; }
			set { _data.rowsPerStrip = value; }
		}

		/// <summary>Whether IFDOffset is used.</summary>
		public bool UseIFDOffset
		{
			get { return _data.bUseIFDOffset; }
			set { _data.bUseIFDOffset = value; }
		}
	}

	/// <summary>
	/// Options for saving WSQ fingerprint images.
	/// </summary>
	public class SaveWsqOptions
	{
		internal SaveOptionsWsqData _data;

		internal SaveWsqOptions()
		{
			// Quantization starts at 1.0 and White at 255; Black keeps its default of 0, so 0 to
			// 255 is the range used.
			_data.quantization = 1.0;
			_data.white = 255;
		}

		/// <summary>The value saved as black.</summary>
		public int Black
		{
			get { return _data.black; }
			set { _data.black = value; }
		}

		/// <summary>The quantization (more is smaller and worse).</summary>
		public double Quantization
		{
			get { return _data.quantization; }
			set { _data.quantization = value; }
		}

		/// <summary>The value saved as white.</summary>
		public int White
		{
			get { return _data.white; }
			set { _data.white = value; }
		}
	}
}
