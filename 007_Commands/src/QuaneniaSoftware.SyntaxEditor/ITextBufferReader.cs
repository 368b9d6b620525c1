namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the base requirements for a reader of a text buffer that is used by lexical and semantic parsers.
	/// </summary>
	public interface ITextBufferReader {

		/// <summary>
		/// Gets the specified range of text from the buffer as a string.
		/// </summary>
		/// <param name="offset">The character offset to start at.</param>
		/// <param name="length">The number of characters to return.</param>
		/// <returns>The range of text specified as a <see cref="System.String"/>.</returns>
		string GetSubstring(int offset, int length);

		/// <summary>
		/// Gets whether there are any saved positions in the stack.
		/// </summary>
		bool HasStackEntries { get; }

		/// <summary>
		/// Gets whether the reader is at the end of the buffer.
		/// </summary>
		bool IsAtEnd { get; }

		/// <summary>
		/// Gets whether only whitespace follows the current offset on its line.
		/// </summary>
		bool IsWhitespaceOnlyAfterOnLine { get; }

		/// <summary>
		/// Gets whether only whitespace precedes the current offset on its line.
		/// </summary>
		bool IsWhitespaceOnlyBeforeOnLine { get; }

		/// <summary>
		/// Gets the length of the buffer.
		/// </summary>
		int Length { get; }

		/// <summary>
		/// Gets the zero-based index of the line at the current offset.
		/// </summary>
		int LineIndex { get; }

		/// <summary>
		/// Gets or sets the current offset.
		/// </summary>
		int Offset { get; set; }

		/// <summary>
		/// Returns the character at the current offset without moving.
		/// </summary>
		/// <returns>The character, or <see cref="System.Char.MinValue"/> at the end of the buffer.</returns>
		char Peek();

		/// <summary>
		/// Returns the character the specified count of characters ahead (1 is the current character) without moving.
		/// </summary>
		/// <param name="count">The count of characters to look ahead.</param>
		/// <returns>The character, or <see cref="System.Char.MinValue"/> past the end of the buffer.</returns>
		char Peek(int count);

		/// <summary>
		/// Returns the character before the current offset without moving.
		/// </summary>
		/// <returns>The character, or <see cref="System.Char.MinValue"/> at the start of the buffer.</returns>
		char PeekReverse();

		/// <summary>
		/// Restores the position last saved with <see cref="Push"/>.
		/// </summary>
		/// <returns><see langword="true"/> if a position was restored; otherwise, <see langword="false"/>.</returns>
		bool Pop();

		/// <summary>
		/// Restores the first position saved with <see cref="Push"/> and clears the stack.
		/// </summary>
		/// <returns><see langword="true"/> if a position was restored; otherwise, <see langword="false"/>.</returns>
		bool PopAll();

		/// <summary>
		/// Saves the current position on the stack.
		/// </summary>
		void Push();

		/// <summary>
		/// Reads the character at the current offset and moves forward.
		/// </summary>
		/// <returns>The character, or <see cref="System.Char.MinValue"/> at the end of the buffer.</returns>
		char Read();

		/// <summary>
		/// Moves back one character and returns it.
		/// </summary>
		/// <returns>The character, or <see cref="System.Char.MinValue"/> at the start of the buffer.</returns>
		char ReadReverse();
	}
}
