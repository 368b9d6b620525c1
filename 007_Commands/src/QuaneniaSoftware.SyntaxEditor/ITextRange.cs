using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides the members of an object that covers a <see cref="TextRange"/> of a document.
	/// </summary>
	public interface ITextRange {

		/// <summary>
		/// Gets or sets the text range that the object covers.
		/// </summary>
		TextRange TextRange { get; set; }

	}

}
