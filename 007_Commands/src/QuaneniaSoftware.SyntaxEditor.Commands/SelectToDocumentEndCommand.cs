using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects to document end.
	/// </summary>
	public class SelectToDocumentEndCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// Indexing with Count - 1 relies on there being at least one display line.
			int lastLineIndex = context.View.DisplayLines.Count - 1;

			// Block mode or virtual space put the end at the last line's length as a column;
			// otherwise it goes to the document length offset.
			if (context.SyntaxEditor.VirtualSpaceAtLineEndEnabled || (context.Selection.Mode == SelectionModes.Block) || (context.View.DisplayLines.IsVirtualLine(lastLineIndex)))
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(context.Selection.Mode))
					context.Selection.EndEditPosition = new EditPosition(lastLineIndex, context.View.DisplayLines[lastLineIndex].Length);
			}
			else
			{
				if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
					context.Selection.EndOffset = context.Document.Length;
			}
		}
	}
}
