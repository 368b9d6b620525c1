using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using DorreVik.WinForms.BarcodeXpress5;

namespace Examples
{
	/// <summary>
	/// Reads all barcodes in an image file and prints them; with a text, first writes that text to the file as a
	/// DataMatrix barcode: Examples.exe BarcodeXpress5 &lt;image file&gt; [text]
	/// </summary>
	public static class BarcodeXpress5
	{
		public static void Run(string[] args)
		{
			using (BarcodeXpress barcodeXpress = new BarcodeXpress())
			{
				if (args.Length > 1)
				{
					using (WriterDataMatrix writer = new WriterDataMatrix(barcodeXpress))
					{
						writer.BarcodeValue = args[1];
						writer.CreateBitmap().Save(args[0], ImageFormat.Png);
						Console.WriteLine("wrote " + args[0] + ": DataMatrix " + writer.RowsAndColumnsCreated);
					}
				}
				Result[] results = barcodeXpress.reader.Analyze(Monochrome(new Bitmap(args[0])));
				Console.WriteLine(results.Length + " barcode(s) in " + barcodeXpress.Performance + " ms");
				foreach (Result result in results)
				{
					Console.WriteLine(result.BarcodeName + " at " + result.Area + ": " + result.BarcodeValue);
				}
			}
		}

		// the Reader takes 1-bpp bitmaps: black where a pixel is darker than mid-grey
		private static Bitmap Monochrome(Bitmap image)
		{
			if (image.PixelFormat == PixelFormat.Format1bppIndexed)
			{
				return image;
			}
			Rectangle all = new Rectangle(0, 0, image.Width, image.Height);
			BitmapData source = image.LockBits(all, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			int[] pixels = new int[image.Width * image.Height];
			Marshal.Copy(source.Scan0, pixels, 0, pixels.Length);
			image.UnlockBits(source);
			Bitmap monochrome = new Bitmap(image.Width, image.Height, PixelFormat.Format1bppIndexed);
			BitmapData target = monochrome.LockBits(all, ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
			byte[] bits = new byte[target.Stride * image.Height];
			for (int i = 0; i < pixels.Length; i++)
			{
				Color c = Color.FromArgb(pixels[i]);
				if (c.R + c.G + c.B >= 384)
				{
					bits[i / image.Width * target.Stride + i % image.Width / 8] |= (byte)(0x80 >> (i % image.Width % 8));
				}
			}
			Marshal.Copy(bits, 0, target.Scan0, bits.Length);
			monochrome.UnlockBits(target);
			return monochrome;
		}
	}
}
