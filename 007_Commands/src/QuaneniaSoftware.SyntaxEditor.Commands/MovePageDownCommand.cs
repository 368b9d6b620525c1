namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret down one page.
	/// </summary>
	public class MovePageDownCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			int newLine = context.Selection.EndEditPosition.Line + context.View.VisibleDisplayLineCount - 1;
			if (context.SyntaxEditor.VirtualSpaceAtDocumentEndEnabled)
				context.View.FirstVisibleDisplayLineIndex += context.View.VisibleDisplayLineCount - 1;
			else {
				if (context.View.DisplayLines.IsVirtualLine(newLine))
					newLine = context.View.DisplayLines.Count - 1;
				else
					context.View.FirstVisibleDisplayLineIndex += context.View.VisibleDisplayLineCount - 1;
			}
			if ((context.SyntaxEditor.VirtualSpaceAtLineEndEnabled) || (context.View.DisplayLines.IsVirtualLine(newLine))) 
				context.Selection.ApplyEditPositionRange(new EditPositionRange(new EditPosition(newLine, context.Selection.GetPreferredColumnOffset(newLine))));
			else
				context.Selection.ApplyTextRange(new TextRange(context.Selection.GetClampedLineOffset(newLine)));
		}


	}
}
