using System;
using System.Collections;
using QuaneniaSoftware.SyntaxEditor;

/// <summary>
/// Provides the base class of a layer of sorted, non-overlapping text ranges that follow the modifications of a document.
/// </summary>
internal abstract class TextRangeLayerBase {

	/// <summary>
	/// Represents a range of the layer.
	/// </summary>
	private class Item : ITextRange {

		/// <summary>
		/// The range can be replaced through ITextRange, so the layer can move a range in place
		/// without reinserting it.
		/// </summary>
		private TextRange textRange;

		internal Item(TextRange textRange) {
			this.textRange = textRange;
		}

		public TextRange TextRange {
			get { return this.textRange; }
			set { this.textRange = value; }
		}

	}

	private string key;
	/// <summary>
	/// The items stay sorted by offset and never overlap. Both b and OverlapsWith rely on this.
	/// </summary>
	private ArrayList items = new ArrayList();

	/// <summary>
	/// Initializes a new instance of the <c>TextRangeLayerBase</c> class.
	/// </summary>
	/// <param name="key">The key of the layer.</param>
	protected TextRangeLayerBase(string key) {
		this.key = key;
	}

	/// <summary>
	/// Inserts a range at the specified index.
	/// </summary>
	/// <param name="index">The index.</param>
	/// <param name="textRange">The range.</param>
	internal void a(int index, TextRange textRange) {
		// No order check is made here. The index must keep the list sorted, for example ~b(offset)
		// when b found no range.
		this.items.Insert(index, new Item(textRange));
	}

	/// <summary>
	/// Searches the ranges for the one that contains an offset.
	/// </summary>
	/// <param name="offset">The offset.</param>
	/// <returns>The index of the range that contains the offset; otherwise, the bitwise complement of the index of the first range after it.</returns>
	internal int b(int offset) {
		int low = 0;
		int high = this.items.Count - 1;
		while (low <= high) {
			int mid = (low + high) / 2;
			TextRange textRange = ((ITextRange)this.items[mid]).TextRange;
			if (offset < textRange.StartOffset)
				high = mid - 1;
			else if (offset > textRange.EndOffset)
				low = mid + 1;
			else
				return mid;
		}
		// The complement is always negative, even for index 0. An empty layer returns -1, which
		// means insert at 0. An offset after the last of 3 ranges returns ~3 = -4.
		return ~low;
	}

	/// <summary>
	/// Removes the range at the specified index.
	/// </summary>
	/// <param name="index">The index.</param>
	internal void c(int index) {
		this.items.RemoveAt(index);
	}

	/// <summary>
	/// Removes all ranges.
	/// </summary>
	internal void Clear() {
		this.items.Clear();
	}

	/// <summary>
	/// Gets the number of ranges.
	/// </summary>
	internal int Count {
		get { return this.items.Count; }
	}

	/// <summary>
	/// Gets the key of the layer.
	/// </summary>
	internal string Key {
		get { return this.key; }
	}

	/// <summary>
	/// Returns the range at the specified index.
	/// </summary>
	/// <param name="index">The index.</param>
	/// <returns>The range.</returns>
	internal TextRange GetRange(int index) {
		return ((ITextRange)this.items[index]).TextRange;
	}

	/// <summary>
	/// Returns the item of the range at the specified index, whose range can be changed.
	/// </summary>
	/// <param name="index">The index.</param>
	/// <returns>The item.</returns>
	internal ITextRange GetTextRange(int index) {
		return (ITextRange)this.items[index];
	}

	/// <summary>
	/// Returns whether a range of the layer overlaps the specified range.
	/// </summary>
	/// <param name="textRange">The range to examine.</param>
	/// <returns><c>true</c> if a range overlaps; otherwise, <c>false</c>.</returns>
	internal bool OverlapsWith(TextRange textRange) {
		// The scan starts at the range that holds FirstOffset, or at the first range after it.
		// Earlier ranges end before FirstOffset, so they cannot overlap.
		int index = this.b(textRange.FirstOffset);
		if (index < 0)
			index = ~index;
		for (; index < this.items.Count; index++) {
			TextRange item = this.GetRange(index);
			// Because the ranges are sorted, once one starts after LastOffset no later one can
			// overlap.
			if (item.StartOffset > textRange.LastOffset)
				break;
			if (item.IntersectsWith(textRange))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Updates the layer after the text of the document changed.
	/// </summary>
	/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
	protected internal abstract void NotifyDocumentTextChanged(DocumentModificationEventArgs e);

	/// <summary>
	/// Updates the layer before the text of the document changes.
	/// </summary>
	/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
	protected internal abstract void NotifyDocumentTextChanging(DocumentModificationEventArgs e);

}
