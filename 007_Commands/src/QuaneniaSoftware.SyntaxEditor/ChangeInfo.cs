using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies what the views of an editor must update after a change to a document or setting.
	/// </summary>
	[Flags]
	public enum ChangeInfo {

		/// <summary>
		/// Nothing to update.
		/// </summary>
		None = 0x0,

		/// <summary>
		/// The text content must be redrawn.
		/// </summary>
		Content = 0x1,

		/// <summary>
		/// The display lines must be laid out again.
		/// </summary>
		Layout = 0x2,

		/// <summary>
		/// The margins must be laid out again.
		/// </summary>
		Margins = 0x4,

		/// <summary>
		/// The word wrap of the display lines must be computed again.
		/// </summary>
		WordWrap = 0x8,

		/// <summary>
		/// A lexical parse changed the tokens.
		/// </summary>
		LexicalParse = 0x10,

		/// <summary>
		/// Outlining nodes are about to be collapsed or expanded.
		/// </summary>
		BeforeCollapse = 0x20,

		/// <summary>
		/// Outlining nodes were collapsed or expanded.
		/// </summary>
		AfterCollapse = 0x40,

		/// <summary>
		/// The outlining nodes changed.
		/// </summary>
		Outlining = 0x80,

		/// <summary>
		/// The scroll ranges of the document must be computed again.
		/// </summary>
		InvalidateDocumentScrollRanges = 0x100,

		/// <summary>
		/// The scroll bars must be synchronized with the scroll ranges.
		/// </summary>
		SynchronizeScrollBarRanges = 0x200,

		/// <summary>
		/// Selection events are suspended.
		/// </summary>
		SuspendSelectionEvents = 0x400,

		/// <summary>
		/// Selection events are resumed.
		/// </summary>
		ResumeSelectionEvents = 0x800,

		/// <summary>
		/// The synchronized selection is resumed.
		/// </summary>
		ResumeSynchronizedSelection = 0x1000,

		/// <summary>
		/// An undo or redo operation starts.
		/// </summary>
		UndoRedoOperationStart = 0x2000,

		/// <summary>
		/// An undo or redo operation ended.
		/// </summary>
		UndoRedoOperationEnd = 0x4000

	}

}
