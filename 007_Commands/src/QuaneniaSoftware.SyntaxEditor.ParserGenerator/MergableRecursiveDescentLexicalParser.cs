namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// A recursive descent lexical parser that allows chunked parsing.
	/// </summary>
	public class MergableRecursiveDescentLexicalParser : RecursiveDescentLexicalParser {

		private MergableSyntaxLanguage		language;
		private MergableLexicalParserManager	manager;

		/// <summary>
		/// Initializes a new instance of the <see cref="MergableRecursiveDescentLexicalParser"/> class.
		/// </summary>
		/// <param name="language">The language being parsed.</param>
		/// <param name="manager">The lexical parser manager.</param>
		public MergableRecursiveDescentLexicalParser(MergableSyntaxLanguage language, MergableLexicalParserManager manager) : base(manager.TextBufferReader) {
			this.language = language;
			this.manager = manager;
		}

		protected override IToken GetNextTokenCore() {
			int offset = TextBufferReader.Offset;
			if (IsAtEnd) {
				return language.CreateDocumentEndToken(offset, (Token != null ? Token.LexicalState : language.DefaultLexicalState));
			}

			return manager.GetNextToken();
		}
		public override string GetTokenString(int tokenID) {
			return language.GetTokenString(tokenID);
		}

		public override bool IsAtEnd {
			get {
				return manager.IsAtEnd;
			}
		}

		/// <summary>
		/// Gets the <see cref="Language"/> being parsed.
		/// </summary>
		/// <value>The <see cref="Language"/> being parsed.</value>
		public MergableSyntaxLanguage Language	{
			get {
				return this.language;
			}
		}

		/// <summary>
		/// Gets the lexical parser manager.
		/// </summary>
		/// <value>The lexical parser manager.</value>
		public MergableLexicalParserManager	Manager {
			get {
				return this.manager;
			}
		}

		protected override IToken ProcessChildLanguage() => manager.ProcessChildLanguage(LookAheadToken);
	}

}
