using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the position of an editor view in a split editor.
	/// </summary>
	public enum DefaultEditorSettings {

		/// <summary>
		/// The primary (top-left) view.
		/// </summary>
		Primary,

		/// <summary>
		/// The secondary (bottom-right) view.
		/// </summary>
		Secondary,

		/// <summary>
		/// The view next to the primary view in a horizontal split.
		/// </summary>
		Horizontal2,

		/// <summary>
		/// The view below the primary view in a vertical split.
		/// </summary>
		Vertical2

	}

}
