using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a class that converts spaces to tabs.
    /// </summary>
    public class ConvertSpacesToTabsCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
			TextRange textRange = (context.Selection.Length > 0 ? context.Selection.TextRange.NormalizedTextRange : context.View.CurrentDisplayLine.TextRange);
			if (textRange.IsZeroLength) return;

    		context.Document.ReplaceTextWithSource(DocumentModificationType.ConvertSpacesToTabs, textRange.StartOffset, textRange.Length, IndentationHelper.ConvertLeadingSpacesToTabs(context.Document.GetSubstring(textRange, LineTerminator.Newline), context.Document.TabSize, false), DocumentModificationOptions.CheckReadOnly, new System.WeakReference(context.View));
		}
    }
}
