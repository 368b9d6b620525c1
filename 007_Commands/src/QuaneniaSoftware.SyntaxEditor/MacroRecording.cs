namespace QuaneniaSoftware.SyntaxEditor {
	using System;
	using QuaneniaSoftware.ComponentModel;
	using QuaneniaSoftware.SyntaxEditor.Commands;
	using QuaneniaSoftware.Text;

	/// <summary>
	/// Allows macros containing <see cref="EditCommand"/> instances to be recorded, stopped, and played back.
	/// </summary>
	public class MacroRecording : DisposableObject {
		
		private MacroCommand		current;
		private MacroCommand		last;
		private SyntaxEditor		syntaxEditor;
		private MacroRecordingState	state = MacroRecordingState.Stopped;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MacroRecording"/> class.
		/// </summary>
		/// <param name="syntaxEdit">The <see cref="SyntaxEditor"/> for which the recording will occur.</param>
		internal MacroRecording(SyntaxEditor syntaxEdit) {
			this.syntaxEditor = syntaxEdit;
		}

		internal bool RecordAndExecute(EditCommand editCommand, EditCommandContext context) {
			if (state == MacroRecordingState.Recording) {
				// Only add commands that can be recorded
				if (editCommand.CanRecordInMacro) current.Add(editCommand);
			}

			// Execute the command
			editCommand.Execute(context);

			return true;
		}

		/// <summary>
		/// Cancels any current recording.
		/// </summary>
		public void Cancel() {
			if (state != MacroRecordingState.Stopped) {
				current = null;
				state = MacroRecordingState.Stopped;

				syntaxEditor.OnMacroRecordingStateChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets the current macro command.
		/// </summary>
		/// <value>A <see cref="MacroCommand"/> instance.</value>
		public MacroCommand CurrentMacroCommand {
			get { return current; }
		}
		
		/// <summary>
		/// Releases resources used external to the garbage collector.
		/// </summary>
		/// <param name="disposing">
		/// <b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing) {
			if (disposing) syntaxEditor = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets the most recent macro command.
		/// </summary>
		/// <value>A <see cref="MacroCommand"/> instance.</value>
		public MacroCommand LastMacroCommand {
			get { return last; }
		}

		/// <summary>
		/// Pauses a recording.
		/// </summary>
		public void Pause() {
			if (state == MacroRecordingState.Recording) {
				state = MacroRecordingState.Paused;

				syntaxEditor.OnMacroRecordingStateChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resumes a paused recording.
		/// </summary>
		public void Resume() {
			if (state == MacroRecordingState.Paused) {
				state = MacroRecordingState.Recording;

				syntaxEditor.OnMacroRecordingStateChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Starts recording.
		/// </summary>
		public void Record() {
			state = MacroRecordingState.Recording;
			current = new MacroCommand();

			syntaxEditor.OnMacroRecordingStateChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Gets a value indicating the current state.
		/// </summary>
		/// <value>A <see cref="MacroRecordingState"/> value.</value>
		public MacroRecordingState State {
			get { return state; }
		}

		/// <summary>
		/// Stop recording.
		/// </summary>
		/// <returns>The recorded <see cref="MacroCommand"/> if anything was recorded; otherwise, <see langword="null"/>.</returns>
		public MacroCommand Stop() {
			// Check if not stopped
			if (state != MacroRecordingState.Stopped) {

				// Check if anything recorded
				bool recorded = (current.Count > 0);
				if (recorded) {
					last = current;
				}

				current = null;
				state = MacroRecordingState.Stopped;

				syntaxEditor.OnMacroRecordingStateChanged(EventArgs.Empty);

				if (recorded) return last;
			}

			return null;
		}

	}
}
