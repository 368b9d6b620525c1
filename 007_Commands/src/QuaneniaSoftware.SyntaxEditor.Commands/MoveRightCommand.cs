namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret one visual character to the right.
	/// </summary>
	public class MoveRightCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {

			if (context.Selection.IsZeroLength) {
				EditPosition currentPosition = context.Selection.EndEditPosition;
				if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled) {
					if (currentPosition.Character <= 32767)
						context.Selection.StartEditPosition = new EditPosition(currentPosition.Line, currentPosition.Character + 1);
				}
				else {
					if (!context.View.DisplayLines.IsVirtualLine(currentPosition.Line)) {
						int endOffset = context.Selection.EndOffset;
						if (endOffset < context.Document.Length) {
							if (context.SyntaxEditor.MoveCaretToNextLineAtLineEnd)
								context.Selection.StartOffset = endOffset + context.View.GetCharacterLength(endOffset);
							else if (endOffset < context.View.DisplayLines[currentPosition.Line].EndOffset)
								context.Selection.StartOffset = endOffset + context.View.GetCharacterLength(endOffset);
						}
					}
				}
			}
			else
				context.Selection.CollapseToLast();
		}
	}

}
