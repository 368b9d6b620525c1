using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a default implementation of an <see cref="ILexicalState"/>.
	/// </summary>
	public class DefaultLexicalState : LogicalTreeNodeBase, ILexicalState {

		private LexicalStateCollection	childLexicalStates;
		private HighlightingStyle		defaultHighlightingStyle;
		private int						defaultTokenID;
		private string					defaultTokenKey;
		private int						id;
		private string					key;
		private LexicalScopeCollection	lexicalScopes;
		private ILexicalState			lexicalStateTransitionLexicalState;

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultLexicalState"/> class.
		/// </summary>
		/// <param name="id">The ID of the lexical state.</param>
		/// <param name="key">The key of the lexical state.</param>
		public DefaultLexicalState(int id, string key) {
			// ID and Key are fixed here; only the default token settings, highlighting style and
			// transition state can change later.
			this.id = id;
			this.key = key;
			// Both collections are created with this state as their owner, so ChildLexicalStates
			// and LexicalScopes are never null.
			this.childLexicalStates = new LexicalStateCollection(this);
			this.lexicalScopes = new LexicalScopeCollection(this);
		}

		/// <summary>
		/// Gets the collection of child lexical states that may be entered from this lexical state.
		/// </summary>
		public LexicalStateCollection ChildLexicalStates {
			get { return this.childLexicalStates; }
		}

		/// <summary>
		/// Gets or sets the <see cref="HighlightingStyle"/> of the default token of the lexical state.
		/// </summary>
		public HighlightingStyle DefaultHighlightingStyle {
			get { return this.defaultHighlightingStyle; }
			set { this.defaultHighlightingStyle = value; }
		}

		/// <summary>
		/// Gets or sets the ID of the default token of the lexical state.
		/// </summary>
		public int DefaultTokenID {
			get { return this.defaultTokenID; }
			set { this.defaultTokenID = value; }
		}

		/// <summary>
		/// Gets or sets the key of the default token of the lexical state.
		/// </summary>
		public string DefaultTokenKey {
			get { return this.defaultTokenKey; }
			set { this.defaultTokenKey = value; }
		}

		/// <summary>
		/// Gets the ID of the lexical state.
		/// </summary>
		public int ID {
			get { return this.id; }
		}

		/// <summary>
		/// Gets the key of the lexical state.
		/// </summary>
		public string Key {
			get { return this.key; }
		}

		/// <summary>
		/// Gets the <see cref="SyntaxLanguage"/> that contains the lexical state.
		/// </summary>
		public SyntaxLanguage Language {
			// Searched up the logical tree on every call; the as cast yields null unless the
			// ancestor found is a SyntaxLanguage.
			get { return this.FindAncestor(typeof(SyntaxLanguage)) as SyntaxLanguage; }
		}

		/// <summary>
		/// Gets the collection of lexical scopes that start and end the lexical state.
		/// </summary>
		public LexicalScopeCollection LexicalScopes {
			get { return this.lexicalScopes; }
		}

		/// <summary>
		/// Gets or sets the lexical state, usually of another language, to which this lexical state transitions directly.
		/// </summary>
		public ILexicalState LexicalStateTransitionLexicalState {
			get { return this.lexicalStateTransitionLexicalState; }
			set { this.lexicalStateTransitionLexicalState = value; }
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
		public override string ToString() {
			// Example: a state with key "Default" prints as DefaultLexicalState[Default]; a
			// subclass prints its own type name instead.
			return this.GetType().Name + "[" + this.key + "]";
		}
	}
}
