// Stand-in for the ImagXpress 7 image control DorreVik.WinForms.ImagXpress7.PICImagXpress, whose engine is not to be
// had. It holds one image and shows it fitted into the control. Setting FileName loads page PageNbr (counted from 1;
// another number loads the first page) of a TIFF, BMP, PNG, JPEG or GIF file, or of a PDF whose pages each hold one
// image, as SaveFile writes them; the kind of file is told from its content, not its name. SaveFile writes the image to
// SaveFileName as TIFF (CCITT G4 for TIFF_CCITTFAX4, the image made black and white; else uncompressed RGB) or as a PDF
// page (CCITT G4 for a 1-bit image when G4 is asked, else deflated RGB); with SaveMultiPage a page is added to an
// existing file. TIFF is read and written with BitMiracle.LibTiff.NET, PDF with PDFsharp, the rest with System.Drawing.
// The other properties are the engine's designer settings: they are kept as set and change nothing.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using BitMiracle.LibTiff.Classic;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Filters;
using PdfSharp.Pdf.IO;

namespace DorreVik.WinForms.ImagXpress7
{
	/// <summary>
	///		ImagXpress 7 image control: loads, shows and saves one image.
	/// </summary>
	public class PICImagXpress : Control
	{
		private Bitmap image;
		private string fileName = "";
		private int pages;
		private int bpp;
		private enumSaveFileType format;
		private int fileSize;
		private IntPtr dib;
		private bool viewUpdate = true;

		/// <summary>
		///		Name of the image file: setting it loads page PageNbr of the file, "" clears the image.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
			set
			{
				SetImage(null, 0);
				pages = 0;
				fileSize = 0;
				format = enumSaveFileType.FT_DEFAULT;
				fileName = value;
				if (value == null || value.Length == 0)
				{
					return;
				}
				byte[] data = File.ReadAllBytes(value);
				fileSize = data.Length;
				string magic = Encoding.ASCII.GetString(data, 0, Math.Min(4, data.Length));
				if (magic == "%PDF")
				{
					LoadPdf(data);
				}
				else if (magic == "II*\0" || magic == "MM\0*")
				{
					LoadTiff(data);
				}
				else
				{
					using (Bitmap loaded = new Bitmap(new MemoryStream(data)))
					{
						Bitmap copy = new Bitmap(loaded);
						if (loaded.HorizontalResolution > 0 && loaded.VerticalResolution > 0)
						{
							copy.SetResolution(loaded.HorizontalResolution, loaded.VerticalResolution);
						}
						pages = 1;
						format = loaded.RawFormat.Equals(ImageFormat.Bmp) ? enumSaveFileType.FT_BMP
							: loaded.RawFormat.Equals(ImageFormat.Png) ? enumSaveFileType.FT_PNG
							: loaded.RawFormat.Equals(ImageFormat.Jpeg) ? enumSaveFileType.FT_JPEG
							: loaded.RawFormat.Equals(ImageFormat.Gif) ? enumSaveFileType.FT_GIF : enumSaveFileType.FT_DEFAULT;
						SetImage(copy, Image.GetPixelFormatSize(loaded.PixelFormat));
					}
				}
			}
		}

		/// <summary>
		///		Number of pages of the loaded file.
		/// </summary>
		public int Pages
		{
			get { return pages; }
			set { pages = value; }
		}

		/// <summary>
		///		Page that setting FileName loads, counted from 1.
		/// </summary>
		public int PageNbr { get; set; }

		/// <summary>
		///		File that SaveFile writes.
		/// </summary>
		public string SaveFileName { get; set; }

		/// <summary>
		///		Width of the image in pixels.
		/// </summary>
		public int IWidth
		{
			get { return image == null ? 0 : image.Width; }
		}

		/// <summary>
		///		Height of the image in pixels.
		/// </summary>
		public int IHeight
		{
			get { return image == null ? 0 : image.Height; }
		}

		/// <summary>
		///		Bits per pixel of the image as loaded.
		/// </summary>
		public int IBPP
		{
			get { return bpp; }
		}

		/// <summary>
		///		Size in bytes of the loaded file.
		/// </summary>
		public int IFileSize
		{
			get { return fileSize; }
		}

