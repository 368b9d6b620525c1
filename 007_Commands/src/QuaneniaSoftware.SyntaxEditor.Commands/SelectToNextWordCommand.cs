using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects to next word start.
	/// </summary>
	public class SelectToNextWordCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			int nextWordStart = context.View.FindNextWordStart();
			// The display line is needed only when the end is placed by column.
			int lineIndex = context.View.DisplayLines.IndexOf(nextWordStart);

			if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block) || (context.View.DisplayLines.IsVirtualLine(lineIndex)))
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(context.Selection.Mode))
				{
					VisualLine visualLine = context.View.DisplayLines.GetRenderInfo(lineIndex);
					context.Selection.EndEditPosition = new EditPosition(lineIndex, visualLine.IndexOfOffset(nextWordStart));
				}
			}
			else
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
				{
					// If the displayed character count at the end offset is above 1, the end moves
					// forward by that count instead of jumping to the next word start. Example: a
					// count of 3 moves the end from 40 to 43. A count of 0 or 1 uses the word
					// start.
					int charWidth = context.View.GetDisplayedCharacterCount(context.Selection.EndOffset);
					if (charWidth <= 1)
						context.Selection.EndOffset = nextWordStart;
					else
						context.Selection.EndOffset = context.Selection.EndOffset + charWidth;
				}
			}
		}
	}
}
