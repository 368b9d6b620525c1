using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the visible bottom of the view.
	/// </summary>
	public class MoveToVisibleBottomCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			int newLine = context.View.FirstVisibleDisplayLineIndex + context.View.VisibleDisplayLineCount - 1;
			if (!context.SyntaxEditor.VirtualSpaceAtDocumentEndEnabled)
				newLine = Math.Min(context.View.DisplayLines.Count - 1, newLine);
			if (context.Selection.EndEditPosition.Line != newLine) {
				if ((context.SyntaxEditor.VirtualSpaceAtLineEndEnabled) || (context.View.DisplayLines.IsVirtualLine(newLine))) 
					context.Selection.ApplyEditPositionRange(new EditPositionRange(new EditPosition(newLine, context.Selection.GetPreferredColumnOffset(newLine))));
				else
					context.Selection.ApplyTextRange(new TextRange(context.Selection.GetClampedLineOffset(newLine)));
			}
		}


	}

}
