// Stand-in for the SSXICR 4 form recognition engine DorreVik.WinForms.SSXICR4, whose engine is not to be had; only
// what FDLDump and FDLTest call is here. A form definition (FDL) file is read in its plainest text form: one field a
// line, "Name X Y Width Height", the field's name (one word) and its rectangle on the form image in pixels, separated
// by spaces or tabs; empty lines are skipped, any other line is an error. Recognizing a field counts its black pixels
// on the form image (a pixel darker than middle grey is black; the part of the rectangle outside the image is left
// out): the field is filled when more than one pixel in a hundred is black, else blank. The field's pixels are given
// as a black and white packed DIB in global memory.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace DorreVik.WinForms.SSXICR4
{
	/// <summary>
	///		A field of a form definition: its name and its rectangle on the form image.
	/// </summary>
	public class FieldDefinition
	{
		private string name;
		private Rectangle bounds;

		public FieldDefinition(string name, Rectangle bounds)
		{
			this.name = name;
			this.bounds = bounds;
		}

		/// <summary>
		///		Name of the field.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		///		Rectangle of the field on the form image, in pixels.
		/// </summary>
		public Rectangle Bounds
		{
			get { return bounds; }
		}
	}

	/// <summary>
	///		A form definition (FDL) file: the fields of a form.
	/// </summary>
	public class FormDefinition
	{
		private FieldDefinition[] fields;

		/// <summary>
		///		Reads a form definition file.
		/// </summary>
		public FormDefinition(string fileName)
		{
			ArrayList list = new ArrayList();
			string[] lines = File.ReadAllLines(fileName);
			for (int i = 0; i < lines.Length; i++)
			{
				string[] parts = lines[i].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 0)
				{
					continue;
				}
				int x, y, width, height;
				if (parts.Length != 5 || !Int32.TryParse(parts[1], out x) || !Int32.TryParse(parts[2], out y)
					|| !Int32.TryParse(parts[3], out width) || !Int32.TryParse(parts[4], out height))
				{
					throw new FormatException(String.Format("Line {0} of {1} is not a field \"Name X Y Width Height\": {2}", i + 1, fileName, lines[i]));
				}
				list.Add(new FieldDefinition(parts[0], new Rectangle(x, y, width, height)));
			}
			this.fields = (FieldDefinition[])list.ToArray(typeof(FieldDefinition));
		}

		/// <summary>
		///		The fields, in the order of the file.
		/// </summary>
		public FieldDefinition[] Fields
		{
			get { return fields; }
		}
	}

	/// <summary>
	///		The result of recognizing one field on a form image.
	/// </summary>
	public class FieldResult
	{
		private FieldDefinition fieldDefinition;
		private Rectangle area;
		private byte[] bits;
		private int blackPixels;

		internal FieldResult(FieldDefinition field, int[] pixels, int width, int height)
		{
			this.fieldDefinition = field;
			this.area = Rectangle.Intersect(field.Bounds, new Rectangle(0, 0, width, height));
			int stride = (area.Width + 31) / 32 * 4;
			this.bits = new byte[stride * area.Height];
			for (int y = 0; y < area.Height; y++)
			{
				for (int x = 0; x < area.Width; x++)
				{
					int pixel = pixels[(area.Y + y) * width + area.X + x];
					if ((pixel >> 16 & 0xFF) * 299 + (pixel >> 8 & 0xFF) * 587 + (pixel & 0xFF) * 114 < 128000)
					{
						blackPixels++;
						bits[(area.Height - 1 - y) * stride + x / 8] |= (byte)(0x80 >> x % 8);
					}
				}
			}
		}

		/// <summary>
		///		The field recognized.
		/// </summary>
		public FieldDefinition Field
		{
			get { return fieldDefinition; }
		}

		/// <summary>
		///		Number of the field's pixels on the image.
		/// </summary>
		public int Pixels
		{
			get { return area.Width * area.Height; }
		}

		/// <summary>
		///		Number of the field's black pixels.
		/// </summary>
		public int BlackPixels
		{
			get { return blackPixels; }
		}

		/// <summary>
		///		Whether more than one pixel in a hundred of the field is black.
		/// </summary>
		public bool Filled
		{
			get { return blackPixels * 100 > Pixels; }
		}

		/// <summary>
		///		Copies the field's pixels into a new 1-bpp packed DIB in global memory, which the caller frees with
		///		Marshal.FreeHGlobal; zero when no pixel of the field is on the image.
		/// </summary>
		public IntPtr GetFieldImage()
		{
			if (bits.Length == 0)
			{
				return IntPtr.Zero;
			}
			byte[] header = new byte[48];
			BitConverter.GetBytes(40).CopyTo(header, 0);
			BitConverter.GetBytes(area.Width).CopyTo(header, 4);
			BitConverter.GetBytes(area.Height).CopyTo(header, 8);
			BitConverter.GetBytes((short)1).CopyTo(header, 12);
			BitConverter.GetBytes((short)1).CopyTo(header, 14);
			BitConverter.GetBytes(bits.Length).CopyTo(header, 20);
			BitConverter.GetBytes(2).CopyTo(header, 32);
			// colour 0 white, colour 1 black
			header[40] = header[41] = header[42] = 0xFF;
			IntPtr dib = Marshal.AllocHGlobal(header.Length + bits.Length);
			Marshal.Copy(header, 0, dib, header.Length);
			Marshal.Copy(bits, 0, new IntPtr(dib.ToInt64() + header.Length), bits.Length);
			return dib;
		}
	}

	/// <summary>
	///		The SSXICR 4 recognition engine.
	/// </summary>
	public class PICSSXICR
	{
		/// <summary>
		///		Recognizes each field of a form definition on a form image.
		/// </summary>
		public FieldResult[] Recognize(FormDefinition form, Image image)
		{
			int width = image.Width, height = image.Height;
			int[] pixels = new int[width * height];
			using (Bitmap flat = new Bitmap(width, height, PixelFormat.Format32bppArgb))
			{
				using (Graphics graphics = Graphics.FromImage(flat))
				{
					graphics.Clear(Color.White);
					graphics.DrawImage(image, new Rectangle(0, 0, width, height));
				}
				BitmapData data = flat.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
				flat.UnlockBits(data);
			}
			FieldResult[] results = new FieldResult[form.Fields.Length];
			for (int i = 0; i < results.Length; i++)
			{
				results[i] = new FieldResult(form.Fields[i], pixels, width, height);
			}
			return results;
		}
	}
}
