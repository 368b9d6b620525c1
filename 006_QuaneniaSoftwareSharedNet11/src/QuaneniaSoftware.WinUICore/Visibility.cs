namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Enumerates the visibility states of a user interface element.
	/// </summary>
	public enum Visibility {

		/// <summary>
		/// The element is shown.
		/// </summary>
		Visible,

		/// <summary>
		/// The element is not shown and takes no part in hit testing.
		/// </summary>
		Collapsed,

	}

}
