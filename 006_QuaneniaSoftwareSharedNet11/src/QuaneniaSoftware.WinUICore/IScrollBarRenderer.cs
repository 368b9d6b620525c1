using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents a renderer that draws a <see cref="ScrollBar"/>.
	/// </summary>
	public interface IScrollBarRenderer : IUIRenderer {

		/// <summary>
		/// Draws the background (the barrel) of a scroll bar.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds of the scroll bar.</param>
		/// <param name="scrollBar">The <see cref="ScrollBar"/> that is drawn.</param>
		void DrawScrollBarBackground(PaintEventArgs e, Rectangle bounds, ScrollBar scrollBar);

		/// <summary>
		/// Draws a button of a scroll bar.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds of the button.</param>
		/// <param name="button">The <see cref="ScrollBarButton"/> that is drawn.</param>
		void DrawScrollBarButton(PaintEventArgs e, Rectangle bounds, ScrollBarButton button);

		/// <summary>
		/// Draws the thumb of a scroll bar.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds of the thumb.</param>
		/// <param name="thumb">The <see cref="ScrollBarThumb"/> that is drawn.</param>
		void DrawScrollBarThumb(PaintEventArgs e, Rectangle bounds, ScrollBarThumb thumb);

	}

}
