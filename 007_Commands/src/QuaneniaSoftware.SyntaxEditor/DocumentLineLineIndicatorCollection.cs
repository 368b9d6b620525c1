using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a collection of <c catalog="QuaneniaSoftware.SyntaxEditor">LineIndicator</c> objects that are bound to a specific <c catalog="QuaneniaSoftware.SyntaxEditor">DocumentLine</c> object.
	/// </summary>
	public class DocumentLineLineIndicatorCollection : ICollection {

	// Private Fields (3) 

		private ArrayList	indicators;
		private bool		isDirty		= true;
		private DocumentLine documentLine;

	// Internal Constructors (1) 

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentLineLineIndicatorCollection"/> class.
		/// </summary>
		/// <param name="documentLine">The <see cref="DocumentLine"/> instance that owns the collection.</param>
		internal DocumentLineLineIndicatorCollection(DocumentLine documentLine) {
			this.documentLine = documentLine;
			this.indicators = new ArrayList();
		}

	// Private Methods (1) 

		/// <summary>
		/// Refreshes the collection when dirty.
		/// </summary>
		private void Refresh() {
			if (isDirty) {
				indicators.Clear();
				indicators.AddRange(documentLine.Document.LineIndicators.GetIndicatorsForDocumentLine(documentLine.Index));
				isDirty = false;
			}
		}

	// Public Methods (13) 

		/// <summary>
		/// Adds a line indicator instance to the collection.
		/// </summary>
		/// <param name="indicator">The line indicator to add.</param>
		/// <returns>The same <see cref="LineIndicator"/> instance that was passed into the method.</returns>
		public LineIndicator Add(LineIndicator indicator) {
			this.isDirty = true;
			return this.documentLine.Document.LineIndicators.Add(indicator, this.documentLine.Index);
		}

		/// <summary>
		/// Removes all indicators from the collection.
		/// </summary>
		public void Clear() {
			this.Refresh();
			for (int i = this.indicators.Count - 1; i >= 0; i--) this.documentLine.Document.LineIndicators.Remove(this[i]);
			this.isDirty = true;
		}

		/// <summary>
		/// Removes all indicators from the collection with the specified name.
		/// </summary>
		/// <param name="name">The name used to find the indicators to remove.</param>
		public void Clear(string name) {
			this.Refresh();
			for (int i = this.indicators.Count - 1; i >= 0; i--) {
				if (this[i].Name == name) this.documentLine.Document.LineIndicators.Remove(this[i]);
			}
			this.isDirty = true;
		}

		/// <summary>
		/// Determines whether the collection contains a specific line indicator.
		/// </summary>
		/// <param name="indicator">The line indicator to locate in the collection.</param>
		/// <returns>
		/// <see langword="true"/> if <paramref name="indicator"/> is found in the collection; otherwise, <see langword="false"/>.
		/// </returns>
		public bool Contains(LineIndicator indicator) {
			this.Refresh();
			return this.indicators.Contains(indicator);
		}

        /// <summary>
		/// Determines whether the collection contains an indicator with the specified name.
		/// </summary>
		/// <param name="name">The name to search for in the collection.</param>
		/// <returns>
		/// <see langword="true"/> if an indicator with <paramref name="name"/> is found in the collection; otherwise, <see langword="false"/>.
		/// </returns>
		public bool Contains(string name) {
			this.Refresh();
			return !(this.IndexOf(name) == -1);
		}

        /// <summary>
		/// Copies the elements of the collection to an Array, starting at a particular Array index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied from the collection.</param>
		/// <param name="index">The zero-based index in <paramref name="array"/> at which the copying begins.</param>
		public void CopyTo(Array array, int index) {
			this.Refresh();
			this.indicators.CopyTo(array, index);
		}

        /// <summary>
		/// Gets the number of line indicators in the collection.
		/// </summary>
		public int Count {
			get {
				this.Refresh();
				return this.indicators.Count;
			}
		}

        /// <summary>
		/// Returns an enumerator that can iterate through the line indicator collection.
		/// </summary>
		public virtual IEnumerator GetEnumerator() {
			this.Refresh();
			return this.indicators.GetEnumerator();
		}

        /// <summary>
		/// Returns the index of a specific indicator in the collection.
		/// </summary>
		/// <param name="indicator">The indicator to locate in the collection.</param>
		/// <returns>
		/// The index of <paramref name="indicator"/> if found in the collection; otherwise, -1.
		/// </returns>
		public int IndexOf(LineIndicator indicator) {
			this.Refresh();
			return this.indicators.IndexOf(indicator);
		}

        /// <summary>
		/// Returns the index of a specific named indicator in the collection.
		/// </summary>
		/// <param name="name">The name to search for in the collection.</param>
		/// <returns>
		/// The index of the first indicator with <paramref name="name"/> if found in the collection; otherwise, -1.
		/// </returns>
		public int IndexOf(string name) {
			this.Refresh();
			for (int i = 0; i < this.indicators.Count; i++) {
				if (this[i].Name == name) return i;
			}
			return -1;
		}

        /// <summary>
		/// Gets a value indicating whether access to the <see cref="DocumentLineLineIndicatorCollection"/> is synchronized (thread-safe).
		/// </summary>
		bool ICollection.IsSynchronized => this.indicators.IsSynchronized;

        /// <summary>
		/// Removes the specified line indicator.
		/// </summary>
		/// <param name="indicator">The line indicator to remove.</param>
		public void Remove(LineIndicator indicator) {
			this.Refresh();
			int index = this.indicators.IndexOf(indicator);
			if (index == -1) return;
			this.RemoveAt(index);
		}

        /// <summary>
		/// Removes a line indicator at a specific index.
		/// </summary>
		/// <param name="index">The index to remove.</param>
		public void RemoveAt(int index) {
			this.Refresh();
			this.documentLine.Document.LineIndicators.Remove(this[index]);
			this.isDirty = true;
		}

        /// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="DocumentLineLineIndicatorCollection"/>.
		/// </summary>
		object ICollection.SyncRoot => this.indicators.SyncRoot;

        /// <summary>
		/// Gets a <c>LineIndicator</c> at a specific zero-based index within the collection.
		/// </summary>
		public LineIndicator this[int index] {
			get {
				this.Refresh();
				return (LineIndicator) this.indicators[index];
			}
		}
	}
}
