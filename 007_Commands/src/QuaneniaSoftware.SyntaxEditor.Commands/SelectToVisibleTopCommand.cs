using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects to visible top.
	/// </summary>
	public class SelectToVisibleTopCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// The end is already on the first visible line, so nothing changes.
			if (context.Selection.EndEditPosition.Line == context.View.FirstVisibleDisplayLineIndex)
				return;

			// A column-based end is used for block mode, virtual space at line end or a virtual
			// top line. Otherwise a stream range runs from the start offset to an offset clamped
			// to that line's text.
			if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block) || (context.View.DisplayLines.IsVirtualLine(context.View.FirstVisibleDisplayLineIndex)))
				context.Selection.ApplyEditPositionRange(new EditPositionRange(context.Selection.StartEditPosition, new EditPosition(context.View.FirstVisibleDisplayLineIndex, context.Selection.GetPreferredColumnOffset(context.View.FirstVisibleDisplayLineIndex))));
			else
				context.Selection.ApplyTextRange(new TextRange(context.Selection.StartOffset, context.Selection.GetClampedLineOffset(context.View.FirstVisibleDisplayLineIndex)));
		}
	}
}
