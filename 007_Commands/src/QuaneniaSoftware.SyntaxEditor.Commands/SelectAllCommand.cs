using System.Windows.Forms;
using QuaneniaSoftware.Shared;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that selects the entire document contents.
	/// </summary>
	public class SelectAllCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// Only continuous stream mode is handled. The range runs from offset 0 to
			// Document.Length, so an empty document yields an empty range.
			if (context.SyntaxEditor.IsSelectionModeEnabled(SelectionModes.ContinuousStream))
				context.Selection.SelectRange(0, context.Document.Length);
		}
	}
}
