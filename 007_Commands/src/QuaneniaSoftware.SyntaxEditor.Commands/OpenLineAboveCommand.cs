namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command that inserts a line terminator at the start of the current line and places the caret on the new line.
    /// </summary>
    public class OpenLineAboveCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
			context.View.Focus();

			EditPosition editPosition = context.Selection.FirstEditPosition;
            bool isVirtualLine = context.View.DisplayLines.IsVirtualLine(editPosition.Line);
            if (isVirtualLine) {
                context.View.ReplaceSelectedText(DocumentModificationType.OpenLine, string.Empty, DocumentModificationOptions.CheckReadOnly | DocumentModificationOptions.NoVirtualCharacterFill);
                return;
            }

			try {
				context.Selection.SuspendEvents();
				if (editPosition.Line == 0) { // Special case at beginning
					context.Selection.StartOffset = 0;
				    context.View.ReplaceSelectedText(DocumentModificationType.OpenLine, "\n", DocumentModificationOptions.CheckReadOnly | DocumentModificationOptions.NoVirtualCharacterFill);
                    context.Selection.StartOffset = 0;
				}
				else {
					context.Selection.StartOffset = context.View.DisplayLines[editPosition.Line].StartOffset;
				    context.View.ReplaceSelectedText(DocumentModificationType.OpenLine, "\n", DocumentModificationOptions.CheckReadOnly | DocumentModificationOptions.NoVirtualCharacterFill);
					context.Selection.StartOffset = context.View.DisplayLines[editPosition.Line].StartOffset;
				}
			}
			finally {
				context.Selection.ResumeEvents();
			}
		}
    }
}