		/// <summary>
		///		Format of the loaded file, as the number of its enumSaveFileType member.
		/// </summary>
		public int IFormat
		{
			get { return (int)format; }
		}

		/// <summary>
		///		The image.
		/// </summary>
		public Image Picture
		{
			get { return image; }
			set { SetImage(value == null ? null : new Bitmap(value), value == null ? 0 : Image.GetPixelFormatSize(value.PixelFormat)); }
		}

		/// <summary>
		///		Handle of a packed device-independent bitmap in global memory: setting it shows that bitmap.
		/// </summary>
		public IntPtr hDIB
		{
			get { return dib; }
			set
			{
				dib = value;
				IntPtr header = value;
				int headerSize = Marshal.ReadInt32(header), bits = Marshal.ReadInt16(header, 14), colors = Marshal.ReadInt32(header, 32);
				if (colors == 0 && bits <= 8)
				{
					colors = 1 << bits;
				}
				int size = headerSize + colors * 4 + (Marshal.ReadInt32(header, 4) * bits + 31) / 32 * 4 * Math.Abs(Marshal.ReadInt32(header, 8));
				byte[] file = new byte[14 + size];
				file[0] = (byte)'B';
				file[1] = (byte)'M';
				BitConverter.GetBytes(file.Length).CopyTo(file, 2);
				BitConverter.GetBytes(14 + headerSize + colors * 4).CopyTo(file, 10);
				Marshal.Copy(header, file, 14, size);
				using (Bitmap loaded = new Bitmap(new MemoryStream(file)))
				{
					SetImage(new Bitmap(loaded), bits);
				}
			}
		}

		/// <summary>
		///		Whether the control repaints; setting it to true repaints it.
		/// </summary>
		public bool ViewUpdate
		{
			get { return viewUpdate; }
			set
			{
				viewUpdate = value;
				if (value)
				{
					Invalidate();
				}
			}
		}

		/// <summary>
		///		Auto-sizing of the image in the control (the image is always shown fitted).
		/// </summary>
		public new enumAutoSize AutoSize { get; set; }

