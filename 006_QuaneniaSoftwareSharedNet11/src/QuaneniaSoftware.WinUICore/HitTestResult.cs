namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents the result of a hit test on a user interface element.
	/// </summary>
	public class HitTestResult {

		private IUIElement element;

		/// <summary>
		/// Initializes a new instance of the <see cref="HitTestResult"/> class.
		/// </summary>
		/// <param name="element">The <see cref="IUIElement"/> that was hit; the value can be <see langword="null"/>.</param>
		public HitTestResult(IUIElement element) {
			// Null means that no child element was hit.
			this.element = element;
		}

		/// <summary>
		/// Gets the element that was hit.
		/// </summary>
		/// <value>The child <see cref="IUIElement"/> that was hit, or <see langword="null"/> if no child was hit.</value>
		public IUIElement Element {
			get {
				return this.element;
			}
		}

	}

}
