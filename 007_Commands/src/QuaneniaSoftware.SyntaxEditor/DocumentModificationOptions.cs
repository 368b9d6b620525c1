using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies options for a document modification.
	/// </summary>
	[Flags]
	public enum DocumentModificationOptions {

		/// <summary>
		/// No options.
		/// </summary>
		None = 0x0,

		/// <summary>
		/// The modification is cancelled if it touches read-only text.
		/// </summary>
		CheckReadOnly = 0x1,

		/// <summary>
		/// The selection is kept where it was after the modification.
		/// </summary>
		RetainSelection = 0x2,

		/// <summary>
		/// Virtual space at the caret is not filled with whitespace first.
		/// </summary>
		NoVirtualCharacterFill = 0x4,

		/// <summary>
		/// The inserted text is a block (rectangular) selection.
		/// </summary>
		IsBlock = 0x8

	}

}
