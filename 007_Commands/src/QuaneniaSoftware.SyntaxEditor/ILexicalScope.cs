using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the base requirements for a lexical scope, which starts and ends a lexical state.
	/// </summary>
	public interface ILexicalScope : ILogicalTreeNode {

		/// <summary>
		/// Gets whether the end of the scope is checked while a child scope is active.
		/// </summary>
		bool AncestorEndScopeCheckEnabled { get; }

		/// <summary>
		/// Checks whether the scope ends at the current position of the reader.
		/// </summary>
		/// <param name="reader">The <see cref="ITextBufferReader"/> to read from; it is moved past a match.</param>
		/// <param name="lexicalParseData">Receives the <see cref="ITokenLexicalParseData"/> of the scope end token.</param>
		/// <returns>A <see cref="MatchType"/> indicating the result of the match.</returns>
		MatchType IsScopeEnd(ITextBufferReader reader, ref ITokenLexicalParseData lexicalParseData);

		/// <summary>
		/// Checks whether the scope starts at the current position of the reader.
		/// </summary>
		/// <param name="reader">The <see cref="ITextBufferReader"/> to read from; it is moved past a match.</param>
		/// <param name="lexicalParseData">Receives the <see cref="ITokenLexicalParseData"/> of the scope start token.</param>
		/// <returns>A <see cref="MatchType"/> indicating the result of the match.</returns>
		MatchType IsScopeStart(ITextBufferReader reader, ref ITokenLexicalParseData lexicalParseData);

		/// <summary>
		/// Gets the <see cref="ILexicalState"/> that the scope starts and ends.
		/// </summary>
		ILexicalState LexicalState { get; }

		/// <summary>
		/// Gets or sets the transition to a lexical state that follows the scope start.
		/// </summary>
		LexicalScopeLexicalStateTransition LexicalStateTransition { get; set; }
	}
}
