using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects to previous word start.
	/// </summary>
	public class SelectBlockToPreviousWordCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// Does nothing unless block selection is enabled. The anchor stays at the start edit
			// position.
			if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.Block))
			{
				int nextWordStart = context.View.FindPreviousWordStart();
				// nextWordStart holds the previous word start here. It is turned into a display
				// line and column because block ranges take edit positions, not offsets.
				int lineIndex = context.View.DisplayLines.IndexOf(nextWordStart);

				VisualLine visualLine = context.View.DisplayLines.GetRenderInfo(lineIndex);
				context.Selection.SelectRange(context.Selection.StartEditPosition, new EditPosition(lineIndex, visualLine.IndexOfOffset(nextWordStart)), SelectionModes.Block);
			}
		}
	}
}
