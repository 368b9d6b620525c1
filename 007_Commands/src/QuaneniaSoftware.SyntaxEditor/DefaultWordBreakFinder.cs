using System;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Finds word breaks: letters, digits, underscores and additional word characters form words, standalone characters are
	/// words of their own, other punctuation runs form words, and whitespace separates words.
	/// </summary>
	public class DefaultWordBreakFinder : IWordBreakFinder {

		private const int WhitespaceClass		= 0;
		private const int LineTerminatorClass	= 1;
		private const int WordClass				= 2;
		private const int StandaloneClass		= 3;
		private const int PunctuationClass		= 4;

		private CharClass wordContainsAdditionalCharacters = new CharClass();
		private CharClass wordStandaloneCharacters = new CharClass();

		/// <summary>
		/// Gets or sets the characters, besides letters, digits and underscores, that are part of words.
		/// </summary>
		public CharClass WordContainsAdditionalCharacters {
			get { return this.wordContainsAdditionalCharacters; }
			// Null is replaced by an empty class, so GetCharClass can call Contains without a null
			// check.
			set { this.wordContainsAdditionalCharacters = (value != null ? value : new CharClass()); }
		}

		/// <summary>
		/// Gets or sets the characters that always form a word of their own.
		/// </summary>
		public CharClass WordStandaloneCharacters {
			get { return this.wordStandaloneCharacters; }
			set { this.wordStandaloneCharacters = (value != null ? value : new CharClass()); }
		}

		/// <summary>
		/// Gets whether the <see cref="WordContainsAdditionalCharacters"/> property should be persisted.
		/// </summary>
		/// <returns><see langword="true"/> if the property differs from its default value; otherwise, <see langword="false"/>.</returns>
		public bool ShouldSerializeWordContainsAdditionalCharacters() {
			// Persisted only when characters were added, since the default is an empty class.
			return (this.wordContainsAdditionalCharacters.Count > 0);
		}

		/// <summary>
		/// Gets whether the <see cref="WordStandaloneCharacters"/> property should be persisted.
		/// </summary>
		/// <returns><see langword="true"/> if the property differs from its default value; otherwise, <see langword="false"/>.</returns>
		public bool ShouldSerializeWordStandaloneCharacters() {
			return (this.wordStandaloneCharacters.Count > 0);
		}

		/// <summary>
		/// The order of tests decides overlaps: a character listed as both standalone and word
		/// character counts as standalone, and line terminators are never words or whitespace.
		/// </summary>
		private int GetCharClass(char ch) {
			if ((ch == '\n') || (ch == '\r'))
				return LineTerminatorClass;
			if (this.wordStandaloneCharacters.Contains(ch))
				return StandaloneClass;
			if ((Char.IsLetterOrDigit(ch)) || (ch == '_') || (this.wordContainsAdditionalCharacters.Contains(ch)))
				return WordClass;
			if (Char.IsWhiteSpace(ch))
				return WhitespaceClass;
			return PunctuationClass;
		}

		/// <summary>
		/// Returns the offset of the end of the word at the specified offset.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to examine.</param>
		/// <param name="offset">The offset at which to start.</param>
		/// <returns>The offset just past the end of the current word.</returns>
		public virtual int FindCurrentWordEnd(Document document, int offset) {
			StringBuilder text = document.GetCoreTextBuffer();
			int length = text.Length;
			if (offset >= length)
				return length;
			// The end check runs first; negative offsets are then clamped to 0. Example: in "ab
			// cd", offset 1 returns 2 and offset 2 returns 3, the end of the space run.
			offset = Math.Max(0, offset);
			int charClass = this.GetCharClass(text[offset]);
			// A line terminator ends the word before it, so the offset is returned unchanged.
			if (charClass == LineTerminatorClass)
				return offset;
			if (charClass == StandaloneClass)
				return offset + 1;
			while ((offset < length) && (this.GetCharClass(text[offset]) == charClass))
				offset++;
			return offset;
		}

		/// <summary>
		/// Returns the offset of the start of the word that ends at or contains the specified offset.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to examine.</param>
		/// <param name="offset">The offset at which to start.</param>
		/// <returns>The offset of the start of the current word.</returns>
		public virtual int FindCurrentWordStart(Document document, int offset) {
			StringBuilder text = document.GetCoreTextBuffer();
			offset = Math.Min(offset, text.Length);
			if (offset <= 0)
				return 0;
			// The character before the offset is examined, so an offset just past a word still
			// belongs to that word. Example: in "ab cd", offset 5 returns 3.
			int charClass = this.GetCharClass(text[offset - 1]);
			if (charClass == LineTerminatorClass)
				return offset;
			if (charClass == StandaloneClass)
				return offset - 1;
			while ((offset > 0) && (this.GetCharClass(text[offset - 1]) == charClass))
				offset--;
			return offset;
		}

		/// <summary>
		/// Returns the offset of the start of the next word.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to examine.</param>
		/// <param name="offset">The offset at which to start.</param>
		/// <returns>The offset of the start of the next word.</returns>
		public virtual int FindNextWordStart(Document document, int offset) {
			StringBuilder text = document.GetCoreTextBuffer();
			int length = text.Length;
			if (offset >= length)
				return length;
			offset = Math.Max(0, offset);
			int charClass = this.GetCharClass(text[offset]);
			// Line terminators and standalone characters are one-character words; a run of
			// whitespace is left to the loop below.
			if ((charClass == LineTerminatorClass) || (charClass == StandaloneClass))
				offset++;
			else if (charClass != WhitespaceClass) {
				while ((offset < length) && (this.GetCharClass(text[offset]) == charClass))
					offset++;
			}
			// Line terminators stop this skip, so the start of the next line counts as a word
			// start. Example: in "ab  cd", offset 0 returns 4.
			while ((offset < length) && (this.GetCharClass(text[offset]) == WhitespaceClass))
				offset++;
			return offset;
		}

		/// <summary>
		/// Returns the offset of the start of the previous word.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to examine.</param>
		/// <param name="offset">The offset at which to start.</param>
		/// <returns>The offset of the start of the previous word.</returns>
		public virtual int FindPreviousWordStart(Document document, int offset) {
			StringBuilder text = document.GetCoreTextBuffer();
			offset = Math.Min(offset, text.Length);
			if (offset <= 0)
				return 0;
			int startOffset = offset;
			// Whitespace before the offset is skipped first, so a caret after spaces moves to the
			// word before them.
			while ((offset > 0) && (this.GetCharClass(text[offset - 1]) == WhitespaceClass))
				offset--;
			if (offset == 0)
				return 0;
			int charClass = this.GetCharClass(text[offset - 1]);
			// If whitespace was skipped, stop just after the terminator; otherwise step back over
			// it. Example: in "a\n b", offset 3 returns 2 and offset 2 returns 1.
			if (charClass == LineTerminatorClass)
				return (offset < startOffset ? offset : offset - 1);
			if (charClass == StandaloneClass)
				return offset - 1;
			while ((offset > 0) && (this.GetCharClass(text[offset - 1]) == charClass))
				offset--;
			return offset;
		}
	}
}
