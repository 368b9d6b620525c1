using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Provides helper methods for drawing text, rectangles and images.
	/// </summary>
	public sealed class DrawingHelper {

		/// <summary>
		/// The class holds only static methods, and the private constructor keeps it from being
		/// created.
		/// </summary>
		private DrawingHelper() {
		}

		#region DrawImage
		/// <summary>
		/// Draws an image at its own size with an opacity and a rotation or flip.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to draw on.</param>
		/// <param name="image">The <see cref="Image"/> to draw.</param>
		/// <param name="x">The x-coordinate of the upper left corner.</param>
		/// <param name="y">The y-coordinate of the upper left corner.</param>
		/// <param name="opacity">The opacity, from 0 (transparent) to 1 (opaque).</param>
		/// <param name="rotateFlipType">The <see cref="RotateFlipType"/> to apply to the image.</param>
		public static void DrawImage(Graphics g, Image image, int x, int y, float opacity, RotateFlipType rotateFlipType) {
			// A null image draws nothing instead of throwing.
			if (image == null)
				return;
			Image drawImage = image;
			// RotateFlip changes an image in place, so the work is done on a clone and the
			// caller's image keeps its orientation.
			if (rotateFlipType != RotateFlipType.RotateNoneFlipNone) {
				drawImage = (Image)image.Clone();
				drawImage.RotateFlip(rotateFlipType);
			}
			ImageAttributes attributes = null;
			// At 1 or more no color matrix is used. Below 1, Matrix33 scales each pixel's alpha,
			// so 0.5 halves it and negative values clamp to 0.
			if (opacity < 1f) {
				ColorMatrix matrix = new ColorMatrix();
				matrix.Matrix33 = Math.Max(0f, opacity);
				attributes = new ImageAttributes();
				attributes.SetColorMatrix(matrix);
			}
			// Width and height come from the rotated image because a 90 or 270 degree turn swaps
			// them; a 16x32 image draws as 32x16.
			g.DrawImage(drawImage, new Rectangle(x, y, drawImage.Width, drawImage.Height), 0, 0, drawImage.Width, drawImage.Height, GraphicsUnit.Pixel, attributes);
			if (attributes != null)
				attributes.Dispose();
			// Only the clone made here is disposed. The caller keeps ownership of the image passed
			// in.
			if (drawImage != image)
				drawImage.Dispose();
		}
		#endregion

		#region DrawRectangle
		/// <summary>
		/// Draws the outline of a rectangle inside its bounds.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to draw on.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> to outline.</param>
		/// <param name="pen">The <see cref="Pen"/> to draw with.</param>
		public static void DrawRectangle(Graphics g, Rectangle bounds, Pen pen) {
			// GDI+ outlines one pixel more than the given width and height, so one is taken off to
			// stay inside bounds; 10x10 bounds outline pixels 0 to 9. Empty bounds draw nothing.
			if ((bounds.Width > 0) && (bounds.Height > 0))
				g.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
		}
		#endregion

		#region DrawString
		/// <summary>
		/// Draws text in a color within bounds.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to draw on.</param>
		/// <param name="text">The text to draw.</param>
		/// <param name="font">The <see cref="Font"/> of the text.</param>
		/// <param name="color">The color of the text.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> to draw the text in.</param>
		/// <param name="format">The <see cref="StringFormat"/> that lays out the text.</param>
		public static void DrawString(Graphics g, string text, Font font, Color color, Rectangle bounds, StringFormat format) {
			SolidBrush brush = new SolidBrush(color);
			g.DrawString(text, font, brush, bounds, format);
			brush.Dispose();
		}
		#endregion

		#region GetShortcutTextFromShortcut
		/// <summary>
		/// Returns the text that a menu shows for a shortcut, such as <c>Ctrl+Shift+F</c>.
		/// </summary>
		/// <param name="shortcut">The <see cref="Shortcut"/>.</param>
		/// <returns>The text of the shortcut, or an empty string for <see cref="Shortcut.None"/>.</returns>
		public static string GetShortcutTextFromShortcut(Shortcut shortcut) {
			if (shortcut == Shortcut.None)
				return string.Empty;
			// Shortcut values are Keys combinations, so the cast exposes the modifier bits and the
			// key code.
			Keys keys = (Keys)shortcut;
			string text = string.Empty;
			if ((keys & Keys.Control) == Keys.Control)
				text += "Ctrl+";
			if ((keys & Keys.Shift) == Keys.Shift)
				text += "Shift+";
			if ((keys & Keys.Alt) == Keys.Alt)
				text += "Alt+";
			Keys keyCode = keys & Keys.KeyCode;
			// Digit keys are named D0 to D9, so they are mapped to the digit itself; Keys.D5 gives
			// "5".
			if ((keyCode >= Keys.D0) && (keyCode <= Keys.D9))
				return text + (char)('0' + (keyCode - Keys.D0));
			switch (keyCode) {
				case Keys.Delete:
					return text + "Del";
				case Keys.Insert:
					return text + "Ins";
				default:
					// Any other key shows its enum name, such as F5 or A.
					return text + keyCode.ToString();
			}
		}
		#endregion

		#region GetStringFormat
		/// <summary>
		/// Creates a string format for drawing text.
		/// </summary>
		/// <param name="alignment">The horizontal <see cref="StringAlignment"/>.</param>
		/// <param name="lineAlignment">The vertical <see cref="StringAlignment"/>.</param>
		/// <param name="trimming">The <see cref="StringTrimming"/> of text that does not fit.</param>
		/// <param name="wordWrap">Whether text wraps onto more lines.</param>
		/// <param name="measureTrailingSpaces">Whether trailing spaces count in measuring.</param>
		/// <returns>A new <see cref="StringFormat"/>, to be disposed by the caller.</returns>
		public static StringFormat GetStringFormat(StringAlignment alignment, StringAlignment lineAlignment, StringTrimming trimming, bool wordWrap, bool measureTrailingSpaces) {
			// The format is built from a copy of GenericDefault, so changing it leaves the shared
			// instance unchanged.
			StringFormat format = new StringFormat(StringFormat.GenericDefault);
			format.Alignment = alignment;
			format.LineAlignment = lineAlignment;
			format.Trimming = trimming;
			if (!wordWrap)
				format.FormatFlags |= StringFormatFlags.NoWrap;
			if (measureTrailingSpaces)
				format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			return format;
		}
		#endregion

		#region MeasureString
		/// <summary>
		/// Measures text, rounded up to whole pixels.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to measure with.</param>
		/// <param name="text">The text to measure.</param>
		/// <param name="font">The <see cref="Font"/> of the text.</param>
		/// <param name="format">The <see cref="StringFormat"/> that lays out the text.</param>
		/// <returns>The <see cref="Size"/> of the text.</returns>
		public static Size MeasureString(Graphics g, string text, Font font, StringFormat format) {
			// Measuring from a point gives no layout width, so the text is measured without
			// wrapping to a box.
			SizeF size = g.MeasureString(text, font, new PointF(0, 0), format);
			// Rounding up keeps text drawn at this size from being clipped; 12.2 by 15.6 becomes
			// 13 by 16.
			return new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
		}
		#endregion

	}

}