		// Designer settings of the engine, kept as set.
		public enumAddOnBehavior AddOnBehavior { get; set; }
		public enumAlignH AlignH { get; set; }
		public enumAlignV AlignV { get; set; }
		public int AspectX { get; set; }
		public int AspectY { get; set; }
		public bool Async { get; set; }
		public bool AsyncCancelOnClose { get; set; }
		public int AsyncMaxThreads { get; set; }
		public enumAsyncPriority AsyncPriority { get; set; }
		public bool AutoClose { get; set; }
		public bool AutoInvalidate { get; set; }
		public enumBorderType BorderType { get; set; }
		public bool CancelLoad { get; set; }
		public enumCancelMode CancelMode { get; set; }
		public bool CancelRemove { get; set; }
		public enumCompressInMemory CompressInMemory { get; set; }
		public int CropX { get; set; }
		public int CropY { get; set; }
		public int DIBXPos { get; set; }
		public int DIBYPos { get; set; }
		public bool DisplayError { get; set; }
		public enumPicDisplayMode DisplayMode { get; set; }
		public Color DrawFillColor { get; set; }
		public enumFillStyle DrawFillStyle { get; set; }
		public enumDrawMode DrawMode { get; set; }
		public enumBorderStyle DrawStyle { get; set; }
		public int DrawWidth { get; set; }
		public enumEdition Edition { get; set; }
		public enumEvaluationMode EvalMode { get; set; }
		public enumFTPMode FTPMode { get; set; }
		public string FTPPassword { get; set; }
		public string FTPUserName { get; set; }
		public enumFileOffsetUse FileOffsetUse { get; set; }
		public int FileTimeout { get; set; }
		public enumIRes IResUnits { get; set; }
		public double IResX { get; set; }
		public double IResY { get; set; }
		public bool JPEGCosited { get; set; }
		public bool JPEGEnhDecomp { get; set; }
		public string LZWPassword { get; set; }
		public bool LoadCropEnabled { get; set; }
		public int LoadCropHeight { get; set; }
		public int LoadCropWidth { get; set; }
		public int LoadCropX { get; set; }
		public int LoadCropY { get; set; }
		public bool LoadResizeEnabled { get; set; }
		public int LoadResizeHeight { get; set; }
		public bool LoadResizeMaintainAspectRatio { get; set; }
		public int LoadResizeWidth { get; set; }
		public enumLoadRotated LoadRotated { get; set; }
		public enumLoadThumbnail LoadThumbnail { get; set; }
		public bool ManagePalette { get; set; }
		public int MaxHeight { get; set; }
		public int MaxWidth { get; set; }
		public int MinHeight { get; set; }
		public int MinWidth { get; set; }
		public enumMousePointer MousePointer { get; set; }
		public bool Multitask { get; set; }
		public bool Notify { get; set; }
		public int NotifyDelay { get; set; }
		public enumOLEDropMode OLEDropMode { get; set; }
		public bool OwnDIB { get; set; }
		public bool PDFSwapBlackandWhite { get; set; }
		public string PFileName { get; set; }
		public string PICPassword { get; set; }
		public enumPalette Palette { get; set; }
		public bool Persistence { get; set; }
		public bool PictureEnabled { get; set; }
		public bool PrinterBanding { get; set; }
		public bool ProgressEnabled { get; set; }
		public int ProgressPct { get; set; }
		public string ProxyServer { get; set; }
		public bool RaiseExceptions { get; set; }
		public string SN { get; set; }
		public int SaveCompressSize { get; set; }
		public short SaveEXIFThumbnailSize { get; set; }
		public enumSaveFileType SaveFileType { get; set; }
		public bool SaveGIFInterlaced { get; set; }
		public enumGIFType SaveGIFType { get; set; }
		public int SaveJLSInterLeave { get; set; }
		public int SaveJLSMaxValue { get; set; }
		public int SaveJLSNear { get; set; }
		public int SaveJLSPoint { get; set; }
		public enumProgressionOrder SaveJP2Order { get; set; }
		public enumJP2Type SaveJP2Type { get; set; }
		public short SaveJPEGChromFactor { get; set; }
		public bool SaveJPEGCosited { get; set; }
		public bool SaveJPEGGrayscale { get; set; }
		public short SaveJPEGLumFactor { get; set; }
		public bool SaveJPEGProgressive { get; set; }
		public enumSaveJPEGSubSampling SaveJPEGSubSampling { get; set; }
		public enumSaveLJPCompMethod SaveLJPCompMethod { get; set; }
		public enumSaveLJPCompType SaveLJPCompType { get; set; }
		public short SaveLJPPrediction { get; set; }
		public bool SaveMultiPage { get; set; }
		public enumPortableType SavePBMType { get; set; }
		public enumSavePDFCompression SavePDFCompression { get; set; }
		public bool SavePDFSwapBlackandWhite { get; set; }
		public enumPortableType SavePGMType { get; set; }
		public bool SavePNGInterlaced { get; set; }
		public enumPortableType SavePPMType { get; set; }
		public enumSaveTIFFByteOrder SaveTIFFByteOrder { get; set; }
		public enumSaveTIFFCompression SaveTIFFCompression { get; set; }
		public int SaveTIFFRowsPerStrip { get; set; }
		public int SaveTileHeight { get; set; }
		public int SaveTileWidth { get; set; }
		public bool SaveToBuffer { get; set; }
		public Color SaveTransparencyColor { get; set; }
		public enumTransparencyMatch SaveTransparent { get; set; }
		public short SaveWSQBlack { get; set; }
		public double SaveWSQQuant { get; set; }
		public short SaveWSQWhite { get; set; }
		public bool ScaleResizeToGray { get; set; }
		public int ScrollBarLargeChangeH { get; set; }
		public int ScrollBarLargeChangeV { get; set; }
		public int ScrollBarSmallChangeH { get; set; }
		public int ScrollBarSmallChangeV { get; set; }
		public enumScrollBars ScrollBars { get; set; }
		public bool ShowHourglass { get; set; }
		public bool SpecialTIFFHandling { get; set; }
		public int TIFFIFDOffset { get; set; }
		public string TWAINManufacturer { get; set; }
		public string TWAINProductFamily { get; set; }
		public string TWAINProductName { get; set; }
		public string TWAINVersionInfo { get; set; }
		public int Timer { get; set; }
		public bool UndoEnabled { get; set; }
		public bool ViewAntialias { get; set; }
		public short ViewBrightness { get; set; }
		public short ViewContrast { get; set; }
		public bool ViewDithered { get; set; }
		public enumGrayMode ViewGrayMode { get; set; }
		public bool ViewProgressive { get; set; }
		public bool ViewSmoothing { get; set; }
		public bool WMFConvert { get; set; }

