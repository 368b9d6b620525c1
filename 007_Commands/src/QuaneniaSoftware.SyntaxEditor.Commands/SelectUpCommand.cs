using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects up one line.
	/// </summary>
	public class SelectUpCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			int newEndEditPositionLine = System.Math.Max(0, context.Selection.EndEditPosition.Line - 1);

			// A virtual target line is refused unless virtual space at document end is enabled.
			bool isVirtualLine = context.View.DisplayLines.IsVirtualLine(newEndEditPositionLine);
			if (isVirtualLine && !context.SyntaxEditor.VirtualSpaceAtDocumentEndEnabled)
				return;

			// A column is used for virtual lines, virtual space at line end and block mode.
			// Otherwise the end is an offset clamped to the line's text.
			if (isVirtualLine || context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block))
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(context.Selection.Mode))
					context.Selection.ApplyEditPositionRange(new EditPositionRange(context.Selection.StartEditPosition, new EditPosition(newEndEditPositionLine, context.Selection.GetPreferredColumnOffset(newEndEditPositionLine))));
			}
			else
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
					context.Selection.ApplyTextRange(new TextRange(context.Selection.StartOffset, context.Selection.GetClampedLineOffset(newEndEditPositionLine)));
			}
		}
	}
}
