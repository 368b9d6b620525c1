using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command that deletes all characters from the caret to the start of the current line.
    /// </summary>
    public class DeleteToLineStartCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
            context.View.Focus();
			TextRange deleteTextRange = TextRange.Union(context.Selection.TextRange, new TextRange(context.View.CurrentDisplayLine.StartOffset));
            deleteTextRange.Normalize();
            if (deleteTextRange.IsZeroLength) return;
            context.Document.DeleteTextWithSource(DocumentModificationType.Delete, deleteTextRange.StartOffset, deleteTextRange.Length, DocumentModificationOptions.CheckReadOnly, new System.WeakReference(context.View));
        }
    }
}
