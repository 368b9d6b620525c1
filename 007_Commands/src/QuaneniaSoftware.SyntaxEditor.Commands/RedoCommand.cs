namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command to redo the previous undone item in the undo stack.
    /// </summary>
    public class RedoCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
            context.View.Focus();
            if (context.Document.ReadOnly) return;
            context.Document.UndoRedo.Redo();
        }
    }
}
