namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the end of the current visual line.
	/// </summary>
	public class MoveToLineEndCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			EditPosition editPosition = context.Selection.EndEditPosition;
			if (context.View.DisplayLines.IsVirtualLine(editPosition.Line)) {
				context.Selection.StartEditPosition = new EditPosition(editPosition.Line, 0);
			}
			else {
				if (editPosition.Line == context.View.DisplayLines.Count - 1)
					context.Selection.StartOffset = context.Document.Length;
				else {
					DisplayLine displayLine = context.View.DisplayLines[editPosition.Line];
					context.Selection.StartOffset = displayLine.EndOffset;
				}
			}
		}
	}
}
