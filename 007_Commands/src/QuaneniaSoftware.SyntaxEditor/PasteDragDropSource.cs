using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the operation that raised a paste or drag and drop event.
	/// </summary>
	public enum PasteDragDropSource {

		/// <summary>
		/// Text is about to be pasted from the clipboard.
		/// </summary>
		Paste,

		/// <summary>
		/// Text was pasted from the clipboard.
		/// </summary>
		PasteComplete,

		/// <summary>
		/// Data is dragged into a view.
		/// </summary>
		DragEnter,

		/// <summary>
		/// Data is dropped on a view.
		/// </summary>
		DragDrop

	}

}
