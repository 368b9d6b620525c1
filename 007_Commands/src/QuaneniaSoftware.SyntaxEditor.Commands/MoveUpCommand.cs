/*
 * Moves the caret up one display line from the selection's first edit position. A virtual target
 * line is refused unless virtual space at document end is enabled. Otherwise the caret goes to a
 * line-and-column position in continuous stream mode when the target is virtual or line-end
 * virtual space is on, and to a clamped text offset in all other cases.
 */
using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret up one line.
	/// </summary>
	public class MoveUpCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			int newLine = Math.Max(0, context.Selection.FirstEditPosition.Line - 1);
			bool isVirtual = context.View.DisplayLines.IsVirtualLine(newLine);
			if (isVirtual) {
				if (!context.SyntaxEditor.VirtualSpaceAtDocumentEndEnabled)
					return;
			}

			if ((!isVirtual) || (context.SyntaxEditor.VirtualSpaceAtDocumentEndEnabled)) {
				if (isVirtual) {
					// A virtual line has no text offset, so the position is built from line and
					// column rather than from a TextRange.
					context.Selection.ApplyEditPositionRange(new EditPositionRange(new EditPosition(newLine, context.Selection.GetPreferredColumnOffset(newLine))), SelectionModes.ContinuousStream);
				}
				else if (!isVirtual && context.SyntaxEditor.VirtualSpaceAtLineEndEnabled)
					context.Selection.ApplyEditPositionRange(new EditPositionRange(new EditPosition(newLine, context.Selection.GetPreferredColumnOffset(newLine))), SelectionModes.ContinuousStream);
				else
					context.Selection.ApplyTextRange(new TextRange(context.Selection.GetClampedLineOffset(newLine)));
			}
		}
	}
}
