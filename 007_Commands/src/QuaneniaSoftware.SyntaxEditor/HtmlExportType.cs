using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies how text is exported to HTML.
	/// </summary>
	public enum HtmlExportType {

		/// <summary>
		/// A full document with a style sheet of classes for the highlighting styles.
		/// </summary>
		ClassBased,

		/// <summary>
		/// A fragment with the styles written inline on each span.
		/// </summary>
		InlineFragment

	}

}
