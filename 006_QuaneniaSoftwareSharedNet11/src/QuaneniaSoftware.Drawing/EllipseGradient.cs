using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents a fill that blends from a center color to a surround color over the ellipse that fits the area.
	/// </summary>
	public class EllipseGradient : BackgroundFill {

		private Color centerColor;
		private Color surroundColor;

		/// <summary>
		/// Initializes a new instance of the <see cref="EllipseGradient"/> class.
		/// </summary>
		public EllipseGradient() : this(SystemColors.ControlLightLight, SystemColors.ControlDark) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EllipseGradient"/> class.
		/// </summary>
		/// <param name="centerColor">The color at the center.</param>
		/// <param name="surroundColor">The color at the edge of the ellipse and outside it.</param>
		public EllipseGradient(Color centerColor, Color surroundColor) {
			this.centerColor = centerColor;
			this.surroundColor = surroundColor;
		}

		/// <summary>
		/// Gets or sets the color at the center.
		/// </summary>
		[Category("Appearance"), Description("The color at the center.")]
		public Color CenterColor {
			get {
				return this.centerColor;
			}
			set {
				if (this.centerColor != value) {
					this.centerColor = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the color at the edge of the ellipse and outside it.
		/// </summary>
		[Category("Appearance"), Description("The color at the edge of the ellipse and outside it.")]
		public Color SurroundColor {
			get {
				return this.surroundColor;
			}
			set {
				if (this.surroundColor != value) {
					this.surroundColor = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Creates a copy of the fill.
		/// </summary>
		/// <returns>A new <see cref="BackgroundFill"/> with the same values.</returns>
		public override BackgroundFill Clone() {
			return new EllipseGradient(this.centerColor, this.surroundColor);
		}

		/// <summary>
		/// Paints part of the fill of an area.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to paint on.</param>
		/// <param name="drawBounds">The <see cref="Rectangle"/> to paint.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> that the ellipse fits.</param>
		public override void Draw(Graphics g, Rectangle drawBounds, Rectangle bounds) {
			// The surround color covers all of drawBounds first, because the path brush paints
			// only inside the ellipse and leaves the corners empty.
			SolidColorBackgroundFill.Draw(g, drawBounds, this.surroundColor);
			// With zero or negative size only the flat surround color is drawn.
			if ((bounds.Width <= 0) || (bounds.Height <= 0))
				return;
			GraphicsPath path = new GraphicsPath();
			// The ellipse fits the whole area, not drawBounds, so painting one part at a time
			// still lines up with the full shape.
			path.AddEllipse(bounds);
			PathGradientBrush brush = new PathGradientBrush(path);
			brush.CenterColor = this.centerColor;
			// A single surround color applies to every point on the ellipse edge.
			brush.SurroundColors = new Color[] { this.surroundColor };
			// The caller's clip is saved and restored so narrowing it to drawBounds does not carry
			// over into later drawing.
			Region clip = g.Clip;
			g.SetClip(drawBounds, CombineMode.Intersect);
			g.FillPath(brush, path);
			g.Clip = clip;
			brush.Dispose();
			path.Dispose();
		}

		/// <summary>
		/// Returns whether the specified object is an <see cref="EllipseGradient"/> with the same colors.
		/// </summary>
		/// <param name="obj">The object to compare.</param>
		/// <returns><c>true</c> if the fills are equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj) {
			EllipseGradient fill = obj as EllipseGradient;
			// Equality uses the colors only, which matches what GetHashCode combines.
			return (fill != null) && (fill.centerColor == this.centerColor) && (fill.surroundColor == this.surroundColor);
		}

		/// <summary>
		/// Serves as a hash function for the fill.
		/// </summary>
		/// <returns>A hash code for the fill.</returns>
		public override int GetHashCode() {
			// Swapping the two colors gives the same hash. Equals still tells such fills apart.
			return this.centerColor.GetHashCode() ^ this.surroundColor.GetHashCode();
		}

	}

}
