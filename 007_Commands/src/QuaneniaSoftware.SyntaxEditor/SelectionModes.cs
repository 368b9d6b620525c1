using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the selection modes.
	/// </summary>
	public enum SelectionModes {

		/// <summary>
		/// A continuous stream of text from the start offset to the end offset.
		/// </summary>
		ContinuousStream,

		/// <summary>
		/// A rectangular block of columns over several lines.
		/// </summary>
		Block

	}

}
