using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that extends the selection up one line.
	/// </summary>
	public class SelectBlockUpCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// Does nothing unless block selection is enabled.
			if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.Block))
			{
				if (context.Selection.EndEditPosition.Line > 0)
					context.Selection.ApplyEditPositionRange(new EditPositionRange(context.Selection.StartEditPosition, new EditPosition(context.Selection.EndEditPosition.Line - 1, context.Selection.GetPreferredColumnOffset(context.Selection.EndEditPosition.Line - 1))), SelectionModes.Block);
			}
		}
	}
}
