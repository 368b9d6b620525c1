using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the tokens of a <see cref="Document"/>, ordered by offset.
	/// </summary>
	/// <remarks>
	/// The collection is the target of the document's lexical parse: the parser reports the tokens of the range it
	/// parses, which replace the tokens that were there. The last token is always the document end token.
	/// </remarks>
	public class TokenCollection : ILexicalParseTarget, IEnumerable {

		private Document	document;
		private ArrayList	list = new ArrayList();
		private int			parseIndex;

		/// <summary>
		/// Initializes a new instance of the <see cref="TokenCollection"/> class.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> that owns the collection.</param>
		public TokenCollection(Document document) {
			this.document = document;
			// The collection starts with only the document end token, at offset 0.
			list.Add(document.Language.CreateDocumentEndToken(0, document.Language.DefaultLexicalState));
		}

		/// <summary>
		/// Gets the <see cref="IToken"/> at the specified index.
		/// </summary>
		public IToken this[int index] {
			get {
				return (IToken)list[index];
			}
		}

		/// <summary>
		/// Gets the number of tokens in the collection.
		/// </summary>
		public int Count {
			get {
				return list.Count;
			}
		}

		/// <summary>
		/// Gets the <see cref="Document"/> that owns the collection.
		/// </summary>
		public Document Document {
			get {
				return document;
			}
		}

		/// <summary>
		/// Removes all tokens.
		/// </summary>
		public void Clear() {
			list.Clear();
		}

		/// <summary>
		/// Returns an enumerator over the tokens.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return list.GetEnumerator();
		}

		/// <summary>
		/// Returns the index of the token that contains the offset (the last token for an offset at or past its end).
		/// </summary>
		/// <param name="offset">The offset to look up.</param>
		/// <returns>The index of the token, or <c>-1</c> if there are no tokens.</returns>
		public int IndexOf(int offset) {
			// Binary search for the last token whose start is at or before the offset. Tokens must
			// stay sorted by start offset.
			int low = 0;
			int high = list.Count - 1;
			while (low <= high) {
				int middle = (low + high) / 2;
				if (((IToken)list[middle]).StartOffset <= offset)
					low = middle + 1;
				else
					high = middle - 1;
			}
			// With starts 0, 5 and 9, offset 7 gives 1 and offsets 9 and 100 both give 2. An
			// offset before the first token gives 0 because high ends at -1; an empty list gives
			// -1.
			return Math.Max(high, (list.Count > 0 ? 0 : -1));
		}

		/// <summary>
		/// Returns the index of the token that contains the offset, searching from a token index near it.
		/// </summary>
		/// <param name="index">The index of a token near the offset.</param>
		/// <param name="offset">The offset to look up.</param>
		/// <returns>The index of the token that contains the offset.</returns>
		public int IndexOfRelative(int index, int offset) {
			// Walks from the hint to the index IndexOf would give, at a cost proportional to the
			// distance.
			index = Math.Max(0, Math.Min(list.Count - 1, index));
			while ((index > 0) && (((IToken)list[index]).StartOffset > offset))
				index--;
			while ((index + 1 < list.Count) && (((IToken)list[index + 1]).StartOffset <= offset))
				index++;
			return index;
		}

		/// <summary>
		/// Returns the token that contains the offset.
		/// </summary>
		/// <param name="offset">The offset to look up.</param>
		/// <returns>The <see cref="IToken"/> at the offset, or <see langword="null"/> if there are no tokens.</returns>
		public IToken GetTokenAtOffset(int offset) {
			int index = this.IndexOf(offset);
			return (index >= 0 ? (IToken)list[index] : null);
		}

		/// <summary>
		/// Returns the end offset of the token at the index.
		/// </summary>
		public int GetTokenEndOffset(int index) {
			IToken token = (IToken)list[index];
			return token.StartOffset + token.Length;
		}

		/// <summary>
		/// Returns the length of the token at the index.
		/// </summary>
		public int GetTokenLength(int index) {
			return ((IToken)list[index]).Length;
		}

		/// <summary>
		/// Returns the text range of the token at the index.
		/// </summary>
		public TextRange GetTokenTextRange(int index) {
			IToken token = (IToken)list[index];
			return new TextRange(token.StartOffset, token.StartOffset + token.Length);
		}

		/// <summary>
		/// Returns whether the token at the index contains the offset.
		/// </summary>
		public bool TokenContains(int index, int offset) {
			IToken token = (IToken)list[index];
			return (offset >= token.StartOffset) && (offset < token.StartOffset + token.Length);
		}

		/// <summary>
		/// Moves the tokens for a modification of the document's text: tokens after it move by the change in length,
		/// a token around its start ends after the inserted text, and tokens that start in the deleted text go away.
		/// The lexical parse that follows replaces the tokens of the modified lines.
		/// </summary>
		/// <param name="modification">The <see cref="DocumentModification"/> that was made.</param>
		internal void ProcessDocumentModification(DocumentModification modification) {
			int offset = modification.StartOffset;
			int deletedEnd = offset + modification.DeletedText.Length;
			int delta = modification.InsertedText.Length - modification.DeletedText.Length;
			// Goes from the end backwards so RemoveAt never shifts a token still to be visited. It
			// stops at the first token that ends at or before the change, since earlier tokens are
			// untouched.
			for (int index = list.Count - 1; index >= 0; index--) {
				IToken token = (IToken)list[index];
				// For a token at 4-10, with 2 characters deleted and 5 inserted at 6, the token
				// ends at 13. A token at 4-7, which ends inside the deletion, ends at 11, right
				// after the inserted text.
				int endOffset = token.StartOffset + token.Length;
				// With no deletion, deletedEnd equals offset, so a token starting right at an
				// insertion is moved, not removed.
				if (token.StartOffset >= deletedEnd)
					token.StartOffset += delta;
				else if (token.StartOffset >= offset)
					list.RemoveAt(index);
				else if (endOffset > offset)
					token.Length = (endOffset <= deletedEnd ? offset + modification.InsertedText.Length : endOffset + delta) - token.StartOffset;
				else
					break;
			}
		}

		/// <summary>
		/// Occurs before the lexical parse reports the tokens that start at the offset.
		/// </summary>
		void ILexicalParseTarget.OnPreParse(int offset) {
			// parseIndex becomes the first token starting at or after the offset. With starts 0, 5
			// and 9, offset 5 gives 1 and offset 7 gives 2; an empty list gives 0.
			parseIndex = this.IndexOf(offset);
			if ((parseIndex < 0) || (((IToken)list[parseIndex]).StartOffset < offset))
				parseIndex++;
		}

		/// <summary>
		/// Stores a parsed token in place of the tokens it covers.
		/// </summary>
		/// <returns><see langword="true"/> if the token differs from the token that was there.</returns>
		bool ILexicalParseTarget.OnTokenParsed(IToken token, int length) {
			// The length argument, not token.Length, sets how far old tokens are replaced.
			int endOffset = token.StartOffset + length;
			bool changed = true;
			// Every old token from parseIndex that starts before the new token's end is removed.
			// The result is false only when one of them had the same start, length and parse data.
			while (parseIndex < list.Count) {
				IToken oldToken = (IToken)list[parseIndex];
				if (oldToken.StartOffset >= endOffset)
					break;
				if ((oldToken.StartOffset == token.StartOffset) && (oldToken.Length == length) && (oldToken.ParseDataEquals(token)))
					changed = false;
				list.RemoveAt(parseIndex);
			}
			list.Insert(parseIndex++, token);
			return changed;
		}

		/// <summary>
		/// Occurs after the lexical parse: tokens that lie past the end of the text go away, and the document end token
		/// follows the last token.
		/// </summary>
		void ILexicalParseTarget.OnPostParse() {
			// This also removes the old end token, so a fresh end token at document.Length is last
			// after each parse.
			while ((list.Count > 0) && (((IToken)list[list.Count - 1]).StartOffset >= document.Length))
				list.RemoveAt(list.Count - 1);
			list.Add(document.Language.CreateDocumentEndToken(document.Length, document.Language.DefaultLexicalState));
		}
	}
}
