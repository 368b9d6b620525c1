using System;
using System.Collections;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor {

	////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Implements an <see cref="ITextBufferReader"/> for a fully-loaded <see cref="StringBuilder"/>.
	/// </summary>
	public class StringBuilderTextBufferReader : ITextBufferReader {

		internal struct SavedPosition {
			internal SavedPosition(int lineIndex, int offset) {
				this.lineIndex = lineIndex;
				this.offset = offset;
			}

			internal int lineIndex;
			internal int offset;
		}

		private int bufferLength;
		private int lineIndex;
		private int offset;
		private SavedPosition savedPosition = new SavedPosition();
		private Stack stack = new Stack();
		private StringBuilder stringBuilder;

		/// <summary>
		/// Initializes a new instance of the <see cref="StringBuilderTextBufferReader"/> class.
		/// </summary>
		/// <param name="text">The <see cref="StringBuilder"/> to read.</param>
		/// <param name="lineIndex">An <see cref="Int32"/> indicating the zero-based line index to start at.</param>
		/// <param name="offset">An <see cref="Int32"/> indicating the offset to start at.</param>
		public StringBuilderTextBufferReader(StringBuilder text, int lineIndex, int offset) {
			this.stringBuilder = text;
			this.lineIndex = lineIndex;
			this.offset = offset;
			this.bufferLength = text.Length;
		}

		/// <summary>
		/// Gets the specified range of text from the buffer as a string.
		/// </summary>
		/// <param name="offset">The character offset to start at.</param>
		/// <param name="length">The number of characters to return.</param>
		/// <returns>The range of text specified as a <see cref="String"/>.</returns>
		public string GetSubstring(int offset, int length) {
			return this.stringBuilder.ToString(offset, length);
		}

		////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Gets a value indicating whether there are any saved <see cref="ITextBufferReader"/> positions in the stack.
		/// </summary>
		/// <value><c>true</c> if there are any saved <see cref="ITextBufferReader"/> in the stack; otherwise, <c>false</c>.</value>
		public bool HasStackEntries {
			get { return (this.stack.Count > 0); }
		}

		/// <summary>
		/// Gets a value indicating whether the reader is at the very end of the buffer.
		/// </summary>
		/// <value><c>true</c> if the reader is at the very end of the buffer; otherwise, <c>false</c>.</value>
		public bool IsAtEnd {
			get { return (this.offset >= this.bufferLength); }
		}

		/// <summary>
		/// Gets a value indicating whether the current position in the reader is white-space only after on the current line.
		/// </summary>
		/// <value>
		/// <c>true</c> if the current position in the reader is white-space only after on the current line; otherwise,
		/// <c>false</c>.
		/// </value>
		public bool IsWhitespaceOnlyAfterOnLine {
			get {
				for (int index = this.offset; index < this.bufferLength; index++) {
					if (this.stringBuilder[index] == '\n') return true;
					if (!Char.IsWhiteSpace(this.stringBuilder[index])) return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the current position in the reader is white-space only before on the current line.
		/// </summary>
		/// <value>
		/// <c>true</c> if the current position in the reader is white-space only before on the current line; otherwise,
		/// <c>false</c>.
		/// </value>
		public bool IsWhitespaceOnlyBeforeOnLine {
			get {
				for (int index = this.offset - 1; index >= 0; index--) {
					if (this.stringBuilder[index] == '\n') return true;
					if (!Char.IsWhiteSpace(this.stringBuilder[index])) return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Gets the overall length of the buffer.  This length does not include delimiters.
		/// </summary>
		/// <value>The overall length of the buffer.</value>
		public int Length { 
			get { return this.bufferLength; } 
		}

		/// <summary>
		/// Gets the current zero-based line index in the buffer.
		/// </summary>
		/// <value>The current zero-based line index in the buffer.</value>
		public int LineIndex { 
			get { return this.lineIndex; } 
		}

		/// <summary>
		/// Gets or sets the current character offset in the buffer.
		/// </summary>
		/// <value>The current character offset in the buffer.</value>
		public int Offset { 
			get { return this.offset; }
			set { this.offset = value; }
		}

		/// <summary>
		/// Peeks into the buffer at the current location.  Does not change current position in buffer.
		/// </summary>
		/// <returns>
		/// The character at the current location; or <see cref="Char.MinValue"/> if in the <see cref="IsAtEnd"/> position.
		/// </returns>
		public char Peek() {
			return (this.offset < this.bufferLength ? this.stringBuilder[this.offset] : Char.MinValue);
		}

		/// <summary>
		/// Peeks ahead in the buffer at the specified length.  Does not change current position in buffer.
		/// </summary>
		/// <param name="count">The number of characters to peek.</param>
		/// <returns>
		/// The character; or <see cref="Char.MinValue"/> if in the <see cref="IsAtEnd"/> position.
		/// </returns>
		public char Peek(int count) {
			return (this.offset + count - 1 < this.bufferLength ? this.stringBuilder[this.offset + count - 1] : Char.MinValue);
		}

		/// <summary>
		/// Peeks behind in the buffer at the specified length.  Does not change current position in buffer.
		/// </summary>
		/// <returns>
		/// The character at the specified length; or <see cref="Char.MinValue"/> if in the <see cref="IsAtEnd"/> position.
		/// </returns>
		public char PeekReverse() {
			return (this.offset > 0 ? this.stringBuilder[this.offset -1] : Char.MinValue);
		}

		/// <summary>
		/// Pops the first position in the stack.
		/// </summary>
		/// <returns><c>true</c> if there was a position to pop; otherwise, <c>false</c>.</returns>
		public bool Pop() {
			if (this.stack.Count > 0) {
				this.savedPosition = (SavedPosition) this.stack.Pop();
				this.lineIndex = this.savedPosition.lineIndex;
				this.offset = this.savedPosition.offset;
				return true;
			} else return false;
		}

		/// <summary>
		/// Pops all positions in the stack except the last one.
		/// </summary>
		/// <returns><c>true</c> if there was a position to pop; otherwise, <c>false</c>.</returns>
		public bool PopAll() {
			if (this.stack.Count == 0) return false;
				else while (true) {
				if (this.stack.Count > 1) this.stack.Pop();
				else break;
			}

			return this.Pop();
		}

		/// <summary>
		/// Stores the current reader position in a list that may be operated on using <see cref="Push"/>.
		/// </summary>
		public void Push() {
			this.stack.Push(new SavedPosition(this.lineIndex, this.offset));
		}

		/// <summary>
		/// Reads the next char from the buffer.
		/// </summary>
		/// <returns>
		/// The next char; or a value of <see cref="Char.MinValue"/> if in the <see cref="IsAtEnd"/> position.
		/// </returns>
		public char Read() {
			if (this.offset < this.bufferLength) {
				if (this.stringBuilder[this.offset] == '\n') this.lineIndex++;
				return this.stringBuilder[this.offset++];
			}
			return Char.MinValue;	// Reached end of buffer
		}

		/// <summary>
		/// Reads the previous char from the buffer.
		/// </summary>
		/// <returns>
		/// The previous char; or a value of <see cref="Char.MinValue"/> reached the beginning of the buffer.
		/// </returns>
		public char ReadReverse() {
			if (this.offset > 0) {
				if (this.stringBuilder[--this.offset] == '\n') this.lineIndex--;
				return this.stringBuilder[this.offset];
			}
			return Char.MinValue;	// Reached beginning of buffer
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the reader.
		/// </summary>
		/// <returns>A <see cref="string"/> that represents the reader.</returns>
		public override string ToString() {
			return this.stringBuilder.ToString();
		}
	}
}
