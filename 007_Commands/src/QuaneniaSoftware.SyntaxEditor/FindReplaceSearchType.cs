using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies how the find text of a find or replace operation is matched.
	/// </summary>
	public enum FindReplaceSearchType {

		/// <summary>
		/// The find text is matched literally.
		/// </summary>
		Normal,

		/// <summary>
		/// The find text is a regular expression.
		/// </summary>
		RegularExpression,

		/// <summary>
		/// The find text may hold the wildcards <c>*</c>, <c>?</c> and <c>#</c>.
		/// </summary>
		Wildcard

	}

}
