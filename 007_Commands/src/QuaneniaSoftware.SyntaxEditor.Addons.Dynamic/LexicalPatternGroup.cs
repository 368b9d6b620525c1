using System;
using System.Collections;
using System.Text;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
	/// <summary>
	/// Represents a group of <see cref="LexicalPattern"/> objects that all produce tokens with the same key, ID and highlighting style.
	/// </summary>
	public class LexicalPatternGroup : LogicalTreeNodeBase, IKeyedLogicalTreeNode, IEnumerable
	{
		#region Fields
		/// <summary>
		/// Sensitive by default. Changing it through CaseSensitivity clears every compiled pattern,
		/// because compilation reads this value.
		/// </summary>
		private CaseSensitivity caseSensitivity = CaseSensitivity.Sensitive;
		private LexicalPatternGroup endBracket;
		private HighlightingStyle highlightingStyle;
		private bool isContentDivider;
		private bool isWhitespace;
		private string key;
		private string lookBehindPattern;
		private ArrayList patterns = new ArrayList();
		private LexicalPatternGroup startBracket;
		private int tokenID;
		private string tokenKey;
		private LexicalPatternType type;
		private LexicalPatternGroupXmlInfo xmlLoadInfo;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalPatternGroup"/> class.
		/// </summary>
		/// <param name="type">A <see cref="LexicalPatternType"/> that tells how the patterns are interpreted.</param>
		/// <param name="tokenKey">The key of the tokens that the group produces; it is also the key of the group.</param>
		/// <param name="highlightingStyle">The <see cref="HighlightingStyle"/> of the tokens, or <see langword="null"/> to use the lexical state's default.</param>
		/// <param name="lookBehindPattern">A regular expression that must match before the tokens, or <see langword="null"/>.</param>
		/// <param name="pattern">A first pattern to add to the group, or <see langword="null"/>.</param>
		public LexicalPatternGroup(LexicalPatternType type, string tokenKey, HighlightingStyle highlightingStyle, string lookBehindPattern, string pattern)
		{
			this.type = type;
			this.tokenKey = tokenKey;
			// The group key starts equal to the token key. Setting TokenKey later does not update
			// Key, so the two can differ.
			this.key = tokenKey;
			this.highlightingStyle = highlightingStyle;
			this.lookBehindPattern = lookBehindPattern;
			// With a null pattern the group starts empty. Going through Add gives the first
			// pattern the same parent setup and invalidation as any later one.
			if (pattern != null)
				this.Add(new LexicalPattern(pattern));
		}
		#endregion

		#region Methods
		/// <summary>
		/// Adds a pattern to the group.
		/// </summary>
		/// <param name="lexicalPattern">The <see cref="LexicalPattern"/> to add.</param>
		/// <returns>The index of the pattern.</returns>
		public int Add(LexicalPattern lexicalPattern)
		{
			// The compiled form is dropped because it depends on this group's type and case
			// sensitivity. A pattern taken from another group would otherwise keep a regex built
			// for that group's settings.
			lexicalPattern.Parent = this;
			lexicalPattern.compiledPattern = null;
			int index = this.patterns.Add(lexicalPattern);
			// The lexical state indexes its groups' patterns, so any change here must make it
			// rebuild that index.
			this.InvalidateLexicalState();
			return index;
		}

		/// <summary>
		/// Removes the compiled form of a pattern, or of all patterns, so that it is compiled again when next used.
		/// </summary>
		/// <param name="lexicalPattern">The <see cref="LexicalPattern"/> to clear, or <see langword="null"/> for all patterns.</param>
		internal void ClearRegularExpression(LexicalPattern lexicalPattern)
		{
			foreach (LexicalPattern pattern in this.patterns)
			{
				// A null argument matches every pattern. A pattern not in the group clears
				// nothing, but the state is still invalidated.
				if ((lexicalPattern == null) || (pattern == lexicalPattern))
				{
					pattern.compiledPattern = null;
					// The character class comes from the same parse as the compiled form, so both
					// are cleared together and rebuilt together.
					pattern.charClass = null;
				}
			}
			this.InvalidateLexicalState();
		}

		/// <summary>
		/// Compiles every pattern of the group that has no compiled form, so that the lexical state can index the patterns by their first characters.
		/// </summary>
		internal void ClearRepresentingRegexList()
		{
			// Outside a DynamicSyntaxLanguage there are no language macros, so patterns are parsed
			// against an empty macro collection.
			DynamicSyntaxLanguage language = (this.LexicalState != null ? this.LexicalState.Language as DynamicSyntaxLanguage : null);
			LexicalMacroCollection macros = (language != null ? language.LexicalMacros : new LexicalMacroCollection());
			foreach (LexicalPattern pattern in this.patterns)
			{
				// Only patterns whose compiled form was cleared are parsed again; the rest keep
				// their earlier results.
				if (pattern.compiledPattern != null)
					continue;

				// Explicit patterns are literal text and are escaped first; every other type is
				// used as a regular expression as written.
				string text = (this.type == LexicalPatternType.Explicit ? LexicalPatternGroup.GetExplicitPatternRegex(pattern.Pattern) : pattern.Pattern);
				RegexNode node;
				try
				{
					node = new RegexParser().ParseWithMacros(text, false, false, macros, this.caseSensitivity);
				}
				catch (InvalidRegexPatternException ex)
				{
					// The parser error is wrapped with the pattern text and token key so the
					// failing definition can be found; the original exception is kept as the inner
					// exception.
					throw new InvalidLanguageDefinitionException(String.Format("The pattern \"{0}\" of the lexical pattern group '{1}' is invalid: {2}", pattern.Pattern, this.tokenKey, ex.Message), ex);
				}
				CharClass charClass = new CharClass();
				// The class stays null when the node cannot list its possible first characters or
				// lists none, so null means there is no usable first-character set.
				pattern.charClass = (node.AddCharacters(charClass) && (charClass.Count > 0) ? charClass : null);
				// This is assigned last, so a parse failure above leaves the pattern uncompiled
				// and it is tried again on the next call.
				pattern.compiledPattern = new RegexCompiler().Compile(node, false);
			}
		}

		/// <summary>
		/// Returns the regular expression that matches the literal text of an explicit pattern; a pattern that ends with a word
		/// character does not match the start of a longer word.
		/// </summary>
		/// <param name="pattern">The literal text.</param>
		/// <returns>The regular expression.</returns>
		internal static string GetExplicitPatternRegex(string pattern)
		{
			StringBuilder result = new StringBuilder();
			foreach (char ch in pattern)
			{
				// Metacharacters and whitespace are escaped so the text matches literally; for
				// example "a.b" becomes "a\.b".
				if ((RegexParser.IsMetaCharacter(ch)) || (Char.IsWhiteSpace(ch)))
					result.Append('\\');
				result.Append(ch);
			}
			// A trailing word character adds a lookahead, so "if" becomes "if(?!\w)" and does not
			// match the start of "ifdef". "+=" gets no lookahead, and an empty pattern yields an
			// empty expression.
			if ((pattern.Length > 0) && ((Char.IsLetterOrDigit(pattern[pattern.Length - 1])) || (pattern[pattern.Length - 1] == '_')))
				result.Append("(?!\\w)");
			return result.ToString();
		}

		/// <summary>
		/// Returns an enumerator over the <see cref="LexicalPattern"/> objects of the group.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/>.</returns>
		public IEnumerator GetEnumerator()
		{
			return this.patterns.GetEnumerator();
		}

		private void InvalidateLexicalState()
		{
			// Only a DynamicLexicalState can be invalidated. With no parent state, or a state of
			// another kind, nothing happens.
			DynamicLexicalState lexicalState = this.LexicalState as DynamicLexicalState;
			if (lexicalState != null)
				lexicalState.Invalidate();
		}

		/// <summary>
		/// Marks a pattern as modified, so that it is compiled again when next used.
		/// </summary>
		/// <param name="lexicalPattern">The modified <see cref="LexicalPattern"/>.</param>
		internal void MarkPatternModified(LexicalPattern lexicalPattern)
		{
			this.ClearRegularExpression(lexicalPattern);
		}

		/// <summary>
		/// Removes a pattern from the group.
		/// </summary>
		/// <param name="lexicalPattern">The <see cref="LexicalPattern"/> to remove.</param>
		public void Remove(LexicalPattern lexicalPattern)
		{
			// ArrayList.Remove ignores an absent item, but the parent is cleared and the state
			// invalidated even then.
			this.patterns.Remove(lexicalPattern);
			lexicalPattern.Parent = null;
			this.InvalidateLexicalState();
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="LexicalPatternGroup"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="LexicalPatternGroup"/>.</returns>
		public override string ToString()
		{
			return Constants.KeyedItemOpen + "LexicalPatternGroup TokenKey=" + this.tokenKey + Constants.KeyedItemClose;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the case sensitivity of the patterns.
		/// </summary>
		public CaseSensitivity CaseSensitivity
		{
			get { return this.caseSensitivity; }
			set
			{
				// Nothing is recompiled when the value does not change.
				if (this.caseSensitivity != value)
				{
					this.caseSensitivity = value;
					this.ClearRegularExpression(null);
				}
			}
		}

		/// <summary>
		/// Gets the number of patterns in the group.
		/// </summary>
		public int Count
		{
			get { return this.patterns.Count; }
		}

		/// <summary>
		/// Gets or sets the pattern group that ends the bracket pair started by this group.
		/// </summary>
		public LexicalPatternGroup EndBracket
		{
			get { return this.endBracket; }
			// EndBracket and StartBracket are independent; setting one does not set the matching
			// property on the other group.
			set { this.endBracket = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="HighlightingStyle"/> of the tokens.
		/// </summary>
		public HighlightingStyle HighlightingStyle
		{
			get { return this.highlightingStyle; }
			// A null style makes tokens fall back to the lexical state's default style. Changing
			// this does not invalidate the lexical state.
			set { this.highlightingStyle = value; }
		}

		/// <summary>
		/// Gets or sets whether the tokens are content dividers.
		/// </summary>
		public bool IsContentDivider
		{
			get { return this.isContentDivider; }
			set { this.isContentDivider = value; }
		}

		/// <summary>
		/// Gets or sets whether the tokens are whitespace.
		/// </summary>
		public bool IsWhitespace
		{
			get { return this.isWhitespace; }
			set { this.isWhitespace = value; }
		}

		/// <summary>
		/// Gets or sets the key of the group.
		/// </summary>
		public string Key
		{
			get { return this.key; }
			set { this.key = value; }
		}

		/// <summary>
		/// Gets the lexical state that contains the group, directly or through a lexical scope.
		/// </summary>
		public ILexicalState LexicalState
		{
			get
			{
				// A direct lexical state parent is checked first, then a scope's state. Any other
				// parent, or none, gives null.
				if (this.Parent is ILexicalState)
					return (ILexicalState)this.Parent;
				if (this.Parent is ILexicalScope)
					return ((ILexicalScope)this.Parent).LexicalState;
				return null;
			}
		}

		/// <summary>
		/// Gets or sets a regular expression that must match before the tokens.
		/// </summary>
		public string LookBehindPattern
		{
			get { return this.lookBehindPattern; }
			set { this.lookBehindPattern = value; }
		}

		/// <summary>
		/// Gets the pattern at the specified index.
		/// </summary>
		public LexicalPattern this[int index]
		{
			get { return (LexicalPattern)this.patterns[index]; }
		}

		/// <summary>
		/// Gets or sets the pattern group that starts the bracket pair ended by this group.
		/// </summary>
		public LexicalPatternGroup StartBracket
		{
			get { return this.startBracket; }
			set { this.startBracket = value; }
		}

		/// <summary>
		/// Gets or sets the ID of the tokens.
		/// </summary>
		public int TokenID
		{
			get { return this.tokenID; }
			set { this.tokenID = value; }
		}

		/// <summary>
		/// Gets or sets the key of the tokens.
		/// </summary>
		public string TokenKey
		{
			get { return this.tokenKey; }
			set { this.tokenKey = value; }
		}

		/// <summary>
		/// Gets the <see cref="LexicalPatternType"/> that tells how the patterns are interpreted.
		/// </summary>
		public LexicalPatternType Type
		{
			// The type has no setter, since every compiled pattern of the group was built from it.
			get { return this.type; }
		}

		/// <summary>
		/// Gets or sets the references read from XML that are resolved once the whole language is loaded.
		/// </summary>
		internal LexicalPatternGroupXmlInfo XmlLoadInfo
		{
			get { return this.xmlLoadInfo; }
			set { this.xmlLoadInfo = value; }
		}
		#endregion
	}
}
