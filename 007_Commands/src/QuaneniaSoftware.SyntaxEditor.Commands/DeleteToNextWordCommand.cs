using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command that deletes the characters between the current caret position and the start of the next word.
    /// </summary>
    public class DeleteToNextWordCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
            context.View.Focus();
			TextRange normalizedSelection = context.Selection.TextRange.NormalizedTextRange;

			// If text is selected...
			if (normalizedSelection.Length > 0)
				context.View.DeleteSelectedText(DocumentModificationType.Delete, DocumentModificationOptions.CheckReadOnly);
			else {
				// If the selection is empty...
				if (context.Selection.IsZeroLength) {
					if (normalizedSelection.EndOffset < context.Document.Length) {
						string oldText = context.View.GetPaddingText(context.Selection.EndEditPosition, true);
						int endOffset = context.View.FindNextWordStart();
						context.Document.ReplaceTextWithSource(DocumentModificationType.Delete, normalizedSelection.EndOffset, endOffset - normalizedSelection.EndOffset, oldText, DocumentModificationOptions.CheckReadOnly, new System.WeakReference(context.View));
					}
				}
				else {
					context.Selection.StartEditPosition = context.Selection.FirstEditPosition;
				}
			}
		}
    }
}
