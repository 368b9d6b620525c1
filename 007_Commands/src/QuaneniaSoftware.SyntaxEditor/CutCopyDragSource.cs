using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the source of a cut, copy or drag operation.
	/// </summary>
	public enum CutCopyDragSource {

		/// <summary>
		/// A cut to the clipboard.
		/// </summary>
		Cut,

		/// <summary>
		/// A copy to the clipboard.
		/// </summary>
		Copy,

		/// <summary>
		/// A drag and drop operation.
		/// </summary>
		Drag

	}

}
