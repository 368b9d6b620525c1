namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
    using QuaneniaSoftware.SyntaxEditor;

    /// <summary>
    /// Represents a C# recursive descent lexical parser.
    /// </summary>
    public interface IRecursiveDescentLexicalParser {
        /// <summary>
        /// Gets the look-ahead token.
        /// </summary>
        /// <param name="count">The look-ahead count (1 = next token).</param>
        /// <returns>An <see cref="IToken"/> instance.</returns>
        IToken GetLookAheadToken(int count);

        /// <summary>
        /// Gets the next token.
        /// </summary>
        /// <returns>The next <see cref="IToken"/>.</returns>
        IToken GetNextToken();

        /// <summary>
        /// Returns the substring from the <see cref="SourceLanguage"/> that starts at the specified index and has the specified length.
        /// </summary>
        /// <param name="offset">The starting offset of the substring.</param>
        /// <param name="length">The length of the substring.</param>
        /// <returns>The specified substring.</returns>
        string GetSubstring(int offset, int length);

        /// <summary>
        /// Gets the source text for the specified token ID.
        /// </summary>
        /// <param name="tokenID">The token ID value.</param>
        /// <returns>The source text for the specified token ID.</returns>
        string GetTokenString(int tokenID);

        /// <summary>
        /// Gets a value indicating if the position is at the end of the text stream.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if we are at the end of the stream; otherwise, <see langword="false"/>.
        /// </value>
        bool IsAtEnd { get; }

        /// <summary>
        /// Gets the next look-ahead token on each call.
        /// </summary>
        /// <value>An <see cref="IToken"/> instance.</value>
        IToken LookAheadToken { get; }

        /// <summary>
        /// Gets a value indicating if the current <see cref="LookAheadToken"/> is located on a different <see cref="ILine"/> from the <see cref="Token"/>.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the current <see cref="LookAheadToken"/> is on a different <see cref="ILine"/> from the <see cref="Token"/>; otherwise, <see langword="false"/>.
        /// </value>
        bool LookAheadTokenIsOnDifferentLine { get; }

        /// <summary>
        /// Returns the next token without changing the parser state.
        /// </summary>
        /// <returns>The next <see cref="IToken"/>.</returns>
        IToken Peek();

        /// <summary>
        /// Gets the peek token.
        /// </summary>
        /// <value>An <see cref="IToken"/> instance.</value>
        IToken PeekToken { get; }

        /// <summary>
        /// Caches the parser state and begins Peek mode to allow peeking for next tokens.
        /// </summary>
        void StartPeek();

        /// <summary>
        /// Restores the parser state to the last <see cref="StartPeek"/> request.
        /// </summary>
        void StopPeek();

        /// <summary>
        /// Gets the current token.
        /// </summary>
        /// <value>An <see cref="IToken"/> instance.</value>
        IToken Token { get; }

    }
}
