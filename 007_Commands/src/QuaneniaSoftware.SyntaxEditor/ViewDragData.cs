using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the data that a view adds to a drag operation, so that a drop on a view of the same document can
	/// move the dragged text.
	/// </summary>
	internal class ViewDragData {

		/// <summary>
		/// All three fields are assigned only by the constructor and have no setters, so an
		/// instance describes one drag and never changes afterwards.
		/// </summary>
		private string documentGuid;
		private EditPositionRange editPositionRange;
		private TextRange textRange;

		/// <summary>
		/// Initializes a new instance of the <c>ViewDragData</c> class.
		/// </summary>
		/// <param name="documentGuid">The GUID of the document the text is dragged from.</param>
		/// <param name="editPositionRange">The edit positions of the dragged selection.</param>
		/// <param name="textRange">The text range of the dragged selection.</param>
		internal ViewDragData(string documentGuid, EditPositionRange editPositionRange, TextRange textRange) {
			// Arguments are stored without any check. A null passed here comes back unchanged from
			// the matching getter.
			this.documentGuid = documentGuid;
			this.editPositionRange = editPositionRange;
			this.textRange = textRange;
		}

		/// <summary>
		/// Returns the GUID of the document the text is dragged from.
		/// </summary>
		internal string GetDocumentGuid() {
			return documentGuid;
		}

		/// <summary>
		/// Returns the edit positions of the dragged selection.
		/// </summary>
		internal EditPositionRange GetEditPositionRange() {
			return editPositionRange;
		}

		/// <summary>
		/// Returns the text range of the dragged selection.
		/// </summary>
		internal TextRange GetTextRange() {
			return textRange;
		}

	}

}
