using System.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor.Commands 
{
	/// <summary>
	/// Represents a command used to pause or resume macro recording.
	/// </summary>
	[Browsable(false)]
	[DisplayName("Pause Resume Macro Recording")]
	[ImageIndex("PauseResumeMacroRecording")]
	[ContextMenuDisplayText("&Pause/Resume Macro Recording", "Macro")]
    [Shortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.A)]
	public class PauseResumeMacroRecordingCommand : EditCommand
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
			switch(context.SyntaxEditor.MacroRecording.State)
			{
				case MacroRecordingState.Paused:
					context.SyntaxEditor.MacroRecording.Resume();
					break;
					
				case MacroRecordingState.Recording:
					context.SyntaxEditor.MacroRecording.Pause();
					break;
			}
		}
	}
}
