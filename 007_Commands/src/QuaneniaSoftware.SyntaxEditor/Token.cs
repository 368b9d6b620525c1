using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// An abstract base class for <see cref="IToken"/> implementations.
	/// </summary>
	public abstract class TokenBase : IToken {
    private int startOffset;
    
    /// <overloads>
    /// Initializes a new instance of the TokenBase class.
    /// </overloads>
    /// <summary>
    /// Initializes a new instance of the TokenBase class.
    /// </summary>
		/// <param name="startOffset">The start offset of the token.</param>
    public TokenBase(int startOffset) {
      this.startOffset = startOffset;
    }
    
    /// <summary>
		/// Clones the token for use at a new offset.
		/// </summary>
		/// <param name="startOffset">The start offset of the cloned token.</param>
		/// <param name="length">The length of the cloned token.</param>
		/// <returns>An <see cref="IToken"/> that is a clone of the current token at the specified position.</returns>
		public abstract IToken Clone(int startOffset, int length);

    /// <summary>
		/// Gets the replacement text to use when applying automatic case correction.
		/// </summary>
		/// <value>
		/// The text to use when applying automatic case correction, or a <see langword="null"/> reference if automatic case correction should not apply.
		/// The default is a <see langword="null"/> reference.
		/// </value>
    public virtual string AutoCaseCorrectText {
      get {
        return null;
      }
    }

    /// <summary>
		/// Gets or sets the type of content divider, if any, represented by the token.
		/// </summary>
		/// <value>
		/// The <see cref="TokenContentDividerType"/> value that specifies what part of the text range matched by the lexical pattern, if any, is the content divider.
		/// The default value is <see cref="TokenContentDividerType.None"/>.
		/// </value>
    public abstract TokenContentDividerType ContentDividerType {
      get;
      set;
    }

    /// <summary>
    /// Gets the type of content divider, if any, represented by the token.
    /// </summary>
    /// <value>
    /// The <see cref="TokenContentDividerType"/> value that specifies what part of the text range matched by the lexical pattern, if any, is the content divider; 
    /// the <see cref="LexicalState.ContentDividerType"/> property value if <see cref="ContentDividerType"/> is <see cref="TokenContentDividerType.None"/>.
    /// </value>
    public abstract TokenContentDividerType ContentDividerTypeResolved {
      get;
    }

    /// <summary>
    /// Gets the lexical state in which the token was defined.
    /// </summary>
    /// <value>
    /// The <see cref="ILexicalState"/> in which the token was defined.
    /// </value>
    public abstract ILexicalState DeclaringLexicalState {
      get;
    }

    /// <summary>
		/// Returns whether the specified bit is set for the <see cref="LexicalParseFlags"/>.
		/// </summary>
		/// <param name="flag">A <see cref="LexicalParseFlags"/> flag.</param>
		/// <returns>
		/// <see langword="true"/> if the bit is set; otherwise, <see langword="false"/>.
		/// </returns>
    public abstract bool HasFlag(LexicalParseFlags flag);

    /// <summary>
    /// Gets the highlighting style for the token.
    /// </summary>
    /// <value>
    /// The <see cref="HighlightingStyle"/> for the token.
    /// </value>
    public abstract HighlightingStyle HighlightingStyle {
      get;
    }

    /// <summary>
    /// Gets the ID of the token.
    /// </summary>
    /// <value>
    /// An <see cref="System.Int32"/> that is the ID of the token.
    /// </value>
    public abstract int ID {
      get;
    }

		/// <summary>
		/// Gets or sets the length of the token.
		/// </summary>
		/// <value>
		/// An <see cref="System.Int32"/> that is the length of the token.
		/// </value>
		public abstract int Length {
			get;
			set;
		}

    /// <summary>
    /// Gets the lexical scope, if any, in which the token is contained.
    /// </summary>
    /// <value>
    /// An <see cref="ILexicalScope"/> object that is the scope in which the token is contained, or a <see langword="null"/> reference if the token is not part of a scope.
    /// </value>
    public abstract ILexicalScope LexicalScope {
      get;
    }

    /// <summary>
    /// Gets the lexical state in which the token is contained.
    /// </summary>
    /// <value>
    /// If the token is a scope start token representing a scope transition initiated from inside this lexical state, this property will return a reference to the new child lexical state; 
    /// otherwise, it returns a reference to the lexical state containing the token.
    /// </value>
    public abstract ILexicalState LexicalState {
      get;
    }

    /// <summary>
    /// Gets the (zero-based) nesting depth of the token.
    /// </summary>
    /// <value>
    /// An <see cref="System.Int32"/> that is the (zero-based) nesting depth of the token.
    /// </value>
    public abstract int NestingDepth {
      get;
    }

    /// <summary>
    /// Gets the parent token, if any.
    /// </summary>
    /// <value>
    /// The <see cref="IToken"/> that is the parent token, if any; otherwise, <see langword="null"/>.
    /// </value>
    public abstract IToken ParentToken {
      get;
    }

    /// <summary>
		/// Sets or clears a specified bit in the <see cref="LexicalParseFlags"/>.
		/// </summary>
		/// <param name="flag">A <see cref="LexicalParseFlags"/> flag.</param>
		/// <param name="setBit">
		///   <see langword="true"/> to set the bit; <see langword="false"/> to clear the bit.
		/// </param>
    public abstract void SetFlag(LexicalParseFlags flag, bool setBit);


		/// <summary>
		/// Returns whether the token contains the specified offset.
		/// </summary>
		/// <param name="offset">The offset of a character in the document.</param>
		/// <returns>
		/// <see langword="true"/> if the token contains the character; otherwise, <see langword="false"/>.
		/// </returns>
		public bool Contains(Int32 offset) {
			return ((offset >= this.startOffset) && (offset < this.EndOffset));
		}

		/// <summary>
		/// Gets the end offset of the token.
		/// </summary>
		/// <value>
		/// The offset just past the end of the token.
		/// </value>
		public Int32 EndOffset {
			get {
				return this.startOffset + this.Length;
			}
		}

    /// <summary>
    /// Returns a value indicating whether this token is a comment.
    /// </summary>
    /// <value>
    /// <see langword="true"/> if the token is a comment; otherwise, <see langword="false"/>.
    /// </value>
    public virtual Boolean IsComment {
      get {
        return false;
      }
    }

    /// <summary>
    /// Returns a value indicating whether this is the artificial document end token.
    /// </summary>
    /// <value>
    /// <see langword="true"/> if the token is a the artificial document end token; otherwise, <see langword="false"/>.
    /// </value>
    public virtual Boolean IsDocumentEnd {
      get {
        return false;
      }
    }

    /// <summary>
    /// Returns a value indicating whether this is an invalid token.
    /// </summary>
    /// <value>
    /// <see langword="true"/> if the token is an invalid token token; otherwise, <see langword="false"/>.
    /// </value>
    public virtual Boolean IsInvalid {
      get {
        return false;
      }
    }
    
    /// <summary>
		/// Gets a value indicating whether this token represents a portion or entire paired token.
		/// </summary>
		/// <value>
		///   <see langword="true"/> if the token represents a portion or entire paired token; otherwise, <see langword="false"/>.
		/// </value>
		public Boolean IsPaired {
			get {
				return (this.IsPairedStart || this.IsPairedEnd);
			}
		}
		
    /// <summary>
    /// Returns a value indicating whether this token is a paired token end.
    /// </summary>
    /// <value>
    /// <see langword="true"/> if the token is a paired token end; otherwise, <see langword="false"/>.
    /// </value>
    public virtual Boolean IsPairedEnd {
      get {
        return false;
      }
    }

    /// <summary>
    /// Returns a value indicating whether this token is a paired token start.
    /// </summary>
    /// <value>
    /// <see langword="true"/> if the token is a paired token start; otherwise, <see langword="false"/>.
    /// </value>
    public virtual Boolean IsPairedStart {
      get {
        return false;
      }
    }

    /// <summary>
    /// Returns a value indicating whether this token is whitespace.
    /// </summary>
    /// <value>
    /// <see langword="true"/> if the token is whitespace; otherwise, <see langword="false"/>.
    /// </value>
    public virtual Boolean IsWhitespace {
      get {
        return false;
      }
    }

    /// <summary>
    /// Gets the key used to identify the token.
    /// </summary>
    /// <value>
    /// The key used to identify the token, or a <see langword="null"/> or empty string if the token is not an actual lexical token.
    /// </value>
    public virtual String Key {
      get {
        return null;
      }
    }

    /// <summary>
    /// Gets the language that contains the token.
    /// </summary>
    /// <value>
    /// The <see cref="SyntaxLanguage"/> that contains the token.
    /// </value>
    public virtual SyntaxLanguage Language {
      get {
        if (this.LexicalState != null)
          return this.LexicalState.Language;
        return null;
      }
    }

    /// <summary>
    /// Gets the ID of the lexical state in which the token is contained.
    /// </summary>
    /// <value>
    /// An <see cref="System.Int32"/> that is the ID of the lexical state.
    /// This is a convenience property that merely returns the result of: <c>this.LexicalState.ID</c>
    /// </value>
    public virtual int LexicalStateID {
      get {
        if (this.LexicalState != null)
          return this.LexicalState.ID;
        return 0;
      }
    }

    /// <summary>
    /// Gets the ID of the matched paired token.
    /// </summary>
    /// <value>
    /// An <see cref="System.Int32"/> that is the ID of the peried token that matches this one.
    /// </value>
    public virtual int MatchingTokenID {
      get {
        return 0;
      }
    }

    /// <summary>
    /// Returns whether the token's parse data equals the parse data of the specified token.
    /// </summary>
    /// <param name="token">An <see cref="IToken"/> to check for parse data equality.</param>
    /// <returns>
    /// <see langword="true"/> if the tokens are identical; otherwise, <see langword="false"/>.
    /// </returns>
    public virtual bool ParseDataEquals(IToken token) {
      return (token is TokenBase);
    }
    
    /// <summary>
		/// Gets or sets the start offset of the token.
		/// </summary>
		/// <value>
		/// An <see cref="System.Int32"/> that is the start offset of the token.
		/// </value>
		public Int32 StartOffset {
			get {
				return this.startOffset;
			}
			set {
				this.startOffset = value;
			}
		}
		
		/// <summary>
		/// Gets the text range of the token.
		/// </summary>
		/// <value>
		/// A <see cref="TextRange"/> that is the text range of the token.
		/// </value>
		public TextRange TextRange {
			get {
				return new TextRange(this.startOffset, this.startOffset + this.Length);
			}
		}

    /// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
		public override String ToString() {
      return this.ToString(this.GetType().Name);
    }
    
    /// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
		public string ToString(string tokenDescription) {
			return string.Format(@"{0} {{ Key=""{1}"", StartOffset={2}, EndOffset={3} }}", tokenDescription, this.Key, this.startOffset, this.EndOffset);
		}
	}

  /// <summary>
	/// Represents a selection token that merges successive token character in parse order.
	/// </summary>
	public class MergableToken : TokenBase {

		private int length;
		private LexicalParseFlags flags;
		private ITokenLexicalParseData lexicalParseData;
		private IToken parentToken;

		/// <summary>
		/// Initializes a new instance of the <see cref="MergableToken"/> class.
		/// </summary>
		/// <param name="startOffset">The start offset of the token.</param>
		/// <param name="length">The token length.</param>
		/// <param name="lexicalParseFlags">One or more <see cref="LexicalParseFlags"/> flags to apply.</param>
		/// <param name="parentToken">The parent token that provided the lexical state.</param>
		/// <param name="lexicalParseData">The <see cref="ITokenLexicalParseData"/> in use.</param>
		public MergableToken(Int32 startOffset, Int32 length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
			: base(startOffset) {
			this.length = length;
			this.flags = lexicalParseFlags;
			this.parentToken = parentToken;
			this.lexicalParseData = lexicalParseData;
		}

		/// <summary>
		/// Clones the token for use at a new offset.
		/// </summary>
		/// <param name="startOffset">The start offset of the cloned token.</param>
		/// <param name="length">The length of the cloned token.</param>
		/// <returns>An <see cref="IToken"/> that is a clone of the current token at the specified position.</returns>
		public override IToken Clone(Int32 startOffset, Int32 length) {
			return new MergableToken(startOffset, length, this.flags, this.parentToken, this.lexicalParseData);
		}

		/// <summary>
		/// Gets or sets the type of content divider, if any, represented by the token.
		/// </summary>
		/// <value>
		/// The <see cref="TokenContentDividerType"/> value that specifies what part of the text range matched by the lexical pattern, if any, is the content divider.
		/// The default value is <see cref="TokenContentDividerType.None"/>.
		/// </value>
		public override TokenContentDividerType ContentDividerType {
			get {
				if ((this.flags & (LexicalParseFlags.ContentDividerBefore | LexicalParseFlags.ContentDividerAfter | LexicalParseFlags.ContentDividerNone)) != 0) {
					if ((this.flags & LexicalParseFlags.ContentDividerAfter) == LexicalParseFlags.ContentDividerAfter)
						return TokenContentDividerType.After;
					else if ((this.flags & LexicalParseFlags.ContentDividerBefore) == LexicalParseFlags.ContentDividerBefore)
						return TokenContentDividerType.Before;
					else if ((this.flags & LexicalParseFlags.ContentDividerNone) == LexicalParseFlags.ContentDividerNone)
						return TokenContentDividerType.None;
				}
				return TokenContentDividerType.LexicalPatternGroup;
			}
			set {
				this.SetFlag(LexicalParseFlags.ContentDividerBefore, (value == TokenContentDividerType.Before));
				this.SetFlag(LexicalParseFlags.ContentDividerAfter, (value == TokenContentDividerType.After));
				this.SetFlag(LexicalParseFlags.ContentDividerNone, (value == TokenContentDividerType.None));
			}
		}
    
    /// <summary>
		/// Gets the type of content divider, if any, represented by the token.
		/// </summary>
		/// <value>
		/// The <see cref="TokenContentDividerType"/> value that specifies what part of the text range matched by the lexical pattern, if any, is the content divider; 
		/// the <see cref="LexicalState.ContentDividerType"/> property value if <see cref="ContentDividerType"/> is <see cref="TokenContentDividerType.None"/>.
		/// </value>
    public override TokenContentDividerType ContentDividerTypeResolved {
      get {
        TokenContentDividerType contentDividerType = this.ContentDividerType;
        if (contentDividerType == TokenContentDividerType.None) {
          if (this.lexicalParseData.IsContentDivider)
            return TokenContentDividerType.After;
          else
            return TokenContentDividerType.None;
        }
        return contentDividerType;
      }
    }
    
    /// <summary>
    /// Gets the lexical state in which the token was defined.
    /// </summary>
    /// <value>
    /// The <see cref="ILexicalState"/> in which the token was defined.
    /// </value>
    public override ILexicalState DeclaringLexicalState {
      get {
        return this.lexicalParseData.LexicalState;
      }
    }

    /// <summary>
		/// Returns whether the specified bit is set for the <see cref="LexicalParseFlags"/>.
		/// </summary>
		/// <param name="flag">A <see cref="LexicalParseFlags"/> flag.</param>
		/// <returns>
		/// <see langword="true"/> if the bit is set; otherwise, <see langword="false"/>.
		/// </returns>
		public override bool HasFlag(LexicalParseFlags flag) {
			return ((this.flags & flag) == flag);
		}

		/// <summary>
		/// Gets the highlighting style for the token.
		/// </summary>
		/// <value>
		/// The <see cref="HighlightingStyle"/> for the token.
		/// </value>
		public override HighlightingStyle HighlightingStyle {
			get {
				return this.lexicalParseData.HighlightingStyle;
			}
		}
    
    /// <summary>
		/// Gets the ID of the token.
		/// </summary>
		/// <value>
		/// An <see cref="System.Int32"/> that is the ID of the token.
		/// </value>
		public override int ID {
			get {
				return this.lexicalParseData.TokenID;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this token is whitespace.
		/// </summary>
		/// <value>
		///   <see langword="true"/> if the token is whitespace; otherwise, <see langword="false"/>.
		/// </value>
		public override Boolean IsWhitespace {
			get {
				return this.lexicalParseData.IsWhitespace;
			}
		}

		/// <summary>
		/// Gets the key used to identify the token.
		/// </summary>
		/// <value>
		/// The key used to identify the token, or a <see langword="null"/> or empty string if the token is not an actual lexical token.
		/// </value>
		public override String Key {
			get {
				return this.lexicalParseData.TokenKey;
			}
		}

		/// <summary>
		/// Gets the language that contains the token.
		/// </summary>
		/// <value>
		/// The <see cref="SyntaxLanguage"/> that contains the token.
		/// </value>
		public override SyntaxLanguage Language {
			get {
				return this.lexicalParseData.Language;
			}
		}

		/// <summary>
		/// Gets or sets the length of the token.
		/// </summary>
		/// <value>
		/// An <see cref="System.Int32"/> that is the length of the token.
		/// </value>
		public override Int32 Length {
			get {
				return this.length;
			}
			set {
				this.length = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="ITokenLexicalParseData"/>.
		/// </summary>
		/// <value>
		/// The <see cref="ITokenLexicalParseData"/>.
		/// </value>
		protected ITokenLexicalParseData LexicalParseData {
			get {
				return this.lexicalParseData;
			}
		}
    
    /// <summary>
		/// Gets the lexical parse flags for the token.
		/// </summary>
		/// <value>
		/// The <see cref="LexicalParseFlags"/> for the token.
		/// </value>
		protected LexicalParseFlags LexicalParseFlags {
			get {
				return this.flags;
			}
		}
    
		/// <summary>
		/// Gets the lexical scope, if any, in which the token is contained.
		/// </summary>
		/// <value>
		/// An <see cref="ILexicalScope"/> object that is the scope in which the token is contained, or a <see langword="null"/> reference if the token is not part of a scope.
		/// </value>
		public override ILexicalScope LexicalScope {
			get {
				return this.lexicalParseData.LexicalScope;
			}
		}

		/// <summary>
		/// Gets the lexical state in which the token is contained.
		/// </summary>
		/// <value>
		/// If the token is a scope start token representing a scope transition initiated from inside this lexical state, this property will return a reference to the new child lexical state; 
		/// otherwise, it returns a reference to the lexical state containing the token.
		/// </value>
		public override ILexicalState LexicalState {
			get {
				if (this.HasFlag(LexicalParseFlags.ScopeStart)) {
					if (null != this.parentToken) {
						if (this.parentToken.DeclaringLexicalState.LexicalStateTransitionLexicalState != null)
							return this.parentToken.DeclaringLexicalState.LexicalStateTransitionLexicalState;
						if ((this.parentToken.LexicalScope != null) && (this.parentToken.LexicalScope.LexicalStateTransition != null))
							return this.parentToken.LexicalScope.LexicalStateTransition.ChildLexicalState;
						return this.parentToken.DeclaringLexicalState;
					} 
					return this.Language.DefaultLexicalState;
				}
				return this.lexicalParseData.LexicalState;
			}
		}

    /// <summary>
    /// Gets the (zero-based) nesting depth of the token.
    /// </summary>
    /// <value>
    /// An <see cref="System.Int32"/> that is the (zero-based) nesting depth of the token.
    /// </value>
    public override int NestingDepth {
      get {
        Int32 result = 0;
        IToken ancestor = this.ParentToken;
        while (null != ancestor) {
          result++;
          ancestor = ancestor.ParentToken;
        }
        return result;
      }
    }

    /// <summary>
    /// Gets the parent token, if any.
    /// </summary>
    /// <value>
    /// The <see cref="IToken"/> that is the parent token, if any; otherwise, <see langword="null"/>.
    /// </value>
    public override IToken ParentToken {
      get {
        return this.parentToken;
      }
    }
    
    /// <summary>
		/// Returns whether the token's parse data equals the parse data of the specified token.
		/// </summary>
		/// <param name="token">An <see cref="IToken"/> to check for parse data equality.</param>
		/// <returns>
		/// <see langword="true"/> if the tokens are identical; otherwise, <see langword="false"/>.
		/// </returns>
		public override bool ParseDataEquals(IToken token) {
			if ((token is MergableToken) &&
				(this.flags == ((MergableToken)token).flags) &&
				(this.parentToken == ((MergableToken)token).parentToken)) {
				return this.lexicalParseData.Equals(((MergableToken)token).lexicalParseData);
			}
			return false;
		}
		
		/// <summary>
		/// Sets or clears a specified bit in the <see cref="LexicalParseFlags"/>.
		/// </summary>
		/// <param name="flag">A <see cref="LexicalParseFlags"/> flag.</param>
		/// <param name="setBit">
		///   <see langword="true"/> to set the bit; <see langword="false"/> to clear the bit.
		/// </param>
		public override void SetFlag(LexicalParseFlags flag, bool setBit) {
			if (setBit)
				this.flags |= flag;
			else
				this.flags = (LexicalParseFlags)((short)this.flags & ~(short)flag);
		}
	}
}
