using System.Drawing;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents the result of a hit test at a point.
	/// </summary>
	public class PointHitTestResult : HitTestResult {

		private Point point;

		/// <summary>
		/// Initializes a new instance of the <see cref="PointHitTestResult"/> class.
		/// </summary>
		/// <param name="element">The <see cref="IUIElement"/> that was hit; the value can be <see langword="null"/>.</param>
		/// <param name="point">The point that was tested.</param>
		public PointHitTestResult(IUIElement element, Point point) : base(element) {
			// The element is null when nothing was hit. The tested point is kept anyway, so
			// callers can still see where the test was made.
			this.point = point;
		}

		/// <summary>
		/// Gets the point that was tested.
		/// </summary>
		/// <value>The point, in client coordinates of the control.</value>
		public Point Point {
			get {
				return this.point;
			}
		}

	}

}
