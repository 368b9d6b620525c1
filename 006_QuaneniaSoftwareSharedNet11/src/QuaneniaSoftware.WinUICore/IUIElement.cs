using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents a user interface element: a control or an element within a control's tree of elements.
	/// </summary>
	public interface IUIElement : ILogicalTreeNode {

		/// <summary>
		/// Gets or sets the visibility of the element.
		/// </summary>
		/// <value>A <see cref="Visibility"/> value.</value>
		Visibility Visibility { get; set; }

		/// <summary>
		/// Returns the child element at a point.
		/// </summary>
		/// <param name="parameters">The <see cref="PointHitTestParameters"/> that give the point.</param>
		/// <returns>A <see cref="PointHitTestResult"/> whose <see cref="HitTestResult.Element"/> is the topmost visible child that contains the point, or <see langword="null"/> if there is none.</returns>
		HitTestResult HitTest(PointHitTestParameters parameters);

	}

}
