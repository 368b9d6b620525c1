namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies data stored within an <see cref="IToken"/>: its lexical state and its ID.
	/// </summary>
	public class LexicalStateAndIDTokenLexicalParseData : ITokenLexicalParseData {

		private ILexicalState lexicalState;
		private int tokenID;

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalStateAndIDTokenLexicalParseData"/> class.
		/// </summary>
		/// <param name="lexicalState">The <see cref="ILexicalState"/> containing the <see cref="IToken"/>.</param>
		/// <param name="tokenID">The ID of the <see cref="IToken"/>.</param>
		public LexicalStateAndIDTokenLexicalParseData(ILexicalState lexicalState, int tokenID) {
			this.lexicalState = lexicalState;
			this.tokenID = tokenID;
		}

		/// <summary>
		/// Returns whether this object equals the specified object.
		/// </summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns>Whether this object equals the specified object.</returns>
		public override bool Equals(object obj) {
			// Only this type or a subclass can be equal; the lexical states are compared by
			// reference, because == on an interface type is reference equality.
			LexicalStateAndIDTokenLexicalParseData data = obj as LexicalStateAndIDTokenLexicalParseData;
			if (data == null)
				return false;
			return (this.tokenID == data.tokenID) && (this.lexicalState == data.lexicalState);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode() {
			// Hashes only the token ID, which equal objects always share, so it stays consistent
			// with Equals; tokens with the same ID in different states only collide.
			return this.tokenID.GetHashCode();
		}

		/// <summary>
		/// Gets the <see cref="HighlightingStyle"/> of the lexical state's default token.
		/// </summary>
		public HighlightingStyle HighlightingStyle {
			// The constructor does not check the state, so a null state throws here and in
			// Language and TokenKey.
			get { return this.lexicalState.DefaultHighlightingStyle; }
		}

		/// <summary>
		/// Gets whether the token is a content divider.
		/// </summary>
		public virtual bool IsContentDivider {
			// Virtual so that subclasses can report a content divider; this base data never does.
			get { return false; }
		}

		/// <summary>
		/// Gets whether the token represents whitespace.
		/// </summary>
		public virtual bool IsWhitespace {
			get { return false; }
		}

		/// <summary>
		/// Gets the <see cref="SyntaxLanguage"/> of the <see cref="IToken"/>.
		/// </summary>
		public SyntaxLanguage Language {
			get { return this.lexicalState.Language; }
		}

		/// <summary>
		/// Gets the <see cref="ILexicalScope"/> containing the <see cref="IToken"/>, which is none.
		/// </summary>
		public ILexicalScope LexicalScope {
			// This data carries no scope, so the result is always null.
			get { return null; }
		}

		/// <summary>
		/// Gets the <see cref="ILexicalState"/> containing the <see cref="IToken"/>.
		/// </summary>
		public ILexicalState LexicalState {
			get { return this.lexicalState; }
		}

		/// <summary>
		/// Gets the ID of the <see cref="IToken"/>.
		/// </summary>
		public int TokenID {
			get { return this.tokenID; }
		}

		/// <summary>
		/// Gets the key of the <see cref="IToken"/>, as the language names its ID.
		/// </summary>
		public string TokenKey {
			get {
				SyntaxLanguage language = this.lexicalState.Language;
				// A state without a language yields a null key instead of throwing.
				return (language != null ? language.GetTokenString(this.tokenID) : null);
			}
		}
	}
}