		/// <summary>
		///		Writes the image to SaveFileName as a TIFF file or a PDF page, as SaveFileType names.
		/// </summary>
		public void SaveFile()
		{
			if (image == null)
			{
				throw new InvalidOperationException("No image to save to " + SaveFileName);
			}
			bool append = SaveMultiPage && File.Exists(SaveFileName);
			if (SaveFileType == enumSaveFileType.FT_TIFF)
			{
				using (Tiff tiff = Tiff.Open(SaveFileName, append ? "a" : "w"))
				{
					if (tiff == null)
					{
						throw new IOException("Cannot write " + SaveFileName);
					}
					WriteTiff(tiff, SaveTIFFCompression == enumSaveTIFFCompression.TIFF_CCITTFAX4);
				}
			}
			else if (SaveFileType == enumSaveFileType.FT_PDF)
			{
				SavePdf(append);
			}
			else
			{
				// This stub throws here for any other SaveFileType, such as JPEG, PNG or BMP,
				// whereas ImagXpress also writes those formats.
				throw new NotSupportedException("Only TIFF and PDF files are saved, not " + SaveFileType);
			}
		}

		private void SetImage(Bitmap bitmap, int bits)
		{
			if (image != null)
			{
				image.Dispose();
			}
			image = bitmap;
			bpp = bits;
			if (image != null && (image.HorizontalResolution <= 0 || image.VerticalResolution <= 0))
			{
				image.SetResolution(96, 96);
			}
			if (viewUpdate)
			{
				Invalidate();
			}
		}

		private int Page(int count)
		{
			return PageNbr >= 1 && PageNbr <= count ? PageNbr : 1;
		}

		private void LoadTiff(byte[] data)
		{
			using (Tiff tiff = Tiff.ClientOpen(fileName, "r", new MemoryStream(data), new TiffStream()))
			{
				if (tiff == null)
				{
					throw new IOException("Cannot read " + fileName);
				}
				pages = tiff.NumberOfDirectories();
				tiff.SetDirectory((short)(Page(pages) - 1));
				int width = tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt(), height = tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
				int[] pixels = new int[width * height];
				if (!tiff.ReadRGBAImageOriented(width, height, pixels, BitMiracle.LibTiff.Classic.Orientation.TOPLEFT))
				{
					throw new IOException("Cannot read page " + Page(pages) + " of " + fileName);
				}
				for (int i = 0; i < pixels.Length; i++)
				{
					pixels[i] = (pixels[i] & unchecked((int)0xFF00FF00)) | (pixels[i] & 0xFF) << 16 | (pixels[i] >> 16 & 0xFF);
				}
				Bitmap bitmap = ToBitmap(pixels, width, height);
				FieldValue[] resolutionX = tiff.GetField(TiffTag.XRESOLUTION), resolutionY = tiff.GetField(TiffTag.YRESOLUTION);
				if (resolutionX != null && resolutionY != null && resolutionX[0].ToFloat() > 0 && resolutionY[0].ToFloat() > 0)
				{
					bitmap.SetResolution(resolutionX[0].ToFloat(), resolutionY[0].ToFloat());
				}
				switch ((Compression)tiff.GetFieldDefaulted(TiffTag.COMPRESSION)[0].ToInt())
				{
					case Compression.CCITTRLE: format = enumSaveFileType.FT_TIFF_RLE; break;
					case Compression.CCITTFAX3: format = enumSaveFileType.FT_TIFF_G3; break;
					case Compression.CCITTFAX4: format = enumSaveFileType.FT_TIFF_G4; break;
					case Compression.LZW: format = enumSaveFileType.FT_TIFF_LZW; break;
					case Compression.PACKBITS: format = enumSaveFileType.FT_TIFF_PB; break;
					case Compression.JPEG: format = enumSaveFileType.FT_TIFF_JPEG; break;
					case Compression.DEFLATE: case Compression.ADOBE_DEFLATE: format = enumSaveFileType.FT_TIFF_DEFL; break;
					default: format = enumSaveFileType.FT_TIFF; break;
				}
				SetImage(bitmap, tiff.GetFieldDefaulted(TiffTag.BITSPERSAMPLE)[0].ToInt() * tiff.GetFieldDefaulted(TiffTag.SAMPLESPERPIXEL)[0].ToInt());
			}
		}

