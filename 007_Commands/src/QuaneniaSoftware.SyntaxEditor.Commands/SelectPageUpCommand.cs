using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects up one page.
	/// </summary>
	public class SelectPageUpCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// Calculate the row to select
			int newEndEditPositionRow = context.Selection.EndEditPosition.Line - context.View.VisibleDisplayLineCount + 1;
			if (newEndEditPositionRow < 0)
				newEndEditPositionRow = 0;
			else
				// Handle scrolling the view
				context.View.FirstVisibleDisplayLineIndex -= context.View.VisibleDisplayLineCount - 1;

			// The mode choice matches page down: a column for block mode, virtual space or a
			// virtual line, otherwise a clamped offset.
			if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block) || (context.View.DisplayLines.IsVirtualLine(newEndEditPositionRow)))
			{
				// Try to select new location
				if (context.SyntaxEditor.IsSelectionModeEnabled(context.Selection.Mode))
					context.Selection.ApplyEditPositionRange(new EditPositionRange(context.Selection.StartEditPosition, new EditPosition(newEndEditPositionRow, context.Selection.GetPreferredColumnOffset(newEndEditPositionRow))));
			}
			else
			{
				// Try to select new location
				if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
					context.Selection.ApplyTextRange(new TextRange(context.Selection.StartOffset, context.Selection.GetClampedLineOffset(newEndEditPositionRow)));
			}
		}
	}
}
