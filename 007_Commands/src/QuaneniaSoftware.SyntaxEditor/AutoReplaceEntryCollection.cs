using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a collection of automatically replaceable words.
	/// </summary>
	public class AutoReplaceEntryCollection : System.Collections.ReadOnlyCollectionBase {
		private bool caseSensitive = false;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AutoReplaceEntryCollection"/> class.
		/// </summary>
		public AutoReplaceEntryCollection() {
		}

		/// <summary>
		/// Checks for an auto-replaceable word in the given document.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> containing the word to check.</param>
		/// <param name="offset">The offset just past the last character in the word to check.</param>
		/// <param name="insertedCharacter">The character that was just inserted into the document.</param>
		/// <returns>An <see cref="AutoReplaceEventArgs"/> instance; otherwise, null if no replacement was detected.</returns>
		internal AutoReplaceEventArgs FindMatch(Document document, int offset, char insertedCharacter) {
			if (offset <= 0) return null;
			
			CharClass wordCharClass = CharClass.Word;
			if (wordCharClass.Contains(insertedCharacter)) return null;

			Hashtable stringLengths = new Hashtable();
			TextStream textStream = document.GetTextStream(offset);
			int longestLength = this.rewindToFirstWord(textStream, stringLengths, -1, wordCharClass);
			if (longestLength == -1) return null;
			
			bool reachedLineStart = false;
			foreach (AutoReplaceEntry autoReplaceEntry in this) {
				// Rewind until the aggregate word is long enough for the find text
				while ((!reachedLineStart) && (autoReplaceEntry.FindText.Length > longestLength)) {
					int length = this.rewindToFirstWord(textStream, stringLengths, longestLength, wordCharClass);
					reachedLineStart = (length == -1);
					if (length != -1)
						longestLength = length;
				}
				
				// Check for on-demand string length
				string aggregateWord = stringLengths[autoReplaceEntry.FindText.Length] as string;
				if (aggregateWord == null)
					continue;
				
				// Compare the text
				if (this.caseSensitive) {
					if (aggregateWord != autoReplaceEntry.FindText)
						continue;
				}
				else {
					if (aggregateWord.ToLower() != autoReplaceEntry.FindText.ToLower())
						continue;
				}

				// Found! Return an event argument
				return new AutoReplaceEventArgs(autoReplaceEntry, offset - aggregateWord.Length, aggregateWord.Length);
			}

			return null;
		}
		
		/// <summary>
		/// Rewinds the TextStream over the previous word and prepends it to the text processed so far.
		/// </summary>
		/// <param name="textStream">The TextStream to rewind.</param>
		/// <param name="stringLengths">A Hashtable to add the strings that have been processed to.</param>
		/// <param name="stringLength">The length of the string processed so far, or -1 if none.</param>
		/// <param name="wordCharClass">The CharClass of characters that are considered word characters.</param>
		/// <returns>The length of the new aggregate string; otherwise, -1 if the start of the line was reached.</returns>
		private int rewindToFirstWord(TextStream textStream, Hashtable stringLengths, int stringLength, CharClass wordCharClass) {
			if ((textStream.Offset == 0) || (textStream.PeekCharacterReverse() == '\n'))
				return -1;

			int oldOffset = textStream.Offset;

			if (wordCharClass.Contains(textStream.PeekCharacterReverse())) {
				// Rewind over the word
				while (textStream.Offset > 0) {
					if (!wordCharClass.Contains(textStream.PeekCharacterReverse()))
						break;

					textStream.ReadCharacterReverse();
				}
			}
			else {
				// Step over the separator, then over the word before it
				textStream.ReadCharacterReverse();

				while (textStream.Offset > 0) {
					// Handle line breaks
					char c = textStream.PeekCharacterReverse();
					if (c == '\n') break;

					if (!wordCharClass.Contains(c))
						break;

					textStream.ReadCharacterReverse();
				}
			}

			string newString = textStream.Document.GetSubstring(textStream.Offset, oldOffset - textStream.Offset);

			if (stringLength != -1)
				newString += (string)stringLengths[stringLength];
			
			// Add to hashtable
			stringLength = newString.Length;
			stringLengths[stringLength] = newString;
			
			return stringLength;
		}

		/// <summary>
		/// Gets the index of the entry with the given find text.
		/// </summary>
		/// <param name="findText">The find text to locate.</param>
		/// <returns>The zero-based index of the entry, if found; otherwise, -1.</returns>
		private int IndexOf(string findText) {
			for (int index = 0; index < base.InnerList.Count; index++) {
				if (this[index].FindText == findText)
					return index;
			}
			return -1;
		}

		/// <summary>
		/// Gets the reversed string of the given forward string.
		/// </summary>
		/// <param name="forwardString">The string to reverse.</param>
		/// <returns>The reversed string.</returns>
		private string getReversedString(string forwardString) {
			// Get reverse string
			string reverseString = String.Empty;
			foreach (char c in forwardString)
				reverseString = c + reverseString;
			
			return reverseString;
		}
		
		/// <summary>
		/// Adds an item to this collection.
		/// </summary>
		/// <param name="item">The object to add to the current collection.</param>
		/// <returns>The position at which the new element was inserted.</returns>
		public int Add(AutoReplaceEntry item) {
			// Look for a match
			int index = this.IndexOf(item.FindText);
			if (index == -1)
				index = 0;
			else {
				base.InnerList[index] = item;
				return index;
			}
			
			// Increment until finding an item where this belongs (alphabetically)
			while (index < base.InnerList.Count) {
				if (item.FindText.CompareTo(this[index].FindText) < 0) {
					base.InnerList.Insert(index, item);
					return index;
				}
				index++;
			}
			
			// If we get here, just add it at the end
			return base.InnerList.Add(item);
		}

		/// <summary>
		/// Adds multiple instances of the <see cref="AutoReplaceEntry"/> class to this collection.
		/// </summary>
		/// <param name="items">An array of <see cref="AutoReplaceEntry"/> objects to add.</param>
		public void AddRange(AutoReplaceEntry[] items) {
			foreach (AutoReplaceEntry autoReplaceEntry in items)
				this.Add(autoReplaceEntry);
		}

		/// <summary>
		/// Gets or sets whether the auto-replaceable words are case-sensitive.
		/// </summary>
		/// <value>Whether the auto-replaceable words are case-sensitive.</value>
		public bool CaseSensitive {
			get { return this.caseSensitive; }
			set {
				if (this.caseSensitive == value) return;
				this.caseSensitive = value;
			}
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		public void Clear() {
			base.InnerList.Clear();
		}

		/// <summary>
		/// Gets whether a specific element is in the collection.
		/// </summary>
		/// <param name="item">The element to locate in the collection.</param>
		/// <returns>True if <i>item</i> is found in the collection; otherwise, false.</returns>
		public bool Contains(AutoReplaceEntry item) {
			return base.InnerList.Contains(item);
		}

		/// <summary>
		/// Gets the zero-based index of a specific element within the collection.
		/// </summary>
		/// <param name="item">The <see cref="AutoReplaceEntry"/> to locate in the collection.</param>
		/// <returns>The zero-based index of <i>item</i> within the entire collection, if
		/// found; otherwise, -1.</returns>
		public int IndexOf(AutoReplaceEntry item) {
			return base.InnerList.IndexOf(item);
		}

		/// <summary>
		/// Removes a specific element from the collection.
		/// </summary>
		/// <param name="item">The element to remove from the collection.</param>
		public void Remove(AutoReplaceEntry item) {
			base.InnerList.Remove(item);
		}
		
		/// <summary>
		/// Gets the <see cref="AutoReplaceEntry"/> at the specified index.
		/// </summary>
		/// <value>The <see cref="AutoReplaceEntry"/> at the specified index.</value>
		public AutoReplaceEntry this[int index] {
			get { return (AutoReplaceEntry)base.InnerList[index]; }
		}
	}
}
