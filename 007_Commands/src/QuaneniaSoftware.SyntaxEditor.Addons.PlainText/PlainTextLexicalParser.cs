namespace QuaneniaSoftware.SyntaxEditor.Addons.PlainText {

	using System;

	/// <summary>
	/// Cuts plain text into line terminator, whitespace, word and number tokens.
	/// </summary>
	internal class PlainTextLexicalParser : IMergableLexicalParser {

		/// <summary>
		/// Returns the parse data of the default token, which is one character long.
		/// </summary>
		/// <param name="reader">The <see cref="ITextBufferReader"/> to read from.</param>
		/// <param name="lexicalState">The current <see cref="ILexicalState"/>.</param>
		/// <returns>The <see cref="ITokenLexicalParseData"/> of the default token.</returns>
		public ITokenLexicalParseData GetLexicalStateDefaultTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState) {
			// One character is always consumed, so the default token is one character long and
			// parsing always moves forward.
			reader.Read();
			return new LexicalStateAndIDTokenLexicalParseData(lexicalState, PlainTextTokenID.Default);
		}

		/// <summary>
		/// Reads the next line terminator, whitespace run, word or number.
		/// </summary>
		/// <param name="reader">The <see cref="ITextBufferReader"/> to read from.</param>
		/// <param name="lexicalState">The current <see cref="ILexicalState"/>.</param>
		/// <param name="lexicalParseData">Receives the <see cref="ITokenLexicalParseData"/> of the token.</param>
		/// <returns>A <see cref="MatchType"/> indicating whether a token was read.</returns>
		public MatchType GetNextTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState, ref ITokenLexicalParseData lexicalParseData) {
			char ch = reader.Peek();
			int tokenID;
			// Only '\n' ends a line; '\r' counts as whitespace through Char.IsWhiteSpace.
			if (ch == '\n') {
				reader.Read();
				tokenID = PlainTextTokenID.LineTerminator;
			}
			else if (Char.IsWhiteSpace(ch)) {
				// The run stops before '\n', so a line terminator is always a token of its own.
				while ((!reader.IsAtEnd) && (reader.Peek() != '\n') && (Char.IsWhiteSpace(reader.Peek())))
					reader.Read();
				tokenID = PlainTextTokenID.Whitespace;
			}
			else if ((Char.IsLetter(ch)) || (ch == '_')) {
				// Words start with a letter or underscore and may then contain digits, so "a1_b"
				// is one token. "1a" gives the number "1" and then the word "a".
				while ((!reader.IsAtEnd) && ((Char.IsLetterOrDigit(reader.Peek())) || (reader.Peek() == '_')))
					reader.Read();
				tokenID = PlainTextTokenID.Identifier;
			}
			else if (Char.IsDigit(ch)) {
				while ((!reader.IsAtEnd) && (Char.IsDigit(reader.Peek())))
					reader.Read();
				tokenID = PlainTextTokenID.Number;
			}
			else
				return MatchType.NoMatch;

			lexicalParseData = new LexicalStateAndIDTokenLexicalParseData(lexicalState, tokenID);
			return MatchType.ExactMatch;
		}
	}
}
