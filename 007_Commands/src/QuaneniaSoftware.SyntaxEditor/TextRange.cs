using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a range of text in a <see cref="Document"/>, between a start and an end offset.
	/// </summary>
	/// <remarks>
	/// The start offset may be greater than the end offset when the range was made backwards;
	/// <see cref="NormalizedTextRange"/> returns the range with the lower offset first.
	/// </remarks>
	[Serializable]
	public struct TextRange : ICloneable, IComparable, ITextRange {

		/// <summary>
		/// Start and end keep the direction the range was made in. FirstOffset and LastOffset give
		/// the ordered pair, and most queries below use those, so 8-5 and 5-8 cover the same text.
		/// </summary>
		private int startOffset;
		private int endOffset;

		/// <summary>
		/// Gets a <see cref="TextRange"/> that represents a deleted (invalid) range.
		/// </summary>
		public static readonly TextRange Deleted = new TextRange(-1, -1);

		/// <summary>
		/// Gets a <see cref="TextRange"/> that starts and ends at offset <c>0</c>.
		/// </summary>
		public static readonly TextRange Empty = new TextRange(0, 0);

		/// <summary>
		/// Initializes a new zero-length instance of the <c>TextRange</c> struct.
		/// </summary>
		/// <param name="offset">The start and end offset.</param>
		public TextRange(int offset) : this(offset, offset) {}

		/// <summary>
		/// Initializes a new instance of the <c>TextRange</c> struct.
		/// </summary>
		/// <param name="startOffset">The start offset.</param>
		/// <param name="endOffset">The end offset.</param>
		public TextRange(int startOffset, int endOffset) {
			this.startOffset = startOffset;
			this.endOffset = endOffset;
		}

		/// <summary>
		/// Gets or sets the range itself, so that a range can be passed where an <see cref="ITextRange"/> is expected.
		/// </summary>
		TextRange ITextRange.TextRange {
			// Through the interface the value is boxed, so the setter replaces the boxed copy, not
			// the variable it was boxed from.
			get { return this; }
			set { this = value; }
		}

		/// <summary>
		/// Gets or sets the start offset of the range.
		/// </summary>
		public int StartOffset {
			get { return startOffset; }
			set { startOffset = value; }
		}

		/// <summary>
		/// Gets or sets the end offset of the range.
		/// </summary>
		public int EndOffset {
			get { return endOffset; }
			set { endOffset = value; }
		}

		/// <summary>
		/// Gets the lower of the start and end offsets.
		/// </summary>
		public int FirstOffset {
			get { return Math.Min(startOffset, endOffset); }
		}

		/// <summary>
		/// Gets the higher of the start and end offsets.
		/// </summary>
		public int LastOffset {
			get { return Math.Max(startOffset, endOffset); }
		}

		/// <summary>
		/// Gets the length of the range, which is negative if the range is not normalized.
		/// </summary>
		public int Length {
			// Signed: 10-4 gives -6 here and 6 from AbsoluteLength.
			get { return endOffset - startOffset; }
		}

		/// <summary>
		/// Gets the absolute length of the range.
		/// </summary>
		public int AbsoluteLength {
			get { return Math.Abs(endOffset - startOffset); }
		}

		/// <summary>
		/// Gets whether the range has been deleted.
		/// </summary>
		public bool IsDeleted {
			// Only the exact pair -1,-1 counts as deleted; a range of -1-5 does not.
			get { return (startOffset == -1) && (endOffset == -1); }
		}

		/// <summary>
		/// Gets whether the start offset is not greater than the end offset.
		/// </summary>
		public bool IsNormalized {
			get { return startOffset <= endOffset; }
		}

		/// <summary>
		/// Gets whether the range has a length of zero.
		/// </summary>
		public bool IsZeroLength {
			get { return startOffset == endOffset; }
		}

		/// <summary>
		/// Gets the range with the lower offset first.
		/// </summary>
		public TextRange NormalizedTextRange {
			// Returns a new range; Normalize below changes this one in place.
			get { return new TextRange(this.FirstOffset, this.LastOffset); }
		}

		/// <summary>
		/// Swaps the offsets of the range if the start offset is greater than the end offset.
		/// </summary>
		public void Normalize() {
			if (startOffset > endOffset) {
				int offset = startOffset;
				startOffset = endOffset;
				endOffset = offset;
			}
		}

		/// <summary>
		/// Limits the offsets of the range to the bounds of a document, keeping their order.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> that holds the range.</param>
		public void Normalize(Document document) {
			this.FixupTextRange(document);
		}

		/// <summary>
		/// Returns whether the range contains the specified offset (the last offset is excluded).
		/// </summary>
		/// <param name="offset">The offset to examine.</param>
		/// <returns><c>true</c> if the offset is in the range; otherwise, <c>false</c>.</returns>
		public bool Contains(int offset) {
			// The last offset is excluded, so 5-8 contains 5, 6 and 7, and a zero-length range
			// contains no offset. IntersectsWith below includes both ends.
			return (offset >= this.FirstOffset) && (offset < this.LastOffset);
		}

		/// <summary>
		/// Returns whether the range fully contains another range.
		/// </summary>
		/// <param name="textRange">The range to examine.</param>
		/// <returns><c>true</c> if the range is contained; otherwise, <c>false</c>.</returns>
		public bool Contains(TextRange textRange) {
			return (textRange.FirstOffset >= this.FirstOffset) && (textRange.LastOffset <= this.LastOffset);
		}

		/// <summary>
		/// Returns whether the range contains or touches the specified offset (both ends are included).
		/// </summary>
		/// <param name="offset">The offset to examine.</param>
		/// <returns><c>true</c> if the offset intersects the range; otherwise, <c>false</c>.</returns>
		public bool IntersectsWith(int offset) {
			return (offset >= this.FirstOffset) && (offset <= this.LastOffset);
		}

		/// <summary>
		/// Returns whether the range intersects with another range (touching ends count).
		/// </summary>
		/// <param name="textRange">The range to examine.</param>
		/// <returns><c>true</c> if the ranges intersect; otherwise, <c>false</c>.</returns>
		public bool IntersectsWith(TextRange textRange) {
			// Touching ranges intersect: 5-8 and 8-10 do.
			return (textRange.FirstOffset <= this.LastOffset) && (textRange.LastOffset >= this.FirstOffset);
		}

		/// <summary>
		/// Returns whether the range overlaps another range by at least one character.
		/// </summary>
		/// <param name="textRange">The range to examine.</param>
		/// <returns><c>true</c> if the ranges overlap; otherwise, <c>false</c>.</returns>
		public bool OverlapsWith(TextRange textRange) {
			// A zero-length range overlaps a longer one at its first offset but not at its last.
			// For example, 5-5 overlaps 5-8 but 8-8 does not, and two zero-length ranges at the
			// same offset overlap.
			if (this.IsZeroLength || textRange.IsZeroLength)
				return this.IntersectsWith(textRange) && (textRange.FirstOffset != this.LastOffset || this.IsZeroLength) && (textRange.LastOffset != this.FirstOffset || textRange.IsZeroLength);
			// Strict, so touching ranges such as 5-8 and 8-10 do not overlap.
			return (textRange.FirstOffset < this.LastOffset) && (textRange.LastOffset > this.FirstOffset);
		}

		/// <summary>
		/// Returns the smallest range that contains both ranges; a deleted range is ignored.
		/// </summary>
		/// <param name="textRange1">The first range.</param>
		/// <param name="textRange2">The second range.</param>
		/// <returns>The union of both ranges.</returns>
		public static TextRange Union(TextRange textRange1, TextRange textRange2) {
			// If both are deleted, Deleted is returned. A deleted input makes the other come back
			// unchanged, direction included.
			if (textRange1.IsDeleted)
				return textRange2;
			if (textRange2.IsDeleted)
				return textRange1;
			// The combined result is ordered and drops the direction of both inputs.
			return new TextRange(Math.Min(textRange1.FirstOffset, textRange2.FirstOffset), Math.Max(textRange1.LastOffset, textRange2.LastOffset));
		}

		/// <summary>
		/// Updates the range for a document modification.
		/// </summary>
		/// <param name="modification">The <see cref="DocumentModification"/> that occurred.</param>
		/// <param name="expandAtStart">Whether text inserted at the start offset becomes part of the range.</param>
		/// <param name="expandAtEnd">Whether text inserted at the end offset becomes part of the range.</param>
		/// <param name="allowZeroLength">Whether the range survives when a deletion reduces it to zero length.</param>
		/// <returns><c>true</c> if the range was changed; otherwise, <c>false</c>.</returns>
		public bool ProcessDocumentModification(DocumentModification modification, bool expandAtStart, bool expandAtEnd, bool allowZeroLength) {
			// A deleted range stays deleted and reports no change. Because this is a struct, the
			// update only sticks when it is called on a variable, not on a copy such as a property
			// value.
			if (this.IsDeleted)
				return false;

			// The work is done on the ordered offsets; the direction is put back at the end.
			bool reversed = (startOffset > endOffset);
			int first = this.FirstOffset;
			int last = this.LastOffset;
			int oldFirst = first;
			int oldLast = last;
			bool wasZeroLength = (first == last);

			int offset = modification.StartOffset;
			int deletedLength = modification.DeletedText.Length;
			int insertedLength = modification.InsertedText.Length;

			// Deletion
			if (deletedLength > 0) {
				int deletionEnd = offset + deletedLength;
				// Only a deletion that starts before the range and ends after it removes the range
				// here. Deleting exactly 10-15 from 10-15 leaves 10-10, which the check below
				// handles.
				if ((offset < first) && (deletionEnd > last)) {
					this = Deleted;
					return true;
				}
				// With 10-14 deleted, an offset of 8 stays, 16 becomes 12, and 12 collapses to 10.
				first = AdjustForDeletion(first, offset, deletionEnd);
				last = AdjustForDeletion(last, offset, deletionEnd);
				// A range that was zero length before the deletion is always kept here.
				if ((!allowZeroLength) && (!wasZeroLength) && (first == last)) {
					this = Deleted;
					return true;
				}
			}

			// Insertion
			if (insertedLength > 0) {
				// For 3 characters inserted at 10, a range starting at 10 keeps its start only
				// with expandAtStart. A zero-length range at 10 grows to 10-13 only when both
				// flags are set; otherwise it moves to 13-13.
				if ((offset < first) || ((offset == first) && (!expandAtStart || (first == last && !expandAtEnd))))
					first += insertedLength;
				if ((offset < last) || ((offset == last) && expandAtEnd))
					last += insertedLength;
				// The start can move past an end that stayed put (a zero-length range with
				// expandAtEnd off). This pulls the end along so first never exceeds last.
				if (first > last)
					last = first;
			}

			if (reversed) {
				startOffset = last;
				endOffset = first;
			}
			else {
				startOffset = first;
				endOffset = last;
			}
			// Compared on ordered offsets, so this is true exactly when the covered text moved or
			// changed size.
			return (first != oldFirst) || (last != oldLast);
		}

		/// <summary>
		/// Returns an offset moved for the deletion of the text between two offsets.
		/// </summary>
		private static int AdjustForDeletion(int value, int deletionStart, int deletionEnd) {
			// Offsets inside the deleted text collapse to its start; those at or after its end
			// shift back by its length.
			if (value <= deletionStart)
				return value;
			if (value >= deletionEnd)
				return value - (deletionEnd - deletionStart);
			return deletionStart;
		}

		/// <summary>
		/// Updates the range for a document modification.
		/// </summary>
		/// <param name="modification">The <see cref="DocumentModification"/> that occurred.</param>
		/// <param name="expandAtStart">Whether text inserted at the start offset becomes part of the range.</param>
		/// <param name="expandAtEnd">Whether text inserted at the end offset becomes part of the range.</param>
		/// <param name="allowZeroLength">Whether the range survives when a deletion reduces it to zero length.</param>
		/// <returns><c>true</c> if the range was changed; otherwise, <c>false</c>.</returns>
		public bool UpdateForModification(DocumentModification modification, bool expandAtStart, bool expandAtEnd, bool allowZeroLength) {
			return this.ProcessDocumentModification(modification, expandAtStart, expandAtEnd, allowZeroLength);
		}

		/// <summary>
		/// Updates the range for a document modification.
		/// </summary>
		internal bool a(DocumentModification modification, bool expandAtStart, bool expandAtEnd, bool allowZeroLength) {
			return this.ProcessDocumentModification(modification, expandAtStart, expandAtEnd, allowZeroLength);
		}

		/// <summary>
		/// Limits the offsets of the range to the bounds of a document.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> that holds the range.</param>
		public void FixupTextRange(Document document) {
			// Each offset is clamped to 0..document.Length on its own, so a reversed range stays
			// reversed and Deleted becomes 0-0.
			int length = document.Length;
			startOffset = Math.Max(0, Math.Min(startOffset, length));
			endOffset = Math.Max(0, Math.Min(endOffset, length));
		}

		/// <summary>
		/// Creates a copy of the range.
		/// </summary>
		/// <returns>The copy.</returns>
		public object Clone() {
			return new TextRange(startOffset, endOffset);
		}

		/// <summary>
		/// Compares the range to another by first offset, then by last offset.
		/// </summary>
		/// <param name="obj">The <see cref="TextRange"/> to compare with.</param>
		/// <returns>A value that indicates the relative order.</returns>
		public int CompareTo(object obj) {
			// Throws for null or for anything that is not a TextRange. Ordered offsets are
			// compared, so 8-5 and 5-8 compare as 0 even though Equals says they differ.
			TextRange other = (TextRange)obj;
			int result = this.FirstOffset.CompareTo(other.FirstOffset);
			return (result != 0 ? result : this.LastOffset.CompareTo(other.LastOffset));
		}

		/// <summary>
		/// Returns whether this range equals another object.
		/// </summary>
		public override bool Equals(object obj) {
			if (!(obj is TextRange))
				return false;
			TextRange other = (TextRange)obj;
			// Raw offsets are compared, so direction matters here.
			return (other.startOffset == startOffset) && (other.endOffset == endOffset);
		}

		/// <summary>
		/// Returns a hash code for the range.
		/// </summary>
		public override int GetHashCode() {
			// Equal ranges give equal hashes; for example, 1-2 gives 65536 ^ 2 = 65538.
			return (startOffset << 16) ^ endOffset;
		}

		/// <summary>
		/// Returns a string of the form <c>StartOffset-EndOffset</c>.
		/// </summary>
		public override string ToString() {
			// A reversed range prints as 8-5, and Deleted prints as -1--1.
			return startOffset + "-" + endOffset;
		}

		/// <summary>
		/// Returns whether two ranges are equal.
		/// </summary>
		public static bool operator ==(TextRange left, TextRange right) {
			return left.Equals(right);
		}

		/// <summary>
		/// Returns whether two ranges differ.
		/// </summary>
		public static bool operator !=(TextRange left, TextRange right) {
			return !left.Equals(right);
		}

	}

}
