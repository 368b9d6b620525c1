using System;
using System.ComponentModel;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents the space inside each side of a rectangle.
	/// </summary>
	[TypeConverter(typeof(PaddingConverter))]
	public struct Padding {

		/// <summary>
		/// All four fields start at zero, so default(Padding) is empty.
		/// </summary>
		private int bottom;
		private int left;
		private int right;
		private int top;

		/// <summary>
		/// Initializes a new instance of the <see cref="Padding"/> structure with the same padding on each side.
		/// </summary>
		/// <param name="all">The padding of each side.</param>
		public Padding(int all) : this(all, all, all, all) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Padding"/> structure.
		/// </summary>
		/// <param name="left">The padding of the left side.</param>
		/// <param name="top">The padding of the top side.</param>
		/// <param name="right">The padding of the right side.</param>
		/// <param name="bottom">The padding of the bottom side.</param>
		public Padding(int left, int top, int right, int bottom) {
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		/// <summary>
		/// Gets or sets the padding of each side; -1 when the sides differ.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		public int All {
			get {
				// Sides that differ give -1, but so do four sides of -1; check AllSidesEqual to
				// tell these two cases apart.
				return (this.AllSidesEqual ? this.left : -1);
			}
			set {
				this.left = value;
				this.top = value;
				this.right = value;
				this.bottom = value;
			}
		}

		/// <summary>
		/// Gets whether each side has the same padding.
		/// </summary>
		[Browsable(false)]
		public bool AllSidesEqual {
			get {
				return (this.left == this.top) && (this.left == this.right) && (this.left == this.bottom);
			}
		}

		/// <summary>
		/// Gets or sets the padding of the bottom side.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		public int Bottom {
			// RefreshProperties.All makes a property grid reread every property after one side
			// changes, because All depends on all four sides.
			get {
				return this.bottom;
			}
			set {
				this.bottom = value;
			}
		}

		/// <summary>
		/// Gets whether there is no padding on any side.
		/// </summary>
		[Browsable(false)]
		public bool IsEmpty {
			get {
				// True only when all four sides are zero; equal nonzero sides are not empty.
				return this.AllSidesEqual && (this.left == 0);
			}
		}

		/// <summary>
		/// Gets or sets the padding of the left side.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		public int Left {
			get {
				return this.left;
			}
			set {
				this.left = value;
			}
		}

		/// <summary>
		/// Gets or sets the padding of the right side.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		public int Right {
			get {
				return this.right;
			}
			set {
				this.right = value;
			}
		}

		/// <summary>
		/// Gets or sets the padding of the top side.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		public int Top {
			get {
				return this.top;
			}
			set {
				this.top = value;
			}
		}

	}

}
