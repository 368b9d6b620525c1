using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects down one line.
	/// </summary>
	public class SelectDownCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			EditPosition endEditPosition = context.Selection.EndEditPosition;

			// The line below the current end is virtual when it lies past the document's text.
			bool isVirtualLine = context.View.DisplayLines.IsVirtualLine(endEditPosition.Line + 1);
			// Selecting onto a virtual line is refused unless virtual space at document end is
			// enabled.
			if (isVirtualLine && !context.SyntaxEditor.VirtualSpaceAtDocumentEndEnabled)
				return;

			// Edit positions may sit beyond a line's text, so they are used for virtual lines,
			// virtual space at line end and block mode. Otherwise the end is an offset clamped to
			// the target line's text.
			if (isVirtualLine || context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block))
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(context.Selection.Mode))
					context.Selection.ApplyEditPositionRange(new EditPositionRange(context.Selection.StartEditPosition, new EditPosition(endEditPosition.Line + 1, context.Selection.GetPreferredColumnOffset(endEditPosition.Line + 1))));
			}
			else
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
					context.Selection.ApplyTextRange(new TextRange(context.Selection.StartOffset, context.Selection.GetClampedLineOffset(endEditPosition.Line + 1)));
			}
		}
	}
}
