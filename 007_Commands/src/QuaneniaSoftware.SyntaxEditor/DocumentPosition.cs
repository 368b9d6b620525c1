using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a position in a <see cref="Document"/>: a document line index and a character index on that line.
	/// </summary>
	[Serializable]
	public struct DocumentPosition : IComparable {

		private int line;
		private int character;

		/// <summary>
		/// Gets an empty <see cref="DocumentPosition"/>.
		/// </summary>
		public static readonly DocumentPosition Empty = new DocumentPosition(-1, -1);

		/// <summary>
		/// Initializes a new instance of the <c>DocumentPosition</c> struct.
		/// </summary>
		/// <param name="line">The line index.</param>
		/// <param name="character">The character index.</param>
		public DocumentPosition(int line, int character) {
			this.line = line;
			this.character = character;
		}

		/// <summary>
		/// Gets or sets the line index.
		/// </summary>
		public int Line {
			get { return line; }
			set { line = value; }
		}

		/// <summary>
		/// Gets or sets the character index.
		/// </summary>
		public int Character {
			get { return character; }
			set { character = value; }
		}

		/// <summary>
		/// Gets whether the position is empty.
		/// </summary>
		public bool IsEmpty {
			get { return (line == -1) && (character == -1); }
		}

		/// <summary>
		/// Compares the position to another, by line and then by character.
		/// </summary>
		/// <param name="obj">The <see cref="DocumentPosition"/> to compare with.</param>
		/// <returns>A value that indicates the relative order.</returns>
		public int CompareTo(object obj) {
			// This throws for null or for an object that is not a DocumentPosition.
			DocumentPosition other = (DocumentPosition)obj;
			// Lines are compared first, then characters. Empty sorts before every position with
			// non-negative indexes.
			return (line != other.line ? line.CompareTo(other.line) : character.CompareTo(other.character));
		}

		/// <summary>
		/// Returns whether this position equals another object.
		/// </summary>
		public override bool Equals(object obj) {
			return (obj is DocumentPosition) && (((DocumentPosition)obj).line == line) && (((DocumentPosition)obj).character == character);
		}

		/// <summary>
		/// Returns a hash code for the position.
		/// </summary>
		public override int GetHashCode() {
			// Different positions can collide; e.g. (1, 0) and (0, 4096) both hash to 4096. Equals
			// still tells them apart.
			return (line << 12) ^ character;
		}

		/// <summary>
		/// Returns a string of the form <c>Line,Character</c>.
		/// </summary>
		public override string ToString() {
			return line + "," + character;
		}

		/// <summary>Returns whether two positions are equal.</summary>
		public static bool operator ==(DocumentPosition left, DocumentPosition right) { return left.Equals(right); }

		/// <summary>Returns whether two positions differ.</summary>
		public static bool operator !=(DocumentPosition left, DocumentPosition right) { return !left.Equals(right); }

		/// <summary>Returns whether a position comes before another.</summary>
		public static bool operator <(DocumentPosition left, DocumentPosition right) { return left.CompareTo(right) < 0; }

		/// <summary>Returns whether a position comes after another.</summary>
		public static bool operator >(DocumentPosition left, DocumentPosition right) { return left.CompareTo(right) > 0; }

		/// <summary>Returns whether a position comes before or equals another.</summary>
		public static bool operator <=(DocumentPosition left, DocumentPosition right) { return left.CompareTo(right) <= 0; }

		/// <summary>Returns whether a position comes after or equals another.</summary>
		public static bool operator >=(DocumentPosition left, DocumentPosition right) { return left.CompareTo(right) >= 0; }

	}

}
