namespace QuaneniaSoftware.SyntaxEditor.Commands {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Represents a command used to delete to the previous word in the <see cref="EditorView"/>.
	/// </summary>
	[DefaultKeyboardDisplayText("Deletes the previous word in the control")]
	[DisplayName("Backspace To Previous Word")]
	[Shortcut(Keys.Control | Keys.Back)]
	public class BackspaceToPreviousWordCommand : EditCommand {

		/// <summary>
		/// Executes the <see cref="EditCommand"/>.
		/// </summary>
		/// <param name="context">A <see cref="EditCommandContext"/> that indicates the context under which the command is being executed.</param>
		public override void Execute(EditCommandContext context) {
			// Ensure the view has focus
			context.View.Focus();

			// Check if there is a selection
			TextRange normalizedSelectionTextRange = context.Selection.TextRange.NormalizedTextRange;
			if (normalizedSelectionTextRange.Length == 0) {
				if (context.Selection.IsZeroLength) {
					
					// Check if at virtual space
					if (context.View.DisplayLines.IsVirtualLine(context.Selection.EndEditPosition.Line)) {
						context.Selection.StartEditPosition = new EditPosition(context.Selection.EndEditPosition.Line, 0);
						return;
					}
					
					// Check if at beginning of document
					if (normalizedSelectionTextRange.EndOffset == 0)
						return;
						
					// Select to the previous word start
					int textStartOffset = context.View.FindPreviousWordStart();
					context.Document.DeleteTextWithSource(DocumentModificationType.Delete, textStartOffset, normalizedSelectionTextRange.EndOffset - textStartOffset, DocumentModificationOptions.CheckReadOnly, new System.WeakReference(context.View));
					return;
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
