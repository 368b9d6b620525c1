using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a list of <see cref="IAstNode"/> objects associated with a single <b>ContextID</b>.
	/// </summary>
	public class AstNodeListWrapper : IAstNodeList {

		private int contextID;
		private IAstNode parentNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="AstNodeListWrapper"/> class.
		/// </summary>
		/// <param name="parentNode">The parent <see cref="IAstNode"/> that this list wraps.</param>
		/// <param name="contextID">The ID of the node context to wrap children for.</param>
		public AstNodeListWrapper(IAstNode parentNode, int contextID) {
			this.parentNode = parentNode;
			this.contextID = contextID;
		}

		/// <summary>
		/// Adds an <see cref="IAstNode"/> to the last position in the list.
		/// </summary>
		/// <param name="value">The <see cref="IAstNode"/> to be added to the end of the list.  The value can be <b>null</b>.</param>
		/// <returns>The index at which the value has been added.</returns>
		public int Add(IAstNode value) {
			return this.parentNode.ChildNodes.Add(value, this.contextID);
		}
	    
		/// <summary>
		/// Adds the elements of an <see cref="IAstNode"/> array to the end of the list.
		/// </summary>
		/// <param name="values">The array of <see cref="IAstNode"/> objects to be added to the end of the list.  The array itself cannot be <b>null</b> but it can contain elements that are <b>null</b>.</param>
		public void AddRange(IAstNode[] values) {
			this.parentNode.ChildNodes.AddRange(values, this.contextID);
		}
	    
		/// <summary>
		/// Removes all elements from the list and updates the <i>ParentNode</i> property of any nodes in the list to <b>null</b>.
		/// </summary>
		public void Clear() {
			if (this.parentNode.ChildNodeCount > 0)
				this.parentNode.ChildNodes.Clear(this.contextID);
		}
	    
		/// <summary>
		/// Determines whether an <see cref="IAstNode"/> is in the list.
		/// </summary>
		/// <param name="value">The <i>AstNode</i> to locate in the list.  The value can be <b>null</b>.</param>
		/// <returns>Whether the <i>AstNode</i> is found in the list.</returns>
		public bool Contains(IAstNode value) {
		    if ((this.parentNode.ChildNodeCount > 0) && (value != null) && (value.ContextID == this.contextID))
				return this.parentNode.ChildNodes.Contains(value);
			else
				return false;
		}
		
		/// <summary>
		/// Copies the entire list to a one-dimensional <b>System.Array</b>, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="System.Array"/> that is the destination of the elements copied from the list.  The array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <i>array</i> at which copying begins.</param>
		public void CopyTo(Array array, int arrayIndex) {
			IAstNode[] values = this.ToArray();
			Array.Copy(values, 0, array, arrayIndex, values.Length);
		}
	    
		/// <summary>
		/// Gets the number of elements actually contained in the list.
		/// </summary>
		public int Count {
			get { return (this.parentNode.ChildNodeCount > 0) ? this.parentNode.ChildNodes.GetCount(this.contextID) : 0; }
		}
	    
		/// <summary>
		/// Returns an enumerator that can iterate through the list.
		/// </summary>
		/// <returns>An enumerator that can iterate through the list.</returns>
		public System.Collections.IEnumerator GetEnumerator() {
			IAstNode[] nodes = this.ToArray();
			return nodes.GetEnumerator();
		}
	    
		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the list.
		/// </summary>
		/// <param name="value">The <i>AstNode</i> to locate in the list.  The value can be <b>null</b>.</param>
		/// <returns>The zero-based index of the first occurrence of <i>value</i> within the list, if found; otherwise, -1.</returns>
		public int IndexOf(IAstNode value) {
		    if ((this.parentNode.ChildNodeCount > 0) && (value != null) && (value.ContextID == this.contextID))
			{
				IAstNode[] values = this.ToArray();
				return Array.IndexOf(values, value);
			}
			else
				return -1;
		}
	    
		/// <summary>
		/// Gets a value indicating if the list has a fixed size.
		/// </summary>
		public bool IsFixedSize {
			get { return false; }
		}
	    
		/// <summary>
		/// Gets a value indicating if the list is read-only.
		/// </summary>
		public bool IsReadOnly {
			get { return false; }
		}
	    
		/// <summary>
		/// Gets a value indicating if the list is thread-safe.
		/// </summary>
		public bool IsSynchronized {
			get {
				if (this.parentNode.ChildNodes.Count > 0)
					return this.parentNode.ChildNodes.IsSynchronized;
				else
					return false;
			}
		}
		
		/// <summary>
		/// Gets the parent <see cref="IAstNode"/> that this list wraps.
		/// </summary>
		public IAstNode ParentNode {
			get { return this.parentNode; }
		}
		
		/// <summary>
		/// Removes the first occurrence of a specific <see cref="IAstNode"/> from the list.
		/// </summary>
		/// <param name="value">The <i>AstNode</i> to remove from the list.</param>
		public void Remove(IAstNode value) {
		    if ((this.parentNode.ChildNodeCount > 0) && (value != null) && (value.ContextID == this.contextID))
				this.parentNode.ChildNodes.Remove(value);
		}
		
		/// <summary>
		/// Gets an object that can be used to synchronize access to the list.
		/// </summary>
		public object SyncRoot {
			get { return this.parentNode.ChildNodes.SyncRoot; }
		}
	    
		/// <summary>
		/// Gets the <see cref="IAstNode"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get.</param>
		/// <exception cref="ArgumentOutOfRangeException">The <i>index</i> is outside the range of valid indexes for the list.</exception>
		public IAstNode this[int index] {
			get {
				if (this.parentNode.ChildNodeCount > 0)
					return this.parentNode.ChildNodes[index, this.contextID] as IAstNode;
				else
					return null;
			}
		}
	    
		/// <summary>
		/// Copies the list elements to a new array.
		/// </summary>
		/// <returns>An <see cref="IAstNode"/> array containing copies of the elements of the list.</returns>
		public IAstNode[] ToArray() {
			if (this.parentNode.ChildNodeCount > 0)
				return this.parentNode.ChildNodes.ToArray(this.contextID);
			else
				return new IAstNode[0];
		}

	}
}
