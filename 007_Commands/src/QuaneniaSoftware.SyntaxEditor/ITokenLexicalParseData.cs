namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the data that a lexical parser stores within an <see cref="IToken"/>.
	/// </summary>
	public interface ITokenLexicalParseData {

		/// <summary>
		/// Gets the custom <see cref="HighlightingStyle"/> to apply to the token region.
		/// </summary>
		HighlightingStyle HighlightingStyle { get; }

		/// <summary>
		/// Gets whether the token is a content divider.
		/// </summary>
		bool IsContentDivider { get; }

		/// <summary>
		/// Gets whether the token represents whitespace.
		/// </summary>
		bool IsWhitespace { get; }

		/// <summary>
		/// Gets the <see cref="SyntaxLanguage"/> of the <see cref="IToken"/>.
		/// </summary>
		SyntaxLanguage Language { get; }

		/// <summary>
		/// Gets the <see cref="ILexicalScope"/> containing the <see cref="IToken"/>.
		/// </summary>
		ILexicalScope LexicalScope { get; }

		/// <summary>
		/// Gets the <see cref="ILexicalState"/> containing the <see cref="IToken"/>.
		/// </summary>
		ILexicalState LexicalState { get; }

		/// <summary>
		/// Gets the ID of the <see cref="IToken"/>.
		/// </summary>
		int TokenID { get; }

		/// <summary>
		/// Gets the key of the <see cref="IToken"/>.
		/// </summary>
		string TokenKey { get; }
	}
}
