using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents a fill of two colors in a fine checkered hatch, like the track of a classic scroll bar.
	/// </summary>
	[TypeConverter(typeof(HatchedBackgroundFillConverter))]
	public class HatchedBackgroundFill : BackgroundFill {

		private Color color1;
		private Color color2;

		/// <summary>
		/// Initializes a new instance of the <see cref="HatchedBackgroundFill"/> class.
		/// </summary>
		public HatchedBackgroundFill() : this(SystemColors.ControlLightLight, SystemColors.ScrollBar) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HatchedBackgroundFill"/> class.
		/// </summary>
		/// <param name="color1">The color of the hatch lines.</param>
		/// <param name="color2">The color between the hatch lines.</param>
		public HatchedBackgroundFill(Color color1, Color color2) {
			this.color1 = color1;
			this.color2 = color2;
		}

		/// <summary>
		/// Gets or sets the color of the hatch lines.
		/// </summary>
		[Category("Appearance"), Description("The color of the hatch lines.")]
		public Color Color1 {
			get {
				return this.color1;
			}
			set {
				if (this.color1 != value) {
					this.color1 = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the color between the hatch lines.
		/// </summary>
		[Category("Appearance"), Description("The color between the hatch lines.")]
		public Color Color2 {
			get {
				return this.color2;
			}
			set {
				if (this.color2 != value) {
					this.color2 = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Creates a copy of the fill.
		/// </summary>
		/// <returns>A new <see cref="BackgroundFill"/> with the same values.</returns>
		public override BackgroundFill Clone() {
			return new HatchedBackgroundFill(this.color1, this.color2);
		}

		/// <summary>
		/// Paints part of the fill of an area.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to paint on.</param>
		/// <param name="drawBounds">The <see cref="Rectangle"/> to paint.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> of the whole area.</param>
		public override void Draw(Graphics g, Rectangle drawBounds, Rectangle bounds) {
			// The bounds of the whole area are not used. A hatch brush follows the rendering
			// origin of the Graphics, so separate partial paints line up anyway.
			HatchedBackgroundFill.Draw(g, drawBounds, this.color1, this.color2);
		}

		/// <summary>
		/// Fills a rectangle with a two color hatch.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to paint on.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> to fill.</param>
		/// <param name="color1">The color of the hatch lines.</param>
		/// <param name="color2">The color between the hatch lines.</param>
		public static void Draw(Graphics g, Rectangle bounds, Color color1, Color color2) {
			// Percent50 alternates single pixels of color1 and color2, which gives the fine
			// checkered look.
			HatchBrush brush = new HatchBrush(HatchStyle.Percent50, color1, color2);
			g.FillRectangle(brush, bounds);
			brush.Dispose();
		}

		/// <summary>
		/// Returns whether the specified object is a <see cref="HatchedBackgroundFill"/> with the same colors.
		/// </summary>
		/// <param name="obj">The object to compare.</param>
		/// <returns><c>true</c> if the fills are equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj) {
			HatchedBackgroundFill fill = obj as HatchedBackgroundFill;
			// Equality uses the colors only, which matches what GetHashCode combines.
			return (fill != null) && (fill.color1 == this.color1) && (fill.color2 == this.color2);
		}

		/// <summary>
		/// Serves as a hash function for the fill.
		/// </summary>
		/// <returns>A hash code for the fill.</returns>
		public override int GetHashCode() {
			// Swapping the two colors gives the same hash. Equals still tells such fills apart.
			return this.color1.GetHashCode() ^ this.color2.GetHashCode();
		}

	}

}
