using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects right one character.
	/// </summary>
	public class SelectRightCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			EditPosition endEditPosition = context.Selection.EndEditPosition;

			// Virtual space, block mode or a virtual line move by line and column; otherwise
			// offsets are used and may cross lines.
			if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block) || context.View.DisplayLines.IsVirtualLine(endEditPosition.Line))
			{
				// Select the virtual space
				if (context.SyntaxEditor.IsSelectionModeEnabled(context.Selection.Mode))
				{
					// On a virtual line without virtual space or block mode the end does not move
					// right at all. The cap allows columns up to 32768.
					if ((context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block)) && (endEditPosition.Character <= 32767))
						context.Selection.EndEditPosition = new EditPosition(endEditPosition.Line, endEditPosition.Character + 1);
				}
			}
			else
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
				{
					int endOffset = context.Selection.EndOffset;
					if (endOffset < context.Document.Length)
					{
						if (context.SyntaxEditor.MoveCaretToNextLineAtLineEnd)
							context.Selection.EndOffset = endOffset + context.View.GetDisplayedCharacterCount(endOffset);
						else
						{
							// Without next-line wrapping, the end stops at the display line's end
							// offset instead of stepping past the line break.
							if (endOffset < context.View.DisplayLines[endEditPosition.Line].EndOffset)
								context.Selection.EndOffset = endOffset + context.View.GetDisplayedCharacterCount(endOffset);
						}
					}
				}
			}
		}
	}
}
