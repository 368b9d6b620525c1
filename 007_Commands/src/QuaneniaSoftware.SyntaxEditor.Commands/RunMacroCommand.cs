using System.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor.Commands 
{
	/// <summary>
	/// Represents a command used to run the last recorded macro.
	/// </summary>
	[Browsable(false)]
	[DisplayName("Run Macro")]
	[ImageIndex("RunMacro")]
    [ContextMenuDisplayText("Ru&n Macro", "Macro")]
    [Shortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.R)]
	public class RunMacroCommand : EditCommand
	{
		/// <summary>
		/// Gets a value indicating if the <see cref="EditCommand"/> can be recorded in a macro.
		/// </summary>
		/// <value><b>true</b> if the <see cref="EditCommand"/> can be recorded in a macro; otherwise, <b>false</b>.</value>
		public sealed override bool CanRecordInMacro
		{
			get { return false; }
		}

		/// <summary>
		/// Executes the <see cref="EditCommand"/>.
		/// </summary>
		/// <param name="context">A <see cref="EditCommandContext"/> that indicates the context under which the command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			if (context.SyntaxEditor.MacroRecording.State == MacroRecordingState.Idle)
			{
				MacroCommand command = context.SyntaxEditor.MacroRecording.LastMacroCommand;
				if (command != null)
					context.SyntaxEditor.SelectedView.RaiseEditCommand(command);
			}
		}
	}
}
