using System.Collections;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// A recursive descent lexical parser.
	/// </summary>
	public abstract class RecursiveDescentLexicalParser : IRecursiveDescentLexicalParser {

		private IToken	currentToken		= null;
		private int		currentTokenLine	= 0;
		private IToken	lookAheadToken		= null;
		private Stack	peekTokens			= new Stack();
		private IToken	peekToken			= null;
		private ITextBufferReader textBufferReader;

		public RecursiveDescentLexicalParser(ITextBufferReader reader) {
			textBufferReader = reader;
		}

		/// <summary>
		/// Returns the look-ahead token at the specified offset.
		/// </summary>
		/// <param name="count">The number of tokens to look-ahead.</param>
		/// <returns>The look-ahead token.</returns>
		public IToken GetLookAheadToken(int count) {
			// If look-ahead only includes the next token, return it without looking at the rest of the buffer
			if (count <= 1) return lookAheadToken;

			IToken token = null;

			textBufferReader.Push();
			while (--count > 0) token = GetNextTokenCore();
			textBufferReader.Pop();

			return token;
		}

		/// <summary>
		/// Returns the next token from the parser.
		/// </summary>
		/// <returns>An <see cref="IToken"/> instance.</returns>
		public IToken GetNextToken() {
			// Clear any stack positions
			textBufferReader.PopAll();

			// Store current token position
			currentToken = lookAheadToken;
			currentTokenLine = textBufferReader.LineIndex;

			// Parse the next token ahead
			lookAheadToken = GetNextTokenCore();

			// Skip a token whose lexical state has a transition lexical state
			if ((lookAheadToken.LexicalState != null) && (lookAheadToken.LexicalState.LexicalStateTransitionLexicalState != null)) {
				lookAheadToken = GetNextTokenCore();
			}

			// Process child languages
			if (lookAheadToken.HasFlag(LexicalParseFlags.LanguageStart)) {
				lookAheadToken = ProcessChildLanguage();
				if ((lookAheadToken.LexicalState != null) && (lookAheadToken.LexicalState.LexicalStateTransitionLexicalState != null)) {
					lookAheadToken = GetNextTokenCore();
				}
			}

			return currentToken;
		}

		/// <summary>
		/// Returns the text in the specified range.
		/// </summary>
		/// <returns>The <see cref="string"/> containing the text.</returns>
		public string GetSubstring(int offset, int length) {
			return textBufferReader.GetSubstring(offset, length);
		}

		/// <summary>
		/// Initializes its token information.
		/// </summary>
		public void InitializeTokens() {
			this.GetNextToken();
		}

		/// <summary>
		/// Returns a value indicating whether the <see cref="RecursiveDescentLexicalParser"/> is at the end of text.
		/// </summary>
		/// <returns><c>true</c> if the <see cref="RecursiveDescentLexicalParser"/> is at the end of text; otherwise, <c>false</c>.</returns>
		public virtual bool IsAtEnd {
			get {
				return textBufferReader.IsAtEnd;
			}
		}

		public IToken LookAheadToken {
			get {
				return this.lookAheadToken;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the look ahead token occurs on a different line than the current token.
		/// </summary>
		/// <value>A value indicating whether the look ahead token occurs on a different line than the current token.</value>
		public bool LookAheadTokenIsOnDifferentLine {
			get {
				return (this.currentTokenLine != this.textBufferReader.LineIndex);
			}
		}

		public IToken Peek() {
			IToken returnToken = this.peekToken;
			this.peekToken = GetNextTokenCore();

			// Skip tokens whose lexical state has a transition lexical state
			if ((this.peekToken.LexicalState != null) && (this.peekToken.LexicalState.LexicalStateTransitionLexicalState != null)) {
				this.peekToken = GetNextTokenCore();

				int level = 0;
				while (!this.peekToken.IsDocumentEnd) {
					if (this.peekToken.HasFlag(LexicalParseFlags.LanguageStart)) level++;
					else if (this.peekToken.HasFlag(LexicalParseFlags.LanguageChange)) {
						level--;
						if (level == 0) break;
					}
					else if (level == 0) break;
					this.peekToken = GetNextTokenCore();
				}
			}

			return returnToken;
		}
		public IToken PeekToken {
			get {
				return this.peekToken;
			}
		}
		public void StartPeek() {
			this.textBufferReader.Push();
			if (this.peekToken != null) this.peekTokens.Push(this.peekToken);
			else this.peekToken = this.lookAheadToken;
		}
		public void StopPeek() {
			this.textBufferReader.Pop();
			if (this.peekTokens.Count > 0) this.peekToken = (IToken)this.peekTokens.Pop();
			else this.peekToken = null;
		}

		public ITextBufferReader TextBufferReader {
			get {
				return this.textBufferReader;
			}
		}

		// Token property
		public IToken Token {
			get {
				return this.currentToken;
			}
		}

		protected abstract IToken GetNextTokenCore();
		public abstract string GetTokenString(int tokenID);
		protected abstract IToken ProcessChildLanguage();
	}

}
