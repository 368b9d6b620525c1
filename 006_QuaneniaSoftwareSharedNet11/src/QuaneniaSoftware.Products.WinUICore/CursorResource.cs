namespace QuaneniaSoftware.Products.WinUICore {

	/// <summary>
	/// Enumerates the cursors that the WinUICore framework provides.
	/// </summary>
	public enum CursorResource {

		/// <summary>
		/// An arrow that points up and to the right (used over the selection margin of an editor).
		/// </summary>
		ReverseArrow,

	}

}
