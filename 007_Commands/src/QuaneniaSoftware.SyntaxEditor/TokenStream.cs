using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Provides a class for streaming a <see cref="TokenCollection"/>.
	/// </summary>
	/////////////////////////////////////////////////////////////////////////////////////////
	public class TokenStream : QuaneniaSoftware.ComponentModel.DisposableObject {

		/// <summary>
		/// Can reach -1 after reading backward past the first token; the setter does not clamp.
		/// </summary>
		private int position;		// The current position within the token stream
		private TokenCollection tokenCollection;	// The TokenCollection in which this stream operates
		
		/// <summary>
		/// Initializes a new instance of the TokenStream class.
		/// </summary>
		internal TokenStream(TokenCollection tokenCollection) : this(tokenCollection, 0) {
		}
		
		/// <summary>
		/// Initializes a new instance of the TokenStream class.
		/// </summary>
		internal TokenStream(TokenCollection tokenCollection, int position) {
			this.tokenCollection = tokenCollection;
			this.position = position;
		}
		
		/// <summary>
		/// Returns a clone of the token stream that points to the same position as the current token stream.
		/// </summary>
		public TokenStream Clone() {
			return this.tokenCollection.Document.GetTokenStream(this.position);
		}
		
		/// <summary>
		/// Gets the <see cref="Document"/> in which the <see cref="TokenCollection"/> resides on which the token stream is operating.
		/// </summary>
		/// <preliminary />
		public Document Document {
			get {
				return this.tokenCollection.Document;
			}
		}

		/// <summary>
		/// Finds the next occurrence of a token with the specified key.
		/// </summary>
		/// <param name="key">A string value that represents the key for the token(s) to find in the <see cref="TokenStream"/>.</param>
		/// <param name="forward"><c>true</c> to find forward; <c>false</c> to find backward.</param>
		/// <returns><c>true</c> if tokens with the specified keys were found; otherwise <c>false</c>.</returns>
		public bool Find(string key, bool forward) {
			// A forward match leaves the position after the found token, while a backward match
			// leaves it on the found token.
			if (forward) {			
				while (!this.IsDocumentEnd) {
					if (this.Read().Key == key)
						return true;
				}
			}
			else {
				while (this.position > 0) {
					if (this.ReadReverse().Key == key)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Finds the next occurrence of a non-whitespace token.
		/// </summary>
		/// <param name="forward"><c>true</c> to find forward; <c>false</c> to find backward.</param>
		/// <returns><c>true</c> if a non-whitespace token was found; otherwise <c>false</c>.</returns>
		public bool FindNonWhitespace(bool forward) {
			if (forward) {			
				while (!this.IsDocumentEnd) {
					if (!this.Read().IsWhitespace)
						return true;
				}
			}
			else {
				// Find the first non-whitespace token
				while (this.position > 0) {
					if (!this.ReadReverse().IsWhitespace)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets a value indicating whether the end of the document has been reached.
		/// </summary>
		/// <value>
		/// <c>true</c> if the end of the document is reached; otherwise, <c>false</c>.
		/// </value>
		public bool IsDocumentEnd {
			get {
				// The last token counts as the end, since Seek clamps there and Read cannot move
				// past it.
				return (this.position >= this.tokenCollection.Count - 1);
			}
		}

		/// <summary>
		/// Gets the number of tokens in the <see cref="TokenStream"/>.
		/// </summary>
		public int Length {
			get {
				return this.tokenCollection.Count;
			}
		}

		/// <summary>
		/// Peeks at the <see cref="IToken"/> at the current position without advancing the position.
		/// </summary>
		public IToken Peek() {
			return this.tokenCollection[position];
		}

		/// <summary>
		/// Peeks at the <see cref="IToken"/> before the current position without advancing the position.
		/// </summary>
		public IToken PeekReverse() {
			return this.tokenCollection[position - 1];
		}

		/// <summary>
		/// Gets or sets the current position in the <see cref="TokenStream"/>.
		/// </summary>
		public int Position {
			get {
				return position;
			}
			set {
				position = value;
			}
		}

		/// <summary>
		/// Reads the <see cref="IToken"/> at the current position and advances the position.
		/// </summary>
		public IToken Read() {
			IToken token = this.tokenCollection[position];
			// Seek clamps at Count - 1, so reading on the last token returns it again without
			// moving.
			this.Seek(1);
			return token;
		}

		/// <summary>
		/// Reads the <see cref="IToken"/> at the current position and reverses the position.
		/// </summary>
		public IToken ReadReverse() {
			// Moves first and then reads, so the returned token is the one now at the position.
			this.Seek(-1);
			return this.tokenCollection[position];
		}

		/// <summary>
		/// Seeks to the specified offset from the current position.
		/// </summary>
		public void Seek(int offset) {
			// Forward moves stop at the last token, while backward moves may go one before the
			// first token, to -1.
			if (offset > 0)
				position = Math.Min(position + offset, this.tokenCollection.Count - 1);
			else
				position = Math.Max(position + offset, -1);
		}
		
	}

}
