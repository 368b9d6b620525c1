using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the outlining mode of a document.
	/// </summary>
	public enum OutliningMode {

		/// <summary>
		/// Outlining is off.
		/// </summary>
		None,

		/// <summary>
		/// Outlining nodes are added in code.
		/// </summary>
		Manual,

		/// <summary>
		/// The language adds the outlining nodes after each parse.
		/// </summary>
		Automatic,

		/// <summary>
		/// Outlining is disabled.
		/// </summary>
		Disabled

	}

}
