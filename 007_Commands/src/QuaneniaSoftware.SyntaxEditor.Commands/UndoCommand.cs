namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Executes an undo action.
	/// </summary>
	public class UndoCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {

			// Bring the focus to the view
			context.View.Focus();

			// Make sure that the document is not read-only
			if (context.Document.ReadOnly)
				return;

			context.Document.UndoRedo.Undo();

		}


	}
}
