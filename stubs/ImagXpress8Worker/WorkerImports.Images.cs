// Stand-in for the image part of the native ImagXpress 8 worker (DorreVik.Common.ImagXpress8.8.0.47.0.ssm), which
// cannot be had: it keeps the images by id, loads BMP, PNG, JPEG, GIF and TIFF (pages) with System.Drawing, reads
// TIFF tags from the file's directories, and saves BMP, PNG, JPEG and GIF with System.Drawing and TIFF (pages,
// compression, byte order, rows per strip, tags) with BitMiracle.LibTiff.NET. Other formats are refused with
// Result.ErrorFormatUnknown. Not done: TIFF color spaces other than RGB and bitonal, IFD offsets, interlaced and
// progressive writing, PreserveBlack on loading.
namespace DorreVik.WinForms.ImagXpress8
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.IO;
	using BitMiracle.LibTiff.Classic;

	internal partial class WorkerImports
	{
		// one image of the worker
		internal class ImageBuffer
		{
			internal Bitmap bitmap;
			internal ImageXFormat format = ImageXFormat.Bmp;
			internal int bitsPerPixel = 24;
			internal ImageXTagCollection tags = new ImageXTagCollection();
		}

		private static Hashtable images = new Hashtable();
		private static int nextImageId = 1;

		private class QuietTiffErrors : TiffErrorHandler
		{
			public override void WarningHandler(Tiff tif, string method, string format, params object[] args) { }
			public override void ErrorHandler(Tiff tif, string method, string format, params object[] args) { }
		}

		static WorkerImports()
		{
			Tiff.SetErrorHandler(new QuietTiffErrors());
		}

		internal static ImageBuffer GetImage(int imageId)
		{
			lock (images)
				return (ImageBuffer)images[imageId];
		}

		private static int AddImage(ImageBuffer buffer)
		{
			lock (images)
			{
				int imageId = nextImageId++;
				images[imageId] = buffer;
				return imageId;
			}
		}

		internal static Result IX_CreateImage(out int imageId)
		{
			imageId = AddImage(new ImageBuffer());
			return Result.Ok;
		}

		internal static Result IX_FreeImage(int imageId)
		{
			lock (images)
			{
				ImageBuffer buffer = (ImageBuffer)images[imageId];
				if (buffer == null)
					return Result.ErrorInvalidImageId;
				images.Remove(imageId);
				if (buffer.bitmap != null)
					buffer.bitmap.Dispose();
			}
			return Result.Ok;
		}

		// the resolution of an image, 96 dpi where it has none
		internal static void SetResolution(Bitmap bitmap, Image source)
		{
			bitmap.SetResolution(source.HorizontalResolution > 0 ? source.HorizontalResolution : 96f, source.VerticalResolution > 0 ? source.VerticalResolution : 96f);
		}

		// a copy of an image in a pixel format; without alpha it is laid on white
		internal static Bitmap CopyBitmap(Image source, Rectangle area, PixelFormat format)
		{
			Bitmap copy = new Bitmap(area.Width, area.Height, format);
			SetResolution(copy, source);
			using (Graphics g = Graphics.FromImage(copy))
			{
				if (format != PixelFormat.Format32bppArgb)
					g.Clear(Color.White);
				g.DrawImage(source, new Rectangle(0, 0, area.Width, area.Height), area, GraphicsUnit.Pixel);
			}
			return copy;
		}

		internal static Bitmap CopyBitmap(Image source, PixelFormat format)
		{
			return CopyBitmap(source, new Rectangle(0, 0, source.Width, source.Height), format);
		}

		private static Result ReadFile(string fileName, int offset, out byte[] bytes)
		{
			bytes = null;
			try
			{
				bytes = File.ReadAllBytes(fileName);
			}
			catch (Exception)
			{
				return Result.ErrorFileOpen;
			}
			if (offset < 0 || offset >= bytes.Length)
				return Result.ErrorFileRead;
			if (offset > 0)
			{
				byte[] rest = new byte[bytes.Length - offset];
				Array.Copy(bytes, offset, rest, 0, rest.Length);
				bytes = rest;
			}
			return Result.Ok;
		}

		// the format from the first bytes; Unknown for every format that is not loaded
		private static ImageXFormat Sniff(byte[] b)
		{
			if (b.Length < 8)
				return ImageXFormat.Unknown;
			if (b[0] == 'B' && b[1] == 'M')
				return ImageXFormat.Bmp;
			if (b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
				return ImageXFormat.Png;
			if (b[0] == 0xFF && b[1] == 0xD8)
				return ImageXFormat.Jpeg;
			if (b[0] == 'G' && b[1] == 'I' && b[2] == 'F' && b[3] == '8')
				return ImageXFormat.Gif;
			if ((b[0] == 'I' && b[1] == 'I' && b[2] == 42 && b[3] == 0) || (b[0] == 'M' && b[1] == 'M' && b[2] == 0 && b[3] == 42))
				return ImageXFormat.Tiff;
			return ImageXFormat.Unknown;
		}

		private static ImageXFormat FormatOfExtension(string fileName)
		{
			switch (Path.GetExtension(fileName).ToLowerInvariant())
			{
				case ".bmp": case ".dib": return ImageXFormat.Bmp;
				case ".png": return ImageXFormat.Png;
				case ".jpg": case ".jpeg": case ".jpe": case ".jif": return ImageXFormat.Jpeg;
				case ".gif": return ImageXFormat.Gif;
				case ".tif": case ".tiff": return ImageXFormat.Tiff;
				default: return ImageXFormat.Unknown;
			}
		}

		#region TIFF directories

		private static int U16(byte[] b, int at, bool big)
		{
			return big ? (b[at] << 8) | b[at + 1] : b[at] | (b[at + 1] << 8);
		}

		private static int U32(byte[] b, int at, bool big)
		{
			return big ? (U16(b, at, true) << 16) | U16(b, at + 2, true) : U16(b, at, false) | (U16(b, at + 2, false) << 16);
		}

		private static readonly int[] tiffTypeSizes = { 0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8 };

		// the offsets of the image file directories (pages) of a TIFF file
		private static ArrayList TiffDirectories(byte[] b)
		{
			ArrayList offsets = new ArrayList();
			bool big = b[0] == 'M';
			int ifd = U32(b, 4, big);
			while (ifd > 0 && ifd + 2 <= b.Length && !offsets.Contains(ifd))
			{
				offsets.Add(ifd);
				int next = ifd + 2 + 12 * U16(b, ifd, big);
				ifd = next + 4 <= b.Length ? U32(b, next, big) : 0;
			}
			return offsets;
		}

		// the tags of one directory, their values in little-endian order
		private static ImageXTagCollection TiffTags(byte[] b, int ifd)
		{
			ImageXTagCollection tags = new ImageXTagCollection();
			bool big = b[0] == 'M';
			int count = U16(b, ifd, big);
			for (int i = 0; i < count; i++)
			{
				int entry = ifd + 2 + 12 * i;
				if (entry + 12 > b.Length)
					break;
				int type = U16(b, entry + 2, big);
				if (type < 1 || type > 12)
					continue;
				int elements = U32(b, entry + 4, big);
				int size = tiffTypeSizes[type] * elements;
				int at = size <= 4 ? entry + 8 : U32(b, entry + 8, big);
				if (elements < 0 || at < 0 || at + size > b.Length)
					continue;
				TagTypes tagType = (TagTypes)type;
				int elementSize = ImageXTag.ElementSize(tagType);
				byte[] data = new byte[size];
				Array.Copy(b, at, data, 0, size);
				if (big && elementSize > 1)
					for (int e = 0; e < size; e += elementSize)
						Array.Reverse(data, e, elementSize);
				tags.Add(new ImageXTag(U16(b, entry, big), size / elementSize, data, tagType));
			}
			return tags;
		}

		private static long TagValue(ImageXTagCollection tags, int number, long missing)
		{
			foreach (ImageXTag tag in tags)
			{
				if (tag.TagNumber != number || tag.TagElementsCount == 0)
					continue;
				if (tag.TagType == TagTypes.Short)
					return tag.GetTagUInt16()[0];
				if (tag.TagType == TagTypes.Rational)
				{
					long[] r = tag.GetTagRational();
					return r[1] == 0 ? missing : r[0] / r[1];
				}
				return tag.GetTagUInt32()[0];
			}
			return missing;
		}

		#endregion

		#region Loading

		// the properties of a page of the file's bytes; TIFF from its directory, the others from their headers
		private static Result QueryBytes(byte[] b, ImageXFormat format, int page, out ImageXDataStructure data, out ImageXTagCollection tags)
		{
			data = new ImageXDataStructure();
			data.format = format;
			data.colorSpace = ColorSpace.RGB;
			tags = new ImageXTagCollection();
			if (format == ImageXFormat.Tiff)
			{
				ArrayList ifds = TiffDirectories(b);
				if (page < 1 || page > ifds.Count)
					return Result.ErrorInvalidOption;
				tags = TiffTags(b, (int)ifds[page - 1]);
				data.width = (int)TagValue(tags, 256, 0);
				data.height = (int)TagValue(tags, 257, 0);
				data.bitsPerPixel = (int)(TagValue(tags, 258, 1) * TagValue(tags, 277, 1));
				switch (TagValue(tags, 259, 1))
				{
					case 1: data.compression = Compression.None; break;
					case 2: data.compression = Compression.Rle; break;
					case 3: data.compression = (TagValue(tags, 292, 0) & 1) != 0 ? Compression.Group3_2D : Compression.Group3_1D; break;
					case 4: data.compression = Compression.Group4; break;
					case 5: data.compression = Compression.Lzw; break;
					case 6: data.compression = Compression.OldJpeg; break;
					case 7: data.compression = Compression.Jpeg; break;
					case 8: case 32946: data.compression = Compression.Flate; break;
					case 32773: data.compression = Compression.PackBits; break;
					default: data.compression = Compression.Unknown; break;
				}
				switch (TagValue(tags, 262, 1))
				{
					case 0: case 1: data.colorSpace = ColorSpace.MONOGRAY; break;
					case 5: data.colorSpace = ColorSpace.CMYK; break;
					case 6: data.colorSpace = ColorSpace.YCC; break;
				}
				long unit = TagValue(tags, 296, 2);
				data.resolution.units = unit == 3 ? GraphicsUnit.Millimeter : GraphicsUnit.Inch;
				float perUnit = unit == 3 ? 10f : 1f;
				data.resolution.dimensions = new SizeF(TagValue(tags, 282, 0) / perUnit, TagValue(tags, 283, 0) / perUnit);
			}
			else
			{
				if (page != 1)
					return Result.ErrorInvalidOption;
				try
				{
					using (Image image = Image.FromStream(new MemoryStream(b)))
					{
						data.width = image.Width;
						data.height = image.Height;
						data.bitsPerPixel = Image.GetPixelFormatSize(image.PixelFormat);
						data.resolution.dimensions = new SizeF(image.HorizontalResolution, image.VerticalResolution);
						data.resolution.units = GraphicsUnit.Inch;
						foreach (PropertyItem item in image.PropertyItems)
							if (item.Type >= 1 && item.Type <= 12 && item.Value != null)
								tags.Add(new ImageXTag(item.Id, 0, item.Value, (TagTypes)item.Type));
					}
				}
				catch (Exception)
				{
					return Result.ErrorFileRead;
				}
				switch (format)
				{
					case ImageXFormat.Png:
						int[] channels = { 1, 0, 3, 1, 2, 0, 4 };
						data.bitsPerPixel = b.Length > 28 && b[25] <= 6 ? b[24] * channels[b[25]] : data.bitsPerPixel;
						data.colorSpace = b.Length > 28 && (b[25] & 2) == 0 && b[25] != 3 ? ColorSpace.MONOGRAY : ColorSpace.RGB;
						data.progressive = b.Length > 28 && b[28] == 1;
						data.compression = Compression.Flate;
						break;
					case ImageXFormat.Jpeg:
						data.compression = Compression.Jpeg;
						data.colorSpace = ColorSpace.YCC;
						for (int i = 2; i + 9 < b.Length && b[i] == 0xFF; i += 2 + U16(b, i + 2, true))
						{
							if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC2)
							{
								data.progressive = b[i + 1] == 0xC2;
								data.bitsPerPixel = b[i + 4] * b[i + 9];
								if (b[i + 9] == 1)
									data.colorSpace = ColorSpace.MONOGRAY;
								break;
							}
						}
						break;
					case ImageXFormat.Gif:
						data.compression = Compression.Lzw;
						if ((b[10] & 0x80) != 0)
							data.bitsPerPixel = (b[10] & 7) + 1;
						break;
					case ImageXFormat.Bmp:
						data.compression = U32(b, 30, false) == 1 || U32(b, 30, false) == 2 ? Compression.Rle : Compression.None;
						data.bitsPerPixel = U16(b, 28, false);
						break;
				}
			}
			if (data.width <= 0 || data.height <= 0)
				return Result.ErrorFileRead;
			data.stride = (data.width * data.bitsPerPixel + 31) / 32 * 4;
			data.size = data.stride * data.height;
			return Result.Ok;
		}

		internal static Result IX_QueryFile(string fileName, int page, ref LoadOptionsData options, out ImageXDataStructure data)
		{
			data = new ImageXDataStructure();
			byte[] bytes;
			Result result = ReadFile(fileName, options.imageOffset, out bytes);
			if (result != Result.Ok)
				return result;
			ImageXFormat format = Sniff(bytes);
			if (format == ImageXFormat.Unknown)
				return Result.ErrorFormatUnknown;
			ImageXTagCollection tags;
			return QueryBytes(bytes, format, page, out data, out tags);
		}

		internal static Result IX_NumPages(string fileName, out int pages)
		{
			pages = 0;
			byte[] bytes;
			Result result = ReadFile(fileName, 0, out bytes);
			if (result != Result.Ok)
				return result;
			ImageXFormat format = Sniff(bytes);
			if (format == ImageXFormat.Unknown)
				return Result.ErrorFormatUnknown;
			pages = format == ImageXFormat.Tiff ? TiffDirectories(bytes).Count : 1;
			return Result.Ok;
		}

		private static Bitmap Resized(Bitmap bitmap, int width, int height)
		{
			Bitmap resized = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
			SetResolution(resized, bitmap);
			using (Graphics g = Graphics.FromImage(resized))
			{
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(bitmap, 0, 0, resized.Width, resized.Height);
			}
			bitmap.Dispose();
			return resized;
		}

		internal static Bitmap Gray(Bitmap bitmap)
		{
			Bitmap gray = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format32bppArgb);
			SetResolution(gray, bitmap);
			ImageAttributes attributes = new ImageAttributes();
			attributes.SetColorMatrix(new ColorMatrix(new float[][] { new float[] { 0.299f, 0.299f, 0.299f, 0, 0 },
				new float[] { 0.587f, 0.587f, 0.587f, 0, 0 }, new float[] { 0.114f, 0.114f, 0.114f, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } }));
			using (Graphics g = Graphics.FromImage(gray))
				g.DrawImage(bitmap, new Rectangle(0, 0, gray.Width, gray.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes);
			return gray;
		}

		// crop, rotation, thumbnail size, resize, gray scale and alpha of the load options
		private static Bitmap ApplyLoadOptions(Bitmap bitmap, ref LoadOptionsData options)
		{
			Rectangle crop = Rectangle.Intersect(options.cropRectangle, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			if (!options.cropRectangle.IsEmpty && !crop.IsEmpty)
			{
				Bitmap cropped = CopyBitmap(bitmap, crop, PixelFormat.Format32bppArgb);
				bitmap.Dispose();
				bitmap = cropped;
			}
			switch (options.rotation)
			{
				case RotateAngle.Rotate90: bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
				case RotateAngle.Rotate180: bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
				case RotateAngle.Rotate270: bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
				case RotateAngle.RotateFlip: bitmap.RotateFlip(RotateFlipType.RotateNoneFlipY); break;
				case RotateAngle.RotateMirror: bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX); break;
			}
			if (options.thumbnailSize != ThumbnailSize.None)
			{
				int divisor = 1 << (int)options.thumbnailSize;
				bitmap = Resized(bitmap, bitmap.Width / divisor, bitmap.Height / divisor);
			}
			Size size = options.resize;
			if (size.Width > 0 && size.Height > 0)
			{
				if (options.maintainAspectRatio)
				{
					double scale = Math.Min((double)size.Width / bitmap.Width, (double)size.Height / bitmap.Height);
					size = new Size((int)Math.Round(bitmap.Width * scale), (int)Math.Round(bitmap.Height * scale));
				}
				bitmap = Resized(bitmap, size.Width, size.Height);
			}
			if (options.scaleToGray)
			{
				Bitmap gray = Gray(bitmap);
				bitmap.Dispose();
				bitmap = gray;
			}
			if (!options.loadAlphaChannel)
			{
				Bitmap opaque = CopyBitmap(bitmap, PixelFormat.Format24bppRgb);
				bitmap.Dispose();
				bitmap = opaque;
			}
			return bitmap;
		}

		internal static Result IX_LoadFile(string fileName, int page, ref LoadOptionsData options, out int imageId)
		{
			imageId = 0;
			byte[] bytes;
			Result result = ReadFile(fileName, options.imageOffset, out bytes);
			if (result != Result.Ok)
				return result;
			ImageBuffer buffer = new ImageBuffer();
			buffer.format = Sniff(bytes);
			if (buffer.format == ImageXFormat.Unknown)
				return Result.ErrorFormatUnknown;
			ImageXDataStructure data;
			result = QueryBytes(bytes, buffer.format, page, out data, out buffer.tags);
			if (result != Result.Ok)
				return result;
			buffer.bitsPerPixel = data.bitsPerPixel;
			try
			{
				using (Image image = Image.FromStream(new MemoryStream(bytes)))
				{
					if (buffer.format == ImageXFormat.Tiff)
						image.SelectActiveFrame(FrameDimension.Page, page - 1);
					buffer.bitmap = CopyBitmap(image, PixelFormat.Format32bppArgb);
				}
			}
			catch (Exception)
			{
				return Result.ErrorFileRead;
			}
			buffer.bitmap = ApplyLoadOptions(buffer.bitmap, ref options);
			imageId = AddImage(buffer);
			return Result.Ok;
		}

		internal static Result IX_LoadBitmap(Bitmap bitmap, out int imageId)
		{
			imageId = 0;
			if (bitmap == null)
				return Result.ErrorNoImage;
			ImageBuffer buffer = new ImageBuffer();
			buffer.bitmap = CopyBitmap(bitmap, PixelFormat.Format32bppArgb);
			buffer.bitsPerPixel = Image.GetPixelFormatSize(bitmap.PixelFormat);
			foreach (PropertyItem item in bitmap.PropertyItems)
				if (item.Type >= 1 && item.Type <= 12 && item.Value != null)
					buffer.tags.Add(new ImageXTag(item.Id, 0, item.Value, (TagTypes)item.Type));
			imageId = AddImage(buffer);
			return Result.Ok;
		}

		internal static Result IX_GetBitmap(int imageId, bool useAlphaChannel, out Bitmap bitmap)
		{
			bitmap = null;
			ImageBuffer buffer = GetImage(imageId);
			if (buffer == null)
				return Result.ErrorInvalidImageId;
			if (buffer.bitmap == null)
				return Result.ErrorNoImage;
			// given back decoded from PNG (without the PNG's own items), not as a memory bitmap, so that libgdiplus lets
			// the caller add the tags to it as property items
			MemoryStream png = new MemoryStream();
			using (Bitmap copy = CopyBitmap(buffer.bitmap, useAlphaChannel ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb))
			{
				copy.Save(png, ImageFormat.Png);
				bitmap = (Bitmap)Image.FromStream(png);
				SetResolution(bitmap, copy);
			}
			foreach (int id in bitmap.PropertyIdList)
				bitmap.RemovePropertyItem(id);
			return Result.Ok;
		}

		internal static Result IX_GetTags(int imageId, out ImageXTagCollection tags)
		{
			tags = null;
			ImageBuffer buffer = GetImage(imageId);
			if (buffer == null)
				return Result.ErrorInvalidImageId;
			if (buffer.bitmap == null)
				return Result.ErrorNoImage;
			tags = buffer.tags;
			return Result.Ok;
		}

		internal static Result IX_SetTags(int imageId, ImageXTagCollection tags)
		{
			ImageBuffer buffer = GetImage(imageId);
			if (buffer == null)
				return Result.ErrorInvalidImageId;
			buffer.tags = tags != null ? tags : new ImageXTagCollection();
			return Result.Ok;
		}

		#endregion

		#region Saving

		private static Bitmap Transparent(Bitmap bitmap, TransparencyMatch match, Color color)
		{
			Bitmap copy = CopyBitmap(bitmap, PixelFormat.Format32bppArgb);
			if (match != TransparencyMatch.None)
				copy.MakeTransparent(color);
			return copy;
		}

		private static void SaveWithSystemDrawing(Bitmap bitmap, string fileName, ImageFormat format, EncoderParameters parameters)
		{
			using (bitmap)
			{
				if (parameters == null)
				{
					bitmap.Save(fileName, format);
					return;
				}
				foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
					if (codec.FormatID == format.Guid)
						bitmap.Save(fileName, codec, parameters);
			}
		}

		internal static Result IX_SaveFile(int imageId, string fileName, ref SaveOptionsData options, ref SaveOptionsTiffData tiff,
			ref SaveOptionsJpegData jpeg, ref SaveOptionsGifData gif, ref SaveOptionsPngData png)
		{
			ImageBuffer buffer = GetImage(imageId);
			if (buffer == null)
				return Result.ErrorInvalidImageId;
			if (buffer.bitmap == null)
				return Result.ErrorNoImage;
			ImageXFormat format = options.format;
			if (format == ImageXFormat.Default)
				format = FormatOfExtension(fileName);
			if (format == ImageXFormat.Default)
				format = buffer.format;
			try
			{
				switch (format)
				{
					case ImageXFormat.Bmp:
						SaveWithSystemDrawing(CopyBitmap(buffer.bitmap, PixelFormat.Format24bppRgb), fileName, ImageFormat.Bmp, null);
						break;
					case ImageXFormat.Png:
						SaveWithSystemDrawing(Transparent(buffer.bitmap, png.transparencyMatch, png.transparencyColor), fileName, ImageFormat.Png, null);
						break;
					case ImageXFormat.Gif:
						SaveWithSystemDrawing(Transparent(buffer.bitmap, gif.transparencyMatch, gif.transparencyColor), fileName, ImageFormat.Gif, null);
						using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Write))
						{
							file.Position = 3;
							file.Write(System.Text.Encoding.ASCII.GetBytes(gif.type == GifType.Gif87 ? "87a" : "89a"), 0, 3);
						}
						break;
					case ImageXFormat.Jpeg:
						EncoderParameters parameters = new EncoderParameters(1);
						parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)JpegQuality(ref jpeg));
						Bitmap opaque = CopyBitmap(buffer.bitmap, PixelFormat.Format24bppRgb);
						if (jpeg.grayscale)
						{
							Bitmap gray = Gray(opaque);
							opaque.Dispose();
							opaque = CopyBitmap(gray, PixelFormat.Format24bppRgb);
							gray.Dispose();
						}
						SaveWithSystemDrawing(opaque, fileName, ImageFormat.Jpeg, parameters);
						break;
					case ImageXFormat.Tiff:
						return SaveTiff(buffer, fileName, ref tiff, ref jpeg);
					default:
						return Result.ErrorFormatUnknown;
				}
			}
			catch (Exception)
			{
				return Result.ErrorCreateFile;
			}
			return Result.Ok;
		}

		// Luminance is the loss allowed, 0 to 255
		private static int JpegQuality(ref SaveOptionsJpegData jpeg)
		{
			return Math.Max(1, Math.Min(100, 100 - jpeg.luminance * 99 / 255));
		}

		// tags that the TIFF writer makes itself
		private static readonly int[] structuralTags = { 254, 256, 257, 258, 259, 262, 266, 273, 277, 278, 279, 284, 292, 293,
			317, 320, 322, 323, 324, 325, 330, 338, 339, 347, 513, 514, 529, 530, 531, 532, 34665, 34853, 40965 };

		private static Result SaveTiff(ImageBuffer buffer, string fileName, ref SaveOptionsTiffData options, ref SaveOptionsJpegData jpeg)
		{
			BitMiracle.LibTiff.Classic.Compression compression;
			switch (options.compression)
			{
				case Compression.Default: case Compression.None: compression = BitMiracle.LibTiff.Classic.Compression.NONE; break;
				case Compression.Lzw: compression = BitMiracle.LibTiff.Classic.Compression.LZW; break;
				case Compression.PackBits: compression = BitMiracle.LibTiff.Classic.Compression.PACKBITS; break;
				case Compression.Flate: compression = BitMiracle.LibTiff.Classic.Compression.ADOBE_DEFLATE; break;
				case Compression.Rle: compression = BitMiracle.LibTiff.Classic.Compression.CCITTRLE; break;
				case Compression.Group3_1D: case Compression.Group3_2D: compression = BitMiracle.LibTiff.Classic.Compression.CCITTFAX3; break;
				case Compression.Group4: compression = BitMiracle.LibTiff.Classic.Compression.CCITTFAX4; break;
				case Compression.Jpeg: compression = BitMiracle.LibTiff.Classic.Compression.JPEG; break;
				default: return Result.ErrorInvalidOption;
			}
			bool fax = compression == BitMiracle.LibTiff.Classic.Compression.CCITTRLE || compression == BitMiracle.LibTiff.Classic.Compression.CCITTFAX3 || compression == BitMiracle.LibTiff.Classic.Compression.CCITTFAX4;
			bool bitonal = fax || (buffer.bitsPerPixel == 1 && compression != BitMiracle.LibTiff.Classic.Compression.JPEG);
			bool append = options.multiPage && File.Exists(fileName);
			string mode = (append ? "a" : "w") + (options.byteOrder == ByteOrder.Motorola ? "b" : "l");

			Bitmap bitmap = CopyBitmap(buffer.bitmap, PixelFormat.Format24bppRgb);
			int width = bitmap.Width, height = bitmap.Height;
			BitmapData pixels = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			byte[] bgr = new byte[pixels.Stride * height];
			System.Runtime.InteropServices.Marshal.Copy(pixels.Scan0, bgr, 0, bgr.Length);
			int stride = pixels.Stride;
			bitmap.UnlockBits(pixels);
			bitmap.Dispose();

			using (Tiff tif = Tiff.Open(fileName, mode))
			{
				if (tif == null)
					return Result.ErrorCreateFile;
				tif.SetField(TiffTag.IMAGEWIDTH, width);
				tif.SetField(TiffTag.IMAGELENGTH, height);
				tif.SetField(TiffTag.COMPRESSION, compression);
				tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
				tif.SetField(TiffTag.XRESOLUTION, buffer.bitmap.HorizontalResolution);
				tif.SetField(TiffTag.YRESOLUTION, buffer.bitmap.VerticalResolution);
				tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
				if (append)
				{
					tif.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
				}
				if (bitonal)
				{
					tif.SetField(TiffTag.BITSPERSAMPLE, 1);
					tif.SetField(TiffTag.SAMPLESPERPIXEL, 1);
					tif.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
					if (options.compression == Compression.Group3_2D)
						tif.SetField(TiffTag.GROUP3OPTIONS, Group3Opt.ENCODING2D);
				}
				else
				{
					tif.SetField(TiffTag.BITSPERSAMPLE, 8);
					tif.SetField(TiffTag.SAMPLESPERPIXEL, 3);
					tif.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
					if (compression == BitMiracle.LibTiff.Classic.Compression.JPEG)
						tif.SetField(TiffTag.JPEGQUALITY, JpegQuality(ref jpeg));
				}
				int rowsPerStrip = options.rowsPerStrip > 0 ? options.rowsPerStrip : tif.DefaultStripSize(0);
				if (compression == BitMiracle.LibTiff.Classic.Compression.JPEG)
					rowsPerStrip = (rowsPerStrip + 15) / 16 * 16;
				tif.SetField(TiffTag.ROWSPERSTRIP, rowsPerStrip);
				Result result = WriteTiffTags(tif, buffer.tags);

				byte[] row = new byte[bitonal ? (width + 7) / 8 : width * 3];
				for (int y = 0; y < height; y++)
				{
					Array.Clear(row, 0, row.Length);
					for (int x = 0; x < width; x++)
					{
						int at = y * stride + x * 3;
						if (!bitonal)
						{
							row[x * 3] = bgr[at + 2];
							row[x * 3 + 1] = bgr[at + 1];
							row[x * 3 + 2] = bgr[at];
						}
						else if (bgr[at + 2] * 299 + bgr[at + 1] * 587 + bgr[at] * 114 < 128000)
						{
							row[x / 8] |= (byte)(0x80 >> (x % 8));
						}
					}
					if (!tif.WriteScanline(row, y))
						return Result.ErrorFileWrite;
				}
				if (!tif.WriteDirectory())
					return Result.ErrorFileWrite;
				return result;
			}
		}

		// writes the image's tags that the writer does not make itself
		private static Result WriteTiffTags(Tiff tif, ImageXTagCollection tags)
		{
			Result result = Result.Ok;
			foreach (ImageXTag tag in tags)
			{
				if (Array.IndexOf(structuralTags, tag.TagNumber) >= 0 || (int)tag.TagType < 1 || (int)tag.TagType > 12)
					continue;
				TiffTag number = (TiffTag)tag.TagNumber;
				TiffType type = (TiffType)(int)tag.TagType;
				TiffFieldInfo field = tif.FindFieldInfo(number, type);
				if (field == null)
				{
					field = new TiffFieldInfo(number, -1, -1, type, FieldBit.Custom, true, true, "Tag" + tag.TagNumber);
					tif.MergeFieldInfo(new TiffFieldInfo[] { field }, 1);
				}
				Array values;
				switch (tag.TagType)
				{
					case TagTypes.Short: values = tag.GetTagUInt16(); break;
					case TagTypes.Long: values = Array.ConvertAll(tag.GetTagUInt32(), v => (int)v); break;
					case TagTypes.Sshort: values = tag.GetTagInt16(); break;
					case TagTypes.Slong: values = tag.GetTagInt32(); break;
					case TagTypes.Float: values = tag.GetTagFloat(); break;
					case TagTypes.Double: values = tag.GetTagDouble(); break;
					case TagTypes.Rational: case TagTypes.Srational:
						int[] parts = tag.GetTagInt32();
						float[] ratios = new float[parts.Length / 2];
						for (int i = 0; i < ratios.Length; i++)
							ratios[i] = parts[2 * i + 1] == 0 ? 0f : (float)parts[2 * i] / parts[2 * i + 1];
						values = ratios;
						break;
					default: values = tag.GetTagBytes(); break;
				}
				object[] args;
				if (tag.TagType == TagTypes.Ascii)
					args = new object[] { System.Text.Encoding.ASCII.GetString(tag.GetTagBytes()).TrimEnd('\0') };
				else if (field.PassCount)
					args = new object[] { values.Length, values };
				else if (values.Length > 1)
					args = new object[] { values };
				else
				{
					args = new object[values.Length];
					values.CopyTo(args, 0);
				}
				try
				{
					if (!tif.SetField(number, args))
						result = Result.TiffTagAddError;
				}
				catch (Exception)
				{
					result = Result.TiffTagAddError;
				}
			}
			return result;
		}

		#endregion
	}
}
