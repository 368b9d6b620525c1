namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Trims trailing whitespace of the selection or the current document line.
	/// </summary>
	public class TrimTrailingWhitespaceCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			context.View.Focus();
			if (context.Selection.Length > 0) {
				string newText = context.View.SelectedText;
				if (IndentationHelper.TrimTrailingSpaces(ref newText))
					context.View.ReplaceSelectedText(DocumentModificationType.TrimTrailingWhitespace, newText, DocumentModificationOptions.CheckReadOnly);
			}
			else
				context.View.CurrentDocumentLine.TrimTrailingWhitespace();
		}

	}

}
