/*
 * Keeps a sorted layer of non-overlapping ranges that can merge in a new range while returning the
 * parts it did not yet cover, cut a range out, and follow document edits. Each method uses b to
 * find the range holding a start offset, or the complement of the insertion index, then walks
 * forward. Ranges change in place through the items from GetTextRange, and a and c insert and
 * remove them.
 */
using System;
using System.Collections;
using QuaneniaSoftware.SyntaxEditor;

internal class TextRangeLayer : TextRangeLayerBase {
	internal TextRangeLayer(string key) : base(key) {

	}
	internal TextRange[] GetGapRanges(ITextRange range) {
		range.TextRange.Normalize();
		ArrayList gaps = new ArrayList();
		int startIndex = this.b(range.TextRange.StartOffset);
		if (startIndex < 0) {
			startIndex = ~startIndex;
		}
		int count = this.Count;
		bool appendAtEnd = true;
		for (int index = startIndex; index < count; index++) {
			ITextRange item = this.GetTextRange(index);
			// Ranges within one offset count as touching: an item ending at 10 is skipped for a
			// start of 12, one ending at 11 is not.
			if (item.TextRange.EndOffset + 1 < range.TextRange.StartOffset) {
				continue;
			}
			appendAtEnd = false;
			// An item that contains the whole range already covers it, so no gaps are returned and
			// the layer stays as it is.
			if (item.TextRange.Contains(range.TextRange)) {
				break;
			}
			// The next item starts past end + 1, so the whole range is a gap and is inserted
			// before that item to keep the order.
			if (item.TextRange.StartOffset > range.TextRange.EndOffset + 1) {
				gaps.Add(range.TextRange);
				this.a(index, range.TextRange);
				break;
			}
			if (range.TextRange.StartOffset < item.TextRange.StartOffset) {
				gaps.Add(new TextRange(range.TextRange.StartOffset, item.TextRange.StartOffset));
				item.TextRange = new TextRange(range.TextRange.StartOffset, item.TextRange.EndOffset);
			}
			// Right overhang: the gap runs from the item's old end, the item grows to the range
			// end, and following items that now touch it are absorbed. For example, items [0,5]
			// and [10,12] with range [3,9] give gap [5,9] and one item [0,12].
			if (range.TextRange.EndOffset > item.TextRange.EndOffset) {
				gaps.Add(new TextRange(item.TextRange.EndOffset, range.TextRange.EndOffset));
				item.TextRange = new TextRange(item.TextRange.StartOffset, range.TextRange.EndOffset);
				int nextIndex = index + 1;
				while (nextIndex < count) {
					ITextRange next = this.GetTextRange(nextIndex);
					if (next.TextRange.StartOffset > item.TextRange.EndOffset + 1) {
						break;
					}
					item.TextRange = new TextRange(item.TextRange.StartOffset, next.TextRange.EndOffset);
					// Removing shifts the following item into nextIndex, so the index stays and
					// count shrinks.
					this.c(nextIndex);
					count--;
				}
			}
			break;
		}
		// No item reaches the range, so all of it is a gap and it goes at the end.
		if (appendAtEnd) {
			gaps.Add(range.TextRange);
			this.a(count, range.TextRange);
		}
		return (TextRange[])gaps.ToArray(typeof(TextRange));
	}
	internal void ExcludeRange(ITextRange range) {
		int index = this.b(range.TextRange.StartOffset);
		if (index < 0) {
			index = ~index;
		}
		int count = this.Count;
		while (index < count) {
			ITextRange item = this.GetTextRange(index);
			if (!range.TextRange.OverlapsWith(item.TextRange)) {
				return;
			}
			if (range.TextRange.StartOffset >= item.TextRange.StartOffset) {
				// A range inside an item splits it: [0,10] minus [3,5] leaves [0,3] and a new
				// [5,10] inserted after it.
				if (range.TextRange.EndOffset < item.TextRange.EndOffset) {
					TextRange remainder = new TextRange(range.TextRange.EndOffset, item.TextRange.EndOffset);
					item.TextRange = new TextRange(item.TextRange.StartOffset, range.TextRange.StartOffset);
					this.a(index + 1, remainder);
					return;
				}
				item.TextRange = new TextRange(item.TextRange.StartOffset, range.TextRange.StartOffset);
				index++;
			}
			else if (range.TextRange.EndOffset < item.TextRange.EndOffset) {
				item.TextRange = new TextRange(range.TextRange.EndOffset, item.TextRange.EndOffset);
				return;
			}
			else {
				// A fully covered item is removed, and the same index then holds the next item.
				this.c(index);
				count--;
			}
		}
	}
	internal ITextRange this[int index] {
		get {
			return this.GetTextRange(index);
		}
	}
	protected internal override void NotifyDocumentTextChanged(DocumentModificationEventArgs e) {
		int count = this.Count;
		if (count == 0) {
			return;
		}
		int startIndex = this.b(e.Modification.StartOffset);
		if (startIndex < 0) {
			startIndex = ~startIndex;
		}
		// Items before the one at or after the modification start are left as they are.
		for (int index = startIndex; index < count; index++) {
			ITextRange item = this.GetTextRange(index);
			TextRange textRange = item.TextRange;
			// When textRange.a returns true, deleted ranges are removed and index steps back so
			// the shifted next item is not skipped; other ranges are written back to their item.
			if (textRange.a(e.Modification, false, false, false)) {
				if (textRange.IsDeleted) {
					this.c(index);
					index--;
					count--;
				}
				else {
					item.TextRange = textRange;
				}
			}
		}
	}
	protected internal override void NotifyDocumentTextChanging(DocumentModificationEventArgs e) {
	}

}
