using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects left one character.
	/// </summary>
	public class SelectLeftCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			EditPosition endEditPosition = context.Selection.EndEditPosition;

			// Virtual space, block mode or a virtual line move by line and column, so the end
			// never crosses into the previous line; otherwise offsets are used.
			if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || context.Selection.Mode == SelectionModes.Block || context.View.DisplayLines.IsVirtualLine(endEditPosition.Line))
			{
				// Select the virtual space
				if (context.SyntaxEditor.IsSelectionModeEnabled(context.Selection.Mode))
				{
					if (endEditPosition.Character > 0)
						context.Selection.EndEditPosition = new EditPosition(endEditPosition.Line, endEditPosition.Character - 1);
				}
			}
			else
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
				{
					int endOffset = context.Selection.EndOffset;
					if (endOffset > 0)
					{
						// Steps back by the displayed width of the preceding character, which may
						// span several offsets. Without line-start wrapping, column 0 stops the
						// move.
						if (context.SyntaxEditor.MoveCaretToPreviousLineAtLineStart)
							context.Selection.EndOffset = endOffset - context.View.GetDisplayedCharacterCount(endOffset - 1);
						else
						{
							if (endEditPosition.Character > 0)
								context.Selection.EndOffset = endOffset - context.View.GetDisplayedCharacterCount(endOffset - 1);
						}
					}
				}
			}
		}
	}
}
