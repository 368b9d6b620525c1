namespace QuaneniaSoftware.SyntaxEditor.Addons.PlainText {
	/// <summary>
	/// Provides syntax highlighting, outlining, completion, and other IntelliSense support for plain text.
	/// </summary>
	public class PlainTextSyntaxLanguage : MergableSyntaxLanguage {
		/// <summary>
		/// A single parser serves every use of this language instance; it keeps no fields.
		/// </summary>
		private PlainTextLexicalParser plainTextLexicalParser = new PlainTextLexicalParser();

		/// <summary>
		/// Initializes a new instance of the <see cref="PlainTextSyntaxLanguage"/> class.
		/// </summary>
		public PlainTextSyntaxLanguage() : base("PlainText") {
			// Plain text has one lexical state. It is both added to the collection and made the
			// default.
			DefaultLexicalState lexicalState = new DefaultLexicalState(PlainTextLexicalStateID.Default, PlainTextLexicalStateID.GetLexicalStateKey(PlainTextLexicalStateID.Default));
			lexicalState.DefaultTokenID = PlainTextTokenID.Default;
			lexicalState.DefaultTokenKey = PlainTextTokenID.GetTokenKey(PlainTextTokenID.Default);
			lexicalState.DefaultHighlightingStyle = this.HighlightingStyles[KeyStrings.NormalText];
			this.LexicalStates.Add(lexicalState);
			this.DefaultLexicalState = lexicalState;
		}

		/// <summary>
		/// Returns a new document end token.
		/// </summary>
		/// <param name="startOffset">The start offset of the token.</param>
		/// <param name="lexicalState">The current lexical state.</param>
		/// <returns>A new document end token.</returns>
		public override IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState) {
			// The document end token has zero length and no parent token.
			return new PlainTextToken(startOffset, 0, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, PlainTextTokenID.DocumentEnd));
		}

		/// <summary>
		/// Returns a new invalid token.
		/// </summary>
		/// <param name="startOffset">The start offset of the token.</param>
		/// <param name="length">The length of the token.</param>
		/// <param name="lexicalState">The current lexical state.</param>
		/// <returns>A new invalid token.</returns>
		public override IToken CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState) {
			return new PlainTextToken(startOffset, length, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, PlainTextTokenID.Invalid));
		}

		/// <summary>
		/// Returns a new token.
		/// </summary>
		/// <param name="startOffset">The start offset of the token.</param>
		/// <param name="length">The length of the token.</param>
		/// <param name="lexicalParseFlags">A <see cref="LexicalParseFlags"/> value indicating any special parsing flags for the token.</param>
		/// <param name="parentToken">The parent token, if the token requires one.</param>
		/// <param name="lexicalParseData">An ITokenLexicalParseData representing data cached for use upon parsing the following token.</param>
		/// <returns>A new token.</returns>
		public override IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData) {
			return new PlainTextToken(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData);
		}

		/// <summary>
		/// Returns the appropriate <see cref="HighlightingStyle"/> object for a token.
		/// </summary>
		/// <param name="token">The token for which to return a <see cref="HighlightingStyle"/> object.</param>
		/// <returns>A <see cref="HighlightingStyle"/> object.</returns>
		public override HighlightingStyle GetHighlightingStyle(IToken token) {
			// Every token gets the normal text style; the token ID plays no part in highlighting.
			return this.HighlightingStyles[KeyStrings.NormalText];
		}
		
		/// <summary>
		/// Returns the display string for the specified token ID.
		/// </summary>
		/// <param name="tokenID">The token ID of a token implemented in the IToken.</param>
		/// <returns>The string associated with the token ID.</returns>
		public override string GetTokenString(int tokenID) {
			// The display string is the token key for the ID.
			return PlainTextTokenID.GetTokenKey(tokenID);
		}
		
		/// <summary>
		/// Gets the <see cref="IMergableLexicalParser"/> associated with this <see cref="MergableSyntaxLanguage"/>.
		/// </summary>
		/// <value>The mergable lexical parser.</value>
		protected internal override IMergableLexicalParser MergableLexicalParser {
			get { return this.plainTextLexicalParser; }
		}
	}
}
