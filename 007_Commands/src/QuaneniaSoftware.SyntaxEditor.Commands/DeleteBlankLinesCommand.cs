using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command that deletes blank lines.
    /// </summary>
    public class DeleteBlankLinesCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
            context.View.Focus();

            int firstLine = context.Selection.FirstEditPosition.Line;
            int lastLine = context.Selection.LastEditPosition.Line;
            
            // If no selection...
            if (context.Selection.Length == 0) {
                // Get the current line
            	DisplayLine displayLine = context.View.CurrentDisplayLine;
            	
            	// If the line is empty or whitespace...
            	if (displayLine.Text.Trim().Length == 0) {
            	    // Handle always a blank last line in the document
                    if (displayLine.Index < context.View.DisplayLines.Count - 1) {
                        // Delete the line
      				    context.Document.DeleteTextWithSource(DocumentModificationType.Delete, displayLine.StartOffset, displayLine.Length + 1, DocumentModificationOptions.CheckReadOnly, new System.WeakReference(context.View));
                    }
                    return;
            	}

                // Search for the blank lines directly above the current line
                int i;
                for (i = displayLine.Index - 1; i >= 0; i--) {
                    if (context.View.DisplayLines[i].Text.Trim().Length > 0) break;
                }

                // Update the first and last lines
                firstLine = i + 1;
                lastLine = displayLine.Index - 1;
                if (firstLine > lastLine) return;
            }
			
			int startOffset = context.View.DisplayLines[firstLine].StartOffset;
			int endOffset = context.View.DisplayLines[lastLine].EndOffset;
            int extraLength = (lastLine < context.View.DisplayLines.Count - 1 ? 1 : 0);
            TextRange deleteTextRange = new TextRange(startOffset, endOffset + extraLength);
            if (deleteTextRange.IsZeroLength) return;
			string oldText = context.Document.GetSubstring(deleteTextRange);
			if (!IndentationHelper.RemoveTrailingBlankLines(ref oldText)) return;
			context.Document.ReplaceTextWithSource(DocumentModificationType.Delete, deleteTextRange.StartOffset, deleteTextRange.Length, oldText, DocumentModificationOptions.CheckReadOnly, new System.WeakReference(context.View));
        }
    }
}
