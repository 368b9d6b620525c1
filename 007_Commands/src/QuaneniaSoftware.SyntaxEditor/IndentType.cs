using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the indentation performed when a line break is inserted.
	/// </summary>
	public enum IndentType {

		/// <summary>
		/// The new line is not indented.
		/// </summary>
		None,

		/// <summary>
		/// The new line gets the indentation of the previous line.
		/// </summary>
		Block,

		/// <summary>
		/// The language computes the indentation of the new line.
		/// </summary>
		Smart

	}

}
