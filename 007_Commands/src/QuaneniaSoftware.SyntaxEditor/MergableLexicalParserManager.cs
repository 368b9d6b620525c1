using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Supplies the tokens of a text to the semantic parser of a <see cref="MergableSyntaxLanguage"/>, lexing them one at a
	/// time with the language's mergable lexical parser; the lexical scopes of child lexical states are entered and left as
	/// the document's lexical parse does.
	/// </summary>
	public class MergableLexicalParserManager {

		private MergableSyntaxLanguage	language;
		private ILexicalState			lexicalState;
		/// <summary>
		/// Both stacks use index 0 as the top and are pushed and popped together, one entry per
		/// open child scope.
		/// </summary>
		private ArrayList				lexicalScopeStack = new ArrayList();
		private ArrayList				lexicalStateStack = new ArrayList();
		private IToken					parentToken;
		private ITextBufferReader		textBufferReader;

		/// <summary>
		/// Initializes a new instance of the <see cref="MergableLexicalParserManager"/> class.
		/// </summary>
		/// <param name="language">The <see cref="MergableSyntaxLanguage"/> whose semantic parser reads the tokens.</param>
		/// <param name="textBufferReader">The <see cref="ITextBufferReader"/> over the text to parse.</param>
		public MergableLexicalParserManager(MergableSyntaxLanguage language, ITextBufferReader textBufferReader) {
			this.language = language;
			// Parsing starts in the language's default state with empty stacks.
			this.lexicalState = language.DefaultLexicalState;
			this.textBufferReader = textBufferReader;
		}

		/// <summary>
		/// Lexes and returns the next token.
		/// </summary>
		/// <returns>The next <see cref="IToken"/>, or the document end token at the end of the text.</returns>
		public IToken GetNextToken() {
			int startOffset = this.textBufferReader.Offset;
			// At the end the reader is not advanced, so every further call returns another
			// document end token at the same offset.
			if (this.textBufferReader.IsAtEnd)
				return this.language.CreateDocumentEndToken(startOffset, this.lexicalState);

			// The state's language must be a MergableSyntaxLanguage, or this cast throws.
			MergableSyntaxLanguage stateLanguage = (MergableSyntaxLanguage)this.lexicalState.Language;
			ITokenLexicalParseData lexicalParseData = null;
			LexicalParseFlags flags = LexicalParseFlags.None;
			MatchType matchType = MatchType.NoMatch;

			// Check for the start of a child lexical state
			ILexicalState childLexicalState = null;
			ILexicalScope childLexicalScope = null;
			// The first matching scope wins, so the order of child states and their scopes decides
			// between overlapping starts.
			foreach (ILexicalState lexicalState in this.lexicalState.ChildLexicalStates) {
				foreach (ILexicalScope lexicalScope in lexicalState.LexicalScopes) {
					matchType = lexicalScope.IsScopeStart(this.textBufferReader, ref lexicalParseData);
					if (matchType != MatchType.NoMatch) {
						flags = LexicalParseFlags.ScopeStart;
						childLexicalState = lexicalState;
						childLexicalScope = lexicalScope;
						break;
					}
				}
				// The inner break only leaves the scope loop; this stops the outer loop once a
				// scope start has filled the parse data.
				if (lexicalParseData != null)
					break;
			}

			// Get the next token of the current lexical state, else check for the end of the current scope
			if (lexicalParseData == null)
				matchType = stateLanguage.MergableLexicalParser.GetNextTokenLexicalParseData(this.textBufferReader, this.lexicalState, ref lexicalParseData);
			// Only the innermost scope's end is tested, and only after the current state's own
			// tokens fail, so a state token matching the same text takes precedence.
			if ((lexicalParseData == null) && (this.lexicalScopeStack.Count > 0)) {
				matchType = ((ILexicalScope)this.lexicalScopeStack[0]).IsScopeEnd(this.textBufferReader, ref lexicalParseData);
				if (lexicalParseData != null)
					flags = LexicalParseFlags.ScopeEnd;
			}
			if (lexicalParseData == null) {
				// Failed match attempts may have moved the reader, so it is reset before the
				// default token consumes the text.
				this.textBufferReader.Offset = startOffset;
				lexicalParseData = stateLanguage.MergableLexicalParser.GetLexicalStateDefaultTokenLexicalParseData(this.textBufferReader, this.lexicalState);
			}
			// The length is how far the reader advanced; a start of 10 with the reader at 14 gives
			// 4. The token is created before the state changes, so a scope start token keeps the
			// outer parent and a scope end token is still a child of its start token.
			IToken token = stateLanguage.CreateToken(startOffset, this.textBufferReader.Offset - startOffset,
				flags | (matchType == MatchType.LooseMatch ? LexicalParseFlags.LooseMatch : LexicalParseFlags.None), this.parentToken, lexicalParseData);

			// Move into the child lexical state or back to the parent one
			if (flags == LexicalParseFlags.ScopeStart) {
				this.parentToken = token;
				this.lexicalScopeStack.Insert(0, childLexicalScope);
				// A state with a transition state is entered through that state instead.
				this.lexicalState = (childLexicalState.LexicalStateTransitionLexicalState != null ? childLexicalState.LexicalStateTransitionLexicalState : childLexicalState);
				this.lexicalStateStack.Insert(0, this.lexicalState);
			}
			else if (flags == LexicalParseFlags.ScopeEnd) {
				this.parentToken = this.parentToken.ParentToken;
				this.lexicalScopeStack.RemoveAt(0);
				this.lexicalStateStack.RemoveAt(0);
				// Once the last scope closes, lexing falls back to the language's default state.
				this.lexicalState = (this.lexicalStateStack.Count > 0 ? (ILexicalState)this.lexicalStateStack[0] : this.language.DefaultLexicalState);
			}
			return token;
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
