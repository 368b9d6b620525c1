using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QuaneniaSoftware.Products.WinUICore {

	/// <summary>
	/// Provides the resources of the WinUICore framework.
	/// </summary>
	public class Resources {

		// The outline of the reverse arrow on a 32 x 32 cursor, with its tip (the hot spot) at the top right
		private static readonly Point[] reverseArrowOutline = {
			new Point(11, 0), new Point(11, 15), new Point(8, 12), new Point(6, 17), new Point(4, 16), new Point(6, 11), new Point(1, 11)
		};

		/// <summary>
		/// Initializes a new instance of the <see cref="Resources"/> class.
		/// </summary>
		public Resources() {
		}

		/// <summary>
		/// Creates a cursor.
		/// </summary>
		/// <param name="cursor">The <see cref="CursorResource"/> to create.</param>
		/// <returns>A new <see cref="Cursor"/>.</returns>
		public Cursor GetCursor(CursorResource cursor) {
			switch (cursor) {
				case CursorResource.ReverseArrow:
					// The hot spot must equal the outline's first point, the arrow tip. Move both
					// together.
					return Resources.CreateCursor(reverseArrowOutline, new Point(11, 0));
				default:
					throw new ArgumentOutOfRangeException("cursor");
			}
		}

		/// <summary>
		/// Creates a monochrome 32 x 32 cursor (in the .cur file format) that shows a polygon filled black with a white outline.
		/// </summary>
		private static Cursor CreateCursor(Point[] outline, Point hotSpot) {
			const int size = 32;
			// 32 * 32 / 8 = 128 bytes, one bit per pixel. Each row is 4 bytes, which already meets
			// the 4-byte row alignment of a bitmap.
			const int maskSize = size * size / 8;
			Bitmap bitmap = new Bitmap(size, size);
			Graphics g = Graphics.FromImage(bitmap);
			// Pixels outside the polygon keep alpha 0 and land in the AND mask as transparent.
			g.Clear(Color.Transparent);
			g.FillPolygon(Brushes.Black, outline);
			g.DrawPolygon(Pens.White, outline);
			g.Dispose();

			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			// CURSORDIR and its one entry
			writer.Write((short)0);
			writer.Write((short)2);
			writer.Write((short)1);
			writer.Write((byte)size);
			writer.Write((byte)size);
			writer.Write((byte)2);
			writer.Write((byte)0);
			writer.Write((short)hotSpot.X);
			writer.Write((short)hotSpot.Y);
			// Image size 40 (header) + 8 (palette) + 2 * 128 (masks) = 304 bytes. Offset 6 + 16 =
			// 22, past the directory and its entry.
			writer.Write(40 + 8 + 2 * maskSize);
			writer.Write(6 + 16);
			// BITMAPINFOHEADER (the height counts the XOR and the AND mask) and the two-colour palette
			writer.Write(40);
			writer.Write(size);
			writer.Write(size * 2);
			writer.Write((short)1);
			writer.Write((short)1);
			writer.Write(0);
			writer.Write(2 * maskSize);
			writer.Write(0);
			writer.Write(0);
			writer.Write(2);
			writer.Write(0);
			writer.Write(0x00000000);
			writer.Write(0x00FFFFFF);
			// XOR mask (1 = white) and AND mask (1 = transparent), bottom-up rows
			byte[] xorMask = new byte[maskSize];
			byte[] andMask = new byte[maskSize];
			for (int y = 0; y < size; y++) {
				for (int x = 0; x < size; x++) {
					Color color = bitmap.GetPixel(x, y);
					// Rows are stored bottom-up. For example, pixel (11, 0) goes to byte (31 * 32
					// / 8) + 1 = 125, bit 0x80 >> 3 = 0x10.
					int index = (size - 1 - y) * size / 8 + x / 8;
					byte bit = (byte)(0x80 >> (x % 8));
					if (color.A < 128)
						andMask[index] |= bit;
					else if (color.R > 127)
						xorMask[index] |= bit;
				}
			}
			bitmap.Dispose();
			writer.Write(xorMask);
			writer.Write(andMask);
			writer.Flush();
			// The stream must be rewound, or the cursor reads from its end.
			stream.Position = 0;
			return new Cursor(stream);
		}

	}

}
