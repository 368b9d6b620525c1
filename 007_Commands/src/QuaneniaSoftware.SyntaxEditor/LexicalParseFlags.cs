using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies flags that are stored in a token by a lexical parse.
	/// </summary>
	[Flags]
	public enum LexicalParseFlags : short {
		/// <summary>No flags.</summary>
		None = 0x0000,
		/// <summary>The token starts a lexical scope.</summary>
		ScopeStart = 0x0001,
		/// <summary>The token ends a lexical scope.</summary>
		ScopeEnd = 0x0002,
		/// <summary>The token starts a lexical state that transitions directly to another lexical state.</summary>
		DirectStateTransition = 0x0004,
		/// <summary>The token ends a scope and starts the lexical state of its transition.</summary>
		ScopeStateTransitionStart = 0x0008,
		/// <summary>The token ends the lexical state of a scope transition.</summary>
		ScopeStateTransitionEnd = 0x0010,
		/// <summary>The token is the first token of a child language.</summary>
		LanguageStart = 0x0020,
		/// <summary>The token is the last token of a child language.</summary>
		LanguageEnd = 0x0040,
		/// <summary>The token starts or ends a child language.</summary>
		LanguageChange = 0x0080,
		/// <summary>The token was matched loosely (case-insensitive match of an auto-correct pattern).</summary>
		LooseMatch = 0x0100,
		/// <summary>The content divider is before the token.</summary>
		ContentDividerBefore = 0x0200,
		/// <summary>The content divider is after the token.</summary>
		ContentDividerAfter = 0x0400,
		/// <summary>The token is explicitly no content divider.</summary>
		ContentDividerNone = 0x0800,
	}
}
