using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the kind of a document modification.
	/// </summary>
	public enum DocumentModificationType {

		/// <summary>
		/// A modification made in code.
		/// </summary>

		/// <summary>
		/// Text was typed.
		/// </summary>
		Typing,

		/// <summary>
		/// Text was deleted.
		/// </summary>
		Delete,

		/// <summary>
		/// A line break was inserted.
		/// </summary>
		Enter,

		/// <summary>
		/// Text was cut to the clipboard.
		/// </summary>
		Cut,

		/// <summary>
		/// Text was pasted from the clipboard.
		/// </summary>
		Paste,

		/// <summary>
		/// Text was dragged and dropped.
		/// </summary>
		DragAndDrop,

		/// <summary>
		/// A word was completed.
		/// </summary>
		AutoComplete,

		/// <summary>
		/// A line was indented automatically.
		/// </summary>
		AutoIndent,

		/// <summary>
		/// Text was replaced by an auto-replace entry.
		/// </summary>
		AutoReplace,

		/// <summary>
		/// Outlining nodes were updated.
		/// </summary>
		AutomaticOutlining,

		/// <summary>
		/// The character casing was changed.
		/// </summary>
		ChangeCase,

		/// <summary>
		/// The character casing was toggled.
		/// </summary>
		ToggleCase,

		/// <summary>
		/// Lines were commented out.
		/// </summary>
		CommentLines,

		/// <summary>
		/// Lines were uncommented.
		/// </summary>
		UncommentLines,

		/// <summary>
		/// Leading spaces were converted to tabs.
		/// </summary>
		ConvertSpacesToTabs,

		/// <summary>
		/// Leading tabs were converted to spaces.
		/// </summary>
		ConvertTabsToSpaces,

		/// <summary>
		/// A line was duplicated.
		/// </summary>
		DuplicateLine,

		/// <summary>
		/// Lines were indented.
		/// </summary>
		Indent,


		/// <summary>
		/// A new line was opened above or below.
		/// </summary>
		OpenLine,

		/// <summary>
		/// Two characters were swapped.
		/// </summary>
		TransposeCharacters,

		/// <summary>
		/// Two lines were swapped.
		/// </summary>
		TransposeLines,

		/// <summary>
		/// Two words were swapped.
		/// </summary>
		TransposeWords,

		/// <summary>
		/// Trailing whitespace was removed.
		/// </summary>
		TrimTrailingWhitespace,

		/// <summary>
		/// Text was replaced.
		/// </summary>
		Replace,

		/// <summary>
		/// All matches were replaced.
		/// </summary>
		ReplaceAll,

		/// <summary>
		/// The fields of a code snippet were updated.
		/// </summary>
		UpdateCodeSnippetTemplateFields

	}

}
