namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the requirements for an object that receives the tokens of a lexical parse.
	/// </summary>
	public interface ILexicalParseTarget {

		/// <summary>
		/// Occurs before the lexical parse starts.
		/// </summary>
		/// <param name="offset">The offset at which the parse starts.</param>
		void OnPreParse(int offset);

		/// <summary>
		/// Occurs after a token has been parsed.
		/// </summary>
		/// <param name="token">The <see cref="IToken"/> that was parsed.</param>
		/// <param name="length">The length of the text that was consumed for the token.</param>
		/// <returns><see langword="true"/> if the token changed the target and parsing should continue; otherwise, <see langword="false"/>.</returns>
		bool OnTokenParsed(IToken token, int length);

		/// <summary>
		/// Occurs after the lexical parse is complete.
		/// </summary>
		void OnPostParse();
	}
}
