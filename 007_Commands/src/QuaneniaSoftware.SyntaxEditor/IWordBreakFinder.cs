namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the requirements for an object that finds word breaks in a <see cref="Document"/>.
	/// </summary>
	public interface IWordBreakFinder {

		/// <summary>
		/// Returns the offset of the end of the word at the specified offset.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to examine.</param>
		/// <param name="offset">The offset at which to start.</param>
		/// <returns>The offset just past the end of the current word.</returns>
		int FindCurrentWordEnd(Document document, int offset);

		/// <summary>
		/// Returns the offset of the start of the word that ends at or contains the specified offset.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to examine.</param>
		/// <param name="offset">The offset at which to start.</param>
		/// <returns>The offset of the start of the current word.</returns>
		int FindCurrentWordStart(Document document, int offset);

		/// <summary>
		/// Returns the offset of the start of the next word.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to examine.</param>
		/// <param name="offset">The offset at which to start.</param>
		/// <returns>The offset of the start of the next word.</returns>
		int FindNextWordStart(Document document, int offset);

		/// <summary>
		/// Returns the offset of the start of the previous word.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to examine.</param>
		/// <param name="offset">The offset at which to start.</param>
		/// <returns>The offset of the start of the previous word.</returns>
		int FindPreviousWordStart(Document document, int offset);
	}
}
