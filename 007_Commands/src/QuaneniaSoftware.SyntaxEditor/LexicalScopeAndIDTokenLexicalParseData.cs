namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies data stored within an <see cref="IToken"/>.
	/// </summary>
	public class LexicalScopeAndIDTokenLexicalParseData : ITokenLexicalParseData {

		private ILexicalScope lexicalScope;
		private byte tokenID;

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalScopeAndIDTokenLexicalParseData"/> class.
		/// </summary>
		/// <param name="lexicalScope">The <see cref="ILexicalScope"/> containing the <see cref="IToken"/>.</param>
		/// <param name="tokenID">The ID of the <see cref="IToken"/> within the specified <see cref="ILexicalScope"/>.</param>
		public LexicalScopeAndIDTokenLexicalParseData(ILexicalScope lexicalScope, byte tokenID) {
			this.lexicalScope = lexicalScope;
			this.tokenID = tokenID;
		}

		/// <summary>
		/// Returns whether this object equals the specified object.
		/// </summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns>Whether this object equals the specified object.</returns>
		public override bool Equals(object obj) {
			if (obj == null)
				return false;
			else if (!(obj is LexicalScopeAndIDTokenLexicalParseData))
				return false;
			else {
				LexicalScopeAndIDTokenLexicalParseData data = (LexicalScopeAndIDTokenLexicalParseData)obj;
				if (this.tokenID == data.tokenID)
					return this.lexicalScope == data.lexicalScope;
				else
					return false;
			}
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode() {
			return this.tokenID.GetHashCode();
		}

		/// <summary>
		/// Gets the custom <see cref="HighlightingStyle"/> to apply to the token region.
		/// </summary>
		public HighlightingStyle HighlightingStyle {
			get { return null; }
		}

		/// <summary>
		/// Gets whether the token is a content divider.
		/// </summary>
		/// <remarks>
		/// A content divider token is used to divide the source document into distinct regions (such as cells in a spreadsheet document), allowing the navigation commands of the <see cref="SyntaxEditor"/> to treat the content regions as distinct documents.
		/// </remarks>
		public virtual bool IsContentDivider {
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
			get { return this.lexicalScope.LexicalState.Language; }
		}

		/// <summary>
		/// Gets the <see cref="ILexicalScope"/> containing the <see cref="IToken"/>.
		/// </summary>
		public ILexicalScope LexicalScope {
			get { return this.lexicalScope; }
		}

		/// <summary>
		/// Gets the <see cref="ILexicalState"/> containing the <see cref="IToken"/>.
		/// </summary>
		public ILexicalState LexicalState {
			get { return this.lexicalScope.LexicalState; }
		}

		/// <summary>
		/// Gets the ID of the <see cref="IToken"/> within the <see cref="ILexicalState"/>.
		/// </summary>
		public int TokenID {
			get { return this.tokenID; }
		}

		/// <summary>
		/// Gets the key of the <see cref="IToken"/>.
		/// </summary>
		public string TokenKey {
			get { return null; }
		}
		
	}
}
