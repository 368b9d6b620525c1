namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Executes a toggle of editor overwrite mode.
    /// </summary>
    public class ToggleOverwriteModeCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
			context.SyntaxEditor.OverwriteMode = !context.SyntaxEditor.OverwriteMode;
		}
    }
}
