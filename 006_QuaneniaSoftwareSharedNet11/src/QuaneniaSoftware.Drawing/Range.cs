using System;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents a range of integer values from a minimum to a maximum.
	/// </summary>
	public struct Range {

		/// <summary>
		/// No ordering is enforced. Min may exceed max until Normalize is called, and Length is
		/// negative in the meantime.
		/// </summary>
		private int min;
		private int max;

		/// <summary>
		/// Gets a <see cref="Range"/> whose minimum and maximum are zero.
		/// </summary>
		public static readonly Range Empty = new Range(0, 0);

		/// <summary>
		/// Initializes a new instance of the <see cref="Range"/> structure.
		/// </summary>
		/// <param name="min">The minimum value.</param>
		/// <param name="max">The maximum value.</param>
		public Range(int min, int max) {
			this.min = min;
			this.max = max;
		}

		/// <summary>
		/// Gets the difference between the maximum and the minimum.
		/// </summary>
		/// <value>The length of the range; negative if the range is not normalized.</value>
		public int Length {
			get {
				// Example: Min 7, Max 3 gives -4; after Normalize it gives 4.
				return this.max - this.min;
			}
		}

		/// <summary>
		/// Gets or sets the maximum value.
		/// </summary>
		/// <value>The maximum value.</value>
		public int Max {
			get {
				return this.max;
			}
			set {
				this.max = value;
			}
		}

		/// <summary>
		/// Gets or sets the minimum value.
		/// </summary>
		/// <value>The minimum value.</value>
		public int Min {
			get {
				return this.min;
			}
			set {
				this.min = value;
			}
		}

		/// <summary>
		/// Swaps the minimum and the maximum if the minimum is the greater one.
		/// </summary>
		public void Normalize() {
			// Equal ends are left alone; only a strictly greater min triggers the swap.
			if (this.min > this.max) {
				int value = this.min;
				this.min = this.max;
				this.max = value;
			}
		}

		/// <summary>
		/// Returns whether the specified object is a <see cref="Range"/> with the same minimum and maximum.
		/// </summary>
		/// <param name="obj">The object to compare.</param>
		/// <returns><c>true</c> if the ranges are equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj) {
			// Only a boxed Range can match; the comparison is then the field-wise == operator
			// below.
			return (obj is Range) && (this == (Range)obj);
		}

		/// <summary>
		/// Returns a hash code for the range.
		/// </summary>
		/// <returns>A hash code.</returns>
		public override int GetHashCode() {
			// Example: Min 3, Max 5 gives 3 ^ 327680 = 327683. The top 16 bits of max are shifted
			// out, so ranges that differ only there share a hash.
			return this.min ^ (this.max << 16);
		}

		/// <summary>
		/// Returns a string that represents the range.
		/// </summary>
		/// <returns>A string that represents the range.</returns>
		public override string ToString() {
			return "{Min=" + this.min + ",Max=" + this.max + "}";
		}

		/// <summary>
		/// Returns whether two ranges are equal.
		/// </summary>
		public static bool operator ==(Range left, Range right) {
			return (left.min == right.min) && (left.max == right.max);
		}

		/// <summary>
		/// Returns whether two ranges are not equal.
		/// </summary>
		public static bool operator !=(Range left, Range right) {
			return !(left == right);
		}

	}

}
