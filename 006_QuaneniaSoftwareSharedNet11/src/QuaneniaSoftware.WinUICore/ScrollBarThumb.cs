using System.Windows.Forms;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents the thumb of a <see cref="ScrollBar"/>, which can be dragged to scroll.
	/// </summary>
	public class ScrollBarThumb : UIElement {

		/// <summary>
		/// Initializes a new instance of the <see cref="ScrollBarThumb"/> class.
		/// </summary>
		internal ScrollBarThumb() {
		}

		/// <summary>
		/// Gets the scroll bar that owns the thumb.
		/// </summary>
		/// <value>The owner <see cref="ScrollBar"/>.</value>
		public ScrollBar ScrollBar {
			get {
				// Null while the thumb is outside a scroll bar, so the handlers check it before
				// use.
				return this.Parent as ScrollBar;
			}
		}

		/// <summary>
		/// Starts dragging the thumb.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e) {
			// The coordinates come unchanged from the control, so they are client coordinates of
			// the control, not offsets within the thumb.
			if ((e.Button == MouseButtons.Left) && (this.ScrollBar != null))
				this.ScrollBar.StartThumbDrag(e.X, e.Y);
		}

		/// <summary>
		/// Moves the thumb with the mouse while it is dragged.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e) {
			// No button is checked here, so DragThumb is also called for moves with no button
			// down.
			if (this.ScrollBar != null)
				this.ScrollBar.DragThumb(e.X, e.Y);
		}

		/// <summary>
		/// Draws the thumb through the renderer of the scroll bar.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnRender(PaintEventArgs e) {
			if ((this.ScrollBar != null) && (this.ScrollBar.Renderer != null))
				this.ScrollBar.Renderer.DrawScrollBarThumb(e, this.Bounds, this);
		}

	}

}
