using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that collapses the selection.
	/// </summary>
	public class CollapseSelectionCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			bool normalizedSelection = context.Selection.IsNormalized;

			// Normally a normalized selection collapses to its last position. With
			// SelectionCollapsesToAnchor set, the choice is reversed.
			if (context.SyntaxEditor.SelectionCollapsesToAnchor)
				normalizedSelection = !normalizedSelection;

			if (normalizedSelection)
				context.Selection.CollapseToLast();
			else
				context.Selection.CollapseToFirst();
		}
	}
}
