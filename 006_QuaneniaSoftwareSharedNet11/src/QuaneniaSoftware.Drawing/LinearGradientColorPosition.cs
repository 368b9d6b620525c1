using System;
using System.ComponentModel;
using System.Drawing;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents a color at a position along a <see cref="MultiColorLinearGradient"/>.
	/// </summary>
	[TypeConverter(typeof(LinearGradientColorPositionConverter))]
	public class LinearGradientColorPosition {

		private Color color;
		private float position;

		/// <summary>
		/// Initializes a new instance of the <see cref="LinearGradientColorPosition"/> class.
		/// </summary>
		public LinearGradientColorPosition() : this(SystemColors.Control, 0.5f) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LinearGradientColorPosition"/> class.
		/// </summary>
		/// <param name="color">The color at the position.</param>
		/// <param name="position">The position along the gradient, from 0 (start) to 1 (end).</param>
		public LinearGradientColorPosition(Color color, float position) {
			this.color = color;
			this.position = position;
		}

		/// <summary>
		/// Gets or sets the color at the position.
		/// </summary>
		[Category("Appearance"), Description("The color at the position.")]
		public Color Color {
			get {
				return this.color;
			}
			set {
				// Changing a color or a position here raises no event. Only assigning the
				// ColorPositions array notifies the gradient's listeners.
				this.color = value;
			}
		}

		/// <summary>
		/// Gets or sets the position along the gradient, from 0 (start) to 1 (end).
		/// </summary>
		[Category("Appearance"), Description("The position along the gradient, from 0 (start) to 1 (end).")]
		public float Position {
			get {
				return this.position;
			}
			set {
				// The setter clamps to 0 through 1, so 1.5 becomes 1 and -0.2 becomes 0.
				this.position = Math.Max(0f, Math.Min(1f, value));
			}
		}

	}

}
