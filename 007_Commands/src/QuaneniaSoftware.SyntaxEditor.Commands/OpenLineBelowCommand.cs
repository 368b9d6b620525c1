namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command that inserts a line terminator at the end of the current line and places the caret on the new line.
    /// </summary>
    public class OpenLineBelowCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
			context.View.Focus();

			EditPosition editPosition = context.Selection.LastEditPosition;
			try {
				context.Selection.SuspendEvents();
				if (!context.View.DisplayLines.IsVirtualLine(editPosition.Line)) {
					if (editPosition.Line == context.View.DisplayLines.Count - 1) {
					    // Special case for last line of document
						context.Selection.StartOffset = context.Document.Length;
					}
					else {
						DisplayLine displayLine = context.View.DisplayLines[editPosition.Line];
						context.Selection.StartOffset = displayLine.EndOffset;
					}
				}
				context.View.ReplaceSelectedText(DocumentModificationType.OpenLine, "\n", DocumentModificationOptions.CheckReadOnly | DocumentModificationOptions.NoVirtualCharacterFill);
			}
			finally {
				context.Selection.ResumeEvents();
			}
		}
    }
}
