using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies how an editor is split into views.
	/// </summary>
	public enum SyntaxEditorSplitType {

		/// <summary>
		/// The editor shows one view.
		/// </summary>
		None,

		/// <summary>
		/// The editor shows two views side by side.
		/// </summary>
		DualHorizontal,

		/// <summary>
		/// The editor shows two views, one above the other.
		/// </summary>
		DualVertical,

		/// <summary>
		/// The editor shows four views.
		/// </summary>
		FourWay

	}

}
