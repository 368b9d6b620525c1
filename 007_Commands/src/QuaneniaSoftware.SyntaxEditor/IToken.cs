using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the base requirements for a token that is created by a lexical parser.
	/// </summary>
	public interface IToken {

		/// <summary>
		/// Clones the token for use at a new offset.
		/// </summary>
		/// <param name="startOffset">The start offset of the cloned token.</param>
		/// <param name="length">The length of the cloned token.</param>
		/// <returns>An <see cref="IToken"/> that is a clone of the current token at the specified position.</returns>
		IToken Clone(int startOffset, int length);

		/// <summary>
		/// Returns whether the token contains the specified offset.
		/// </summary>
		/// <param name="offset">The offset of a character in the document.</param>
		/// <returns><see langword="true"/> if the token contains the character; otherwise, <see langword="false"/>.</returns>
		bool Contains(int offset);

		/// <summary>
		/// Returns whether the specified bit is set for the <see cref="LexicalParseFlags"/>.
		/// </summary>
		/// <param name="flag">A <see cref="LexicalParseFlags"/> flag.</param>
		/// <returns><see langword="true"/> if the bit is set; otherwise, <see langword="false"/>.</returns>
		bool HasFlag(LexicalParseFlags flag);

		/// <summary>
		/// Returns whether the token's parse data equals the parse data of the specified token.
		/// </summary>
		/// <param name="token">An <see cref="IToken"/> to check for parse data equality.</param>
		/// <returns><see langword="true"/> if the tokens are identical; otherwise, <see langword="false"/>.</returns>
		bool ParseDataEquals(IToken token);

		/// <summary>
		/// Sets or clears a specified bit in the <see cref="LexicalParseFlags"/>.
		/// </summary>
		/// <param name="flag">A <see cref="LexicalParseFlags"/> flag.</param>
		/// <param name="setBit"><see langword="true"/> to set the bit; <see langword="false"/> to clear the bit.</param>
		void SetFlag(LexicalParseFlags flag, bool setBit);

		/// <summary>
		/// Gets the replacement text to use when applying automatic case correction.
		/// </summary>
		string AutoCaseCorrectText { get; }

		/// <summary>
		/// Gets or sets the type of content divider, if any, represented by the token.
		/// </summary>
		TokenContentDividerType ContentDividerType { get; set; }

		/// <summary>
		/// Gets the type of content divider, if any, represented by the token, resolved against the lexical pattern group.
		/// </summary>
		TokenContentDividerType ContentDividerTypeResolved { get; }

		/// <summary>
		/// Gets the lexical state in which the token was defined.
		/// </summary>
		ILexicalState DeclaringLexicalState { get; }

		/// <summary>
		/// Gets the end offset of the token.
		/// </summary>
		int EndOffset { get; }

		/// <summary>
		/// Gets the highlighting style for the token.
		/// </summary>
		HighlightingStyle HighlightingStyle { get; }

		/// <summary>
		/// Gets the ID of the token.
		/// </summary>
		int ID { get; }

		/// <summary>
		/// Gets whether this token is a comment.
		/// </summary>
		bool IsComment { get; }

		/// <summary>
		/// Gets whether this is the artificial document end token.
		/// </summary>
		bool IsDocumentEnd { get; }

		/// <summary>
		/// Gets whether this is an invalid token.
		/// </summary>
		bool IsInvalid { get; }

		/// <summary>
		/// Gets whether this token represents a portion or entire paired token.
		/// </summary>
		bool IsPaired { get; }

		/// <summary>
		/// Gets whether this token is a paired token end.
		/// </summary>
		bool IsPairedEnd { get; }

		/// <summary>
		/// Gets whether this token is a paired token start.
		/// </summary>
		bool IsPairedStart { get; }

		/// <summary>
		/// Gets whether this token is whitespace.
		/// </summary>
		bool IsWhitespace { get; }

		/// <summary>
		/// Gets the key used to identify the token.
		/// </summary>
		string Key { get; }

		/// <summary>
		/// Gets the language that contains the token.
		/// </summary>
		SyntaxLanguage Language { get; }

		/// <summary>
		/// Gets or sets the length of the token.
		/// </summary>
		int Length { get; set; }

		/// <summary>
		/// Gets the lexical scope, if any, in which the token is contained.
		/// </summary>
		ILexicalScope LexicalScope { get; }

		/// <summary>
		/// Gets the lexical state in which the token is contained.
		/// </summary>
		ILexicalState LexicalState { get; }

		/// <summary>
		/// Gets the ID of the lexical state in which the token is contained.
		/// </summary>
		int LexicalStateID { get; }

		/// <summary>
		/// Gets the ID of the matched paired token.
		/// </summary>
		int MatchingTokenID { get; }

		/// <summary>
		/// Gets the (zero-based) nesting depth of the token.
		/// </summary>
		int NestingDepth { get; }

		/// <summary>
		/// Gets the parent token, if any.
		/// </summary>
		IToken ParentToken { get; }

		/// <summary>
		/// Gets or sets the start offset of the token.
		/// </summary>
		int StartOffset { get; set; }

		/// <summary>
		/// Gets the text range of the token.
		/// </summary>
		TextRange TextRange { get; }
	}
}
