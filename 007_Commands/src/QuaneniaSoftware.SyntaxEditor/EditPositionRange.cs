using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a range between two <see cref="EditPosition"/> values.
	/// </summary>
	[Serializable]
	public struct EditPositionRange {

		private EditPosition startPosition;
		private EditPosition endPosition;

		/// <summary>
		/// Gets an empty <see cref="EditPositionRange"/>.
		/// </summary>
		public static readonly EditPositionRange Empty = new EditPositionRange(EditPosition.Empty, EditPosition.Empty);

		/// <summary>
		/// Initializes a new zero-length instance of the <c>EditPositionRange</c> struct.
		/// </summary>
		/// <param name="position">The start and end position.</param>
		public EditPositionRange(EditPosition position) : this(position, position) {}

		/// <summary>
		/// Initializes a new instance of the <c>EditPositionRange</c> struct.
		/// </summary>
		/// <param name="startPosition">The start position.</param>
		/// <param name="endPosition">The end position.</param>
		public EditPositionRange(EditPosition startPosition, EditPosition endPosition) {
			// Kept in the given order, so the end may come before the start; use FirstPosition and
			// LastPosition where order matters.
			this.startPosition = startPosition;
			this.endPosition = endPosition;
		}

		/// <summary>
		/// Initializes a new instance of the <c>EditPositionRange</c> struct.
		/// </summary>
		/// <param name="startLine">The start line index.</param>
		/// <param name="startCharacter">The start character index.</param>
		/// <param name="endLine">The end line index.</param>
		/// <param name="endCharacter">The end character index.</param>
		public EditPositionRange(int startLine, int startCharacter, int endLine, int endCharacter) : this(new EditPosition(startLine, startCharacter), new EditPosition(endLine, endCharacter)) {}

		/// <summary>
		/// Gets or sets the start position.
		/// </summary>
		public EditPosition StartPosition {
			get { return startPosition; }
			set { startPosition = value; }
		}

		/// <summary>
		/// Gets or sets the end position.
		/// </summary>
		public EditPosition EndPosition {
			get { return endPosition; }
			set { endPosition = value; }
		}

		/// <summary>
		/// Gets the position that comes first.
		/// </summary>
		public EditPosition FirstPosition {
			// Equal positions give the start position.
			get { return (startPosition <= endPosition ? startPosition : endPosition); }
		}

		/// <summary>
		/// Gets the position that comes last.
		/// </summary>
		public EditPosition LastPosition {
			get { return (startPosition <= endPosition ? endPosition : startPosition); }
		}

		/// <summary>
		/// Gets the number of lines the range covers.
		/// </summary>
		public int Lines {
			get { return Math.Abs(endPosition.Line - startPosition.Line) + 1; }
		}

		/// <summary>
		/// Gets whether the range is empty.
		/// </summary>
		public bool IsEmpty {
			// Only both ends at EditPosition.Empty make the range empty; one empty end does not.
			get { return startPosition.IsEmpty && endPosition.IsEmpty; }
		}

		/// <summary>
		/// Gets the range with the first position at the start.
		/// </summary>
		public EditPositionRange NormalizedEditPositionRange {
			get { return new EditPositionRange(this.FirstPosition, this.LastPosition); }
		}

		/// <summary>
		/// Returns whether the range contains the specified position (the last position is excluded).
		/// </summary>
		/// <param name="position">The position to examine.</param>
		/// <returns><c>true</c> if the position is in the range; otherwise, <c>false</c>.</returns>
		public bool Contains(EditPosition position) {
			// Half-open: the first position is in and the last is out, so a zero-length range
			// contains nothing.
			return (position >= this.FirstPosition) && (position < this.LastPosition);
		}

		/// <summary>
		/// Returns the smallest range that contains both ranges; an empty range is ignored.
		/// </summary>
		/// <param name="range1">The first range.</param>
		/// <param name="range2">The second range.</param>
		/// <returns>The union of both ranges.</returns>
		public static EditPositionRange Union(EditPositionRange range1, EditPositionRange range2) {
			// An empty range is ignored; when both are empty, the empty range2 is returned.
			if (range1.IsEmpty)
				return range2;
			if (range2.IsEmpty)
				return range1;
			// The result always starts at the earlier position, even when an input range runs
			// backward.
			EditPosition first = (range1.FirstPosition <= range2.FirstPosition ? range1.FirstPosition : range2.FirstPosition);
			EditPosition last = (range1.LastPosition >= range2.LastPosition ? range1.LastPosition : range2.LastPosition);
			return new EditPositionRange(first, last);
		}

		/// <summary>
		/// Returns whether this range equals another object.
		/// </summary>
		public override bool Equals(object obj) {
			// Compares start and end as stored, so (a, b) and (b, a) are not equal although they
			// cover the same positions.
			return (obj is EditPositionRange) && (((EditPositionRange)obj).startPosition == startPosition) && (((EditPositionRange)obj).endPosition == endPosition);
		}

		/// <summary>
		/// Returns a hash code for the range.
		/// </summary>
		public override int GetHashCode() {
			// The end hash is shifted so that a range and its reversed form usually hash
			// differently.
			return startPosition.GetHashCode() ^ (endPosition.GetHashCode() << 1);
		}

		/// <summary>
		/// Returns a string of the form <c>Start-End</c>.
		/// </summary>
		public override string ToString() {
			return startPosition + "-" + endPosition;
		}

	}

}
