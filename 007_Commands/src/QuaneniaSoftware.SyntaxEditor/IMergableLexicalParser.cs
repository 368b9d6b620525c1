namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the requirements for a lexical parser that can be merged with the lexical parsers of other languages.
	/// </summary>
	public interface IMergableLexicalParser {

		/// <summary>
		/// Returns the parse data of the default token of a lexical state, after consuming the characters of that token.
		/// </summary>
		/// <param name="reader">The <see cref="ITextBufferReader"/> to read from.</param>
		/// <param name="lexicalState">The current <see cref="ILexicalState"/>.</param>
		/// <returns>The <see cref="ITokenLexicalParseData"/> of the default token.</returns>
		ITokenLexicalParseData GetLexicalStateDefaultTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState);

		/// <summary>
		/// Attempts to read the next token of a lexical state.
		/// </summary>
		/// <param name="reader">The <see cref="ITextBufferReader"/> to read from.</param>
		/// <param name="lexicalState">The current <see cref="ILexicalState"/>.</param>
		/// <param name="lexicalParseData">Receives the <see cref="ITokenLexicalParseData"/> of a matched token.</param>
		/// <returns>A <see cref="MatchType"/> indicating the result of the match.</returns>
		MatchType GetNextTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState, ref ITokenLexicalParseData lexicalParseData);
	}
}