		private void LoadPdf(byte[] data)
		{
			PdfDocument document = PdfReader.Open(new MemoryStream(data), PdfDocumentOpenMode.Import);
			int count = document.PageCount;
			PdfDictionary pictures = document.Pages[Page(count) - 1].Resources.Elements.GetDictionary("/XObject");
			PdfDictionary picture = null;
			if (pictures != null)
			{
				foreach (string name in pictures.Elements.Keys)
				{
					picture = pictures.Elements.GetDictionary(name);
				}
			}
			if (picture == null || picture.Elements.GetName("/Subtype") != "/Image")
			{
				throw new NotSupportedException("Page " + Page(count) + " of " + fileName + " holds no image");
			}
			int width = picture.Elements.GetInteger("/Width"), height = picture.Elements.GetInteger("/Height");
			if (picture.Elements.GetName("/Filter") == "/CCITTFaxDecode")
			{
				// the G4 data are read through a TIFF made around them
				MemoryStream wrapped = new MemoryStream();
				using (Tiff tiff = Tiff.ClientOpen(fileName, "w", wrapped, new TiffStream()))
				{
					SetFields(tiff, width, height, true);
					tiff.WriteRawStrip(0, picture.Stream.Value, picture.Stream.Value.Length);
				}
				LoadTiff(wrapped.ToArray());
			}
			else
			{
				byte[] rgb = picture.Stream.UnfilteredValue;
				int[] pixels = new int[width * height];
				for (int i = 0; i < pixels.Length; i++)
				{
					pixels[i] = unchecked((int)0xFF000000) | rgb[i * 3] << 16 | rgb[i * 3 + 1] << 8 | rgb[i * 3 + 2];
				}
				SetImage(ToBitmap(pixels, width, height), 24);
			}
			pages = count;
			format = enumSaveFileType.FT_PDF;
		}

		private static Bitmap ToBitmap(int[] pixels, int width, int height)
		{
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			Marshal.Copy(pixels, 0, bits.Scan0, pixels.Length);
			bitmap.UnlockBits(bits);
			return bitmap;
		}

