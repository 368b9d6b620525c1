using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a position in the editor's display lines: a display line index and a character column, which may be beyond the end of the line (virtual space).
	/// </summary>
	[Serializable]
	public struct EditPosition : IComparable {

		/// <summary>
		/// Stored as given with no range check; negative values are kept, and (-1, -1) is the empty
		/// marker.
		/// </summary>
		private int line;
		private int character;

		/// <summary>
		/// Gets an empty <see cref="EditPosition"/>.
		/// </summary>
		public static readonly EditPosition Empty = new EditPosition(-1, -1);

		/// <summary>
		/// Initializes a new instance of the <c>EditPosition</c> struct.
		/// </summary>
		/// <param name="line">The line index.</param>
		/// <param name="character">The character index.</param>
		public EditPosition(int line, int character) {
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
			// Both fields must be -1; a position with only one of them at -1 is not empty.
			get { return (line == -1) && (character == -1); }
		}

		/// <summary>
		/// Compares the position to another, by line and then by character.
		/// </summary>
		/// <param name="obj">The <see cref="EditPosition"/> to compare with.</param>
		/// <returns>A value that indicates the relative order.</returns>
		public int CompareTo(object obj) {
			// obj must be a boxed EditPosition; any other object, or null, makes this cast throw.
			EditPosition other = (EditPosition)obj;
			// Line decides first and character only breaks a tie, so (1, 50) comes before (2, 0).
			return (line != other.line ? line.CompareTo(other.line) : character.CompareTo(other.character));
		}

		/// <summary>
		/// Returns whether this position equals another object.
		/// </summary>
		public override bool Equals(object obj) {
			return (obj is EditPosition) && (((EditPosition)obj).line == line) && (((EditPosition)obj).character == character);
		}

		/// <summary>
		/// Returns a hash code for the position.
		/// </summary>
		public override int GetHashCode() {
			return (line << 12) ^ character;
		}

		/// <summary>
		/// Returns a string of the form <c>Line,Character</c>.
		/// </summary>
		public override string ToString() {
			return line + "," + character;
		}

		/// <summary>Returns whether two positions are equal.</summary>
		public static bool operator ==(EditPosition left, EditPosition right) { return left.Equals(right); }

		/// <summary>Returns whether two positions differ.</summary>
		public static bool operator !=(EditPosition left, EditPosition right) { return !left.Equals(right); }

		/// <summary>Returns whether a position comes before another.</summary>
		public static bool operator <(EditPosition left, EditPosition right) { return left.CompareTo(right) < 0; }

		/// <summary>Returns whether a position comes after another.</summary>
		public static bool operator >(EditPosition left, EditPosition right) { return left.CompareTo(right) > 0; }

		/// <summary>Returns whether a position comes before or equals another.</summary>
		public static bool operator <=(EditPosition left, EditPosition right) { return left.CompareTo(right) <= 0; }

		/// <summary>Returns whether a position comes after or equals another.</summary>
		public static bool operator >=(EditPosition left, EditPosition right) { return left.CompareTo(right) >= 0; }

	}

}
