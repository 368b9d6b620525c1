namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command that duplicates the current line.
    /// </summary>
    public class DuplicateLineCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
			context.Selection.View.Focus();

			try {
				context.Selection.SuspendEvents();
				// Collapse the selection and move it to the start of the current line
				context.Selection.StartEditPosition = context.Selection.EndEditPosition;
				EditPosition editPosition = context.Selection.EndEditPosition;
				context.Selection.StartEditPosition = new EditPosition(editPosition.Line, 0);

				// Replace selection
				if (context.View.ReplaceSelectedText(DocumentModificationType.DuplicateLine, context.View.CurrentDisplayLine.Text + "\n", DocumentModificationOptions.CheckReadOnly)) context.Selection.StartEditPosition = new EditPosition(editPosition.Line + 1, editPosition.Character);
			}
			finally {
				context.Selection.ResumeEvents();
			}
		}
    }
}
