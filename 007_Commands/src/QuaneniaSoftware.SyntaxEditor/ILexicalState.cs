using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the base requirements for a lexical state of a <see cref="SyntaxLanguage"/>.
	/// </summary>
	public interface ILexicalState : IKeyedLogicalTreeNode {

		/// <summary>
		/// Gets the collection of child lexical states that may be entered from this lexical state.
		/// </summary>
		LexicalStateCollection ChildLexicalStates { get; }

		/// <summary>
		/// Gets or sets the <see cref="HighlightingStyle"/> of the default token of the lexical state.
		/// </summary>
		HighlightingStyle DefaultHighlightingStyle { get; set; }

		/// <summary>
		/// Gets or sets the ID of the default token of the lexical state.
		/// </summary>
		int DefaultTokenID { get; set; }

		/// <summary>
		/// Gets or sets the key of the default token of the lexical state.
		/// </summary>
		string DefaultTokenKey { get; set; }

		/// <summary>
		/// Gets the ID of the lexical state.
		/// </summary>
		int ID { get; }

		/// <summary>
		/// Gets the <see cref="SyntaxLanguage"/> that contains the lexical state.
		/// </summary>
		SyntaxLanguage Language { get; }

		/// <summary>
		/// Gets the collection of lexical scopes that start and end the lexical state.
		/// </summary>
		LexicalScopeCollection LexicalScopes { get; }

		/// <summary>
		/// Gets or sets the lexical state, usually of another language, to which this lexical state transitions directly.
		/// </summary>
		ILexicalState LexicalStateTransitionLexicalState { get; set; }
	}
}
