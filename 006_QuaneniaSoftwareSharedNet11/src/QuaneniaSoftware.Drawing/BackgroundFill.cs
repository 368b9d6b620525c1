using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents the base class for a fill that paints the background of an area.
	/// </summary>
	[TypeConverter(typeof(QuaneniaSoftware.ComponentModel.ExpandableNullableObjectConverter))]
	[Editor(typeof(QuaneniaSoftware.Drawing.Design.BackgroundFillEditor), typeof(UITypeEditor))]
	public abstract class BackgroundFill {

		/// <summary>
		/// Occurs when a property of the fill changes.
		/// </summary>
		public event EventHandler PropertyChanged;

		/// <summary>
		/// Initializes a new instance of the <see cref="BackgroundFill"/> class.
		/// </summary>
		protected BackgroundFill() {
		}

		#region Clone
		/// <summary>
		/// Creates a copy of the fill.
		/// </summary>
		/// <returns>A new <see cref="BackgroundFill"/> with the same values.</returns>
		public abstract BackgroundFill Clone();
		#endregion

		#region Draw
		/// <summary>
		/// Paints the fill over the specified bounds.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to paint on.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> to fill.</param>
		public void Draw(Graphics g, Rectangle bounds) {
			// Passing the same rectangle twice paints the whole area, with the fill laid out over
			// exactly that area.
			this.Draw(g, bounds, bounds);
		}

		/// <summary>
		/// Paints part of the fill of an area.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to paint on.</param>
		/// <param name="drawBounds">The <see cref="Rectangle"/> to paint.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> of the whole area that the fill is laid out in.</param>
		public abstract void Draw(Graphics g, Rectangle drawBounds, Rectangle bounds);
		#endregion

		#region OnPropertyChanged
		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnPropertyChanged(EventArgs e) {
			// The event field stays null until a handler is added, so it is checked before the
			// call to avoid a NullReferenceException.
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, e);
		}
		#endregion

	}

}
