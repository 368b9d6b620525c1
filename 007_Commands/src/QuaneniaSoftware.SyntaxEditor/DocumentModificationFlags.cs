using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies flags that describe a document modification.
	/// </summary>
	[Flags]
	public enum DocumentModificationFlags {

		/// <summary>
		/// No flags.
		/// </summary>
		None = 0x0,

		/// <summary>
		/// Text was inserted.
		/// </summary>
		Insert = 0x1,

		/// <summary>
		/// Text was deleted.
		/// </summary>
		Delete = 0x2,

		/// <summary>
		/// The modification is an undo.
		/// </summary>
		Undo = 0x4,

		/// <summary>
		/// The modification is a redo.
		/// </summary>
		Redo = 0x8,

		/// <summary>
		/// The whole text of the document was replaced.
		/// </summary>
		TextReplacement = 0x10,

		/// <summary>
		/// The whole text was replaced through the <c>Document.Text</c> property.
		/// </summary>
		ProgrammaticTextReplacement = 0x20,

		/// <summary>
		/// The selection is kept where it was after the modification.
		/// </summary>
		RetainSelection = 0x40

	}

}
