namespace QuaneniaSoftware.SyntaxEditor
{

	using System.Collections;

/// <summary>
/// Represents a collection of span indicators in a document that apply to a document line.
/// </summary>
	public class DocumentLineSpanIndicatorCollection : System.Collections.ICollection
	{
	
		// Member variables
		private bool          _isCollectionDirty = true;
		/// <summary>
		/// Cache of the span indicators read from the line's indicator-value slot 2. The dirty flag
		/// starts true, so the first access loads the cache.
		/// </summary>
		private System.Collections.ArrayList _list;
		private DocumentLine  _parent;

	/// <summary>
	/// Initializes a new instance of the DocumentLineSpanIndicatorCollection class.
	/// </summary>
	/// <param name="parent">The <see cref="DocumentLine" /> that owns the collection.</param>
        internal DocumentLineSpanIndicatorCollection(DocumentLine parent) : base()
        {
		    _parent = parent;
		    _list = new System.Collections.ArrayList();
        }

	/// <summary>
	/// Ensures the current collection list is up to date.
	/// </summary>
		private void EnsureUpdatedCollection()
		{
			if (!_isCollectionDirty)
				return;

			// Clear the current list
			_list.Clear();

			// Update the list
			SpanIndicator[] indicators = _parent.Document.Lines.GetLineIndicatorValue(_parent.Index, 2) as SpanIndicator[];
			// A missing value, or a value that is not a SpanIndicator[], leaves the collection
			// empty.
			if (indicators != null)
			{
				_list.AddRange(indicators);
			}
			
			// Don't update unless necessary
			_isCollectionDirty = false;
		}

	/// <summary>
	/// Removes all indicators from the collection.
	/// </summary>
		public void Clear()
		{
			// Refresh
			EnsureUpdatedCollection();

			// The cache is not reloaded until the dirty flag is set after the loop, so the indices
			// stay valid while layers remove indicators.
			for (int i = _list.Count - 1; i >= 0; i--)
			{
				SpanIndicatorLayer layer = ((SpanIndicator)this[i]).Layer;
				// Removal goes through the indicator's layer. Indicators without a layer are
				// skipped and stay in the line.
				if (layer != null)
					layer.Remove(this[i]);
			}
			// Marks the cache dirty so the next access reloads whatever the layers left behind.
			_isCollectionDirty = true;
		}

	/// <summary>
	/// Removes all indicators with the specified name from the collection.
	/// </summary>
	/// <param name="name">The name of the indicator to remove.</param>
		public void Clear(string name)
		{
			// Refresh
			EnsureUpdatedCollection();

			for (int i = _list.Count - 1; i >= 0; i--)
			{
				// String == compares ordinally and is case-sensitive. A null name matches
				// indicators whose Name is null.
				if (this[i].Name == name)
				{
					SpanIndicatorLayer layer = ((SpanIndicator)this[i]).Layer;
					if (layer != null)
						layer.Remove(this[i]);
				}
			}
			_isCollectionDirty = true;
		}

	/// <summary>
	/// Determines whether a specified item is in the list.
	/// </summary>
	/// <param name="indicator">The object to locate in the collection.</param>
	/// <returns><b>true</b> if the object is found in the collection; otherwise, <b>false</b>.</returns>
		public bool Contains(SpanIndicator indicator)
		{
			EnsureUpdatedCollection();
			return _list.Contains(indicator);
		}

	/// <summary>
	/// Determines whether the collection contains an indicator with the specified name.
	/// </summary>
	/// <param name="name">The name to search for.</param>
	/// <returns><b>true</b> if an indicator is found with the specified name; otherwise, <b>false</b>.</returns>
		public bool Contains(string name)
		{
			EnsureUpdatedCollection();
			return (IndexOf(name) != -1);
		}

	/// <summary>
	/// Copies the entire collection to a compatible one-dimensional array, starting at the specified index of the target array.
	/// </summary>
	/// <param name="array">The one-dimensional Array that is the destination of the elements copied from ICollection. The Array must have zero-based indexing.</param>
	/// <param name="index">A 32-bit integer representing the index in the array at which copying begins.</param>
		public void CopyTo(System.Array array, int index)
		{
			EnsureUpdatedCollection();
			_list.CopyTo(array, index);
		}

	/// <summary>
	/// Gets the number of elements contained in the collection.
	/// </summary>
		public int Count {get {EnsureUpdatedCollection(); return _list.Count;}}

	/// <summary>
	/// Returns an enumerator that iterates through the collection.
	/// </summary>
	/// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
		virtual public System.Collections.IEnumerator GetEnumerator()
		{
			EnsureUpdatedCollection();
			return _list.GetEnumerator();
		}

	/// <summary>
	/// Searches for the specified object and returns the zero-based index of the first occurrence within the range of elements in the collection.
	/// </summary>
	/// <param name="indicator">The <see cref="SpanIndicator" /> to locate in the collection.</param>
		public int IndexOf(SpanIndicator indicator) 
		{
			EnsureUpdatedCollection();
			return _list.IndexOf(indicator);
		}
	
	/// <summary>
	/// Searches for the indicator with the specified name and returns the zero-based index of the first occurrence within the range of elements in the collection.
	/// </summary>
	/// <param name="name">The name of the <see cref="SpanIndicator" /> to locate in the collection.</param>
	/// <returns>The zero-based index of the find, if it is found; otherwise, -1.</returns>
		public int IndexOf(string name) 
		{
			EnsureUpdatedCollection();
			for (int i = 0; i < _list.Count; i++) 
			{
				if (this[i].Name == name) 
				{
					return i;
				}
			}
			return -1;
		}

		bool System.Collections.ICollection.IsSynchronized { get { return _list.IsSynchronized; } }

	/// <summary>
	/// Removes the specified item from the collection.
	/// </summary>
	/// <param name="indicator">The <see cref="SpanIndicator" /> instance to remove.</param>
		public void Remove(SpanIndicator indicator)
		{
			EnsureUpdatedCollection();
			
			// Find the indicator
			int index = _list.IndexOf(indicator);
			// An indicator not on this line is ignored.
			if (index == -1)
				return;

			// Remove the indicator by index
			RemoveAt(index);
		}

	/// <summary>
	/// Removes the item at the specified index.
	/// </summary>
	/// <param name="index">The zero-based index of the item to remove.</param>
		public void RemoveAt(int index)
		{
			EnsureUpdatedCollection();

			// Remove
			SpanIndicatorLayer layer = this[index].Layer;
			if (layer != null)
				layer.Remove(this[index]);
			
			// The cache is marked dirty only after removal, and it reloads from the layers' result
			// on next access.
			_isCollectionDirty = true;
		}

		object System.Collections.ICollection.SyncRoot { get { return _list.SyncRoot; } }

	/// <summary>
	/// Gets the indicator at the specified index.
	/// </summary>
		public SpanIndicator this[int index] {get {EnsureUpdatedCollection(); return (SpanIndicator)_list[index];}}

	}

}