		// The image's pixels as 0xAARRGGBB on white, row after row.
		private int[] Pixels()
		{
			using (Bitmap flat = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb))
			{
				using (Graphics graphics = Graphics.FromImage(flat))
				{
					graphics.Clear(Color.White);
					graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
				}
				int[] pixels = new int[image.Width * image.Height];
				BitmapData bits = flat.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				Marshal.Copy(bits.Scan0, pixels, 0, pixels.Length);
				flat.UnlockBits(bits);
				return pixels;
			}
		}

		private void SetFields(Tiff tiff, int width, int height, bool g4)
		{
			tiff.SetField(TiffTag.IMAGEWIDTH, width);
			tiff.SetField(TiffTag.IMAGELENGTH, height);
			tiff.SetField(TiffTag.BITSPERSAMPLE, g4 ? 1 : 8);
			tiff.SetField(TiffTag.SAMPLESPERPIXEL, g4 ? 1 : 3);
			tiff.SetField(TiffTag.COMPRESSION, g4 ? Compression.CCITTFAX4 : Compression.NONE);
			tiff.SetField(TiffTag.PHOTOMETRIC, g4 ? Photometric.MINISWHITE : Photometric.RGB);
			tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
			tiff.SetField(TiffTag.ROWSPERSTRIP, height);
		}

		// Writes the image as one page; for G4, a pixel darker than middle grey is black.
		private void WriteTiff(Tiff tiff, bool g4)
		{
			int width = image.Width, height = image.Height;
			int[] pixels = Pixels();
			SetFields(tiff, width, height, g4);
			tiff.SetField(TiffTag.XRESOLUTION, image.HorizontalResolution);
			tiff.SetField(TiffTag.YRESOLUTION, image.VerticalResolution);
			tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
			byte[] row = new byte[g4 ? (width + 7) / 8 : width * 3];
			for (int y = 0; y < height; y++)
			{
				Array.Clear(row, 0, row.Length);
				for (int x = 0; x < width; x++)
				{
					int pixel = pixels[y * width + x];
					if (!g4)
					{
						row[x * 3] = (byte)(pixel >> 16);
						row[x * 3 + 1] = (byte)(pixel >> 8);
						row[x * 3 + 2] = (byte)pixel;
					}
					else if ((pixel >> 16 & 0xFF) * 299 + (pixel >> 8 & 0xFF) * 587 + (pixel & 0xFF) * 114 < 128000)
					{
						row[x / 8] |= (byte)(0x80 >> x % 8);
					}
				}
				tiff.WriteScanline(row, y);
			}
			tiff.WriteDirectory();
		}

		private void SavePdf(bool append)
		{
			int width = image.Width, height = image.Height;
			bool g4 = bpp == 1 && (SavePDFCompression == enumSavePDFCompression.PDF_Compress_G4 || SavePDFCompression == enumSavePDFCompression.PDF_CCITTFAX4);
			PdfDocument document = append ? PdfReader.Open(SaveFileName, PdfDocumentOpenMode.Modify) : new PdfDocument();
			PdfDictionary picture = new PdfDictionary(document);
			picture.Elements.SetName("/Type", "/XObject");
			picture.Elements.SetName("/Subtype", "/Image");
			picture.Elements.SetInteger("/Width", width);
			picture.Elements.SetInteger("/Height", height);
			picture.Elements.SetInteger("/BitsPerComponent", g4 ? 1 : 8);
			picture.Elements.SetName("/ColorSpace", g4 ? "/DeviceGray" : "/DeviceRGB");
			if (g4)
			{
				MemoryStream written = new MemoryStream();
				using (Tiff tiff = Tiff.ClientOpen(SaveFileName, "w", written, new TiffStream()))
				{
					WriteTiff(tiff, true);
				}
				using (Tiff tiff = Tiff.ClientOpen(SaveFileName, "r", new MemoryStream(written.ToArray()), new TiffStream()))
				{
					byte[] g4Data = new byte[tiff.RawStripSize(0)];
					tiff.ReadRawStrip(0, g4Data, 0, g4Data.Length);
					picture.CreateStream(g4Data);
				}
				PdfDictionary parameters = new PdfDictionary(document);
				parameters.Elements.SetInteger("/K", -1);
				parameters.Elements.SetInteger("/Columns", width);
				parameters.Elements.SetInteger("/Rows", height);
				picture.Elements.SetName("/Filter", "/CCITTFaxDecode");
				picture.Elements["/DecodeParms"] = parameters;
			}
			else
			{
				int[] pixels = Pixels();
				byte[] rgb = new byte[pixels.Length * 3];
				for (int i = 0; i < pixels.Length; i++)
				{
					rgb[i * 3] = (byte)(pixels[i] >> 16);
					rgb[i * 3 + 1] = (byte)(pixels[i] >> 8);
					rgb[i * 3 + 2] = (byte)pixels[i];
				}
				picture.CreateStream(Filtering.Encode(rgb, "/FlateDecode"));
				picture.Elements.SetName("/Filter", "/FlateDecode");
			}
			document.Internals.AddObject(picture);
			PdfPage page = document.AddPage();
			page.Width = XUnit.FromPoint(width * 72.0 / image.HorizontalResolution);
			page.Height = XUnit.FromPoint(height * 72.0 / image.VerticalResolution);
			PdfDictionary pictures = new PdfDictionary(document);
			pictures.Elements.SetReference("/Im0", picture);
			page.Resources.Elements["/XObject"] = pictures;
			page.Contents.AppendContent().CreateStream(Encoding.ASCII.GetBytes(String.Format(CultureInfo.InvariantCulture,
				"q {0} 0 0 {1} 0 0 cm /Im0 Do Q", page.Width.Point, page.Height.Point)));
			document.Save(SaveFileName);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (image != null && viewUpdate)
			{
				float scale = Math.Min((float)ClientSize.Width / image.Width, (float)ClientSize.Height / image.Height);
				e.Graphics.DrawImage(image, 0, 0, image.Width * scale, image.Height * scale);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SetImage(null, 0);
			}
			base.Dispose(disposing);
		}
	}
}
