using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a class that converts tabs to spaces.
    /// </summary>
    public class ConvertTabsToSpacesCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
			TextRange textRange = (context.Selection.Length > 0 ? context.Selection.TextRange.NormalizedTextRange : context.View.CurrentDisplayLine.TextRange);
			if (textRange.IsZeroLength) return;

			context.Document.ReplaceTextWithSource(DocumentModificationType.ConvertTabsToSpaces, textRange.StartOffset, textRange.Length, IndentationHelper.ConvertLeadingTabsToSpaces(context.Document.GetSubstring(textRange, LineTerminator.Newline), context.Document.TabSize, false), DocumentModificationOptions.CheckReadOnly, new System.WeakReference(context.View));
		}
    }
}
