using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the previous word.
	/// </summary>
	public class MoveToPreviousWordCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			EditPosition editPosition = context.Selection.EndEditPosition;
			if (context.View.DisplayLines.IsVirtualLine(editPosition.Line)) {
				if (editPosition.Character > 0)
					context.Selection.StartEditPosition = new EditPosition(editPosition.Line, editPosition.Character - 1);
			}
			else {
				int charLen = context.View.GetCharacterLength(Math.Max(0, context.Selection.EndOffset - 1));
				if (charLen > 1)		// Special character
					context.Selection.StartOffset = Math.Max(0, context.Selection.EndOffset - charLen);
				else
					context.Selection.StartOffset = context.View.FindPreviousWordStart();
			}
		}


	}

}
