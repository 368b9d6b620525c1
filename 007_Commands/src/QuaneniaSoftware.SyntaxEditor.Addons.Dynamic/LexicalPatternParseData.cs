using System;

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
	/// <summary>
	/// Specifies data stored within a <see cref="DynamicToken"/>: the <see cref="LexicalPattern"/> that matched it and, for scope tokens, the scope.
	/// </summary>
	internal class LexicalPatternParseData : ITokenLexicalParseData
	{
		private ILexicalScope lexicalScope;
		private LexicalPattern lexicalPattern;

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalPatternParseData"/> class.
		/// </summary>
		/// <param name="lexicalPattern">The <see cref="LexicalPattern"/> that matched the token.</param>
		internal LexicalPatternParseData(LexicalPattern lexicalPattern) : this(lexicalPattern, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalPatternParseData"/> class.
		/// </summary>
		/// <param name="lexicalPattern">The <see cref="LexicalPattern"/> that matched the token.</param>
		/// <param name="lexicalScope">The <see cref="ILexicalScope"/> that the token starts or ends.</param>
		internal LexicalPatternParseData(LexicalPattern lexicalPattern, ILexicalScope lexicalScope)
		{
			this.lexicalPattern = lexicalPattern;
			this.lexicalScope = lexicalScope;
		}

		/// <summary>
		/// Returns whether this object equals the specified object.
		/// </summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns>Whether this object equals the specified object.</returns>
		public override bool Equals(object obj)
		{
			LexicalPatternParseData data = obj as LexicalPatternParseData;
			// Pattern and scope are compared by reference, so equal data means the same pattern
			// object and the same scope object.
			return (data != null) && (data.lexicalPattern == this.lexicalPattern) && (data.lexicalScope == this.lexicalScope);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode()
		{
			// Only the pattern is hashed. Equal objects share a pattern, so this agrees with
			// Equals; data that differs only by scope hashes alike but stays unequal.
			return this.lexicalPattern.GetHashCode();
		}

		/// <summary>
		/// Returns the <see cref="LexicalPattern"/> that matched the token.
		/// </summary>
		/// <returns>The <see cref="LexicalPattern"/>.</returns>
		internal LexicalPattern GetKeywordLexicalPattern()
		{
			return this.lexicalPattern;
		}

		/// <summary>
		/// Returns the <see cref="LexicalPatternGroup"/> of the pattern that matched the token.
		/// </summary>
		/// <returns>The <see cref="LexicalPatternGroup"/>.</returns>
		internal LexicalPatternGroup GetLexicalPatternGroup()
		{
			// Every token property is read through the group when asked, so changes made to the
			// group after tokenizing show up here.
			return this.lexicalPattern.LexicalPatternGroup;
		}

		/// <summary>
		/// Gets the <see cref="HighlightingStyle"/> of the pattern group.
		/// </summary>
		public HighlightingStyle HighlightingStyle
		{
			get
			{
				LexicalPatternGroup group = this.GetLexicalPatternGroup();
				// A group without its own style uses its lexical state's default. It gets null
				// when the group belongs to no lexical state.
				if (group.HighlightingStyle != null)
					return group.HighlightingStyle;
				return (group.LexicalState != null ? group.LexicalState.DefaultHighlightingStyle : null);
			}
		}

		/// <summary>
		/// Gets whether the token is a content divider.
		/// </summary>
		public bool IsContentDivider
		{
			get { return this.GetLexicalPatternGroup().IsContentDivider; }
		}

		/// <summary>
		/// Gets whether the token represents whitespace.
		/// </summary>
		public bool IsWhitespace
		{
			get { return this.GetLexicalPatternGroup().IsWhitespace; }
		}

		/// <summary>
		/// Gets the <see cref="SyntaxLanguage"/> of the token.
		/// </summary>
		public SyntaxLanguage Language
		{
			get
			{
				ILexicalState lexicalState = this.LexicalState;
				// Null when the group is not inside a lexical state.
				return (lexicalState != null ? lexicalState.Language : null);
			}
		}

		/// <summary>
		/// Gets the <see cref="ILexicalScope"/> that the token starts or ends, if any.
		/// </summary>
		public ILexicalScope LexicalScope
		{
			get { return this.lexicalScope; }
		}

		/// <summary>
		/// Gets the <see cref="ILexicalState"/> that declares the pattern.
		/// </summary>
		public ILexicalState LexicalState
		{
			get { return this.GetLexicalPatternGroup().LexicalState; }
		}

		/// <summary>
		/// Gets the ID of the token.
		/// </summary>
		public int TokenID
		{
			get { return this.GetLexicalPatternGroup().TokenID; }
		}

		/// <summary>
		/// Gets the key of the token.
		/// </summary>
		public string TokenKey
		{
			get { return this.GetLexicalPatternGroup().TokenKey; }
		}
	}
}
