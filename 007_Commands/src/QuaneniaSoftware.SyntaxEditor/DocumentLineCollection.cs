using System;
using System.Collections;
using System.Drawing;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a collection of document lines.
	/// </summary>
	public class DocumentLineCollection : ICollection
	{
		#region Constants

		private const int EmptyIndex = -32768;

		#endregion

		// Declare member variables
		private Document moDocument;
		private CompactIntList moLines;
		private ArrayList moIndicatorIndexLookups;
		private CompactIntList moRandom;
		private int mintRandomIndex;
		internal int version;

		/// <summary>
		/// Initializes a new instance of the DocumentLineCollection class.
		/// </summary>
		internal DocumentLineCollection(Document document)
		{
			unchecked
			{
				// Set the member variables
				moDocument = document;

				// Call Initialize
				Initialize();
			}
		}

		void ICollection.CopyTo(Array array, int index)
		{
			throw new NotSupportedException();
		}

		bool ICollection.IsSynchronized
		{
			get
			{
				return false;
			}
		}

		object ICollection.SyncRoot
		{
			get
			{
				return null;
			}
		}

		internal void AddSpanIndicator(SpanIndicator index)
		{
			unchecked
			{
				Range range = this.GetAverageLinePositions(index.TextRange);
				for (int i = range.Min; i <= range.Max; i++)
				{
					int newLength;

					SpanIndicator[] indexes = this.GetLineIndicatorValue(i, 2) as SpanIndicator[];
					if (indexes == null) newLength = 1;
					else newLength = indexes.Length + 1;

					SpanIndicator[] newIndexes = new SpanIndicator[newLength];
					if (indexes != null) {
						Array.Copy(indexes, newIndexes, indexes.Length);
					}
					newIndexes[newIndexes.Length - 1] = index;

					// Sort the indicators by display priority
					Array.Sort(newIndexes, new Indicator.DisplayPriorityComparer());

					// Add or update the index lookup
					SetLineIndicatorValue(i, 2, newIndexes);
				}
			}
		}

		internal void Initialize()
		{
			unchecked
			{
				// Create the collections
				moLines = new CompactIntList(50);
				moRandom = new CompactIntList(50);

				// Create the ArrayList to hold the Hashtables
				moIndicatorIndexLookups = new ArrayList(7);
				mintRandomIndex = EmptyIndex;

				// Add the lookup tables
				moIndicatorIndexLookups.Insert(0, new Hashtable());
				moIndicatorIndexLookups.Insert(1, new Hashtable());
				moIndicatorIndexLookups.Insert(2, new Hashtable());
				moIndicatorIndexLookups.Insert(3, new Hashtable());
				moIndicatorIndexLookups.Insert(4, new Hashtable());
				moIndicatorIndexLookups.Insert(5, new Hashtable());
				moIndicatorIndexLookups.Insert(6, new Hashtable());
				this.InsertLine(0, 0);
			}
		}

		internal Color GetLineColor(int index, int indicatorIndex)
		{
			unchecked
			{
				// Get the random index
				int iRandomIndex = moRandom.GetValue(index);

				// If the random index exists...
				if (iRandomIndex != EmptyIndex) {
					// Get the indicator index collection we're retrieving data from
					Hashtable o = (Hashtable)moIndicatorIndexLookups[indicatorIndex];

					// Get the color for the given random index
					object result = o[iRandomIndex];

					if (result != null) return (Color)result;
				}

				// Unable to retrieve, so return the default value for the type
				return Color.Empty;
			}
		}

		internal int[] GetLineStartOffsets()
		{
			unchecked
			{
				return moLines.ToArray();
			}
		}

		private Range GetAverageLinePositions(TextRange range)
		{
			Range ret = new Range(this.IndexOf(range.StartOffset), 0);

			// Check to see if the line index for the end offset is greater than that of the start offset
			ret.Max = ret.Min;
			if (ret.Min < this.Count - 1) {
				if (range.EndOffset >= this.moLines.GetValue(ret.Min + 1)) {
					if (ret.Min == this.Count - 2) {
						ret.Max = ret.Min + 1;
					}
					else if (range.EndOffset >= this.moLines.GetValue(ret.Min + 2)) {
						ret.Max = this.IndexOf(range.EndOffset);
					}
					else {
						ret.Max = ret.Min + 1;
					}
				}
			}

			return ret;
		}

		internal int GetLineLength(int index)
		{
			unchecked
			{
				if (index >= moLines.Count() - 1) {
					if (index == moLines.Count() - 1) return moDocument.Length - moLines.GetValue(index);
				}
				else return moLines.GetValue(index + 1) - moLines.GetValue(index) - 1;
				return 0;
			}
		}

		internal int GetLineEndOffset(int index)
		{
			unchecked
			{
				if (index < moLines.Count() - 1) return moLines.GetValue(index + 1) - 1;
				return moDocument.Length;
			}
		}

		internal int GetLineStartOffset(int index)
		{
			unchecked
			{
				if (index < moLines.Count()) return moLines.GetValue(index);
				return moDocument.Length;
			}
		}

		internal object GetLineIndicatorValue(int index, int indicatorIndex)
		{
			unchecked
			{
				// Get the random index
				int iRandomIndex = this.moRandom.GetValue(index);

				// If the random index exists...
				if (iRandomIndex != EmptyIndex) {
					// Get the indicator index collection we're retrieving data from
					Hashtable o = (Hashtable)moIndicatorIndexLookups[indicatorIndex];

					// Get the value for the given random index
					return o[iRandomIndex];
				}

				// Unable to retrieve, so return the default value for the type
				return null;
			}
		}

		internal void InsertLine(int index, int length)
		{
			unchecked
			{
				// Add the line to the line tree and the default index to the random tree
				moLines.Insert(index, length);
				moRandom.Insert(index, EmptyIndex);
				this.version = this.version == int.MaxValue ? int.MinValue : ++this.version;
			}
		}

		internal void CheckLines()
		{
			unchecked
			{
				for (int i = 0; i < moLines.Count(); i++)
				{
				}
			}
		}

		internal void CountSpanIndicators()
		{
			unchecked
			{
				foreach (DocumentLine line in this)
				{
					DocumentLineSpanIndicatorCollection indicators = line.SpanIndicators;
					for (int i = 0; i < indicators.Count; i++)
					{
					}
				}
			}
		}

		internal void RemoveLine(int lineIndex)
		{
			unchecked
			{
				// Check the variable-length indicator maps first
				int index = moRandom.GetValue(lineIndex);
				if (index != EmptyIndex) {
					foreach (Hashtable map in moIndicatorIndexLookups)
					{
						if (map.ContainsKey(index)) {
							map.Remove(index);
						}
					}
				}

				// Remove the line
				moLines.RemoveAt(lineIndex);
				moRandom.RemoveAt(lineIndex);
				this.version = this.version == int.MaxValue ? int.MinValue : ++this.version;
			}
		}

		internal void RemoveSpanIndicator(SpanIndicator index)
		{
			unchecked
			{
				Range range = this.GetAverageLinePositions(index.TextRange);
				for (int i = range.Min; i <= range.Max; i++)
				{
					object o = this.GetLineIndicatorValue(i, 2);
					SpanIndicator[] indexes = o as SpanIndicator[];
					if (indexes == null) continue;
					int indexOfIndicator = Array.IndexOf(indexes, index);
					if (indexOfIndicator == -1) continue;

					if (indexes.Length > 1) {
						SpanIndicator[] newIndexes = new SpanIndicator[indexes.Length - 1];
						if (indexOfIndicator > 0) {
							Array.Copy(indexes, 0, newIndexes, 0, indexOfIndicator);
						}
						if (indexOfIndicator < indexes.Length - 1) {
							Array.Copy(indexes, indexOfIndicator + 1, newIndexes, indexOfIndicator, indexes.Length - indexOfIndicator - 1);
						}
						this.SetLineIndicatorValue(i, 2, newIndexes);
					}
					else if (indexes.Length == 1) {
						this.SetLineIndicatorValue(i, 2, null);
					}
				}
			}
		}

		internal void SetLineColor(int index, int indicatorIndex, Color color)
		{
			unchecked
			{
				// Get the random index
				int iRandomIndex = moRandom.GetValue(index);

				if (color != Color.Empty) {
					// If the index doesn't exist...
					if (iRandomIndex == EmptyIndex) {
						// Set the next random index
						mintRandomIndex = mintRandomIndex == int.MaxValue ? int.MinValue : mintRandomIndex + 1;
						if (mintRandomIndex == EmptyIndex) mintRandomIndex++;
						iRandomIndex = mintRandomIndex;
						moRandom.SetValue(index, iRandomIndex);
					}

					// Get the indicator index collection we're updating
					Hashtable o = (Hashtable)moIndicatorIndexLookups[indicatorIndex];

					// Set the color for the given random index
					o[iRandomIndex] = color;
				}
				else {
					if (iRandomIndex != EmptyIndex) {
						// Get the indicator index collection we're updating
						Hashtable o = (Hashtable)moIndicatorIndexLookups[indicatorIndex];

						// Check to see if the random index exists in the map
						if (o.ContainsKey(iRandomIndex)) {
							// Remove the random index
							o.Remove(iRandomIndex);
						}
					}
				}
			}
		}

		internal void SetLineIndicatorValue(int index, int indicatorIndex, object indicatorIndexValue)
		{
			unchecked
			{
				// Get the random index
				int iRandomIndex = moRandom.GetValue(index);

				if (indicatorIndexValue != null) {
					// If the index doesn't exist...
					if (iRandomIndex == EmptyIndex) {
						// Set the next random index
						mintRandomIndex = mintRandomIndex == int.MaxValue ? int.MinValue : mintRandomIndex + 1;
						if (mintRandomIndex == EmptyIndex) mintRandomIndex++;
						iRandomIndex = mintRandomIndex;
						moRandom.SetValue(index, iRandomIndex);
					}

					// Get the indicator index collection we're updating
					Hashtable o = (Hashtable)moIndicatorIndexLookups[indicatorIndex];

					// Set the indicator index for the given random index
					o[iRandomIndex] = indicatorIndexValue;
				}
				else {
					if (iRandomIndex != EmptyIndex) {
						// Get the indicator index collection we're updating
						Hashtable o = (Hashtable)moIndicatorIndexLookups[indicatorIndex];

						// Check to see if the random index exists in the map
						if (o.ContainsKey(iRandomIndex)) {
							// Remove the random index
							o.Remove(iRandomIndex);
						}
					}
				}
			}
		}

		internal void SetLineStartOffset(int index, int offset)
		{
			unchecked
			{
				moLines.IncrementFrom(index, offset);
			}
		}

		internal void ShiftLineStarts(int index, int offset)
		{
			unchecked
			{
				// Set the offset for the given line index
				moLines.SetValue(index, offset);
			}
		}

		#region Methods

		/// <summary>
		/// Returns an enumerator that can be used to iterate through the language elements in the collection.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> object that can be used to iterate through a collection.</returns>
		public virtual IEnumerator GetEnumerator()
		{
			return new DocumentLineEnumerator(this);
		}

		/// <summary>
		/// Returns the index of the line that is currently being referenced at the specified offset.
		/// </summary>
		/// <param name="offset">The offset.</param>
		public int IndexOf(int offset)
		{
			unchecked
			{
				// Make sure the value is valid: 0 <= offset <= document length
				offset = Math.Max(0, Math.Min(moDocument.Length, offset));

				// Get the search result
				int searchResult = moLines.BinarySearch(offset);
				if (searchResult >= 0) return searchResult;
				return (~searchResult) - 1;
			}
		}

		/// <summary>
		/// Removes the line and its line terminator (clipping off the last line terminator when deleting the last line) from the document at the given index.
		/// </summary>
		/// <param name="index">The index of the <see cref="DocumentLine"/> to remove.</param>
		/// <returns>true if the line was successfully removed; otherwise, false.</returns>
		public bool RemoveAt(int index)
		{
			if ((index >= 0) && (index < this.Count)) {
				DocumentLine line = this[index];
				if (index == this.Count - 1) {
					if (index == 0) {
						// Only line -- will remove text
						return this.moDocument.DeleteText(DocumentModificationType.Delete, line.StartOffset, line.Length);
					}

					// Remove previous line terminator
					return this.moDocument.DeleteText(DocumentModificationType.Delete, line.StartOffset - 1, line.Length + 1);
				}
				// Remove line terminator
				return this.moDocument.DeleteText(DocumentModificationType.Delete, line.StartOffset, line.Length + 1);
			}
			else return false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the number of lines in the document.
		/// </summary>
		public int Count
		{
			get
			{
				return moLines.Count();
			}
		}

		/// <summary>
		/// Gets the <see cref="Document"/>.
		/// </summary>
		public Document Document
		{
			get
			{
				unchecked
				{
					return moDocument;
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="DocumentLine"/> at the given index.
		/// </summary>
		public DocumentLine this[int index]
		{
			get
			{
				unchecked
				{
					if ((index < 0) || (index >= moLines.Count())) throw new ArgumentOutOfRangeException("DocumentLineCollection.this[]");
					return new DocumentLine(this, index, moLines.GetValue(index));
				}
			}
		}

		#endregion

		#region Enumerator

		internal class DocumentLineEnumerator : IEnumerator
		{
			// Declare member variables
			private DocumentLineCollection moDocumentLines;
			private int mintIndex;
			private int mintVersion;

			/// <summary>
			/// Initializes a new instance of the DocumentLineEnumerator class.
			/// </summary>
			internal DocumentLineEnumerator(DocumentLineCollection lines)
			{
				unchecked
				{
					// Set the member variables
					moDocumentLines = lines;
					mintIndex = -1;
					mintVersion = lines.version;
				}
			}

			object IEnumerator.Current
			{
				get
				{
					unchecked
					{
						if (mintIndex == -1) throw new InvalidOperationException("DocumentLineCollection.Enumerator.Current");
						if (mintIndex >= moDocumentLines.moLines.Count()) throw new InvalidOperationException("DocumentLineCollection.Enumerator.Current");
						return new DocumentLine(moDocumentLines, mintIndex, moDocumentLines.moLines.GetValue(mintIndex));
					}
				}
			}

			public bool MoveNext()
			{
				unchecked
				{
					if (mintVersion != moDocumentLines.version) throw new InvalidOperationException("DocumentLineCollection.Enumerator.MoveNext");
					if (mintIndex < moDocumentLines.moLines.Count() - 1) {
						mintIndex++;
						return true;
					}
					mintIndex = moDocumentLines.moLines.Count();
					return false;
				}
			}

			public void Reset()
			{
				unchecked
				{
					if (mintVersion != moDocumentLines.version) throw new InvalidOperationException("DocumentLineCollection.Enumerator.Reset");
					mintIndex = -1;
				}
			}
		}

		#endregion
	}
}
