using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects the word at the caret location.
	/// </summary>
	public class SelectWordCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// Can only work in stream mode
			if (!context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
				return;
			// Replaces any existing selection with the range the view reports for the word at the
			// caret.
			context.Selection.SelectRange(context.View.GetCurrentWordTextRange());
		}
	}
}
