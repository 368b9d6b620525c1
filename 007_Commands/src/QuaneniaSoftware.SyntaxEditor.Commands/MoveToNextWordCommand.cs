namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the next word.
	/// </summary>
	public class MoveToNextWordCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			EditPosition editPosition = context.Selection.EndEditPosition;
			if (context.View.DisplayLines.IsVirtualLine(editPosition.Line)) {
				if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled) {
					if (editPosition.Character <= 32767)
						context.Selection.StartEditPosition = new EditPosition(editPosition.Line, editPosition.Character + 1);
				}
			}
			else {
				int charLen = context.View.GetCharacterLength(context.Selection.EndOffset);
				if (charLen > 1)		// Special character
					context.Selection.StartOffset = context.Selection.EndOffset + charLen;
				else
					context.Selection.StartOffset = context.View.FindNextWordStart();
			}
		}
	}
}
