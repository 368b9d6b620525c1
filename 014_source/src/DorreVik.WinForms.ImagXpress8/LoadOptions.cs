namespace DorreVik.WinForms.ImagXpress8
{
	using System.Drawing;

	/// <summary>
	/// Options for loading an image: a crop, a resize, a rotation, gray scaling, a thumbnail size, the offset
	/// where the image starts in the file, and options for single formats.
	/// </summary>
	public class LoadOptions
	{
		internal LoadOptionsData _data;
		/// <summary>
		/// Each sub-option object is created once and the getter has no setter, so callers always
		/// change the same instance in place.
		/// </summary>
		private LoadJpegOptions _jpeg = new LoadJpegOptions();
		private LoadPdfOptions _pdf = new LoadPdfOptions();
		private LoadJbig2Options _jbig2 = new LoadJbig2Options();

		/// <summary>
		/// Creates the default options: the whole image, as stored, keeping its alpha channel.
		/// </summary>
		public LoadOptions()
		{
			// Only these two start as true; every other option keeps its default of zero, false or
			// empty, which loads the whole image at its stored size.
			_data.maintainAspectRatio = true;
			_data.loadAlphaChannel = true;
		}

		/// <summary>Whether camera RAW files are looked for.</summary>
		public bool CameraRawEnabled
		{
			get { return _data.cameraRawEnabled; }
			set { _data.cameraRawEnabled = value; }
		}

		/// <summary>The part of the image to load; an empty rectangle loads all of it.</summary>
		public Rectangle CropRectangle
		{
			// An empty rectangle loads the full image; a non-empty one selects the part of the
			// image that is loaded.
			get { return _data.cropRectangle; }
			set { _data.cropRectangle = value; }
		}

		/// <summary>The byte offset in the file where the image begins.</summary>
		public int ImageOffset
		{
			// Lets an image embedded in a larger file be read, for example one starting 512 bytes
			// into the file.
			get { return _data.imageOffset; }
			set { _data.imageOffset = value; }
		}

		/// <summary>Whether the alpha channel of the image is kept.</summary>
		public bool LoadAlphaChannel
		{
			get { return _data.loadAlphaChannel; }
			set { _data.loadAlphaChannel = value; }
		}

		/// <summary>Whether Resize keeps the aspect ratio (the image then fits inside Resize).</summary>
		public bool MaintainAspectRatio
		{
			get { return _data.maintainAspectRatio; }
			set { _data.maintainAspectRatio = value; }
		}

		/// <summary>Whether black pixels of a bitonal image are kept when it is made smaller.</summary>
		public bool PreserveBlack
		{
			get { return _data.preserveBlack; }
			set { _data.preserveBlack = value; }
		}

		/// <summary>The size to load the image at; an empty size keeps its size.</summary>
		public Size Resize
		{
			// With MaintainAspectRatio set, a 400x200 image and a Resize of 100x100 gives about
			// 100x50.
			get { return _data.resize; }
			set { _data.resize = value; }
		}

		/// <summary>The rotation applied on loading.</summary>
		public RotateAngle Rotation
		{
			get { return _data.rotation; }
			set { _data.rotation = value; }
		}

		/// <summary>Whether the image is loaded as gray scale.</summary>
		public bool ScaleToGray
		{
			get { return _data.scaleToGray; }
			set { _data.scaleToGray = value; }
		}

		/// <summary>Loads the image at a quarter, a sixteenth or a sixty-fourth of its area.</summary>
		public ThumbnailSize ThumbnailSize
		{
			get { return _data.thumbnailSize; }
			set { _data.thumbnailSize = value; }
		}

		/// <summary>Options for JPEG images.</summary>
		public LoadJpegOptions Jpeg { get { return _jpeg; } }

		/// <summary>Options for PDF images.</summary>
		public LoadPdfOptions Pdf { get { return _pdf; } }

		/// <summary>Options for JBIG2 images.</summary>
		public LoadJbig2Options Jbig2 { get { return _jbig2; } }
	}

	/// <summary>
	/// Options for loading JPEG images.
	/// </summary>
	public class LoadJpegOptions
	{
		internal LoadOptionsJpegData _data;

		/// <summary>
		/// Internal, so code outside this assembly gets instances only through LoadOptions.Jpeg.
		/// </summary>
		internal LoadJpegOptions()
		{
			// Enhanced starts on; Cosited starts off.
			_data.enhanced = true;
		}

		/// <summary>Whether the chrominance samples are cosited.</summary>
		public bool Cosited
		{
			get { return _data.cosited; }
			set { _data.cosited = value; }
		}

		/// <summary>Whether decoding smooths the blocks of the image.</summary>
		public bool Enhanced
		{
			get { return _data.enhanced; }
			set { _data.enhanced = value; }
		}
	}

	/// <summary>
	/// Options for loading PDF images.
	/// </summary>
	public class LoadPdfOptions
	{
		internal LoadOptionsPdfData _data;

		internal LoadPdfOptions()
		{
		}

		/// <summary>Whether black and white are swapped in bitonal images.</summary>
		public bool SwapBlackAndWhite
		{
			get { return _data.swapBlackAndWhite; }
			set { _data.swapBlackAndWhite = value; }
		}
	}

	/// <summary>
	/// Options for loading JBIG2 images.
	/// </summary>
	public class LoadJbig2Options
	{
		internal LoadOptionsJbig2Data _data;

		internal LoadJbig2Options()
		{
		}

		/// <summary>Whether black and white are swapped.</summary>
		public bool SwapBlackAndWhite
		{
			get { return _data.swapBlackAndWhite; }
			set { _data.swapBlackAndWhite = value; }
		}
	}
}
