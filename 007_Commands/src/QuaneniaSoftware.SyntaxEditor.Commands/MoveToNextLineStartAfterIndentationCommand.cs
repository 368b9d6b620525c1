namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the start of the next line after its indentation.
	/// </summary>
	public class MoveToNextLineStartAfterIndentationCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			int newLine = context.Selection.EndEditPosition.Line + 1;
			// Moving to a virtual line past the document end is allowed only when virtual space at
			// the end is enabled; otherwise the caret stays.
			if (context.View.DisplayLines.IsVirtualLine(newLine)) {
				if (!context.SyntaxEditor.VirtualSpaceAtDocumentEndEnabled)
					return;
			}
			VisualLine displayLine = context.View.DisplayLines.GetRenderInfo(newLine);
			if (context.View.DisplayLines.IsVirtualLine(newLine))
				context.Selection.StartEditPosition = new EditPosition(newLine, 0);
			else 
				context.Selection.StartOffset = displayLine.CellAt(displayLine.BreakIndex).Line;
		}


	}

}
