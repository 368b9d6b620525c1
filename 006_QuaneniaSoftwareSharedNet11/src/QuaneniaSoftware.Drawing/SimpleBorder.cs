using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents a border of one of the <see cref="SimpleBorderStyle"/> styles in a color.
	/// </summary>
	[TypeConverter(typeof(SimpleBorderConverter))]
	public class SimpleBorder : Border {

		private Color color;
		private SimpleBorderStyle style;

		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleBorder"/> class.
		/// </summary>
		public SimpleBorder() : this(SimpleBorderStyle.Solid, SystemColors.ControlDark) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleBorder"/> class.
		/// </summary>
		/// <param name="style">The <see cref="SimpleBorderStyle"/> of the border.</param>
		/// <param name="color">The color of the border lines.</param>
		public SimpleBorder(SimpleBorderStyle style, Color color) {
			this.style = style;
			this.color = color;
		}

		#region Properties
		/// <summary>
		/// Gets or sets the color of the border lines.
		/// </summary>
		[Category("Appearance"), Description("The color of the border lines.")]
		public Color Color {
			get {
				return this.color;
			}
			set {
				if (this.color != value) {
					this.color = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the style of the border.
		/// </summary>
		[Category("Appearance"), Description("The style of the border."), DefaultValue(SimpleBorderStyle.Solid)]
		public SimpleBorderStyle Style {
			get {
				return this.style;
			}
			set {
				if (this.style != value) {
					this.style = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		#endregion

		#region Draw
		/// <summary>
		/// Draws the border inside the specified bounds.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to draw on.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> whose edges get the border.</param>
		public override void Draw(Graphics g, Rectangle bounds) {
			// The instance delegates to the static overload, so both paths render identically.
			SimpleBorder.Draw(g, bounds, this.style, this.color);
		}

		/// <summary>
		/// Draws a border inside the specified bounds.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to draw on.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> whose edges get the border.</param>
		/// <param name="style">The <see cref="SimpleBorderStyle"/> of the border.</param>
		/// <param name="color">The color of the border lines; the 3D styles that Windows draws use the system colors.</param>
		public static void Draw(Graphics g, Rectangle bounds, SimpleBorderStyle style, Color color) {
			// An empty or inverted rectangle draws nothing. The pen has not been created yet, so
			// there is nothing to dispose.
			if ((bounds.Width <= 0) || (bounds.Height <= 0))
				return;
			// These are the last pixel column and row inside the bounds; bounds.Right itself is
			// one past the edge.
			int right = bounds.Right - 1;
			int bottom = bounds.Bottom - 1;
			Pen pen = new Pen(color);
			switch (style) {
				case SimpleBorderStyle.Solid:
					// DrawRectangle with a one-pixel pen covers width + 1 pixels, hence width - 1.
					// Example: Left 0, Width 10 paints columns 0 to 9.
					g.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
					break;
				case SimpleBorderStyle.DoubleSolid:
					g.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
					// The inner ring sits one pixel inside the outer one. For a 10-wide bounds at
					// 0, Width - 3 makes it cover columns 1 to 8.
					g.DrawRectangle(pen, bounds.Left + 1, bounds.Top + 1, bounds.Width - 3, bounds.Height - 3);
					break;
				case SimpleBorderStyle.SinglePixelRoundedSolid:
				case SimpleBorderStyle.SinglePixelRoundedTopSolid:
				case SimpleBorderStyle.DoublePixelRoundedSolid:
					// Cut the corners diagonally by one or two pixels
					int cut = (style == SimpleBorderStyle.DoublePixelRoundedSolid ? 2 : 1);
					// The top-only style keeps square bottom corners, so its bottom edge and the
					// lower ends of its sides run full length.
					int bottomCut = (style == SimpleBorderStyle.SinglePixelRoundedTopSolid ? 0 : cut);
					// Each edge stops cut pixels short of the corner; with cut 1 the single corner
					// pixel stays blank.
					g.DrawLine(pen, bounds.Left + cut, bounds.Top, right - cut, bounds.Top);
					g.DrawLine(pen, bounds.Left + bottomCut, bottom, right - bottomCut, bottom);
					g.DrawLine(pen, bounds.Left, bounds.Top + cut, bounds.Left, bottom - bottomCut);
					g.DrawLine(pen, right, bounds.Top + cut, right, bottom - bottomCut);
					if (cut == 2) {
						// With a two-pixel cut, each corner gets one pixel one step in diagonally,
						// so the corner reads as a bevel rather than a gap.
						g.DrawLine(pen, bounds.Left + 1, bounds.Top + 1, bounds.Left + 1, bounds.Top + 1);
						g.DrawLine(pen, right - 1, bounds.Top + 1, right - 1, bounds.Top + 1);
						g.DrawLine(pen, bounds.Left + 1, bottom - 1, bounds.Left + 1, bottom - 1);
						g.DrawLine(pen, right - 1, bottom - 1, right - 1, bottom - 1);
					}
					break;
				case SimpleBorderStyle.Dashed:
				case SimpleBorderStyle.Dotted:
					// Same rectangle geometry as Solid; only the pen's dash pattern differs.
					pen.DashStyle = (style == SimpleBorderStyle.Dashed ? DashStyle.Dash : DashStyle.Dot);
					g.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
					break;
				case SimpleBorderStyle.Raised:
					// The ControlPaint styles ignore the color argument and paint with system
					// colors.
					ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.Raised);
					break;
				case SimpleBorderStyle.Sunken:
					ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.Sunken);
					break;
				case SimpleBorderStyle.RaisedInner:
					ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.RaisedInner);
					break;
				case SimpleBorderStyle.SunkenInner:
					ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.SunkenInner);
					break;
				case SimpleBorderStyle.Bump:
					ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.Bump);
					break;
				case SimpleBorderStyle.Etched:
					ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.Etched);
					break;
				case SimpleBorderStyle.Inset3D:
				case SimpleBorderStyle.ThinRaised3D:
					// The color at the top and left, a lighter (inset) or darker (raised) one at the bottom and right
					Pen otherPen = new Pen(style == SimpleBorderStyle.Inset3D ? SystemColors.ControlLightLight : SystemColors.ControlDark);
					// Top and left use the given color; the top line also claims the top-right
					// pixel.
					g.DrawLine(pen, bounds.Left, bottom, bounds.Left, bounds.Top);
					g.DrawLine(pen, bounds.Left, bounds.Top, right, bounds.Top);
					// Starts one row down, and the bottom line one column in, so the corners
					// shared with the top and left lines keep the given color.
					g.DrawLine(otherPen, right, bounds.Top + 1, right, bottom);
					g.DrawLine(otherPen, bounds.Left + 1, bottom, right, bottom);
					// otherPen exists only in this branch, so it is disposed here; the shared pen
					// is disposed after the switch.
					otherPen.Dispose();
					break;
			}
			// Reached for every style, including None, which matches no case and draws nothing.
			pen.Dispose();
		}
		#endregion

		#region GetBorderWidth
		/// <summary>
		/// Returns the width in pixels of each side of the border.
		/// </summary>
		/// <returns>The width of the border.</returns>
		public override int GetBorderWidth() {
			return SimpleBorder.GetBorderWidth(this.style);
		}

		/// <summary>
		/// Returns the width in pixels of each side of a border of the specified style.
		/// </summary>
		/// <param name="style">The <see cref="SimpleBorderStyle"/> of the border.</param>
		/// <returns>The width of the border.</returns>
		public static int GetBorderWidth(SimpleBorderStyle style) {
			// Keep this list in step with Draw when a style is added; any style not listed counts
			// as 1 pixel per side.
			switch (style) {
				case SimpleBorderStyle.None:
					return 0;
				case SimpleBorderStyle.DoubleSolid:
				case SimpleBorderStyle.DoublePixelRoundedSolid:
				case SimpleBorderStyle.Raised:
				case SimpleBorderStyle.Sunken:
				case SimpleBorderStyle.Bump:
				case SimpleBorderStyle.Etched:
					return 2;
				default:
					return 1;
			}
		}
		#endregion

		/// <summary>
		/// Returns whether the specified object is a <see cref="SimpleBorder"/> of the same style and color.
		/// </summary>
		/// <param name="obj">The object to compare.</param>
		/// <returns><c>true</c> if the borders are equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj) {
			SimpleBorder border = obj as SimpleBorder;
			// Color equality also compares names, so a named color and the same ARGB built with
			// FromArgb make unequal borders.
			return (border != null) && (border.style == this.style) && (border.color == this.color);
		}

		/// <summary>
		/// Serves as a hash function for the border.
		/// </summary>
		/// <returns>A hash code for the border.</returns>
		public override int GetHashCode() {
			// Hashes the same two fields that Equals compares, so equal borders hash alike.
			return this.style.GetHashCode() ^ this.color.GetHashCode();
		}

	}

}
