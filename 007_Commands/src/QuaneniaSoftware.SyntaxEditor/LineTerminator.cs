using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the line terminator used when text is read from or written out of a document.
	/// </summary>
	public enum LineTerminator {

		/// <summary>
		/// A carriage return followed by a newline (Windows).
		/// </summary>
		CarriageReturnNewline,

		/// <summary>
		/// A newline character only (the form the document stores).
		/// </summary>
		Newline,

		/// <summary>
		/// A carriage return character only.
		/// </summary>
		CarriageReturn

	}

}
