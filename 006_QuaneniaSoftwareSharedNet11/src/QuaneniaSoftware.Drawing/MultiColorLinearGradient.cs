using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents a fill that blends a start color, any number of colors at positions between, and an end color along a line.
	/// </summary>
	public class MultiColorLinearGradient : LinearGradient {

		private LinearGradientColorPosition[] colorPositions;

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiColorLinearGradient"/> class.
		/// </summary>
		public MultiColorLinearGradient() : base(SystemColors.ControlLightLight, SystemColors.ControlDark, 0f, BackgroundFillRotationType.None) {
			// An empty array rather than null lets GetBrush and Clone iterate without null checks.
			this.colorPositions = new LinearGradientColorPosition[0];
		}

		/// <summary>
		/// Gets or sets the colors between the start and the end color.
		/// </summary>
		[Category("Appearance"), Description("The colors between the start and the end color.")]
		[TypeConverter(typeof(LinearGradientColorPositionArrayConverter))]
		public LinearGradientColorPosition[] ColorPositions {
			get {
				return this.colorPositions;
			}
			set {
				// Null is stored as an empty array. The event is raised on every assignment, even
				// of the same array.
				this.colorPositions = (value == null ? new LinearGradientColorPosition[0] : value);
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Creates a copy of the fill.
		/// </summary>
		/// <returns>A new <see cref="BackgroundFill"/> with the same values.</returns>
		public override BackgroundFill Clone() {
			MultiColorLinearGradient gradient = new MultiColorLinearGradient();
			gradient.StartColor = this.StartColor;
			gradient.EndColor = this.EndColor;
			gradient.Angle = this.Angle;
			gradient.RotationType = this.RotationType;
			// Each entry is copied, so editing a color or position in the clone leaves this
			// gradient unchanged.
			gradient.colorPositions = new LinearGradientColorPosition[this.colorPositions.Length];
			for (int index = 0; index < this.colorPositions.Length; index++)
				gradient.colorPositions[index] = new LinearGradientColorPosition(this.colorPositions[index].Color, this.colorPositions[index].Position);
			return gradient;
		}

		/// <summary>
		/// Creates a brush that paints the gradient.
		/// </summary>
		/// <param name="bounds">The <see cref="Rectangle"/> that the gradient spans.</param>
		/// <param name="sides">The <see cref="Sides"/> of the area the fill is drawn on.</param>
		/// <returns>A new <see cref="Brush"/>, to be disposed by the caller.</returns>
		public override Brush GetBrush(Rectangle bounds, Sides sides) {
			LinearGradientBrush brush = this.CreateBrush(bounds, sides);

			// Order the positions between the start and the end color
			SortedList positions = new SortedList();
			foreach (LinearGradientColorPosition colorPosition in this.colorPositions) {
				// Positions at exactly 0 or 1 are skipped because the start and end colors take
				// those places. For duplicate positions the last color wins.
				if ((colorPosition.Position > 0f) && (colorPosition.Position < 1f))
					positions[colorPosition.Position] = colorPosition.Color;
			}
			// The blend gets two extra slots for the start and end colors; middle positions 0.3
			// and 0.7 give 0, 0.3, 0.7, 1.
			ColorBlend blend = new ColorBlend(positions.Count + 2);
			blend.Colors[0] = this.StartColor;
			blend.Positions[0] = 0f;
			for (int index = 0; index < positions.Count; index++) {
				blend.Colors[index + 1] = (Color)positions.GetByIndex(index);
				blend.Positions[index + 1] = (float)positions.GetKey(index);
			}
			blend.Colors[positions.Count + 1] = this.EndColor;
			blend.Positions[positions.Count + 1] = 1f;
			brush.InterpolationColors = blend;
			return brush;
		}

	}

}
