using System.Drawing;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents the parameters of a hit test at a point.
	/// </summary>
	public class PointHitTestParameters {

		private Point point;

		/// <summary>
		/// Initializes a new instance of the <see cref="PointHitTestParameters"/> class.
		/// </summary>
		/// <param name="point">The point to test, in client coordinates of the control.</param>
		public PointHitTestParameters(Point point) {
			// The point is fixed at construction and has no setter, so the same parameters cannot
			// be changed while a test runs.
			this.point = point;
		}

		/// <summary>
		/// Gets the point to test.
		/// </summary>
		/// <value>The point, in client coordinates of the control.</value>
		public Point Point {
			get {
				return this.point;
			}
		}

	}

}
