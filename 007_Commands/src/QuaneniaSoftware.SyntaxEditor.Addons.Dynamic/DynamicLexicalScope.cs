namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
	using System;
	using QuaneniaSoftware.ComponentModel;

	/// <summary>
	/// Represents an <see cref="ILexicalScope"/> whose start and end are matched by lexical pattern groups.
	/// </summary>
	public class DynamicLexicalScope : LogicalTreeNodeBase, ILexicalScope
	{
		private bool ancestorEndScopeCheckEnabled = true;
		private LexicalPatternGroup endLexicalPatternGroup;
		private LexicalScopeLexicalStateTransition lexicalStateTransition;
		private LexicalPatternGroup startLexicalPatternGroup;
		private DynamicLexicalScopeXmlInfo xmlLoadInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicLexicalScope"/> class.
		/// </summary>
		public DynamicLexicalScope()
		{
		}

		/// <summary>
		/// Checks whether the end pattern group matches at the current position of the reader.
		/// </summary>
		/// <param name="reader">The <see cref="ITextBufferReader"/> to read from; it is moved past a match.</param>
		/// <param name="lexicalParseData">Receives the <see cref="ITokenLexicalParseData"/> of the scope end token.</param>
		/// <returns>A <see cref="MatchType"/> indicating the result of the match.</returns>
		public MatchType IsScopeEnd(ITextBufferReader reader, ref ITokenLexicalParseData lexicalParseData)
		{
			return this.Match(this.endLexicalPatternGroup, reader, ref lexicalParseData);
		}

		/// <summary>
		/// Checks whether the start pattern group matches at the current position of the reader.
		/// </summary>
		/// <param name="reader">The <see cref="ITextBufferReader"/> to read from; it is moved past a match.</param>
		/// <param name="lexicalParseData">Receives the <see cref="ITokenLexicalParseData"/> of the scope start token.</param>
		/// <returns>A <see cref="MatchType"/> indicating the result of the match.</returns>
		public MatchType IsScopeStart(ITextBufferReader reader, ref ITokenLexicalParseData lexicalParseData)
		{
			return this.Match(this.startLexicalPatternGroup, reader, ref lexicalParseData);
		}

		private MatchType Match(LexicalPatternGroup lexicalPatternGroup, ITextBufferReader reader, ref ITokenLexicalParseData lexicalParseData)
		{
			// A missing group, or a reader at the end, gives NoMatch without moving the reader.
			if ((lexicalPatternGroup == null) || (reader.IsAtEnd))
				return MatchType.NoMatch;

			lexicalPatternGroup.ClearRepresentingRegexList();
			// Each pattern is tried from the same start offset. The reader is reset after every
			// failed pattern and is left past the text of a match.
			int offset = reader.Offset;
			foreach (LexicalPattern lexicalPattern in lexicalPatternGroup)
			{
				MatchType matchType;
				// Calls on one pattern's compiled matcher are serialized by locking the pattern.
				lock (lexicalPattern)
					matchType = lexicalPattern.compiledPattern.Match(reader, false);
				// The first pattern that matches wins, so the order of patterns in the group sets
				// their priority.
				if (matchType != MatchType.NoMatch)
				{
					lexicalParseData = new LexicalPatternParseData(lexicalPattern, this);
					return matchType;
				}
				reader.Offset = offset;
			}
			return MatchType.NoMatch;
		}

		/// <summary>
		/// Gets or sets whether the end of the scope is checked while a child scope is active.
		/// </summary>
		public bool AncestorEndScopeCheckEnabled
		{
			get { return this.ancestorEndScopeCheckEnabled; }
			set { this.ancestorEndScopeCheckEnabled = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="LexicalPatternGroup"/> that ends the scope.
		/// </summary>
		public LexicalPatternGroup EndLexicalPatternGroup
		{
			get { return this.endLexicalPatternGroup; }
			set
			{
				// Assigning a group makes this scope its parent. Assigning null only clears the
				// field and leaves the old group's parent as it was.
				this.endLexicalPatternGroup = value;
				if (value != null)
					value.Parent = this;
			}
		}

		/// <summary>
		/// Gets the <see cref="ILexicalState"/> that the scope starts and ends.
		/// </summary>
		public ILexicalState LexicalState
		{
			get
			{
				// A scope under a transition belongs to the transition's child state. Otherwise it
				// belongs to its parent state, or to none when the parent is not a state.
				if (this.Parent is LexicalScopeLexicalStateTransition)
					return ((LexicalScopeLexicalStateTransition)this.Parent).ChildLexicalState;
				return this.Parent as ILexicalState;
			}
		}

		/// <summary>
		/// Gets or sets the transition to a lexical state that follows the scope start.
		/// </summary>
		public LexicalScopeLexicalStateTransition LexicalStateTransition
		{
			get { return this.lexicalStateTransition; }
			set
			{
				this.lexicalStateTransition = value;
				if (value != null)
					value.Parent = this;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="LexicalPatternGroup"/> that starts the scope.
		/// </summary>
		public LexicalPatternGroup StartLexicalPatternGroup
		{
			get { return this.startLexicalPatternGroup; }
			set
			{
				this.startLexicalPatternGroup = value;
				if (value != null)
					value.Parent = this;
			}
		}

		/// <summary>
		/// Gets or sets the references read from XML that are resolved once the whole language is loaded.
		/// </summary>
		internal DynamicLexicalScopeXmlInfo XmlLoadInfo
		{
			get { return this.xmlLoadInfo; }
			set { this.xmlLoadInfo = value; }
		}
	}
}
