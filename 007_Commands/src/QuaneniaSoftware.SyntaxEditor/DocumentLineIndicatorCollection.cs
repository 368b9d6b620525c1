using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the <see cref="LineIndicator"/> objects of a <see cref="Document"/>, each bound to a document line.
	/// </summary>
	public class DocumentLineIndicatorCollection : ICollection {

	// Private Fields (2) 

		private Document document;
		/// <summary>
		/// One flat list for all lines. Looking up the indicators of a line scans every indicator.
		/// </summary>
		private ArrayList indicators = new ArrayList();

	// Internal Constructors (1) 

		/// <summary>
		/// Initializes a new instance of the <c>DocumentLineIndicatorCollection</c> class.
		/// </summary>
		/// <param name="document">The owner <see cref="Document"/>.</param>
		internal DocumentLineIndicatorCollection(Document document) {
			this.document = document;
		}

	// Public Methods (5) 

		/// <summary>
		/// Adds an indicator to the specified document line.
		/// </summary>
		/// <param name="indicator">The <see cref="LineIndicator"/> to add.</param>
		/// <param name="documentLineIndex">The index of the document line.</param>
		/// <returns>The same <see cref="LineIndicator"/> instance.</returns>
		public LineIndicator Add(LineIndicator indicator, int documentLineIndex) {
			// An indicator belongs to at most one line. The indicator is bound before it is
			// stored, and the event is raised only after it is in the list.
			if (indicator.IsBound)
				throw new ArgumentException("The line indicator is already bound to a line.");
			indicator.BindToDocumentLine(documentLineIndex);
			this.indicators.Add(indicator);
			this.document.OnIndicatorAdded(new IndicatorEventArgs(indicator));
			return indicator;
		}

		/// <summary>
		/// Copies the indicators to an array.
		/// </summary>
		public void CopyTo(Array array, int index) {
			this.indicators.CopyTo(array, index);
		}

		/// <summary>
		/// Gets the number of indicators.
		/// </summary>
		public int Count {
			get { return this.indicators.Count; }
		}

		/// <summary>
		/// Returns an enumerator of the indicators.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return this.indicators.GetEnumerator();
		}

		/// <summary>
		/// Returns the indicators that are bound to the specified document line, in the order of their display priority.
		/// </summary>
		/// <param name="documentLineIndex">The index of the document line.</param>
		/// <returns>The indicators.</returns>
		public LineIndicator[] GetIndicatorsForDocumentLine(int documentLineIndex) {
			ArrayList list = new ArrayList();
			foreach (LineIndicator indicator in this.indicators) {
				if (indicator.DocumentLineIndex == documentLineIndex)
					list.Add(indicator);
			}
			list.Sort(new Indicator.DisplayPriorityComparer());
			return (LineIndicator[])list.ToArray(typeof(LineIndicator));
		}

		/// <summary>
		/// Removes an indicator.
		/// </summary>
		/// <param name="indicator">The <see cref="LineIndicator"/> to remove.</param>
		public void Remove(LineIndicator indicator) {
			// Removing an indicator that is not in the collection is a no-op and raises no event.
			if (!this.indicators.Contains(indicator))
				return;
			this.indicators.Remove(indicator);
			// The indicator is rebound to -1 before the removal event is raised.
			indicator.BindToDocumentLine(-1);
			this.document.OnIndicatorRemoved(new IndicatorEventArgs(indicator));
		}

	// Internal Methods (1) 

		/// <summary>
		/// Moves the indicators for a document modification: indicators after the modified lines move with their lines,
		/// indicators on deleted lines move to the line where the deletion started.
		/// </summary>
		/// <param name="modification">The <see cref="DocumentModification"/> that occurred.</param>
		internal void ProcessDocumentModification(DocumentModification modification) {
			// Edits that keep the line count do not move indicators.
			if (modification.LinesDelta == 0)
				return;
			foreach (LineIndicator indicator in this.indicators) {
				int lineIndex = indicator.DocumentLineIndex;
				if (lineIndex <= modification.StartLineIndex)
					continue;
				if (lineIndex <= modification.DeletionEndLineIndex)
					lineIndex = modification.StartLineIndex;
				else
					lineIndex += modification.LinesDelta;
				indicator.BindToDocumentLine(lineIndex);
			}
		}

	// Public Properties (1) 

		bool ICollection.IsSynchronized {
			// Not synchronized. Callers lock on SyncRoot themselves.
			get { return false; }
		}

		/// <summary>
		/// Gets an object that synchronizes access to the collection.
		/// </summary>
		public object SyncRoot {
			get { return this.indicators.SyncRoot; }
		}
	}
}
