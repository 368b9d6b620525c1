using System;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor
{

	public partial class Document
	{

		/// <summary>
		/// Applies a modification to the document: raises the changing events (which may cancel it), changes the text,
		/// updates the line start offsets, indicators, outlining nodes and tokens, records the modification for undo,
		/// and raises the changed events.
		/// </summary>
		/// <param name="modification">The <see cref="DocumentModification"/> to apply.</param>
		/// <param name="isUndoRedo">Whether the modification undoes or redoes an earlier one.</param>
		/// <returns><c>true</c> if the modification was applied; otherwise, <c>false</c> if it was cancelled.</returns>
		internal bool fnModify(DocumentModification modification, bool isUndoRedo)
		{
			// A disposed document ignores the modification without raising events.
			if (this.IsDisposed)
				return false;

			int offset = modification.StartOffset;
			int deletedLength = modification.DeletedText.Length;
			string insertedText = modification.InsertedText;
			if ((offset < 0) || (offset + deletedLength > this.stringBuilderLength))
				throw new ArgumentOutOfRangeException("offset", "The modification lies outside of the document.");
			// An empty modification is ignored unless it is a programmatic replacement. So setting
			// the text of an empty document still raises events.
			if ((deletedLength == 0) && (insertedText.Length == 0) && (!modification.HasFlag(DocumentModificationFlags.ProgrammaticTextReplacement)))
				return false;

			DocumentModificationEventArgs e = new DocumentModificationEventArgs(this, modification);
			e.IsProgrammaticTextReplacement = modification.HasFlag(DocumentModificationFlags.ProgrammaticTextReplacement);

			// Let the language, then the handlers, examine or cancel the modification
			this.OnPreTextChanging(e);
			if (this.mySyntaxLanguage != null)
				this.mySyntaxLanguage.OnDocumentPreTextChanging(this, e);
			// The pre-changing handlers run before the language, and both can cancel before the
			// changing events are raised.
			if (e.Cancel)
				return false;
			if (this.mySyntaxLanguage != null)
				this.mySyntaxLanguage.OnDocumentTextChanging(this, e);
			this.OnTextChanging(e);
			if (e.Cancel)
				return false;
			// Undo is notified before the text changes.
			this.undoRedo.OnDocumentModifying(e);

			// Text, lines, tokens, indicators and outlining are updated together under SyncRoot,
			// so readers that lock it see them consistent.
			lock (this.SyncRoot) {
				// Change the text
				if (deletedLength > 0)
					this.sourceStringBuilder.Remove(offset, deletedLength);
				if (insertedText.Length > 0)
					this.sourceStringBuilder.Insert(offset, insertedText);
				this.stringBuilderLength = this.sourceStringBuilder.Length;

				// Update the line start offsets
				this.UpdateLines(modification);
				this.tokens.ProcessDocumentModification(modification);

				// Move the indicators and outlining nodes
				foreach (SpanIndicatorLayer layer in this.spanIndicatorLayers)
					layer.ProcessDocumentModification(modification);
				this.myLineIndicators.ProcessDocumentModification(modification);
				this.outlining.HandleDocumentModification(e);
			}

			// This covers the inserted text; a pure deletion gives a zero-length range at the
			// offset. E.g. "abc" inserted at 10 gives 10..13.
			TextRange dirtyTextRange = new TextRange(offset, modification.InsertionEndOffset);
			if (modification.HasFlag(DocumentModificationFlags.TextReplacement)) {
				// A whole-text replacement discards all tokens and marks the entire document
				// dirty.
				this.tokens.Clear();
				dirtyTextRange = new TextRange(0, this.stringBuilderLength);
			}
			this.lastModificationTextRange = dirtyTextRange;
			modification.SetLexicalParseTextRange(dirtyTextRange);

			// Update the tokens
			if (this.ParsingSuspended)
				this.cachedDirtyTextRange = TextRange.Union(this.cachedDirtyTextRange, dirtyTextRange);
			else if (this.lexicalParsingEnabled)
				dirtyTextRange = this.mySyntaxLanguage.PerformLexicalParse(this, dirtyTextRange, this.tokens);
			e.DirtyTextRange = dirtyTextRange;

			// Record the modification for undo and update the modified flag
			this.undoRedo.OnDocumentModified(e);

			// Let the views update their display lines and selections, then notify the handlers
			this.OnPreTextChanged(e);
			if (this.mySyntaxLanguage != null)
				this.mySyntaxLanguage.OnDocumentTextChanged(this, e);
			this.OnTextChanged(e);

			// Update the semantic data and the outlining
			if (!this.ParsingSuspended) {
				if (this.semanticParsingEnabled) {
					this.mySyntaxLanguage.PerformSemanticParse(this, dirtyTextRange, (e.IsProgrammaticTextReplacement ? SemanticParseFlags.ProgrammaticTextReplacement : SemanticParseFlags.None));
					TextRange outliningTextRange = this.DoAutomaticOutlining(dirtyTextRange, AutomaticOutliningBehavior.PostSemanticParse, modification, e.IsProgrammaticTextReplacement);
					modification.SetOutliningParseTextRange(outliningTextRange);
				}
				else if (this.outlining.Mode == OutliningMode.Automatic)
					this.outlining.Clear();
			}
			return true;
		}

		/// <summary>
		/// Updates the line start offsets for a modification whose text was already changed.
		/// </summary>
		/// <param name="modification">The <see cref="DocumentModification"/> that was applied.</param>
		private void UpdateLines(DocumentModification modification)
		{
			if (modification.HasFlag(DocumentModificationFlags.TextReplacement)) {
				// Rebuild all lines
				this.documentLines.Initialize();
				this.AddLines(1, 0, modification.InsertedText);
				return;
			}

			int startLineIndex = modification.StartLineIndex;

			// Remove the lines whose line terminators were deleted
			for (int index = 0; index < modification.LinesDeleted; index++)
				this.documentLines.RemoveLine(startLineIndex + 1);

			// Move the following lines
			if (startLineIndex + 1 < this.documentLines.Count)
				this.documentLines.SetLineStartOffset(startLineIndex + 1, modification.LengthDelta);

			// Add a line for each inserted line terminator
			this.AddLines(startLineIndex + 1, modification.StartOffset, modification.InsertedText);
		}

		/// <summary>
		/// Inserts a line for each line terminator of inserted text.
		/// </summary>
		/// <param name="lineIndex">The index at which the first new line is inserted.</param>
		/// <param name="offset">The offset at which the text was inserted.</param>
		/// <param name="text">The inserted text.</param>
		private void AddLines(int lineIndex, int offset, string text)
		{
			int index = text.IndexOf('\n');
			while (index != -1) {
				// A new line starts one past its \n; e.g. "ab\ncd" inserted at 10 adds a line
				// starting at 13.
				this.documentLines.InsertLine(lineIndex++, offset + index + 1);
				index = text.IndexOf('\n', index + 1);
			}
		}

	}

}
