using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Represents a layer of <see cref="SpanIndicator"/> objects of a <see cref="Document"/>, sorted by offset; the
	/// layers are drawn in the order of their display priority.
	/// </summary>
	public class SpanIndicatorLayer : ICollection
	{

		// Member variables
		private string    _key;
		private int       _displayPriority;
		private bool      _visible = true;
		private Document  _document;
		private ArrayList _indicators = new ArrayList();

		/// <summary>
		/// Initializes a new instance of the <c>SpanIndicatorLayer</c> class.
		/// </summary>
		/// <param name="key">The key that identifies the layer.</param>
		/// <param name="displayPriority">The display priority; layers with a higher priority are drawn on top.</param>
		public SpanIndicatorLayer(string key, int displayPriority)
		{
			_key = key;
			_displayPriority = displayPriority;
		}

		/// <summary>
		/// Adds an indicator that covers the specified text range.
		/// </summary>
		/// <param name="indicator">The <see cref="SpanIndicator"/> to add.</param>
		/// <param name="textRange">The <see cref="TextRange"/> that the indicator covers.</param>
		/// <returns>The index of the indicator.</returns>
		public int Add(SpanIndicator indicator, TextRange textRange)
		{
			return this.Add(indicator, textRange, true);
		}

		/// <summary>
		/// Adds an indicator that covers the specified text range.
		/// </summary>
		/// <param name="indicator">The <see cref="SpanIndicator"/> to add.</param>
		/// <param name="offset">The offset at which the indicator starts.</param>
		/// <param name="length">The length of the text that the indicator covers.</param>
		/// <returns>The index of the indicator.</returns>
		public int Add(SpanIndicator indicator, int offset, int length)
		{
			// For example, offset 4 and length 3 give the range 4 to 7.
			return this.Add(indicator, new TextRange(offset, offset + length), true);
		}

		/// <summary>
		/// Adds an indicator that covers the specified text range.
		/// </summary>
		/// <param name="indicator">The <see cref="SpanIndicator"/> to add.</param>
		/// <param name="textRange">The <see cref="TextRange"/> that the indicator covers.</param>
		/// <param name="raiseEvent">Whether the <see cref="Document.IndicatorAdded"/> event is raised.</param>
		/// <returns>The index of the indicator.</returns>
		public int Add(SpanIndicator indicator, TextRange textRange, bool raiseEvent)
		{
			if (indicator == null)
				throw new ArgumentNullException("indicator");
			if (indicator.IsBound)
				throw new ArgumentException("The span indicator already belongs to a layer.");

			((ITextRange)indicator).TextRange = textRange;
			indicator.SetLayer(this);
			int index;
			lock (this.SyncRoot) {
				index = this.BinarySearch(indicator.TextRange.StartOffset);
				if (index < 0)
					index = ~index;
				else {
					// After a match, the insertion point moves past every indicator with the same
					// start offset. New indicators therefore go after existing ones at that
					// offset. For example, with starts 5, 5, 8, a new indicator at 5 is inserted
					// at index 2.
					while ((index < _indicators.Count) && (this[index].TextRange.StartOffset <= indicator.TextRange.StartOffset))
						index++;
				}
				_indicators.Insert(index, indicator);
			}
			if (_document != null)
				_document.Lines.AddSpanIndicator(indicator);
			if ((raiseEvent) && (_document != null))
				_document.OnIndicatorAdded(new IndicatorEventArgs(indicator));
			return index;
		}

		/// <summary>
		/// Searches the indicators for one that starts at the specified offset.
		/// </summary>
		/// <param name="offset">The offset to search for.</param>
		/// <returns>The index of an indicator that starts at the offset; otherwise, the bitwise complement of the index
		/// of the first indicator that starts after the offset.</returns>
		public int BinarySearch(int offset)
		{
			int low = 0;
			int high = _indicators.Count - 1;
			while (low <= high) {
				int mid = (low + high) / 2;
				int startOffset = this[mid].TextRange.StartOffset;
				if (startOffset < offset)
					low = mid + 1;
				else if (startOffset > offset)
					high = mid - 1;
				else {
					// Return the first indicator at the offset
					while ((mid > 0) && (this[mid - 1].TextRange.StartOffset == offset))
						mid--;
					return mid;
				}
			}
			// The result is negative when there is no match. For example, low 2 gives -3, and the
			// caller uses ~ to get index 2 back.
			return ~low;
		}

		/// <summary>
		/// Binds the layer to a document, or unbinds it with <c>null</c>.
		/// </summary>
		/// <param name="document">The <see cref="Document"/>, or <c>null</c>.</param>
		internal void Bind(Document document)
		{
			_document = document;
			if (document != null) {
				foreach (SpanIndicator indicator in _indicators)
					document.Lines.AddSpanIndicator(indicator);
			}
		}

		/// <summary>
		/// Removes all indicators from the layer.
		/// </summary>
		public void Clear()
		{
			// Removing from the end avoids shifting items. Each removal raises IndicatorRemoved
			// when the layer is bound.
			for (int index = _indicators.Count - 1; index >= 0; index--)
				this.RemoveAt(index);
		}

		/// <summary>
		/// Copies the indicators to an array.
		/// </summary>
		/// <param name="array">The array to copy to.</param>
		/// <param name="index">The index in the array at which copying begins.</param>
		public void CopyTo(Array array, int index)
		{
			_indicators.CopyTo(array, index);
		}

		/// <summary>
		/// Gets the number of indicators.
		/// </summary>
		public int Count
		{
			get { return _indicators.Count; }
		}

		/// <summary>
		/// Gets the display priority of the layer.
		/// </summary>
		public int DisplayPriority
		{
			get { return _displayPriority; }
		}

		/// <summary>
		/// Gets the <see cref="Document"/> the layer is bound to.
		/// </summary>
		public Document Document
		{
			get { return _document; }
		}

		/// <summary>
		/// Returns an enumerator of the indicators.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/>.</returns>
		public IEnumerator GetEnumerator()
		{
			return _indicators.GetEnumerator();
		}

		/// <summary>
		/// Returns the indicators that intersect the specified text range.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/> to examine.</param>
		/// <returns>The indicators, in the order of their offsets.</returns>
		public SpanIndicator[] GetIndicatorsForTextRange(TextRange textRange)
		{
			ArrayList list = new ArrayList();
			lock (this.SyncRoot) {
				foreach (SpanIndicator indicator in _indicators) {
					// The list is sorted by start offset, so nothing after this indicator can
					// intersect the range.
					if (indicator.TextRange.StartOffset > textRange.LastOffset)
						break;
					if (indicator.TextRange.IntersectsWith(textRange))
						list.Add(indicator);
				}
			}
			return (SpanIndicator[])list.ToArray(typeof(SpanIndicator));
		}

		/// <summary>
		/// Gets whether an indicator of the layer changes the font of the text.
		/// </summary>
		public bool HasFontChange
		{
			get {
				foreach (SpanIndicator indicator in _indicators) {
					if (indicator.HasFontChange)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets whether the layer is bound to a document.
		/// </summary>
		public bool IsBound
		{
			get { return (_document != null); }
		}

		/// <summary>
		/// False because callers must lock SyncRoot themselves. Add, RemoveAt and the queries lock
		/// the same object.
		/// </summary>
		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the key that identifies the layer.
		/// </summary>
		public string Key
		{
			get { return _key; }
		}

		/// <summary>
		/// Returns whether an indicator overlaps the specified text range.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/> to examine.</param>
		/// <returns><c>true</c> if an indicator overlaps the range; otherwise, <c>false</c>.</returns>
		public bool OverlapsWith(TextRange textRange)
		{
			lock (this.SyncRoot) {
				foreach (SpanIndicator indicator in _indicators) {
					// A zero-length range never takes the early exit, so every indicator is tested
					// against it.
					if (indicator.TextRange.StartOffset >= textRange.LastOffset && !textRange.IsZeroLength)
						break;
					if (indicator.TextRange.OverlapsWith(textRange))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Updates the text ranges of the indicators for a document modification; indicators whose text was deleted
		/// are removed.
		/// </summary>
		/// <param name="modification">The <see cref="DocumentModification"/> that occurred.</param>
		internal void ProcessDocumentModification(DocumentModification modification)
		{
			// The loop runs backwards so RemoveAt does not shift indicators not yet visited.
			for (int index = _indicators.Count - 1; index >= 0; index--) {
				SpanIndicator indicator = this[index];
				TextRange textRange = indicator.TextRange;
				// Indicators that end before the modification starts are left unchanged.
				if (textRange.EndOffset < modification.StartOffset)
					continue;
				bool expand = indicator.ExpandOnBoundaries;
				if (textRange.ProcessDocumentModification(modification, expand, expand, indicator.AllowZeroLength)) {
					if (textRange.IsDeleted)
						this.RemoveAt(index);
					else {
						bool resized = (textRange.Length != indicator.TextRange.Length);
						((ITextRange)indicator).TextRange = textRange;
						if (_document != null) {
							// Move the indicator to the lines it now spans
							_document.Lines.RemoveSpanIndicator(indicator);
							_document.Lines.AddSpanIndicator(indicator);
						}
						if ((resized) && (_document != null))
							_document.OnIndicatorResized(new IndicatorEventArgs(indicator));
					}
				}
			}
		}

		/// <summary>
		/// Removes an indicator from the layer.
		/// </summary>
		/// <param name="indicator">The <see cref="SpanIndicator"/> to remove.</param>
		public void Remove(SpanIndicator indicator)
		{
			int index = _indicators.IndexOf(indicator);
			if (index != -1)
				this.RemoveAt(index);
		}

		/// <summary>
		/// Removes the indicator at the specified index.
		/// </summary>
		/// <param name="index">The index of the indicator.</param>
		public void RemoveAt(int index)
		{
			SpanIndicator indicator = this[index];
			lock (this.SyncRoot) {
				_indicators.RemoveAt(index);
			}
			if (_document != null)
				_document.Lines.RemoveSpanIndicator(indicator);
			// The layer is cleared before the event, so handlers see the indicator as unbound and
			// it may be added to another layer.
			indicator.SetLayer(null);
			if (_document != null)
				_document.OnIndicatorRemoved(new IndicatorEventArgs(indicator));
		}

		/// <summary>
		/// Gets an object that synchronizes access to the layer.
		/// </summary>
		public object SyncRoot
		{
			get { return _indicators.SyncRoot; }
		}

		/// <summary>
		/// Gets the indicator at the specified index.
		/// </summary>
		public SpanIndicator this[int index]
		{
			get { return (SpanIndicator)_indicators[index]; }
		}

		/// <summary>
		/// Gets or sets whether the indicators of the layer are drawn.
		/// </summary>
		public bool Visible
		{
			get { return _visible; }
			set {
				if (_visible != value) {
					_visible = value;
					if (_document != null)
						_document.InvalidatePaint();
				}
			}
		}

		/// <summary>
		/// Returns a string that describes the layer.
		/// </summary>
		public override string ToString()
		{
			return "[Key=" + _key + ", DisplayPriority=" + _displayPriority + ", Count=" + _indicators.Count + "]";
		}

	}

}
