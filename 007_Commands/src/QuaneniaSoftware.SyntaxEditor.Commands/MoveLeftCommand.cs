namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret one visual character to the left.
	/// </summary>
	public class MoveLeftCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {

			if (context.Selection.IsZeroLength) {
				EditPosition currentPosition = context.Selection.EndEditPosition;
				if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled) {
					if (currentPosition.Character > 0)
						context.Selection.StartEditPosition = new EditPosition(currentPosition.Line, currentPosition.Character - 1);
				}
				else {
					if (!context.View.DisplayLines.IsVirtualLine(currentPosition.Line)) {
						int offset = context.Selection.EndOffset;
						if (offset > 0) {
							if (context.SyntaxEditor.MoveCaretToPreviousLineAtLineStart)
								context.Selection.StartOffset = offset - context.View.GetCharacterLength(offset - 1);
							else if (currentPosition.Character > 0)
								context.Selection.StartOffset = offset - context.View.GetCharacterLength(offset - 1);
						}
					}
					else if (currentPosition.Character > 0)
						context.Selection.StartEditPosition = new EditPosition(currentPosition.Line, currentPosition.Character - 1);
				}
			}
			else
				context.Selection.CollapseToFirst();
		}


	}

}
