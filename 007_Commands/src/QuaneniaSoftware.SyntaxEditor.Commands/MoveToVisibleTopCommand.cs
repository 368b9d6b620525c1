namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the visible top of the view.
	/// </summary>
	public class MoveToVisibleTopCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			if (context.Selection.EndEditPosition.Line != context.View.FirstVisibleDisplayLineIndex) {
				if ((context.SyntaxEditor.VirtualSpaceAtLineEndEnabled) || (context.View.DisplayLines.IsVirtualLine(context.View.FirstVisibleDisplayLineIndex)))
					context.Selection.ApplyEditPositionRange(new EditPositionRange(new EditPosition(context.View.FirstVisibleDisplayLineIndex, context.Selection.GetPreferredColumnOffset(context.View.FirstVisibleDisplayLineIndex))));
				else
					context.Selection.ApplyTextRange(new TextRange(context.Selection.GetClampedLineOffset(context.View.FirstVisibleDisplayLineIndex)));
			}
		}


	}

}
