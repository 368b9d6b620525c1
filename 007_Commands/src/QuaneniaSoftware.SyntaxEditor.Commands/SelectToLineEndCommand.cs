using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects to line end (visible end).
	/// </summary>
	public class SelectToLineEndCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			EditPosition endEditPosition = context.Selection.EndEditPosition;
			DisplayLine displayLine = context.View.DisplayLines[endEditPosition.Line];
			// This offset is used only by the continuous-stream branch.
			int lineEndOffset = displayLine.EndOffset;

			// In column mode the end goes to the column equal to the rendered line's cell count,
			// just after its last cell. In stream mode it goes to the display line's end offset.
			if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block) || (context.View.DisplayLines.IsVirtualLine(endEditPosition.Line)))
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(context.Selection.Mode))
				{
					VisualLine visualLine = context.View.DisplayLines.GetRenderInfo(endEditPosition.Line);
					context.Selection.EndEditPosition = new EditPosition(endEditPosition.Line, visualLine.CellCount);
				}
			}
			else
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
					context.Selection.EndOffset = lineEndOffset;
			}
		}
	}
}
