using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a select command that expands the code block selection.
	/// </summary>
	public class CodeBlockSelectionExpandCommand : EditCommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// Languages without code block selection support are never called; the selection stays
			// unchanged.
			if (context.SyntaxEditor.Document.Language.CodeBlockSelectionSupported)
				context.SyntaxEditor.Document.Language.CodeBlockSelectionExpand(context.SyntaxEditor);
		}
	}
}
