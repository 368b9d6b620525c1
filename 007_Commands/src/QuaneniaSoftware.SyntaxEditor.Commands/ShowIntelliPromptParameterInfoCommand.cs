namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Represents a command that asks the language to show the parameter info at the caret.
	/// </summary>
	public class ShowIntelliPromptParameterInfoCommand : EditCommand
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
			// The language decides what to show. When it reports no parameter-info support, no
			// call is made and the command does nothing.
			if (context.Document.Language.IntelliPromptParameterInfoSupported)
				context.Document.Language.ShowIntelliPromptParameterInfo(context.SyntaxEditor);
		}
	}
}
