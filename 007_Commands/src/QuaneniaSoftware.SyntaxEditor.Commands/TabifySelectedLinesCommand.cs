using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command that converts all spaces in selected lines to tabs.
    /// </summary>
    public class TabifySelectedLinesCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
			// The range covers whole display lines from the first to the last selected line, so
			// partly selected lines are converted in full.
			TextRange textRange = new TextRange(context.View.DisplayLines[context.Selection.FirstEditPosition.Line].StartOffset, context.View.DisplayLines[context.Selection.LastEditPosition.Line].EndOffset);
			// An empty range, such as one blank line, leaves nothing to convert.
			if (textRange.IsZeroLength) return;
			// The view is passed through a WeakReference, so the modification does not keep it
			// alive.
			context.Document.ReplaceTextWithSource(DocumentModificationType.ConvertSpacesToTabs, textRange.StartOffset, textRange.Length, IndentationHelper.ConvertLeadingSpacesToTabs(context.Document.GetSubstring(textRange, LineTerminator.Newline), context.Document.TabSize, true), DocumentModificationOptions.CheckReadOnly, new System.WeakReference(context.View));
		}
    }
}
