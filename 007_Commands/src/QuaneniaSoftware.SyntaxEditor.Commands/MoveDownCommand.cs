namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret down one line.
	/// </summary>
	public class MoveDownCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			int newLine = context.Selection.LastEditPosition.Line + 1;
			bool isVirtual = context.View.DisplayLines.IsVirtualLine(newLine);
			if (isVirtual) {

				// Can't go past the document end
				if (!context.SyntaxEditor.VirtualSpaceAtDocumentEndEnabled) {
					newLine = context.View.DisplayLines.Count - 1;
					isVirtual = false;
				}
			}	
			
			if ((isVirtual) || (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled))
				context.Selection.ApplyEditPositionRange(new EditPositionRange(new EditPosition(newLine, context.Selection.GetPreferredColumnOffset(newLine))), SelectionModes.ContinuousStream);
			else
				context.Selection.ApplyTextRange(new TextRange(context.Selection.GetClampedLineOffset(newLine)));
		}
	}

}
