using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command that deletes selected lines.
    /// </summary>
    public class DeleteLineCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
            context.View.Focus();
            DisplayLineCollection displayLines = context.View.DisplayLines;
            int startOffset = displayLines[context.Selection.FirstEditPosition.Line].StartOffset;
            int endOffset = displayLines[context.Selection.LastEditPosition.Line].EndOffset;

            // Add an extra character if not on the last line
            int extraLength = (context.Selection.LastEditPosition.Line < context.View.DisplayLines.Count - 1 ? 1 : 0);

			TextRange deleteTextRange = new TextRange(startOffset, endOffset + extraLength);
            if (deleteTextRange.IsZeroLength) return;
            context.Document.DeleteTextWithSource(DocumentModificationType.Delete, deleteTextRange.StartOffset, deleteTextRange.Length, DocumentModificationOptions.CheckReadOnly, new System.WeakReference(context.View));
        }
    }
}
