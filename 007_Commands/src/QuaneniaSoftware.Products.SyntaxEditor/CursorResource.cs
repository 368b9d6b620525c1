namespace QuaneniaSoftware.Products.SyntaxEditor {

	/// <summary>
	/// Specifies the cursors of the SyntaxEditor assembly.
	/// </summary>
	public enum CursorResource {

		/// <summary>
		/// The cursor shown while an incremental search runs forward.
		/// </summary>
		IncrementalSearchForward,

		/// <summary>
		/// The cursor shown while an incremental search runs backward.
		/// </summary>
		IncrementalSearchBackward

	}

}
