// Stand-in for the ScanFix 5 component (DorreVik.WinForms.ScanFix5.ScanFix), whose engine is outside code: it holds
// one image as 32-bit pixels and does each cleanup operation as a simple computation on them (ScanFix.Operations.cs);
// the geometric ones (rotate, shear, rescale, zoom, crop) draw with System.Drawing. Black is a gray level under 128.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace DorreVik.WinForms.ScanFix5
{
	/// <summary>An error of the ScanFix component.</summary>
	public class ScanFixException : Exception
	{
		public ScanFixException(string message)
			: base(message)
		{
		}
	}

	/// <summary>The image given cannot be worked on.</summary>
	public class ScanFixUnsupportedImageException : ScanFixException
	{
		public ScanFixUnsupportedImageException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// The licence of the component. The stand-in holds no keys: unlock calls are refused and the component stays
	/// an unlicensed one in the evaluation mode set.
	/// </summary>
	public class License
	{
		internal License()
		{
		}

		/// <summary>Refused: the component stays unlicensed.</summary>
		public static void UnlockControl(int code1, int code2, int code3, int code4)
		{
		}

		/// <summary>Refused: the component stays unlicensed.</summary>
		public void UnlockRuntime(int code1, int code2, int code3, int code4)
		{
		}

		public EvaluationChoice EvaluationMode { get; set; } = EvaluationChoice.Watermark;

		public LicenseChoice LicenseEdition { get; set; }
	}

	/// <summary>
	/// Document image cleanup: load an image, run operations on it, take the result.
	/// </summary>
	public partial class ScanFix : IDisposable
	{
		private readonly License license = new License();
		private int width;
		private int height;
		private int[] pixels;
		private float dpiX = 96;
		private float dpiY = 96;
		// a bitonal image holds only black and white and is given back as a 1-bit image
		private bool bitonal;

		public License License
		{
			get { return license; }
		}

		/// <summary>Write a line to DebugLogFile for each operation.</summary>
		public bool Debug { get; set; }

		public ErrorLevel ErrorLevel { get; set; }

		public string DebugLogFile { get; set; }

		/// <summary>Takes a copy of <paramref name="image" /> to work on.</summary>
		public void FromImage(Image image)
		{
			if (image == null || image.Width == 0 || image.Height == 0)
			{
				throw new ScanFixUnsupportedImageException("No image to work on.");
			}
			using (Bitmap copy = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb))
			{
				using (Graphics g = Graphics.FromImage(copy))
				{
					g.Clear(Color.White);
					g.InterpolationMode = InterpolationMode.NearestNeighbor;
					g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
				}
				Load(copy);
			}
			dpiX = image.HorizontalResolution;
			dpiY = image.VerticalResolution;
			bitonal = image.PixelFormat == PixelFormat.Format1bppIndexed;
			Log("FromImage " + width + "x" + height);
		}

		/// <summary>Returns the image worked on: 1-bit when it is bitonal, else 32-bit.</summary>
		public Image ToImage()
		{
			CheckImage();
			Bitmap image;
			if (bitonal)
			{
				image = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
				BitmapData data = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
				byte[] row = new byte[data.Stride];
				for (int y = 0; y < height; y++)
				{
					Array.Clear(row, 0, row.Length);
					for (int x = 0; x < width; x++)
					{
						if (!IsBlack(pixels[y * width + x]))
						{
							row[x >> 3] |= (byte)(0x80 >> (x & 7));
						}
					}
					Marshal.Copy(row, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row.Length);
				}
				image.UnlockBits(data);
			}
			else
			{
				image = ToArgbBitmap();
			}
			if (dpiX > 0 && dpiY > 0)
			{
				image.SetResolution(dpiX, dpiY);
			}
			// given back decoded from PNG, not as a memory bitmap, so that libgdiplus lets the caller add metadata to it
			MemoryStream png = new MemoryStream();
			image.Save(png, ImageFormat.Png);
			image.Dispose();
			return Image.FromStream(png);
		}

		public void Dispose()
		{
			pixels = null;
		}

		#region Geometric operations
		/// <summary>Rotates the image counter-clockwise by <paramref name="angle" /> degrees; new pixels get <paramref name="padColor" />.</summary>
		public void Rotate(double angle, Color padColor)
		{
			CheckImage();
			Rotate(angle, padColor, false);
			Log("Rotate " + angle);
		}

		private void Rotate(double angle, Color padColor, bool keepSize)
		{
			double radians = angle * Math.PI / 180;
			double cos = Math.Abs(Math.Cos(radians));
			double sin = Math.Abs(Math.Sin(radians));
			int newWidth = keepSize ? width : (int)Math.Round(width * cos + height * sin);
			int newHeight = keepSize ? height : (int)Math.Round(width * sin + height * cos);
			using (Matrix matrix = new Matrix())
			{
				matrix.Translate(newWidth / 2f, newHeight / 2f);
				matrix.Rotate(-(float)angle);
				matrix.Translate(-width / 2f, -height / 2f);
				Draw(newWidth, newHeight, padColor, matrix, false);
			}
		}

		/// <summary>Slants the image: each row moves right by its distance from the top times the tangent of <paramref name="angle" />.</summary>
		public void Shear(double angle, Color padColor)
		{
			CheckImage();
			double tan = Math.Tan(angle * Math.PI / 180);
			int shift = (int)Math.Round(Math.Abs(tan * height));
			using (Matrix matrix = new Matrix(1, 0, (float)tan, 1, tan < 0 ? shift : 0, 0))
			{
				Draw(width + shift, height, padColor, matrix, false);
			}
			Log("Shear " + angle);
		}

		/// <summary>Scales the width by <paramref name="horizontal" /> and the height by <paramref name="vertical" />.</summary>
		public void Rescale(double horizontal, double vertical)
		{
			CheckImage();
			if (horizontal <= 0 || vertical <= 0)
			{
				throw new ScanFixException("Rescale factors must be greater than 0.");
			}
			int newWidth = Math.Max(1, (int)Math.Round(width * horizontal));
			int newHeight = Math.Max(1, (int)Math.Round(height * vertical));
			using (Matrix matrix = new Matrix())
			{
				matrix.Scale(newWidth / (float)width, newHeight / (float)height);
				Draw(newWidth, newHeight, Color.White, matrix, true);
			}
			Log("Rescale " + horizontal + " " + vertical);
		}

		/// <summary>Doubles the width and height, smoothing the edges.</summary>
		public void SmoothZoom()
		{
			CheckImage();
			using (Matrix matrix = new Matrix())
			{
				matrix.Scale(2, 2);
				Draw(width * 2, height * 2, Color.White, matrix, true);
			}
			Log("SmoothZoom");
		}

		/// <summary>Keeps <paramref name="area" /> only; where it lies outside the image it is padded, or cut to the image when padding is not allowed.</summary>
		public void GetRectangle(Rectangle area, Color padColor, bool allowPadding)
		{
			CheckImage();
			if (!allowPadding)
			{
				area.Intersect(new Rectangle(0, 0, width, height));
			}
			if (area.Width <= 0 || area.Height <= 0)
			{
				throw new ScanFixException("The rectangle holds no part of the image.");
			}
			int[] result = new int[area.Width * area.Height];
			int pad = padColor.ToArgb();
			for (int y = 0; y < area.Height; y++)
			{
				for (int x = 0; x < area.Width; x++)
				{
					int sx = area.X + x;
					int sy = area.Y + y;
					result[y * area.Width + x] = sx >= 0 && sy >= 0 && sx < width && sy < height ? pixels[sy * width + sx] : pad;
				}
			}
			pixels = result;
			width = area.Width;
			height = area.Height;
			Log("GetRectangle " + area);
		}

		// draws the image through matrix onto a new canvas of the given size filled with padColor
		private void Draw(int newWidth, int newHeight, Color padColor, Matrix matrix, bool smooth)
		{
			using (Bitmap source = ToArgbBitmap())
			using (Bitmap target = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb))
			{
				using (Graphics g = Graphics.FromImage(target))
				{
					g.Clear(padColor);
					g.InterpolationMode = smooth ? InterpolationMode.HighQualityBilinear : InterpolationMode.NearestNeighbor;
					g.Transform = matrix;
					g.DrawImage(source, new Rectangle(0, 0, width, height));
				}
				Load(target);
			}
			if (bitonal)
			{
				for (int i = 0; i < pixels.Length; i++)
				{
					pixels[i] = IsBlack(pixels[i]) ? Black : White;
				}
			}
		}
		#endregion

		#region Pixels
		private const int Black = unchecked((int)0xFF000000);
		private const int White = unchecked((int)0xFFFFFFFF);

		private static int Gray(int argb)
		{
			return (((argb >> 16) & 0xFF) * 30 + ((argb >> 8) & 0xFF) * 59 + (argb & 0xFF) * 11) / 100;
		}

		private static bool IsBlack(int argb)
		{
			return Gray(argb) < 128;
		}

		private void CheckImage()
		{
			if (pixels == null)
			{
				throw new ScanFixException("No image has been loaded.");
			}
		}

		private void Load(Bitmap bitmap)
		{
			width = bitmap.Width;
			height = bitmap.Height;
			pixels = new int[width * height];
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			for (int y = 0; y < height; y++)
			{
				Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), pixels, y * width, width);
			}
			bitmap.UnlockBits(data);
		}

		private Bitmap ToArgbBitmap()
		{
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			for (int y = 0; y < height; y++)
			{
				Marshal.Copy(pixels, y * width, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), width);
			}
			bitmap.UnlockBits(data);
			return bitmap;
		}

		// black pixels of the image, row by row
		private bool[] Mask()
		{
			bool[] mask = new bool[pixels.Length];
			for (int i = 0; i < mask.Length; i++)
			{
				mask[i] = IsBlack(pixels[i]);
			}
			return mask;
		}

		// writes back the pixels whose colour the mask changed; returns how many
		private int Apply(bool[] mask)
		{
			int changed = 0;
			for (int i = 0; i < mask.Length; i++)
			{
				if (mask[i] != IsBlack(pixels[i]))
				{
					pixels[i] = mask[i] ? Black : White;
					changed++;
				}
			}
			return changed;
		}

		private void Log(string line)
		{
			if (Debug && !String.IsNullOrEmpty(DebugLogFile))
			{
				File.AppendAllText(DebugLogFile, DateTime.Now.ToString("s") + " ScanFix " + line + Environment.NewLine);
			}
		}
		#endregion
	}
}
