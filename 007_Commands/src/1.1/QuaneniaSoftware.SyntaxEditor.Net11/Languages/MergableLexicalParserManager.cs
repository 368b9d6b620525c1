using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Supplies the tokens of a text to the semantic parser of a <see cref="MergableSyntaxLanguage"/>, lexing them one at a
	/// time with the language's mergable lexical parser.
	/// </summary>
	public class MergableLexicalParserManager {

		private MergableSyntaxLanguage	language;
		private ILexicalState			lexicalState;
		private ITextBufferReader		textBufferReader;

		/// <summary>
		/// Initializes a new instance of the <see cref="MergableLexicalParserManager"/> class.
		/// </summary>
		/// <param name="language">The <see cref="MergableSyntaxLanguage"/> whose semantic parser reads the tokens.</param>
		/// <param name="textBufferReader">The <see cref="ITextBufferReader"/> over the text to parse.</param>
		public MergableLexicalParserManager(MergableSyntaxLanguage language, ITextBufferReader textBufferReader) {
			this.language = language;
			this.lexicalState = language.DefaultLexicalState;
			this.textBufferReader = textBufferReader;
		}

		/// <summary>
		/// Lexes and returns the next token.
		/// </summary>
		/// <returns>The next <see cref="IToken"/>, or the document end token at the end of the text.</returns>
		public IToken GetNextToken() {
			int startOffset = this.textBufferReader.Offset;
			if (this.textBufferReader.IsAtEnd)
				return this.language.CreateDocumentEndToken(startOffset, this.lexicalState);

			MergableSyntaxLanguage stateLanguage = (MergableSyntaxLanguage)this.lexicalState.Language;
			ITokenLexicalParseData lexicalParseData = null;
			MatchType matchType = stateLanguage.MergableLexicalParser.GetNextTokenLexicalParseData(this.textBufferReader, this.lexicalState, ref lexicalParseData);
			if (lexicalParseData == null) {
				this.textBufferReader.Offset = startOffset;
				lexicalParseData = stateLanguage.MergableLexicalParser.GetLexicalStateDefaultTokenLexicalParseData(this.textBufferReader, this.lexicalState);
			}
			return stateLanguage.CreateToken(startOffset, this.textBufferReader.Offset - startOffset,
				(matchType == MatchType.LooseMatch ? LexicalParseFlags.LooseMatch : LexicalParseFlags.None), null, lexicalParseData);
		}

		/// <summary>
		/// Handles a token that starts a child language; the tokens of the child language are passed on as they come.
		/// </summary>
		/// <param name="token">The <see cref="IToken"/> that starts the child language.</param>
		/// <returns>The token with which the parse continues.</returns>
		public IToken ProcessChildLanguage(IToken token) {
			return token;
		}

		/// <summary>
		/// Gets whether the end of the text has been reached.
		/// </summary>
		public bool IsAtEnd {
			get { return this.textBufferReader.IsAtEnd; }
		}

		/// <summary>
		/// Gets the <see cref="MergableSyntaxLanguage"/> whose semantic parser reads the tokens.
		/// </summary>
		public MergableSyntaxLanguage Language {
			get { return this.language; }
		}

		/// <summary>
		/// Gets the <see cref="ITextBufferReader"/> over the text to parse.
		/// </summary>
		public ITextBufferReader TextBufferReader {
			get { return this.textBufferReader; }
		}
	}
}
