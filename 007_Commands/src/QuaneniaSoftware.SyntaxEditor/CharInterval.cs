using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// An inclusive range of characters from Start to End. The setters do not check that Start
	/// stays at or below End.
	/// </summary>
	public class CharInterval
	{
		private char startChar;
		private char endChar;

		public CharInterval(char ch) :
			this(ch, ch)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CharInterval"/> class.
		/// </summary>
		public CharInterval(char start, char end)
		{
			this.startChar = start;
			this.endChar = end;
		}

		/// <summary>
		/// Returns an array of <see cref="CharInterval" /> objects that split the current interval at the bounds of the specified interval.
		/// </summary>
		/// <param name="charInterval">The char interval.</param>
		/// <returns>An array of <see cref="CharInterval" /> objects, or <see langword="null"/> if the current interval is contained within the specified interval.</returns>
		internal CharInterval[] Subtract(CharInterval charInterval)
		{
			// Check if contained within interval
			if (charInterval.Contains(this))
				return null;

			// Each branch splits this interval at the bounds of charInterval, so the pieces cover
			// this interval only when the two overlap. The middle case returns charInterval itself
			// as the second element, not a copy.
			if (this.startChar >= charInterval.Start)
			{
				// charInterval is at bottom
				return new CharInterval[]
				{
					new CharInterval(this.startChar, charInterval.End),
					new CharInterval((char)(charInterval.End + 1), this.endChar),
				};
			}
			else if (charInterval.End >= this.endChar)
			{
				// charInterval is at top
				return new CharInterval[]
				{
					new CharInterval(this.startChar, (char)(charInterval.Start - 1)),
					new CharInterval(charInterval.Start, this.endChar)
				};
			}
			else
			{
				// charInterval is in middle
				return new CharInterval[]
				{
					new CharInterval(this.startChar, (char)(charInterval.Start - 1)),
					charInterval,
					new CharInterval((char)(charInterval.End + 1), this.endChar)
				};
			}
		}

		/// <summary>
		/// Determines whether the specified character is contained within the current interval.
		/// </summary>
		/// <param name="ch">The character to check.</param>
		/// <returns>
		/// <b>true</b> if the specified character is contained within the current interval; otherwise, <b>false</b>.
		/// </returns>
		public bool Contains(char ch)
		{
			// Char range check
			return (this.startChar <= ch) &&
				(ch <= this.endChar);
		}

		/// <summary>
		/// Determines whether the specified interval is contained within the current interval.
		/// </summary>
		/// <param name="interval">The interval to check.</param>
		/// <returns><b>true</b> if the specified interval is contained within the current interval; otherwise, <b>false</b>.</returns>
		public bool Contains(CharInterval interval)
		{
			// Char range check
			return (this.startChar <= interval.startChar) &&
				(interval.endChar <= this.endChar);
		}

		/// <summary>
		/// Gets the number of characters contained within the <see cref="CharInterval"/>.
		/// </summary>
		/// <value>The number of characters contained within the <see cref="CharInterval"/>.</value>
		public int Count
		{
			get
			{
				// Both bounds are inclusive, and char subtraction yields an int, so U+0000 to
				// U+FFFF counts 65536.
				return (this.endChar - this.startChar + 1);
			}
		}

		/// <summary>
		/// Gets or sets the end <see cref="Char"/>.
		/// </summary>
		/// <value>The end <see cref="Char"/>.</value>
		public char End
		{
			get
			{
				return this.endChar;
			}
			set
			{
				this.endChar = value;
			}
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to the current <see cref="CharInterval"/>.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with the current <see cref="CharInterval"/>.</param>
		/// <returns>
		/// <b>true</b> if the specified <see cref="object"/> is equal to the current <see cref="CharInterval"/>; otherwise, <b>false</b>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj != null)
			{
				if (obj is CharInterval)
				{
					CharInterval me = this;
					CharInterval other = (CharInterval)obj;
					if (me.startChar == other.startChar)
					{
						return me.endChar == other.endChar;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		public override int GetHashCode()
		{
			return (this.startChar ^ this.endChar);
		}

		/// <summary>
		/// <para>Gets the intersection of two intervals.</para>
		/// </summary>
		public CharInterval GetIntersection(CharInterval interval)
		{
			// Returns null for disjoint intervals. With inclusive bounds, adjacent intervals such
			// as a-c and d-f are disjoint.
			if (this.End < interval.Start)
				return null;
			if (interval.End < this.Start)
				return null;

			return new CharInterval(
				(char)Math.Max(this.Start, interval.Start),
				(char)Math.Min(this.End, interval.End));
		}

		/// <summary>
		/// Determines whether two intervals overlap.
		/// </summary>
		public bool IntersectsWith(CharInterval interval)
		{
			// Adjacent intervals do not intersect; at least one character must be shared.
			return
				(this.End >= interval.Start) &&
				(interval.End >= this.Start);
		}

		/// <summary>
		/// Gets or sets the start <see cref="Char"/>.
		/// </summary>
		/// <value>The start <see cref="Char"/>.</value>
		public char Start
		{
			get
			{
				return this.startChar;
			}
			set
			{
				this.startChar = value;
			}
		}

		/// <summary>
		/// Returns a <see cref="String" /> that represents the current <see cref="CharInterval" />.
		/// </summary>
		/// <returns>A <see cref="String" /> that represents this instance.</returns>
		public override string ToString()
		{
			string s;
			if (this.startChar != this.endChar)
			{
				s = (RegexParser.IsMetaCharacter(this.startChar) || (this.startChar == '-') ? String.Format("\\{0}", this.startChar) : ((this.startChar < 21) || (this.startChar > '~') ? String.Format("\\u{0:X4}", (int)this.startChar) : this.startChar.ToString()));
				// The two bounds are joined by an unescaped '-', which forms the range.
				s += "-";
				s += (RegexParser.IsMetaCharacter(this.endChar) || (this.endChar == '-') ? String.Format("\\{0}", this.endChar) : ((this.endChar < 21) || (this.endChar > '~') ? String.Format("\\u{0:X4}", (int)this.endChar) : this.endChar.ToString()));
			}
			else
			{
				s = (RegexParser.IsMetaCharacter(this.startChar) || (this.startChar == '-') ? String.Format("\\{0}", this.startChar) : ((this.startChar < 21) || (this.startChar > '~') ? String.Format("\\u{0:X4}", (int)this.startChar) : this.startChar.ToString()));
			}
			return s;
		}
	}
}
