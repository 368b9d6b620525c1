namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents an abstract implementation of a token.
	/// </summary>
	/// <remarks>
	/// This token will never merge with another token.
	/// </remarks>
	public abstract class NonMergableTokenBase : TokenBase {

		private int length;

		/// <summary>
		/// Initializes a new instance of the <see cref="NonMergableTokenBase"/> class.
		/// </summary>
		/// <param name="startOffset">The offset, in characters, where the <see cref="IToken"/> starts.</param>
		/// <param name="length">The length, in characters, where the <see cref="IToken"/> occurs.</param>
		public NonMergableTokenBase(int startOffset, int length) : base(startOffset) {
			this.length = length;
		}

		/// <summary>
		/// Gets or sets how a content divider token affects navigation.
		/// </summary>
		/// <remarks>
		/// An <see cref="IToken"/> will only use this value if the <i>IsContentDivider</i> property is <b>true</b>.
		/// </remarks>
		public override TokenContentDividerType ContentDividerType {
			get { return TokenContentDividerType.None; }
			set {}
		}

		/// <summary>
		/// Gets how a content divider token affects navigation.
		/// </summary>
		public override TokenContentDividerType ContentDividerTypeResolved {
			get { return TokenContentDividerType.None; }
		}
	
		/// <summary>
		/// Gets the <see cref="ILexicalState"/> declared by this <see cref="IToken"/>.
		/// </summary>
		public override ILexicalState DeclaringLexicalState {
			get { return null; }
		}

		/// <summary>
		/// Returns whether the specified flag is set.
		/// </summary>
		/// <param name="flag">The flag to check.</param>
		/// <returns><b>true</b> if the flag is set; otherwise, <b>false</b>.</returns>
		public override bool HasFlag(LexicalParseFlags flag) {
			return false;
		}

		/// <summary>
		/// Gets the custom <see cref="HighlightingStyle"/> to apply to the token region.
		/// </summary>
		/// <remarks>
		/// If this value is <b>null</b>, the parent <i>LexicalScope</i>'s <i>HighlightingStyle</i> is used.
		/// </remarks>
		public override HighlightingStyle HighlightingStyle {
			get { return null; }
		}
		
		/// <summary>
		/// Gets the length, in characters, where the <see cref="IToken"/> occurs.
		/// </summary>
		public override int Length {
			get { return this.length; }
			set { this.length = value; }
		}

		/// <summary>
		/// Gets the <see cref="ILexicalScope"/> that affects this <see cref="IToken"/>.
		/// </summary>
		public override ILexicalScope LexicalScope {
			get { return null; }
		}

		/// <summary>
		/// Gets the <see cref="ILexicalState"/> containing the token.
		/// </summary>
		public override ILexicalState LexicalState {
			get { return null; }
		}

		/// <summary>
		/// Gets the depth that scopes are nested within the region of the token.
		/// </summary>
		public override int NestingDepth {
			get { return 0; }
		}

		/// <summary>
		/// Gets the parent <see cref="IToken"/>.
		/// </summary>
		public override IToken ParentToken {
			get { return null; }
		}

		/// <summary>
		/// Sets the state of the specified flag.
		/// </summary>
		/// <param name="flag">The flag to check.</param>
		/// <param name="setBit">Whether to set the flag.</param>
		public override void SetFlag(LexicalParseFlags flag, bool setBit) {
		}
		
	}
}
