using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the state of a macro recording.
	/// </summary>
	public enum MacroRecordingState {

		/// <summary>
		/// No macro is recording.
		/// </summary>
		Idle,

		/// <summary>
		/// A macro is recording.
		/// </summary>
		Recording,

		/// <summary>
		/// The recording is paused.
		/// </summary>
		Paused,

		/// <summary>
		/// No macro is recording (the same value as <see cref="Idle"/>, under the name <see cref="MacroRecording"/> uses).
		/// </summary>
		Stopped = Idle

	}

}
