using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	#region TriggerCollection

	/// <summary>
	/// Represents a collection of <see cref="Trigger"/> references.
	/// </summary>
	public class TriggerCollection : KeyedLogicalTreeNodeCollection {
	
		/// <summary>
		/// Initializes a new instance of <c>TriggerCollection</c>.
		/// </summary>
		public TriggerCollection() :
			this(null) {
		}
		
		/// <summary>
		/// Initializes a new instance of <c>TriggerCollection</c>.
		/// </summary>
		/// <param name="owner">The owner of the collection.</param>
		public TriggerCollection(ILogicalTreeNode owner) :
			base(owner) {
		}

		/// <summary>
		/// Adds a trigger to the end of the <c>TriggerCollection</c>.
		/// </summary>
		/// <param name="item">The <see cref="Trigger"/> to be added to the end of the <c>TriggerCollection</c>.  The value can be null.</param>
		/// <returns>The <c>TriggerCollection</c> index at which the value has been added (and therefore, can be used to access the item).</returns>
		public int Add(Trigger item) {
			return AddCore(item);
		}
		
		/// <summary>
		/// Removes all objects from the <c>TriggerCollection</c>.
		/// </summary>
		public void Clear() {
			ClearCore();
		}
		
		/// <summary>
		/// Removes the first occurrence of a specific trigger from the <c>TriggerCollection</c>.
		/// </summary>
		/// <param name="item">The <see cref="Trigger"/> to remove from the <c>TriggerCollection</c>.  The value can be null.</param>
		public void Remove(Trigger item) {
			RemoveCore(item);
		}
		
		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get.</param>
		/// <returns>The element at the specified index.</returns>
		public Trigger this[int index] {
			get { return (Trigger)List[index]; } 
		}

		/// <summary>
		/// Returns the <see cref="Trigger"/> with the specified key.
		/// </summary>
		public Trigger this[string key] {
			get {
				int index = IndexOf(key);
				if (index != -1)
					return this[index];
				return null;
			}
		}

	}

	#endregion

}
