using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents the base class for a fill that blends colors along a line.
	/// </summary>
	public abstract class LinearGradient : BackgroundFill {

		private float angle;
		private Color endColor;
		private BackgroundFillRotationType rotationType;
		private Color startColor;

		/// <summary>
		/// Initializes a new instance of the <see cref="LinearGradient"/> class.
		/// </summary>
		/// <param name="startColor">The color at the start of the gradient.</param>
		/// <param name="endColor">The color at the end of the gradient.</param>
		/// <param name="angle">The angle of the gradient line, in degrees clockwise from the x-axis.</param>
		/// <param name="rotationType">How the gradient is rotated for the side it is drawn on.</param>
		protected LinearGradient(Color startColor, Color endColor, float angle, BackgroundFillRotationType rotationType) {
			this.startColor = startColor;
			this.endColor = endColor;
			this.angle = angle;
			this.rotationType = rotationType;
		}

		#region Properties
		/// <summary>
		/// Gets or sets the angle of the gradient line, in degrees clockwise from the x-axis.
		/// </summary>
		[Category("Appearance"), Description("The angle of the gradient line."), DefaultValue(0f)]
		public float Angle {
			get {
				return this.angle;
			}
			set {
				if (this.angle != value) {
					this.angle = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the color at the end of the gradient.
		/// </summary>
		[Category("Appearance"), Description("The color at the end of the gradient.")]
		public Color EndColor {
			get {
				return this.endColor;
			}
			set {
				if (this.endColor != value) {
					this.endColor = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets how the gradient is rotated for the side it is drawn on.
		/// </summary>
		[Category("Behavior"), Description("How the gradient is rotated for the side it is drawn on."), DefaultValue(BackgroundFillRotationType.None)]
		public BackgroundFillRotationType RotationType {
			get {
				return this.rotationType;
			}
			set {
				if (this.rotationType != value) {
					this.rotationType = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the color at the start of the gradient.
		/// </summary>
		[Category("Appearance"), Description("The color at the start of the gradient.")]
		public Color StartColor {
			get {
				return this.startColor;
			}
			set {
				if (this.startColor != value) {
					this.startColor = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		#endregion

		#region CreateBrush
		/// <summary>
		/// Creates a two color brush over the specified bounds, rotated for the specified sides.
		/// </summary>
		/// <param name="bounds">The <see cref="Rectangle"/> that the gradient spans.</param>
		/// <param name="sides">The <see cref="Sides"/> of the area the fill is drawn on.</param>
		/// <returns>A new <see cref="LinearGradientBrush"/>.</returns>
		protected LinearGradientBrush CreateBrush(Rectangle bounds, Sides sides) {
			// Orientation adds 90 degrees on Left or Right, so a gradient across a horizontal
			// strip runs the same way across a vertical one. Side turns 90 degrees per side
			// clockwise from Top; angle 0 on Bottom becomes 180. Top, and combinations such as
			// All, keep the set angle.
			float rotatedAngle = this.angle;
			if (this.rotationType == BackgroundFillRotationType.Orientation) {
				if ((sides == Sides.Left) || (sides == Sides.Right))
					rotatedAngle += 90;
			}
			else if (this.rotationType == BackgroundFillRotationType.Side) {
				switch (sides) {
					case Sides.Right:
						rotatedAngle += 90;
						break;
					case Sides.Bottom:
						rotatedAngle += 180;
						break;
					case Sides.Left:
						rotatedAngle += 270;
						break;
				}
			}
			// LinearGradientBrush rejects a rectangle with zero width or height, so each is raised
			// to at least 1 pixel.
			Rectangle brushBounds = new Rectangle(bounds.Left, bounds.Top, Math.Max(1, bounds.Width), Math.Max(1, bounds.Height));
			return new LinearGradientBrush(brushBounds, this.startColor, this.endColor, rotatedAngle);
		}
		#endregion

		#region Draw
		/// <summary>
		/// Paints part of the fill of an area.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to paint on.</param>
		/// <param name="drawBounds">The <see cref="Rectangle"/> to paint.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> that the gradient spans.</param>
		public override void Draw(Graphics g, Rectangle drawBounds, Rectangle bounds) {
			// Sides.All leaves the angle unrotated for every rotation type.
			Brush brush = this.GetBrush(bounds, Sides.All);
			g.FillRectangle(brush, drawBounds);
			brush.Dispose();
		}
		#endregion

		#region GetBrush
		/// <summary>
		/// Creates a brush that paints the gradient.
		/// </summary>
		/// <param name="bounds">The <see cref="Rectangle"/> that the gradient spans.</param>
		/// <param name="sides">The <see cref="Sides"/> of the area the fill is drawn on.</param>
		/// <returns>A new <see cref="Brush"/>, to be disposed by the caller.</returns>
		public abstract Brush GetBrush(Rectangle bounds, Sides sides);
		#endregion

		/// <summary>
		/// Returns whether the specified object is a gradient of the same type with the same colors, angle and rotation.
		/// </summary>
		/// <param name="obj">The object to compare.</param>
		/// <returns><c>true</c> if the gradients are equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj) {
			LinearGradient gradient = obj as LinearGradient;
			// The type check makes gradients of different subclasses with the same base values
			// unequal, and keeps Equals symmetric.
			return (gradient != null) && (gradient.GetType() == this.GetType()) && (gradient.startColor == this.startColor) && (gradient.endColor == this.endColor) &&
				(gradient.angle == this.angle) && (gradient.rotationType == this.rotationType);
		}

		/// <summary>
		/// Serves as a hash function for the gradient.
		/// </summary>
		/// <returns>A hash code for the gradient.</returns>
		public override int GetHashCode() {
			// The rotation type is not hashed. Equal gradients still get equal hashes; the only
			// cost is more collisions.
			return this.startColor.GetHashCode() ^ this.endColor.GetHashCode() ^ this.angle.GetHashCode();
		}

	}

}
