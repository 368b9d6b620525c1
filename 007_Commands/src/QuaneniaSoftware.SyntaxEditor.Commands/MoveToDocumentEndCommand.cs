namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the end of the document.
	/// </summary>
	public class MoveToDocumentEndCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			context.Selection.StartOffset = context.Document.Length;
		}


	}
}
