using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents a fill that blends two colors along a line, in one of several styles.
	/// </summary>
	[TypeConverter(typeof(TwoColorLinearGradientConverter))]
	public class TwoColorLinearGradient : LinearGradient {

		private float focus;
		private float scale;
		private TwoColorLinearGradientStyle style;

		/// <summary>
		/// Initializes a new instance of the <see cref="TwoColorLinearGradient"/> class.
		/// </summary>
		public TwoColorLinearGradient() : this(SystemColors.ControlLightLight, SystemColors.Control, 0f, TwoColorLinearGradientStyle.Normal) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TwoColorLinearGradient"/> class.
		/// </summary>
		/// <param name="startColor">The color at the start of the gradient.</param>
		/// <param name="endColor">The color at the end of the gradient.</param>
		/// <param name="angle">The angle of the gradient line, in degrees clockwise from the x-axis.</param>
		/// <param name="style">The <see cref="TwoColorLinearGradientStyle"/> of the blend.</param>
		public TwoColorLinearGradient(Color startColor, Color endColor, float angle, TwoColorLinearGradientStyle style) :
			this(startColor, endColor, angle, style, BackgroundFillRotationType.None) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TwoColorLinearGradient"/> class.
		/// </summary>
		/// <param name="startColor">The color at the start of the gradient.</param>
		/// <param name="endColor">The color at the end of the gradient.</param>
		/// <param name="angle">The angle of the gradient line, in degrees clockwise from the x-axis.</param>
		/// <param name="style">The <see cref="TwoColorLinearGradientStyle"/> of the blend.</param>
		/// <param name="rotationType">How the gradient is rotated for the side it is drawn on.</param>
		public TwoColorLinearGradient(Color startColor, Color endColor, float angle, TwoColorLinearGradientStyle style, BackgroundFillRotationType rotationType) :
			this(startColor, endColor, angle, style, 0.5f, 1f, rotationType) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TwoColorLinearGradient"/> class.
		/// </summary>
		/// <param name="startColor">The color at the start of the gradient.</param>
		/// <param name="endColor">The color at the end of the gradient.</param>
		/// <param name="angle">The angle of the gradient line, in degrees clockwise from the x-axis.</param>
		/// <param name="style">The <see cref="TwoColorLinearGradientStyle"/> of the blend.</param>
		/// <param name="focus">Where the end color is strongest for the bump styles, from 0 to 1.</param>
		/// <param name="scale">How strong the end color is at the focus for the bump styles, from 0 to 1.</param>
		/// <param name="rotationType">How the gradient is rotated for the side it is drawn on.</param>
		public TwoColorLinearGradient(Color startColor, Color endColor, float angle, TwoColorLinearGradientStyle style, float focus, float scale, BackgroundFillRotationType rotationType) :
			base(startColor, endColor, angle, rotationType) {
			// Focus and scale are stored as given here; only the Focus and Scale setters clamp
			// them to 0..1.
			this.style = style;
			this.focus = focus;
			this.scale = scale;
		}

		#region Properties
		/// <summary>
		/// Gets or sets where the end color is strongest for the bump styles, from 0 to 1.
		/// </summary>
		[Category("Appearance"), Description("Where the end color is strongest for the bump styles, from 0 to 1.")]
		public float Focus {
			get {
				return this.focus;
			}
			set {
				// The value is clamped before the change check. Setting 1.5 on a focus already at
				// 1 therefore raises no event.
				value = Math.Max(0f, Math.Min(1f, value));
				if (this.focus != value) {
					this.focus = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets how strong the end color is at the focus for the bump styles, from 0 to 1.
		/// </summary>
		[Category("Appearance"), Description("How strong the end color is at the focus for the bump styles, from 0 to 1.")]
		public float Scale {
			get {
				return this.scale;
			}
			set {
				// Clamped the same way as Focus; a negative value becomes 0.
				value = Math.Max(0f, Math.Min(1f, value));
				if (this.scale != value) {
					this.scale = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the style of the blend.
		/// </summary>
		[Category("Appearance"), Description("The style of the blend."), DefaultValue(TwoColorLinearGradientStyle.Normal)]
		[Editor(typeof(TwoColorLinearGradientEditor), typeof(UITypeEditor))]
		public TwoColorLinearGradientStyle Style {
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

		/// <summary>
		/// Creates a copy of the fill.
		/// </summary>
		/// <returns>A new <see cref="BackgroundFill"/> with the same values.</returns>
		public override BackgroundFill Clone() {
			// Passes every stored field, so the copy compares equal to this gradient even when
			// focus or scale came unclamped through the constructor.
			return new TwoColorLinearGradient(this.StartColor, this.EndColor, this.Angle, this.style, this.focus, this.scale, this.RotationType);
		}

		/// <summary>
		/// Paints a two color gradient over part of an area.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to paint on.</param>
		/// <param name="drawBounds">The <see cref="Rectangle"/> to paint.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> that the gradient spans.</param>
		/// <param name="startColor">The color at the start of the gradient.</param>
		/// <param name="endColor">The color at the end of the gradient.</param>
		/// <param name="angle">The angle of the gradient line, in degrees clockwise from the x-axis.</param>
		/// <param name="style">The <see cref="TwoColorLinearGradientStyle"/> of the blend.</param>
		public static void Draw(Graphics g, Rectangle drawBounds, Rectangle bounds, Color startColor, Color endColor, float angle, TwoColorLinearGradientStyle style) {
			// The temporary gradient uses no rotation and the default focus 0.5 and scale 1, which
			// only the bump styles read.
			new TwoColorLinearGradient(startColor, endColor, angle, style).Draw(g, drawBounds, bounds);
		}

		/// <summary>
		/// Creates a brush that paints the gradient.
		/// </summary>
		/// <param name="bounds">The <see cref="Rectangle"/> that the gradient spans.</param>
		/// <param name="sides">The <see cref="Sides"/> of the area the fill is drawn on.</param>
		/// <returns>A new <see cref="Brush"/>, to be disposed by the caller.</returns>
		public override Brush GetBrush(Rectangle bounds, Sides sides) {
			// Each call builds a new brush, and the caller owns and disposes it.
			LinearGradientBrush brush = this.CreateBrush(bounds, sides);
			// Normal matches no case and keeps the brush's default straight two-color blend.
			switch (this.style) {
				case TwoColorLinearGradientStyle.TriangleBump:
					// The end color peaks at focus with strength scale and falls off linearly to
					// the start color at both ends. Example: focus 0.5, scale 1 runs start, end at
					// the middle, start again.
					brush.SetBlendTriangularShape(this.focus, this.scale);
					break;
				case TwoColorLinearGradientStyle.SigmaBellBump:
					// Same peak and strength as the triangle, but the falloff follows a bell
					// curve.
					brush.SetSigmaBellShape(this.focus, this.scale);
					break;
				case TwoColorLinearGradientStyle.AccentTL:
					// Factors 0, 1, 1 at positions 0, 0.5, 1 blend from the start color to the
					// full end color over the first half, then hold the end color. At position
					// 0.25 the factor is 0.5, an even mix.
					Blend blend = new Blend(3);
					blend.Factors = new float[] { 0f, 1f, 1f };
					blend.Positions = new float[] { 0f, 0.5f, 1f };
					brush.Blend = blend;
					break;
			}
			return brush;
		}

		/// <summary>
		/// Returns whether the <see cref="Focus"/> differs from its default.
		/// </summary>
		/// <returns><c>true</c> if the focus should be persisted; otherwise, <c>false</c>.</returns>
		public bool ShouldSerializeFocus() {
			// 0.5 and 1 are the values the shorter constructors pass. Keep these checks in step
			// with them, or a default gets persisted, or a changed value gets dropped.
			return this.focus != 0.5f;
		}

		/// <summary>
		/// Returns whether the <see cref="Scale"/> differs from its default.
		/// </summary>
		/// <returns><c>true</c> if the scale should be persisted; otherwise, <c>false</c>.</returns>
		public bool ShouldSerializeScale() {
			return this.scale != 1f;
		}

		/// <summary>
		/// Returns whether the specified object is a gradient with the same values.
		/// </summary>
		/// <param name="obj">The object to compare.</param>
		/// <returns><c>true</c> if the gradients are equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj) {
			TwoColorLinearGradient gradient = obj as TwoColorLinearGradient;
			// Focus and scale are compared as exact floats.
			return base.Equals(obj) && (gradient.style == this.style) && (gradient.focus == this.focus) && (gradient.scale == this.scale);
		}

		/// <summary>
		/// Serves as a hash function for the gradient.
		/// </summary>
		/// <returns>A hash code for the gradient.</returns>
		public override int GetHashCode() {
			// Focus and scale are left out of the hash. Equal gradients still hash alike, because
			// every field used here is also compared by Equals.
			return base.GetHashCode() ^ this.style.GetHashCode();
		}

	}

}
