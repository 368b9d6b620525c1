using System;
using System.Collections;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a set of characters, stored as a sorted list of non-overlapping <see cref="CharInterval"/> objects.
	/// </summary>
	public class CharClass : IEnumerable
	{
		/// <summary>
		/// Invariant: intervals are sorted by Start, never overlap and never touch, because Add
		/// merges adjacent ranges. Contains relies on this for its binary search.
		/// </summary>
		private ArrayList intervals = new ArrayList();

		/// <summary>
		/// Each shared set is built once by scanning all 65536 characters. The public properties
		/// return clones or negated copies, so callers never change these instances.
		/// </summary>
		private static readonly CharClass all = CharClass.FromPredicate(new CharPredicate(CharClass.IsAny));
		private static readonly CharClass alpha = CharClass.FromPredicate(new CharPredicate(Char.IsLetter));
		private static readonly CharClass digit = CharClass.FromPredicate(new CharPredicate(Char.IsDigit));
		private static readonly CharClass hexDigit = CharClass.FromPredicate(new CharPredicate(CharClass.IsHexDigit));
		private static readonly CharClass lineTerminator = CharClass.FromPredicate(new CharPredicate(CharClass.IsLineTerminator));
		private static readonly CharClass lineTerminatorWhitespace = CharClass.FromPredicate(new CharPredicate(Char.IsWhiteSpace));
		private static readonly CharClass whitespace = CharClass.FromPredicate(new CharPredicate(CharClass.IsNonLineTerminatorWhitespace));
		private static readonly CharClass word = CharClass.FromPredicate(new CharPredicate(CharClass.IsWordChar));

		private delegate bool CharPredicate(char ch);

		/// <summary>
		/// Initializes a new instance of the <see cref="CharClass"/> class that is empty.
		/// </summary>
		public CharClass()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CharClass"/> class that holds one character.
		/// </summary>
		/// <param name="ch">The character to add.</param>
		public CharClass(char ch)
		{
			this.Add(ch);
		}

		private static bool IsAny(char ch) { return true; }
		private static bool IsHexDigit(char ch) { return ((ch >= '0') && (ch <= '9')) || ((ch >= 'a') && (ch <= 'f')) || ((ch >= 'A') && (ch <= 'F')); }
		private static bool IsLineTerminator(char ch) { return (ch == '\n') || (ch == '\r') || (ch == '\u2028') || (ch == '\u2029'); }
		private static bool IsNonLineTerminatorWhitespace(char ch) { return Char.IsWhiteSpace(ch) && !CharClass.IsLineTerminator(ch); }
		private static bool IsWordChar(char ch) { return Char.IsLetterOrDigit(ch) || (ch == '_'); }

		private static CharClass FromPredicate(CharPredicate predicate)
		{
			CharClass charClass = new CharClass();
			int start = -1;
			// The counter is an int so that ch++ past Char.MaxValue ends the loop; a char counter
			// would wrap to zero and never stop.
			for (int ch = Char.MinValue; ch <= Char.MaxValue; ch++)
			{
				if (predicate((char)ch))
				{
					if (start == -1)
						start = ch;
				}
				else if (start != -1)
				{
					// A run ends at the character before the first one that fails the predicate.
					charClass.intervals.Add(new CharInterval((char)start, (char)(ch - 1)));
					start = -1;
				}
			}
			// Closes a run that is still open at U+FFFF.
			if (start != -1)
				charClass.intervals.Add(new CharInterval((char)start, Char.MaxValue));
			return charClass;
		}

		private static CharClass Negate(CharClass charClass)
		{
			// Clones first because GetNegation changes the set it is called on.
			CharClass result = charClass.Clone();
			result.GetNegation();
			return result;
		}

		/// <summary>
		/// Adds a character to the set.
		/// </summary>
		/// <param name="ch">The character to add.</param>
		public void Add(char ch)
		{
			this.Add(ch, ch);
		}

		/// <summary>
		/// Adds a range of characters to the set.
		/// </summary>
		/// <param name="start">The first character of the range.</param>
		/// <param name="end">The last character of the range.</param>
		public void Add(char start, char end)
		{
			// Reversed bounds are swapped, so Add('z', 'a') adds a-z.
			if (end < start)
			{
				char swap = start;
				start = end;
				end = swap;
			}

			// Find the first interval that ends at or after the character before the start
			int index = 0;
			// Skips intervals that end at least two characters before start. An interval ending at
			// start - 1 is adjacent and is merged. The int arithmetic keeps End + 1 from wrapping
			// at U+FFFF. Example: {a-c} plus d-f becomes {a-f}.
			while ((index < this.intervals.Count) && (((CharInterval)this.intervals[index]).End + 1 < start))
				index++;

			// Merge every interval that touches or overlaps the new range
			int newStart = start;
			int newEnd = end;
			// Absorbs every following interval that starts no later than one past the growing end,
			// widening the merged range as it goes.
			while ((index < this.intervals.Count) && (((CharInterval)this.intervals[index]).Start <= newEnd + 1))
			{
				CharInterval interval = (CharInterval)this.intervals[index];
				newStart = Math.Min(newStart, interval.Start);
				newEnd = Math.Max(newEnd, interval.End);
				this.intervals.RemoveAt(index);
			}
			// The single merged interval goes where the first absorbed one was, which keeps the
			// list sorted.
			this.intervals.Insert(index, new CharInterval((char)newStart, (char)newEnd));
		}

		/// <summary>
		/// Adds all characters of another set to this set.
		/// </summary>
		/// <param name="charClass">The <see cref="CharClass"/> whose characters are added.</param>
		public void AddRange(CharClass charClass)
		{
			if (charClass == null)
				return;
			// Iterates a copy so that AddRange(this) does not enumerate the list while Add changes
			// it.
			foreach (CharInterval interval in (ArrayList)charClass.intervals.Clone())
				this.Add(interval.Start, interval.End);
		}

		/// <summary>
		/// Returns a copy of the set.
		/// </summary>
		/// <returns>A new <see cref="CharClass"/> that holds the same characters.</returns>
		public CharClass Clone()
		{
			CharClass result = new CharClass();
			foreach (CharInterval interval in this.intervals)
				result.intervals.Add(new CharInterval(interval.Start, interval.End));
			return result;
		}

		/// <summary>
		/// Determines whether the set contains the specified character.
		/// </summary>
		/// <param name="ch">The character to check.</param>
		/// <returns><see langword="true"/> if the set contains the character; otherwise, <see langword="false"/>.</returns>
		public bool Contains(char ch)
		{
			int low = 0;
			int high = this.intervals.Count - 1;
			while (low <= high)
			{
				int middle = (low + high) / 2;
				CharInterval interval = (CharInterval)this.intervals[middle];
				if (ch < interval.Start)
					high = middle - 1;
				else if (ch > interval.End)
					low = middle + 1;
				else
					return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces the characters of the set with every character that it did not contain.
		/// </summary>
		/// <returns>The same <see cref="CharClass"/>, now negated.</returns>
		public CharClass GetNegation()
		{
			ArrayList negated = new ArrayList();
			// next is an int, so after an interval ending at U+FFFF it becomes 65536 and no
			// trailing gap is added.
			int next = Char.MinValue;
			foreach (CharInterval interval in this.intervals)
			{
				if (interval.Start > next)
					negated.Add(new CharInterval((char)next, (char)(interval.Start - 1)));
				next = interval.End + 1;
			}
			if (next <= Char.MaxValue)
				negated.Add(new CharInterval((char)next, Char.MaxValue));
			// Negation works in place and returns the same object. Example: {b-d} becomes
			// {U+0000-a, e-U+FFFF}.
			this.intervals = negated;
			return this;
		}

		/// <summary>
		/// Returns an enumerator over the <see cref="CharInterval"/> objects of the set.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/>.</returns>
		public IEnumerator GetEnumerator()
		{
			return this.intervals.GetEnumerator();
		}

		/// <summary>
		/// Returns the set as a regular expression character class.
		/// </summary>
		/// <returns>The set as a <c>[...]</c> character class.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder("[");
			foreach (CharInterval interval in this.intervals)
				result.Append(interval.ToString());
			result.Append("]");
			return result.ToString();
		}

		/// <summary>
		/// Gets the number of characters in the set.
		/// </summary>
		public int CharacterCount
		{
			get
			{
				int count = 0;
				foreach (CharInterval interval in this.intervals)
					count += interval.Count;
				return count;
			}
		}

		/// <summary>
		/// Gets the number of <see cref="CharInterval"/> objects in the set.
		/// </summary>
		public int Count
		{
			get
			{
				return this.intervals.Count;
			}
		}

		/// <summary>
		/// Gets the <see cref="CharInterval"/> at the specified index.
		/// </summary>
		public CharInterval this[int index]
		{
			get
			{
				return (CharInterval)this.intervals[index];
			}
		}

		/// <summary>Gets a set of all characters.</summary>
		public static CharClass All { get { return all.Clone(); } }
		/// <summary>Gets a set of all letters.</summary>
		public static CharClass Alpha { get { return alpha.Clone(); } }
		/// <summary>Gets a set of all characters that are not letters.</summary>
		public static CharClass NonAlpha { get { return CharClass.Negate(alpha); } }
		/// <summary>Gets a set of all digits.</summary>
		public static CharClass Digit { get { return digit.Clone(); } }
		/// <summary>Gets a set of all characters that are not digits.</summary>
		public static CharClass NonDigit { get { return CharClass.Negate(digit); } }
		/// <summary>Gets a set of the hexadecimal digits.</summary>
		public static CharClass HexDigit { get { return hexDigit.Clone(); } }
		/// <summary>Gets a set of all characters that are not hexadecimal digits.</summary>
		public static CharClass NonHexDigit { get { return CharClass.Negate(hexDigit); } }
		/// <summary>Gets a set of the line terminator characters.</summary>
		public static CharClass LineTerminator { get { return lineTerminator.Clone(); } }
		/// <summary>Gets a set of all characters that are not line terminators.</summary>
		public static CharClass NonLineTerminator { get { return CharClass.Negate(lineTerminator); } }
		/// <summary>Gets a set of all whitespace characters, line terminators included.</summary>
		public static CharClass LineTerminatorWhitespace { get { return lineTerminatorWhitespace.Clone(); } }
		/// <summary>Gets a set of all characters that are neither whitespace nor line terminators.</summary>
		public static CharClass NonLineTerminatorWhitespace { get { return CharClass.Negate(lineTerminatorWhitespace); } }
		/// <summary>Gets a set of the whitespace characters that are not line terminators.</summary>
		public static CharClass Whitespace { get { return whitespace.Clone(); } }
		/// <summary>Gets a set of all characters that are not whitespace, line terminators included.</summary>
		public static CharClass NonWhitespace { get { return CharClass.Negate(whitespace); } }
		/// <summary>Gets a set of the word characters: letters, digits and the underscore.</summary>
		public static CharClass Word { get { return word.Clone(); } }
		/// <summary>Gets a set of all characters that are not word characters.</summary>
		public static CharClass NonWord { get { return CharClass.Negate(word); } }
	}
}
