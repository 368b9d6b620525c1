using System;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides the font checks of the font drop-down list, written with managed drawing.
	/// </summary>
	internal sealed class NativeMethods {

		private NativeMethods() {}

		/// <summary>
		/// Returns whether a font cannot be used to draw text (measuring text with it fails).
		/// </summary>
		/// <param name="font">The font to check.</param>
		/// <returns><c>true</c> if the font is unusable; otherwise, <c>false</c>.</returns>
		internal static bool IsFontUnusable(Font font) {
			// A 1x1 bitmap is enough to get a Graphics to measure with. Any exception, or a width
			// of zero or less, marks the font as unusable.
			try {
				using (Bitmap bitmap = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(bitmap))
					return (g.MeasureString("W", font).Width <= 0);
			}
			catch {
				return true;
			}
		}

	}

}
