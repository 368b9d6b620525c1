using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>Represents a sorted collection of <see cref="SpanIndicatorLayer"/> objects.</summary>
	public class SpanIndicatorLayerCollection: ICollection {

		private Document document;
		private ArrayList list;

		/// <summary>Initializes a new instance of the SpanIndicatorLayerCollection class with the specified document object.</summary>
		/// <param name="document">The <see cref="Document"/> that has the collection.</param>
		internal SpanIndicatorLayerCollection(Document document){
			this.document = document;
			this.list = new ArrayList();
		}

		/// <summary>Gets whether any child <see cref="SpanIndicatorLayer"/> contains font changes.</summary>
		internal bool HasFontChange {
			get{
				foreach (SpanIndicatorLayer layer in this){
					if (layer.HasFontChange)
						return true;
				}
				return false;
			}
		}

		/// <summary>Adds the specified T:SpanIndicatorLayer to the collection.</summary>
		/// <param name="layer">The T:SpanIndicatorLayer to add.</param>
		/// <returns>The position into which the new element was inserted.</returns>
		public int Add(SpanIndicatorLayer layer){
			if (layer.IsBound)
				throw new ArgumentException("A span indicator layer cannot be added to multiple documents.");

			if (!this.list.Contains(layer)){
				lock (layer.SyncRoot){
					this.list.Add(layer);
					layer.Bind(this.document);
					this.list.Sort(new DisplayPriorityComparer());
				}
			}
			return this.list.IndexOf(layer);
		}

		/// <summary>Adds a new <see cref="DisappearingSpanIndicator" /> to a special, temporary <see cref="SpanIndicatorLayer"/> over the specified T:TextRange.</summary>
		/// <param name="milliseconds">The number of milliseconds for the <see cref="DisappearingSpanIndicator" />.</param>
		/// <param name="textRange">The location where the <see cref="DisappearingSpanIndicator" /> should be applied.</param>
		public void AddDisappearingSpanIndicator(int milliseconds, TextRange textRange) {
			this.AddDisappearingSpanIndicator(new DisappearingSpanIndicator(milliseconds), textRange);
		}
		#region AddDisappearingSpanIndicator(DisappearingSpanIndicator indicator, TextRange textRange)
		/// <summary>Adds the specified <see cref="DisappearingSpanIndicator" /> to a special, temporary <see cref="SpanIndicatorLayer"/> over the specified T:TextRange.</summary>
		/// <param name="indicator">The T:DisappearingSpanIndicator to add.</param>
		/// <param name="textRange">The location where the <see cref="DisappearingSpanIndicator" /> should be applied.</param>
		public void AddDisappearingSpanIndicator(DisappearingSpanIndicator indicator, TextRange textRange){
			string layerKey = "_DisappearingSpanIndicatorLayer";
			SpanIndicatorLayer layer = this[layerKey];
			if (layer == null) {
				layer = new SpanIndicatorLayer(layerKey, 700);
				this.Add(layer);
			}
			lock (layer.SyncRoot) {
				if (layer.Count > 0)
					layer.Clear();

				// Apply the disappearing indicator
				layer.Add(indicator, textRange);
			}
		}
		#endregion

		/// <summary>
		/// Removes all elements from the <see cref="SpanIndicatorLayerCollection" />.
		/// </summary>
		public void Clear(){
			for (int i = (this.Count - 1); i >= 0; i--)
				this.Remove(this[i]);
		}

		/// <summary>
		/// Gets whether a <see cref="SpanIndicatorLayerCollection" /> contains the specified <see cref="SpanIndicatorLayer" />.
		/// </summary>
		/// <param name="key">The key (name) of the <see cref="SpanIndicatorLayer" />.</param>
		/// <returns><strong>True</strong> if the key is found in the <see cref="SpanIndicatorLayerCollection" />; otherwise, <strong>false</strong>.</returns>
		public bool Contains(string key){
			return (this.IndexOf(key) != -1);
		}

		/// <summary>
		/// Copies the entire <see cref="SpanIndicatorLayerCollection" /> to a compatible one-dimensional T:Array, starting at the specified index of the target array.
		/// </summary>
		public void CopyTo(Array array, int index) {
			this.list.CopyTo(array, index);
		}

		/// <summary>
		/// Gets the number of <see cref="SpanIndicatorLayer"/> items contained in the <see cref="SpanIndicatorLayerCollection"/>.
		/// </summary>
		/// <value>The number of <see cref="SpanIndicatorLayer"/> items contained in the <see cref="SpanIndicatorLayerCollection"/>.</value>
		public int Count {
			get {
				return this.list.Count;
			}
		}

		/// <summary>
		/// Gets an T:System.Collections.IEnumerator that can iterate through the <see cref="SpanIndicatorLayerCollection" />.
		/// </summary>
		/// <returns>An <see cref="T:System.Collections.IEnumerator" /> for the entire <see cref="SpanIndicatorLayerCollection" />.</returns>
		public virtual IEnumerator GetEnumerator() {
			return this.list.GetEnumerator();
		}

		/// <summary>
		/// Gets an array of all <see cref="SpanIndicator"/> instances in this collection for a specified text range.
		/// </summary>
		/// <param name="textRange">The text range to retrieve indicators for.</param>
		/// <param name="onlyVisible"><strong>True</strong> to return only indicators of visible layers; otherwise <strong>false</strong> to return all indicators.</param>
		public SpanIndicator[] GetIndicatorsForTextRange(TextRange textRange, bool onlyVisible) {
			ArrayList list = new ArrayList();
			foreach (SpanIndicatorLayer layer in this) {
				if (onlyVisible == true && layer.Visible == false)
					continue;
				list.AddRange(layer.GetIndicatorsForTextRange(textRange));
			}
			SpanIndicator[] indicators = new SpanIndicator[list.Count];
			list.CopyTo(indicators);
			return indicators;
		}

		/// <summary>
		/// Searches for the specified <see cref="SpanIndicatorLayer" /> and returns the zero-based index of the first occurrence within the <see cref="SpanIndicatorLayerCollection" />.
		/// </summary>
		/// <param name="key">The key (name) of the <see cref="SpanIndicatorLayer" />.</param>
		/// <returns>The zero-based index of the first occurrence of the <see cref="SpanIndicatorLayer" /> if found; otherwise, -1.</returns>
		public int IndexOf(string key){
			int index = 0;
			while (index < this.list.Count) {
				if (this[index].Key == key)
					break;
				index++;
			}

			if (index < this.list.Count)
				return index;
			else
				return -1;
		}

		bool ICollection.IsSynchronized {
			get {
				return this.list.IsSynchronized;
			}
		}

		/// <summary>
		/// Clears the T:SpanIndicatorLayer, unbinds it from the document and removes it from the collection.
		/// </summary>
		public void Remove(SpanIndicatorLayer layer){
			lock (layer.SyncRoot){
				layer.Clear();
				layer.Bind(null);
			}
			this.list.Remove(layer);
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="SpanIndicatorLayerCollection"/>.
		/// </summary>
		/// <value>An object that can be used to synchronize access to the <see cref="SpanIndicatorLayerCollection"/>.</value>
		public object SyncRoot {
			get {
				return this.list.SyncRoot;
			}
		}

		/// <summary>Gets the <see cref="SpanIndicatorLayer" /> instance at the specified index.</summary>
		/// <value>The specified zero-based index for the <see cref="SpanIndicatorLayer"/> instance.</value>
		public SpanIndicatorLayer this[int index] {
			get{
				return (SpanIndicatorLayer)this.list[index];
			}
		}

		/// <summary>Gets the <see cref="SpanIndicatorLayer" /> instance with the specified key (name).</summary>
		/// <value>The specified key (name) for the <see cref="SpanIndicatorLayer"/> instance.</value>
		public SpanIndicatorLayer this[string key]{
			get{
				int i = this.IndexOf(key);
				if (i != -1)
					return this[i];
				else
					return null;
			}
		}

		/// <summary>Defines a sorter of T:SpanIndicatorLayer objects by priority, using the T:IComparer implementation.</summary>
		private class DisplayPriorityComparer: IComparer {

			/// <summary>Performs a comparison of two objects by display priority and returns a value indicating whether one object is less than, equal to, or greater than the other.</summary>
			/// <param name="x">The first object to compare.</param>
			/// <param name="y">The second object to compare.</param>
			/// <returns>A value indicating the relative order of the objects being compared.  The return value has these meanings:
			/// <list type="table">
			/// <listheader><term>Value</term><description>Meaning</description></listheader> 
			/// <item><term>Less than zero</term><description>x is less than y.</description></item>
			/// <item><term>Zero</term><description>x equals y.</description></item>
			/// <item><term>Greater than zero</term><description>x is greater than y.</description></item>
			/// </list>
			/// </returns>
			public int Compare(object x, object y) {
				// Compare the display priorities
				return (((SpanIndicatorLayer)x).DisplayPriority).CompareTo(((SpanIndicatorLayer)y).DisplayPriority);
			}
		}
	}

}
