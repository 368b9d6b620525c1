using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects to document start.
	/// </summary>
	public class SelectToDocumentStartCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			int firstLineIndex = 0;

			if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block) || (context.View.DisplayLines.IsVirtualLine(firstLineIndex)))
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(context.Selection.Mode))
					context.Selection.EndEditPosition = new EditPosition(firstLineIndex, 0);
			}
			else
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
					context.Selection.EndOffset = 0;
			}
		}
	}
}
