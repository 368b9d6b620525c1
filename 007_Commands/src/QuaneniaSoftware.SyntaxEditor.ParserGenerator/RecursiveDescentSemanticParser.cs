using System;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {

	/// <summary>
	/// A recursive descent semantic parser implementation.
	/// </summary>
	public abstract class RecursiveDescentSemanticParser {

		private int							backwardsBoundary;
		private IRecursiveDescentLexicalParser		lexicalParser;
		private int							multiMatchSetsLength;

		/// <summary>
		/// Initializes a new instance of the <see cref="RecursiveDescentSemanticParser"/> class.
		/// </summary>
		/// <param name="lexicalParser">The lexical parser.</param>
		public RecursiveDescentSemanticParser(IRecursiveDescentLexicalParser lexicalParser) {
			// Initialize the lexical parser
			this.lexicalParser = lexicalParser;

			this.backwardsBoundary = LookAheadToken.StartOffset;

			this.multiMatchSetsLength = (this.MultiMatchSets == null ? 0 : this.MultiMatchSets.GetLength(1));
		}

		/// <summary>
		/// Advances the <see cref="LexicalParser"/> to the next <see cref="IToken"/>.
		/// </summary>
		/// <returns>An <see cref="IToken"/> instance.</returns>
		protected virtual IToken AdvanceToNext() {
			return this.lexicalParser.GetNextToken();
		}

		protected bool AdvanceToNext(int tokenID) {
			while (true) {
				if (this.lexicalParser.IsAtEnd) return false;
				if (this.TokenIsLanguageChange(this.lexicalParser.LookAheadToken)) break;
				if (this.lexicalParser.LookAheadToken.ID == tokenID) return true;
				this.AdvanceToNext();
			}
			return false;
		}

		protected bool AdvanceToNext(int[] tokenIDs) {
			while (true) {
				if (this.lexicalParser.IsAtEnd) return false;
				if (this.TokenIsLanguageChange(this.lexicalParser.LookAheadToken)) break;
				if (Array.IndexOf(tokenIDs, this.lexicalParser.LookAheadToken.ID) >= 0) return true;
				this.AdvanceToNext();
			}
			return false;
		}

		protected bool AdvanceToNext(int startTokenID, int endTokenID) {
			int nestLevel = 1;
			while (true) {
				if (this.lexicalParser.IsAtEnd) return false;
				if (this.TokenIs(this.lexicalParser.LookAheadToken, startTokenID)) nestLevel++;
				else if (this.TokenIs(this.lexicalParser.LookAheadToken, endTokenID)) {
					if (--nestLevel == 0) break;
				}
				this.AdvanceToNext();
			}
			return true;
		}

		/// <summary>
		/// Returns the look-ahead token at the specified offset.
		/// </summary>
		/// <param name="count">The number of tokens to look-ahead.</param>
		/// <returns>The look-ahead token.</returns>
		protected IToken GetLookAheadToken(int count) {
			return this.lexicalParser.GetLookAheadToken(count);
		}

		/// <summary>
		/// Returns the text for the specified token.
		/// </summary>
		/// <returns>A <see cref="string"/>.</returns>
		protected string GetTokenText(IToken token) {
			return this.lexicalParser.GetSubstring(token.StartOffset, token.Length);
		}

		/// <summary>
		/// Returns a value indicating whether the <see cref="LexicalParser"/> has reached the end of the source text.
		/// </summary>
		/// <returns>true if the <see cref="LexicalParser"/> has reached the end of the source text; otherwise, false.</returns>
		protected bool IsAtEnd {
			get {
				return this.lexicalParser.IsAtEnd;
			}
		}

		protected bool IsInMultiMatchSet(int multiMatchSetIndex, IToken token) {
			return ((token.ID >= 0) && (token.ID < multiMatchSetsLength) && (this.MultiMatchSets[multiMatchSetIndex, token.ID]) && (!this.TokenIsLanguageChange(token)));
		}

		protected IRecursiveDescentLexicalParser LexicalParser {
			get {
				return this.lexicalParser;
			}
		}

		protected bool Match(int tokenID) {
			if (!this.TokenIs(this.lexicalParser.LookAheadToken, tokenID)) {
				this.ReportSyntaxError(this.lexicalParser.GetTokenString(tokenID) ?? "");
				return false;
			}

			AdvanceToNext();
			return true;
		}

		protected IToken LookAheadToken {
			get {
				return this.lexicalParser.LookAheadToken;
			}
		}

		protected string LookAheadTokenText {
			get {
				return this.lexicalParser.GetSubstring(this.lexicalParser.LookAheadToken.StartOffset, this.lexicalParser.LookAheadToken.Length);
			}
		}

		protected abstract bool[,] MultiMatchSets { get; }

		protected IToken Peek() {
			return LexicalParser.Peek();
		}

		protected IToken PeekToken {
			get {
				return this.LexicalParser.PeekToken;
			}
		}

		protected abstract void ReportSyntaxError(TextRange textRange, string message);

		protected void ReportSyntaxError(string message) {
			TextRange range;
			if (this.lexicalParser.LookAheadTokenIsOnDifferentLine && (this.lexicalParser.Token != null)) range = new TextRange(this.lexicalParser.Token.EndOffset, this.lexicalParser.Token.EndOffset + 1);
			else range = this.lexicalParser.LookAheadToken.TextRange;
			ReportSyntaxError(range, message);
		}

		protected void StartPeek() {
			this.lexicalParser.StartPeek();
		}

		protected void StopPeek() {
			this.lexicalParser.StopPeek();
		}

		protected IToken Token {
			get {
				return this.lexicalParser.Token;
			}
		}

		protected bool TokenIs(IToken token, int tokenID) {
			return ((token.ID == tokenID) && (!this.TokenIsLanguageChange(token)));
		}

		protected bool TokenIsLanguageChange(IToken token) {
			return (token.HasFlag(LexicalParseFlags.LanguageChange) && (token.StartOffset > this.backwardsBoundary));
		}

		protected string TokenText {
			get {
				return this.lexicalParser.GetSubstring(this.lexicalParser.Token.StartOffset, this.lexicalParser.Token.Length);
			}
		}
	}

}
