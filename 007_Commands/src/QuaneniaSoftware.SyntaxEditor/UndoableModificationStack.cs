using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// A stack of <see cref="IUndoableModification"/> objects.
	/// </summary>
	public class UndoableModificationStack : QuaneniaSoftware.ComponentModel.DisposableObject, System.Collections.ICollection {

		private System.Collections.ArrayList innerList;
		private System.EventHandler capacityChanged;
		private int capacity = 100;

		private int savePointStackIndex = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="UndoableModificationStack"/> class.
		/// </summary>
		internal UndoableModificationStack() {
			this.innerList = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Removes all objects from the <see cref="UndoableModificationStack"/>.
		/// </summary>
		internal void Clear() {
			this.innerList.Clear();
			this.savePointStackIndex = -1;
		}

		/// <summary>
		/// Copies state information from another <see cref="UndoableModificationStack"/>.
		/// </summary>
		/// <param name="stack">A <see cref="UndoableModificationStack"/> containing the state information which should be copied.</param>
		internal void CopyFrom(UndoableModificationStack stack) {
			this.Clear();

			object[] array = (object[])stack.innerList.ToArray();
			this.innerList.AddRange(array);
			this.savePointStackIndex = stack.savePointStackIndex;
		}

		/// <summary>
		/// Gets whether this modification stack contains a save point.
		/// </summary>
		/// <value><see langword="true" /> if this modification stack contains a save point; otherwise, <see langword="false" />.</value>
		internal bool ContainsSavePoint {
			get { return (this.savePointStackIndex != -1); }
		}

		/// <summary>
		/// Gets or sets whether this modification stack is at the save point.
		/// </summary>
		/// <value><see langword="true" /> if this modification stack is at the save point; otherwise, <see langword="false" />.</value>
		internal bool IsAtSavePoint {
			get { return ((this.savePointStackIndex != -1) && (this.savePointStackIndex == this.innerList.Count - 1)); }
			set { this.savePointStackIndex = (value ? this.innerList.Count - 1 : -1); }
		}

		/// <summary>
		/// Peeks at the object on the top of the stack and returns it.  
		/// </summary>
		/// <returns>The <see cref="IUndoableModification"/> object at the top of the stack.</returns>
		internal IUndoableModification Peek() {
			if (this.innerList.Count == 0)
				return null;
			else
				return (IUndoableModification)this.innerList[this.innerList.Count - 1];
		}

		/// <summary>
		/// Removes and returns the object on the top of the stack and returns it.  
		/// </summary>
		/// <returns>The <see cref="IUndoableModification"/> object that was removed from the top of the stack.</returns>
		internal IUndoableModification Pop() {
			// If the stack is empty, return null
			if (this.innerList.Count == 0)
				return null;

			// Clear the save point if it is being popped
			if (this.IsAtSavePoint)
				this.savePointStackIndex = -1;

			// Pop the last item off of the stack
			IUndoableModification result = (IUndoableModification)this.innerList[this.innerList.Count - 1];
			this.innerList.RemoveAt(this.innerList.Count - 1);
			return result;
		}

		/// <summary>
		/// Pushes an undoable modification onto the stack.
		/// </summary>
		/// <param name="modification">An <see cref="IUndoableModification"/> which should be added to the stack.</param>
		/// <returns><see langword="true" /> if the item was trimmed due to the stack size limitations; otherwise <see langword="false" />.</returns>
		internal bool Push(IUndoableModification modification) {
			this.innerList.Add(modification);
			return this.CheckCapacity();
		}

		/// <summary>
		/// Validates and enforces the capacity.
		/// </summary>
		/// <returns><see langword="true" />If an items was trimmed due to the stack size limitations; otherwise <see langword="false" />.</returns>
		private bool CheckCapacity() {
			if ((this.capacity >= 0) && (this.innerList.Count > this.capacity)) {
				int overflow = this.innerList.Count - this.capacity;
				this.savePointStackIndex = Math.Max(-1, this.savePointStackIndex - overflow);
				this.innerList.RemoveRange(0, overflow);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the <see cref="IUndoableModification"/> at the specified index within the stack.
		/// </summary>
		/// <value>The <see cref="IUndoableModification"/> item at the specified index.</value>
		internal IUndoableModification this[int index] {
			get { return (IUndoableModification)this.innerList[index];}
			set { this.innerList[index] = value;}
		}

		/// <summary>
		/// Occurs when the capacity has changed.
		/// </summary>
		public event System.EventHandler CapacityChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { this.capacityChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { this.capacityChanged -= value; }
		}

		/// <summary>
		/// Gets or sets the maximum number of modifications than can be undone.
		/// </summary>
		/// <value>The maximum number of modifications than can be undone.</value>
		public int Capacity {
			get { return this.capacity; }
			set {
				if (this.capacity != value) {
					this.capacity = value;

					// Enforce the new capacity
					this.CheckCapacity();

					// Fire event
					this.OnCapacityChanged(System.EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Copies the elements of the <see cref="UndoableModificationStack"/> to an <see cref="Array"/>.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied from <see cref="UndoableModificationStack"/>. The array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is a null reference (<see langword="Nothing" /> in Visual Basic).</exception>
		/// <exception cref="ArgumentException"><paramref name="arrayIndex"/> is less than zero. -or-
		/// <para>The number of elements in the <see cref="ICollection"/> is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination <paramref name="array"/>.</para></exception>
		/// <exception cref="InvalidCastException"> The type of the source <see cref="UndoableModificationStack"/> cannot be cast automatically to the type of the destination <paramref name="array"/>.</exception>
		public void CopyTo(Array array, int arrayIndex) {
			this.innerList.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets the number of undoable modifications contained in the <see cref="UndoableModificationStack"/>.
		/// </summary>
		/// <value>The number of undoable modifications contained in the <see cref="UndoableModificationStack"/>.</value>
		public int Count {
			get { return this.innerList.Count; }
		}

		/// <summary>
		/// Releases the resources used by the component.
		/// </summary>
		/// <param name="disposing"><see langword="true" /> if managed resources should be disposed; otherwise, <see langword="false" />.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (this.innerList != null) {
					this.innerList.Clear();
					this.innerList = null;
				}
				this.savePointStackIndex = -1;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns an <see cref="IEnumerator"/> that can iterate through the <see cref="UndoableModificationStack"/>.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> that can be used to iterate through the <see cref="UndoableModificationStack"/>.</returns>
		public IEnumerator GetEnumerator() {
			return this.innerList.GetEnumerator();
		}

		/// <summary>
		/// Returns a string which identifies the state change, or modification, at the specified index within the stack.
		/// </summary>
		/// <param name="index">The zero-based index of the modification within the stack.</param>
		/// <returns>A <see cref="String"/> which identifies the state change, or modification, at the specified index within the stack.</returns>
		public String GetName(int index) {
			if (index < 0)
				throw new IndexOutOfRangeException(@"index is less than zero");
			if (index >= this.innerList.Count)
				throw new IndexOutOfRangeException(@"index is greater than number of items in the undoable modification stack");
			return ((IUndoableModification)this.innerList[index]).Name;
		}

		/// <summary>
		/// Gets a value indicating whether access to the <see cref="UndoableModificationStack"/> is synchronized (thread-safe).
		/// </summary>
		/// <value><see langref="true"/> if access to the <see cref="UndoableModificationStack"/> is synchronized (thread-safe); otherwise, <see langword="false"/>.</value>
		public bool IsSynchronized {
			get { return false; }
		}

		/// <summary>
		/// Raises the <see cref="CapacityChanged"/> event.
		/// </summary>
		/// <param name="e">The <see cref="EventArgs"/> which contains the event data.</param>
		protected virtual void OnCapacityChanged(System.EventArgs e) {
			if (this.capacityChanged != null)
				this.capacityChanged(this, e);
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="UndoableModificationStack"/>.
		/// </summary>
		/// <value>An object that can be used to synchronize access to the <see cref="UndoableModificationStack"/>.</value>
		public object SyncRoot {
			get { return this; }
		}

	}

}
