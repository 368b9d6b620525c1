using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the kinds of a code snippet.
	/// </summary>
	[Flags]
	public enum CodeSnippetTypes {

		/// <summary>
		/// No kind.
		/// </summary>
		None = 0x0,

		/// <summary>
		/// The snippet is inserted at the caret.
		/// </summary>
		Expansion = 0x1,

		/// <summary>
		/// The snippet surrounds the selected text.
		/// </summary>
		SurroundsWith = 0x2,

		/// <summary>
		/// The snippet is used by a refactoring.
		/// </summary>
		Refactoring = 0x4

	}

}
