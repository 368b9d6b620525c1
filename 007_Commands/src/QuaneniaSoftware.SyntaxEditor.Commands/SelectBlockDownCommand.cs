using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects down one line.
	/// </summary>
	public class SelectBlockDownCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// This does nothing when block selection is disabled.
			if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.Block))
			{
				EditPosition endEditPosition = context.Selection.EndEditPosition;

				// The end moves down one line at the preferred column while the start stays put.
				// It goes past the document end only with virtual space enabled.
				if (!context.View.DisplayLines.IsVirtualLine(endEditPosition.Line + 1) || context.SyntaxEditor.VirtualSpaceAtDocumentEndEnabled)
					context.Selection.ApplyEditPositionRange(new EditPositionRange(context.Selection.StartEditPosition, new EditPosition(endEditPosition.Line + 1, context.Selection.GetPreferredColumnOffset(endEditPosition.Line + 1))), SelectionModes.Block);
			}
		}
	}
}
