namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the start of the current line after its indentation.
	/// </summary>
	public class MoveToLineStartAfterIndentationCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			EditPosition editPosition = context.Selection.EndEditPosition;
			VisualLine displayLine = context.View.DisplayLines.GetRenderInfo(editPosition.Line);
			// A virtual line has no cells, so the caret goes to column 0. Otherwise it goes to the
			// offset of the cell at BreakIndex.
			if (context.View.DisplayLines.IsVirtualLine(editPosition.Line))
				context.Selection.StartEditPosition = new EditPosition(editPosition.Line, 0);
			else 
				context.Selection.StartOffset = displayLine.CellAt(displayLine.BreakIndex).Line;
		}
	}
}
