using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides data for the <see cref="SyntaxEditor.SelectionChanged"/> event.
	/// </summary>
	public class SelectionEventArgs : EventArgs {

		private Selection selection;
		private EditPositionRange repaintEditPositionRange;
		/// <summary>
		/// Both positions stay Empty, and the end column 0, until SetPositions is called; the
		/// constructor does not set them.
		/// </summary>
		private DocumentPosition oldEndDocumentPosition = DocumentPosition.Empty;
		private DocumentPosition endDocumentPosition = DocumentPosition.Empty;
		private int endColumn;

		/// <summary>
		/// Initializes a new instance of the <c>SelectionEventArgs</c> class.
		/// </summary>
		/// <param name="selection">The <see cref="Selection"/> that changed.</param>
		/// <param name="repaintEditPositionRange">The range of edit positions that must be repainted.</param>
		public SelectionEventArgs(Selection selection, EditPositionRange repaintEditPositionRange) {
			// The repaint range may be Empty when an event is forced on resume without any change.
			this.selection = selection;
			this.repaintEditPositionRange = repaintEditPositionRange;
		}

		/// <summary>
		/// Gets the <see cref="Selection"/> that changed.
		/// </summary>
		public Selection Selection {
			get { return selection; }
		}

		/// <summary>
		/// Gets or sets the range of edit positions that must be repainted.
		/// </summary>
		public EditPositionRange RepaintEditPositionRange {
			get { return repaintEditPositionRange; }
			// Settable, so the repaint range can be changed after the arguments are created.
			set { repaintEditPositionRange = value; }
		}

		/// <summary>
		/// Gets the document position of the selection end before the change.
		/// </summary>
		public DocumentPosition OldEndDocumentPosition {
			get { return oldEndDocumentPosition; }
		}

		/// <summary>
		/// Gets the document position of the selection end (the caret).
		/// </summary>
		public DocumentPosition EndDocumentPosition {
			get { return endDocumentPosition; }
		}

		/// <summary>
		/// Gets the display column of the selection end (the caret).
		/// </summary>
		public int EndColumn {
			get { return endColumn; }
		}

		/// <summary>
		/// Sets the positions that describe the change.
		/// </summary>
		/// <param name="oldEndDocumentPosition">The document position of the selection end before the change.</param>
		/// <param name="endDocumentPosition">The document position of the selection end.</param>
		/// <param name="endColumn">The display column of the selection end.</param>
		internal void SetPositions(DocumentPosition oldEndDocumentPosition, DocumentPosition endDocumentPosition, int endColumn) {
			this.oldEndDocumentPosition = oldEndDocumentPosition;
			this.endDocumentPosition = endDocumentPosition;
			this.endColumn = endColumn;
		}

	}

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.SelectionChanged"/> event.
	/// </summary>
	public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

}
