using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects to line start.
	/// </summary>
	public class SelectToLineStartCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			EditPosition endEditPosition = context.Selection.EndEditPosition;
			VisualLine visualLine = context.View.DisplayLines.GetRenderInfo(endEditPosition.Line);
			int indentationWidth = visualLine.BreakIndex;

			if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block) || (context.View.DisplayLines.IsVirtualLine(endEditPosition.Line)))
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(context.Selection.Mode))
				{
					// Repeated use toggles. If the end is already at the indentation column it
					// goes to column 0; otherwise it goes to the indentation column. Example: with
					// indentation 4, an end at 4 goes to 0, and an end at 0 or 10 goes to 4.
					if (endEditPosition.Character == indentationWidth)
						context.Selection.EndEditPosition = new EditPosition(endEditPosition.Line, 0);
					else
						context.Selection.EndEditPosition = new EditPosition(endEditPosition.Line, indentationWidth);
				}
			}
			else
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
				{
					// The same toggle applies in stream mode, with the line's start offset
					// standing for column 0.
					if (endEditPosition.Character == indentationWidth)
						context.Selection.EndOffset = visualLine.StartOffset;
					else
						context.Selection.EndOffset = visualLine.CellAt(indentationWidth).Line;
				}
			}
		}
	}
}
