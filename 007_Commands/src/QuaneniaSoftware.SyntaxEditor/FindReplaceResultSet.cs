namespace QuaneniaSoftware.SyntaxEditor
{

	using System;
	using System.Collections;

	/// <summary>
	/// Represents the results of a find, replace or mark operation: the text ranges that were found.
	/// </summary>
	public class FindReplaceResultSet : ReadOnlyCollectionBase
	{

		// Member variables
		private bool _pastDocumentEnd;
		/// <summary>
		/// These flags start false and only code in this assembly can set them, so a new result set
		/// reports no wrap, no pass of the start offset and no replace.
		/// </summary>
		private bool _pastSearchStartOffset;
		private bool _replaceOccurred;

		/// <summary>
		/// Adds a found text range.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/> that was found.</param>
		internal void Add(TextRange textRange)
		{
			// Ranges stay in the order they are added, and the int indexer returns them in that
			// order.
			this.InnerList.Add(textRange);
		}

		/// <summary>
		/// Gets the text range found at the specified index.
		/// </summary>
		public TextRange this[int index] {get {return (TextRange)this.InnerList[index];}}

		/// <summary>
		/// Gets whether the search went past the end (or start) of the document and continued at the other end.
		/// </summary>
		public bool PastDocumentEnd {get {return _pastDocumentEnd;} internal set {_pastDocumentEnd = value;}}

		/// <summary>
		/// Gets whether the search went past the offset at which the search started.
		/// </summary>
		public bool PastSearchStartOffset {get {return _pastSearchStartOffset;} internal set {_pastSearchStartOffset = value;}}

		/// <summary>
		/// Gets whether a replace occurred before the next match was searched.
		/// </summary>
		public bool ReplaceOccurred {get {return _replaceOccurred;} internal set {_replaceOccurred = value;}}

	}

}
