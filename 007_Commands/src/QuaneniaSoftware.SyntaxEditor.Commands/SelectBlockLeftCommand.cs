using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects left one character for all selections.
	/// </summary>
	public class SelectBlockLeftCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.Block))
			{
				// Stops at column 0 so the character index never goes negative. The start position
				// stays anchored, so only the moving corner of the block shifts.
				if (context.Selection.EndEditPosition.Character > 0)
				{
					context.Selection.SelectRange(
						context.Selection.StartEditPosition,
						new EditPosition(context.Selection.EndEditPosition.Line, context.Selection.EndEditPosition.Character - 1),
						SelectionModes.Block);
				}
			}
		}
	}
}
