using System;
using System.ComponentModel;
using System.Drawing;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents a fill of a single color.
	/// </summary>
	[TypeConverter(typeof(SolidColorBackgroundFillConverter))]
	public class SolidColorBackgroundFill : BackgroundFill {

		private Color color;

		/// <summary>
		/// Initializes a new instance of the <see cref="SolidColorBackgroundFill"/> class.
		/// </summary>
		public SolidColorBackgroundFill() : this(SystemColors.Control) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SolidColorBackgroundFill"/> class.
		/// </summary>
		/// <param name="color">The color of the fill.</param>
		public SolidColorBackgroundFill(Color color) {
			this.color = color;
		}

		/// <summary>
		/// Gets or sets the color of the fill.
		/// </summary>
		[Category("Appearance"), Description("The color of the fill.")]
		public Color Color {
			get {
				return this.color;
			}
			set {
				if (this.color != value) {
					this.color = value;
					// The event fires only on an actual change; assigning the current color again
					// raises nothing.
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Creates a copy of the fill.
		/// </summary>
		/// <returns>A new <see cref="BackgroundFill"/> with the same values.</returns>
		public override BackgroundFill Clone() {
			// Color is a value type, so the copy shares no state with this fill and raises no
			// change event.
			return new SolidColorBackgroundFill(this.color);
		}

		/// <summary>
		/// Paints part of the fill of an area.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to paint on.</param>
		/// <param name="drawBounds">The <see cref="Rectangle"/> to paint.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> of the whole area.</param>
		public override void Draw(Graphics g, Rectangle drawBounds, Rectangle bounds) {
			// A solid color looks the same in any part of the area, so only drawBounds is filled
			// and the whole-area bounds go unused.
			SolidColorBackgroundFill.Draw(g, drawBounds, this.color);
		}

		/// <summary>
		/// Fills a rectangle with a color.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to paint on.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> to fill.</param>
		/// <param name="color">The color of the fill.</param>
		public static void Draw(Graphics g, Rectangle bounds, Color color) {
			// A new brush is created and disposed on every call.
			SolidBrush brush = new SolidBrush(color);
			g.FillRectangle(brush, bounds);
			brush.Dispose();
		}

		/// <summary>
		/// Returns whether the specified object is a <see cref="SolidColorBackgroundFill"/> of the same color.
		/// </summary>
		/// <param name="obj">The object to compare.</param>
		/// <returns><c>true</c> if the fills are equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj) {
			SolidColorBackgroundFill fill = obj as SolidColorBackgroundFill;
			// The exact type check stops a subclass with the same color from comparing equal,
			// which keeps Equals symmetric.
			return (fill != null) && (fill.GetType() == this.GetType()) && (fill.color == this.color);
		}

		/// <summary>
		/// Serves as a hash function for the fill.
		/// </summary>
		/// <returns>A hash code for the fill.</returns>
		public override int GetHashCode() {
			return this.color.GetHashCode();
		}

	}

}
