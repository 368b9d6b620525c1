namespace QuaneniaSoftware.SyntaxEditor.Commands {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Represents a command used to delete the previous character in the <see cref="EditorView"/>.
	/// </summary>
	[ContextMenuDisplayText("&Backspace", "Edit")]
	[ContextMenuGroup("Editing")]
	[DefaultKeyboardDisplayText("Deletes the previous character in the control")]
	[DisplayName("Backspace")]
	[ImageIndex("Backspace")]
	[Shortcut(Keys.Back), Shortcut(Keys.Shift | Keys.Back)]
	public class BackspaceCommand : EditCommand {

		/// <summary>
		/// Executes the <see cref="EditCommand"/>.
		/// </summary>
		/// <param name="context">A <see cref="EditCommandContext"/> that indicates the context under which the command is being executed.</param>
		public override void Execute(EditCommandContext context) {
			// Ensure the view has focus
			context.View.Focus();

			TextRange selectionTextRange = context.Selection.TextRange;
			TextRange normalizedSelectionTextRange = selectionTextRange.NormalizedTextRange;
			// The range can be empty while the selection is not zero length. In that case the
			// selection only collapses to its first position and no text is deleted.
			if (normalizedSelectionTextRange.Length == 0) {
				if (context.Selection.IsZeroLength) {

					// Check for the start of the document
					if (normalizedSelectionTextRange.EndOffset == 0)
						return;

					// Perform backspace when virtual space is in affect
					string text = context.View.GetPaddingText(context.Selection.EndEditPosition, true);
					// Non-empty padding means the caret sits in virtual space past the line end.
					// Only the caret moves, and no text is deleted.
					if (text != string.Empty) {
						VisualLine visualLine = context.View.DisplayLines.GetRenderInfo(context.Selection.StartEditPosition.Line);
						int firstLineChar = visualLine.CellCount;
						int startChar = context.Selection.StartEditPosition.Character;
						// Padding that ends in a tab backs up a whole tab width, clamped to the
						// line's cell count. With 8 cells, caret at 10 and tab size 4, the result
						// is max(8, 6) = 8.
						int backspaceCount = (text.EndsWith("\t") ? context.Document.TabSize : 1);
						context.Selection.StartEditPosition = new EditPosition(context.Selection.StartEditPosition.Line, Math.Max(firstLineChar, startChar - backspaceCount));
						return;
					}
						
					// Defer to the document
					context.Document.DeleteTextWithSource(DocumentModificationType.Delete, normalizedSelectionTextRange.EndOffset - 1, 1, DocumentModificationOptions.CheckReadOnly, new System.WeakReference(context.View));
				}
				else
					context.Selection.StartEditPosition = context.Selection.FirstEditPosition;

				return;
			}

			// Delete the selected text
			context.View.DeleteSelectedText(DocumentModificationType.Delete, DocumentModificationOptions.CheckReadOnly);
		}
	}
}
