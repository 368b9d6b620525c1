using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects to line start at first character after indentation.
	/// </summary>
	public class SelectToLineStartAfterIndentationCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			EditPosition endEditPosition = context.Selection.EndEditPosition;
			VisualLine visualLine = context.View.DisplayLines.GetRenderInfo(endEditPosition.Line);
			// The render info's BreakIndex is taken as the column where indentation ends.
			int indentationWidth = visualLine.BreakIndex;

			// Column mode puts the end edit position at that column. Stream mode first converts
			// the column through CellAt(...).Line and assigns the result as the end offset.
			if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block) || (context.View.DisplayLines.IsVirtualLine(endEditPosition.Line)))
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(context.Selection.Mode))
					context.Selection.EndEditPosition = new EditPosition(endEditPosition.Line, indentationWidth);
			}
			else
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
					context.Selection.EndOffset = visualLine.CellAt(indentationWidth).Line;
			}
		}
	}
}
