using System;
using System.Drawing;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Provides the base class for a border that is drawn around a rectangle.
	/// </summary>
	public abstract class Border {

		/// <summary>
		/// Occurs when a property of the border has changed.
		/// </summary>
		public event EventHandler PropertyChanged;

		/// <summary>
		/// Initializes a new instance of the <see cref="Border"/> class.
		/// </summary>
		protected Border() {
		}

		/// <summary>
		/// Draws the border just inside the specified bounds.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to draw with.</param>
		/// <param name="bounds">The bounds around which the border is drawn.</param>
		public abstract void Draw(Graphics g, Rectangle bounds);

		/// <summary>
		/// Returns the width of the border on each side.
		/// </summary>
		/// <returns>The width of the border, in pixels.</returns>
		public abstract int GetBorderWidth();

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnPropertyChanged(EventArgs e) {
			// The event field stays null until a handler is added, so it is checked before the
			// call.
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, e);
		}

	}

}
