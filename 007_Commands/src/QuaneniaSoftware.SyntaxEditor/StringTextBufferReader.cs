using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Implements an <see cref="ITextBufferReader"/> for a <see cref="String"/>, optionally preceded by header text whose
	/// characters are read before offset zero.
	/// </summary>
	public class StringTextBufferReader : ITextBufferReader {

		/// <summary>
		/// The private offset indexes text including the header; Offset, GetSubstring and Length
		/// work relative to the header's end.
		/// </summary>
		private int headerLength;
		private int lineIndex;
		private int offset;
		private Stack stack = new Stack();
		private string text;

		/// <summary>
		/// Initializes a new instance of the <see cref="StringTextBufferReader"/> class.
		/// </summary>
		/// <param name="text">The <see cref="String"/> to read.</param>
		/// <param name="lineIndex">An <see cref="Int32"/> indicating the zero-based line index to start at.</param>
		/// <param name="offset">An <see cref="Int32"/> indicating the offset to start at.</param>
		public StringTextBufferReader(string text, int lineIndex, int offset) : this(text, lineIndex, offset, 0) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StringTextBufferReader"/> class.
		/// </summary>
		/// <param name="text">The <see cref="String"/> to read, which starts with the header text.</param>
		/// <param name="lineIndex">An <see cref="Int32"/> indicating the zero-based line index to start at.</param>
		/// <param name="offset">An <see cref="Int32"/> indicating the position in <paramref name="text"/> to start at.</param>
		/// <param name="headerLength">The length of the header text; offsets reported by the reader are relative to its end.</param>
		public StringTextBufferReader(string text, int lineIndex, int offset, int headerLength) {
			// A null text is read as empty.
			this.text = (text != null ? text : String.Empty);
			this.lineIndex = lineIndex;
			// Unlike the Offset setter, this offset is not shifted by the header. With a
			// 5-character header, passing 5 makes Offset report 0.
			this.offset = offset;
			this.headerLength = headerLength;
		}

		/// <summary>
		/// Gets the specified range of text from the buffer as a string.
		/// </summary>
		/// <param name="offset">The character offset to start at.</param>
		/// <param name="length">The number of characters to return.</param>
		/// <returns>The range of text specified as a <see cref="String"/>.</returns>
		public string GetSubstring(int offset, int length) {
			// offset is header-relative: with a 5-character header, GetSubstring(0, 3) returns
			// text[5] through text[7].
			return this.text.Substring(offset + this.headerLength, length);
		}

		/// <summary>
		/// Gets a value indicating whether there are any saved positions in the stack.
		/// </summary>
		public bool HasStackEntries {
			get { return (this.stack.Count > 0); }
		}

		/// <summary>
		/// Gets a value indicating whether the reader is at the end of the buffer.
		/// </summary>
		public bool IsAtEnd {
			// Compares the absolute position, so the header does not shift the end.
			get { return (this.offset >= this.text.Length); }
		}

		/// <summary>
		/// Gets whether only whitespace follows the current offset on its line.
		/// </summary>
		public bool IsWhitespaceOnlyAfterOnLine {
			get {
				// The scan stops at '\n', so a '\r' before it counts as whitespace.
				for (int index = this.offset; index < this.text.Length; index++) {
					if (this.text[index] == '\n') return true;
					if (!Char.IsWhiteSpace(this.text[index])) return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Gets whether only whitespace precedes the current offset on its line.
		/// </summary>
		public bool IsWhitespaceOnlyBeforeOnLine {
			get {
				// This scan and the reverse reads below do not stop at the end of the header and
				// can reach into the header text, where Offset becomes negative.
				for (int index = this.offset - 1; index >= 0; index--) {
					if (this.text[index] == '\n') return true;
					if (!Char.IsWhiteSpace(this.text[index])) return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Gets the length of the buffer after the header text.
		/// </summary>
		public int Length {
			get { return this.text.Length - this.headerLength; }
		}

		/// <summary>
		/// Gets the zero-based index of the line at the current offset.
		/// </summary>
		public int LineIndex {
			get { return this.lineIndex; }
		}

		/// <summary>
		/// Gets or sets the current offset, relative to the end of the header text.
		/// </summary>
		public int Offset {
			get { return this.offset - this.headerLength; }
			set { this.offset = value + this.headerLength; }
		}

		/// <summary>
		/// Returns the character at the current offset without moving.
		/// </summary>
		/// <returns>The character, or <see cref="Char.MinValue"/> at the end of the buffer.</returns>
		public char Peek() {
			// Char.MinValue doubles as the end marker, so a '\0' in the text cannot be told apart
			// from the end.
			return (this.offset < this.text.Length ? this.text[this.offset] : Char.MinValue);
		}

		/// <summary>
		/// Returns the character the specified count of characters ahead without moving.
		/// </summary>
		/// <param name="count">The count of characters to look ahead (1 is the current character).</param>
		/// <returns>The character, or <see cref="Char.MinValue"/> past the end of the buffer.</returns>
		public char Peek(int count) {
			// Peek(1) equals Peek(); Peek(2) is the character after the current one.
			return (this.offset + count - 1 < this.text.Length ? this.text[this.offset + count - 1] : Char.MinValue);
		}

		/// <summary>
		/// Returns the character before the current offset without moving.
		/// </summary>
		/// <returns>The character, or <see cref="Char.MinValue"/> at the start of the buffer.</returns>
		public char PeekReverse() {
			return (this.offset > 0 ? this.text[this.offset - 1] : Char.MinValue);
		}

		/// <summary>
		/// Restores the position last saved with <see cref="Push"/>.
		/// </summary>
		/// <returns><see langword="true"/> if a position was restored; otherwise, <see langword="false"/>.</returns>
		public bool Pop() {
			if (this.stack.Count == 0)
				return false;
			// Entries hold the line index and then the absolute offset, as written by Push.
			int[] position = (int[])this.stack.Pop();
			this.lineIndex = position[0];
			this.offset = position[1];
			return true;
		}

		/// <summary>
		/// Restores the first position saved with <see cref="Push"/> and clears the stack.
		/// </summary>
		/// <returns><see langword="true"/> if a position was restored; otherwise, <see langword="false"/>.</returns>
		public bool PopAll() {
			if (this.stack.Count == 0)
				return false;
			// Discards all but the oldest entry, so the final Pop restores the first saved
			// position.
			while (this.stack.Count > 1)
				this.stack.Pop();
			return this.Pop();
		}

		/// <summary>
		/// Saves the current position on the stack.
		/// </summary>
		public void Push() {
			this.stack.Push(new int[] { this.lineIndex, this.offset });
		}

		/// <summary>
		/// Reads the character at the current offset and moves forward.
		/// </summary>
		/// <returns>The character, or <see cref="Char.MinValue"/> at the end of the buffer.</returns>
		public char Read() {
			if (this.offset < this.text.Length) {
				// The line index advances when a '\n' is consumed; a lone '\r' never changes it.
				if (this.text[this.offset] == '\n') this.lineIndex++;
				return this.text[this.offset++];
			}
			return Char.MinValue;
		}

		/// <summary>
		/// Moves back one character and returns it.
		/// </summary>
		/// <returns>The character, or <see cref="Char.MinValue"/> at the start of the buffer.</returns>
		public char ReadReverse() {
			if (this.offset > 0) {
				// The offset moves back before the character is read, so stepping back over a '\n'
				// returns to the previous line.
				if (this.text[--this.offset] == '\n') this.lineIndex--;
				return this.text[this.offset];
			}
			return Char.MinValue;
		}

		/// <summary>
		/// Returns the text of the buffer after the header text.
		/// </summary>
		/// <returns>The text of the buffer.</returns>
		public override string ToString() {
			// Excludes the header, matching Length.
			return this.text.Substring(this.headerLength);
		}
	}
}
