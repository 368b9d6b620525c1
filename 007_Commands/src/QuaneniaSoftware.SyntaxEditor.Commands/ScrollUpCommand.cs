namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a command that scrolls the view up by one line without moving the caret.
	/// </summary>
	public class ScrollUpCommand : EditCommand
	{
		/// <summary>
		/// Gets whether the command can be recorded in a macro.
		/// </summary>
		/// <value>Always <c>false</c>, since the command only changes the view.</value>
		public override bool CanRecordInMacro {
			get { return false; }
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> indicating the context to use when executing the command.</param>
		public override void Execute(EditCommandContext context)
		{
			// The first visible index never goes below 0.
			if (context.View.FirstVisibleDisplayLineIndex > 0)
				context.View.FirstVisibleDisplayLineIndex--;
		}
	}
}
