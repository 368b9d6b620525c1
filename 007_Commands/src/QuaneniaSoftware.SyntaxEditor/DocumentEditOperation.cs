using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents one text modification of a <see cref="Document"/> on an undo or redo stack: the text deleted and
	/// the text inserted at an offset, which can be applied backwards (undo) or forwards (redo).
	/// </summary>
	public class DocumentEditOperation : IUndoableModification {

		private DocumentModificationType type;
		private int startOffset;
		private string deletedText;
		private string insertedText;
		private TextRange[] lineRanges;

		/// <summary>
		/// Initializes a new instance of the <c>DocumentEditOperation</c> class for a modification that occurred.
		/// </summary>
		/// <param name="modification">The <see cref="DocumentModification"/> that occurred.</param>
		/// <param name="lineRanges">The ranges that the modification newly marked as changed, or <c>null</c>.</param>
		internal DocumentEditOperation(DocumentModification modification, TextRange[] lineRanges) {
			this.type = modification.Type;
			this.startOffset = modification.StartOffset;
			this.deletedText = modification.DeletedText;
			this.insertedText = modification.InsertedText;
			this.lineRanges = lineRanges;
		}

		/// <summary>
		/// Initializes a new instance of the <c>DocumentEditOperation</c> class that copies another operation, for the
		/// opposite stack.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> the operation applies to.</param>
		/// <param name="operation">The operation to copy.</param>
		internal DocumentEditOperation(Document document, DocumentEditOperation operation) {
			this.type = operation.type;
			this.startOffset = operation.startOffset;
			this.deletedText = operation.deletedText;
			this.insertedText = operation.insertedText;
			// The line range array is shared with the copied operation, not duplicated.
			this.lineRanges = operation.lineRanges;
		}

		/// <summary>
		/// Merges a following modification into this operation, if both are typing at adjacent offsets.
		/// </summary>
		/// <param name="modification">The <see cref="DocumentModification"/> that follows this operation.</param>
		/// <param name="lineRanges">The ranges that the modification newly marked as changed, or <c>null</c>.</param>
		/// <returns><c>true</c> if the modification was merged; otherwise, <c>false</c>.</returns>
		internal bool AddMerge(DocumentModification modification, TextRange[] lineRanges) {
			// Only typing merges with typing, so any other kind of edit always starts a new undo
			// step.
			if ((this.type != DocumentModificationType.Typing) || (modification.Type != DocumentModificationType.Typing))
				return false;
			// Only a pure insertion directly after the text inserted so far is merged. For
			// example, an operation at offset 10 that inserted "ab" accepts the next typing only
			// at offset 12.
			if ((modification.DeletedText.Length != 0) || (modification.StartOffset != this.startOffset + this.insertedText.Length))
				return false;
			// A line break ends the word being typed
			if ((this.insertedText.EndsWith("\n")) || (modification.InsertedText.IndexOf('\n') != -1))
				return false;

			// The deleted text stays that of the first modification, so undoing the merged
			// operation removes all the typed text and restores only that deletion.
			this.insertedText += modification.InsertedText;
			if (lineRanges != null) {
				if (this.lineRanges == null)
					this.lineRanges = lineRanges;
				else {
					// This builds a new array, with the earlier ranges first, instead of writing
					// into the existing one. An array shared with a copied operation is therefore
					// never changed. Duplicate ranges are kept.
					TextRange[] ranges = new TextRange[this.lineRanges.Length + lineRanges.Length];
					this.lineRanges.CopyTo(ranges, 0);
					lineRanges.CopyTo(ranges, this.lineRanges.Length);
					this.lineRanges = ranges;
				}
			}
			return true;
		}

		/// <summary>
		/// Creates the document modification that undoes or redoes the operation.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to modify.</param>
		/// <param name="isUndo">Whether the operation is undone (otherwise redone).</param>
		/// <returns>The <see cref="DocumentModification"/> to apply.</returns>
		internal DocumentModification CreateModification(Document document, bool isUndo) {
			// An undo swaps the two texts: the deleted text is put back in place of the inserted
			// text.
			if (isUndo)
				return new DocumentModification(document, this.type, this.startOffset, this.insertedText, this.deletedText, DocumentModificationFlags.Undo);
			return new DocumentModification(document, this.type, this.startOffset, this.deletedText, this.insertedText, DocumentModificationFlags.Redo);
		}

		/// <summary>
		/// Returns the range that the inserted text of the operation covers.
		/// </summary>
		/// <returns>An array that holds the range.</returns>
		internal TextRange[] GetChangedTextRanges() {
			// For example, start 10 with inserted "abc" gives the range 10 to 13. When nothing was
			// inserted, the range has zero length.
			return new TextRange[] { new TextRange(this.startOffset, this.startOffset + this.insertedText.Length) };
		}

		/// <summary>
		/// Returns the ranges that the operation marked as changed lines.
		/// </summary>
		/// <returns>The ranges, or an empty array.</returns>
		internal TextRange[] GetModifiedTextRanges() {
			// A null field means no ranges. Callers always get an array.
			return (this.lineRanges != null ? this.lineRanges : new TextRange[0]);
		}

		/// <summary>
		/// Gets the text that the operation deleted.
		/// </summary>
		public string DeletedText {
			get { return this.deletedText; }
		}

		/// <summary>
		/// Gets the text that the operation inserted.
		/// </summary>
		public string InsertedText {
			get { return this.insertedText; }
		}

		/// <summary>
		/// Gets the name of the operation.
		/// </summary>
		public string Name {
			get { return DocumentModification.GetLocalizedTypeName(this.type); }
		}

		/// <summary>
		/// Gets the offset at which the operation occurred.
		/// </summary>
		public int StartOffset {
			get { return this.startOffset; }
		}

		/// <summary>
		/// Gets the kind of the operation.
		/// </summary>
		public DocumentModificationType Type {
			get { return this.type; }
		}

	}

}
