using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects to visible bottom.
	/// </summary>
	public class SelectToVisibleBottomCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// This is the last visible line. Example: 100 + 25 - 1 = 124. Without virtual space at
			// document end it is clamped to the last display line.
			int targetLineIndex = context.View.FirstVisibleDisplayLineIndex + context.View.VisibleDisplayLineCount - 1;

			if (!context.SyntaxEditor.VirtualSpaceAtDocumentEndEnabled)
				targetLineIndex = System.Math.Min(context.View.DisplayLines.Count - 1, targetLineIndex);

			// The end is already on the target line, so nothing changes.
			if (context.Selection.EndEditPosition.Line == targetLineIndex)
				return;

			// A column is used for block mode, virtual space at line end or a virtual target.
			// Otherwise an offset clamped to the target line's text is used.
			if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block) || (context.View.DisplayLines.IsVirtualLine(targetLineIndex)))
				context.Selection.ApplyEditPositionRange(new EditPositionRange(context.Selection.StartEditPosition, new EditPosition(targetLineIndex, context.Selection.GetPreferredColumnOffset(targetLineIndex))));
			else
				context.Selection.ApplyTextRange(new TextRange(context.Selection.StartOffset, context.Selection.GetClampedLineOffset(targetLineIndex)));
		}
	}
}
