using System;
using System.Collections;

namespace QuaneniaSoftware.ComponentModel {

	/// <summary>
	/// Provides the base class for a collection of <see cref="ILogicalTreeNode"/> objects that belong to an owner node.
	/// </summary>
	/// <remarks>
	/// Derived collections expose typed members that call the protected <c>...Core</c> methods.
	/// </remarks>
	public abstract class LogicalTreeNodeCollection : CollectionBase {

		/// <summary>
		/// Nodes get their Parent set on add and cleared on removal unless a derived class turns
		/// this off.
		/// </summary>
		private bool				autoAssignParent = true;
		private ILogicalTreeNode	owner;

		/// <summary>
		/// Initializes a new instance of the <see cref="LogicalTreeNodeCollection"/> class.
		/// </summary>
		/// <param name="owner">The <see cref="ILogicalTreeNode"/> that owns the collection; the value can be <see langword="null"/>.</param>
		protected LogicalTreeNodeCollection(ILogicalTreeNode owner) {
			// A null owner is kept as is, so with AutoAssignParent on, added nodes get a null
			// Parent.
			this.owner = owner;
		}

		#region Properties

		/// <summary>
		/// Gets or sets whether the owner of the collection is assigned as the <see cref="ILogicalTreeNode.Parent"/> of the nodes that are added.
		/// </summary>
		/// <value><c>true</c> if the owner becomes the parent of added nodes; otherwise, <c>false</c>.  The default is <c>true</c>.</value>
		protected bool AutoAssignParent {
			get {
				return this.autoAssignParent;
			}
			set {
				this.autoAssignParent = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="ILogicalTreeNode"/> that owns the collection.
		/// </summary>
		/// <value>The owner of the collection.</value>
		protected ILogicalTreeNode OwnerCore {
			get {
				return this.owner;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a node to the end of the collection.
		/// </summary>
		/// <param name="value">The <see cref="ILogicalTreeNode"/> to add.</param>
		/// <returns>The index at which the node was added.</returns>
		protected int AddCore(ILogicalTreeNode value) {
			// This goes through the virtual InsertCore, so derived checks such as key uniqueness
			// also apply to Add.
			this.InsertCore(this.Count, value);
			return this.Count - 1;
		}

		/// <summary>
		/// Removes all nodes from the collection.
		/// </summary>
		protected void ClearCore() {
			// Removing from the end, one node at a time, sends each node through OnObjectRemoved
			// and avoids shifting the remaining items.
			while (this.Count > 0)
				this.RemoveAtCore(this.Count - 1);
		}

		/// <summary>
		/// Returns whether the collection contains the specified node.
		/// </summary>
		/// <param name="value">The <see cref="ILogicalTreeNode"/> to locate.</param>
		/// <returns><c>true</c> if the node is in the collection; otherwise, <c>false</c>.</returns>
		public bool Contains(ILogicalTreeNode value) {
			return this.InnerList.Contains(value);
		}

		/// <summary>
		/// Returns the index of the specified node.
		/// </summary>
		/// <param name="value">The <see cref="ILogicalTreeNode"/> to locate.</param>
		/// <returns>The index of the node, or <c>-1</c> if it is not in the collection.</returns>
		public int IndexOf(ILogicalTreeNode value) {
			return this.InnerList.IndexOf(value);
		}

		/// <summary>
		/// Inserts a node into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the node is inserted.</param>
		/// <param name="value">The <see cref="ILogicalTreeNode"/> to insert.</param>
		protected virtual void InsertCore(int index, ILogicalTreeNode value) {
			// Working on InnerList skips the CollectionBase insert hooks, so the only notification
			// is OnObjectAdded.
			this.InnerList.Insert(index, value);
			this.OnObjectAdded(index, value);
		}

		/// <summary>
		/// Removes the first occurrence of the specified node from the collection.
		/// </summary>
		/// <param name="value">The <see cref="ILogicalTreeNode"/> to remove.</param>
		protected void RemoveCore(ILogicalTreeNode value) {
			int index = this.IndexOf(value);
			if (index != -1)
				this.RemoveAtCore(index);
		}

		/// <summary>
		/// Removes the node at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the node to remove.</param>
		protected void RemoveAtCore(int index) {
			ILogicalTreeNode value = (ILogicalTreeNode)this.InnerList[index];
			// InnerList.RemoveAt does not raise OnRemoveComplete, so OnObjectRemoved runs exactly
			// once for this removal.
			this.InnerList.RemoveAt(index);
			this.OnObjectRemoved(index, value);
		}

		/// <summary>
		/// Replaces the node at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the node to replace.</param>
		/// <param name="value">The new <see cref="ILogicalTreeNode"/>.</param>
		protected virtual void SetCore(int index, ILogicalTreeNode value) {
			ILogicalTreeNode oldValue = (ILogicalTreeNode)this.InnerList[index];
			// Setting the same node again is a no-op, so its Parent is not cleared and reassigned.
			if (oldValue == value)
				return;
			this.InnerList[index] = value;
			// The old node is released before the new one is attached, so the owner is the final
			// Parent of the new node.
			this.OnObjectRemoved(index, oldValue);
			this.OnObjectAdded(index, value);
		}

		/// <summary>
		/// Occurs after a node has been added to the collection.
		/// </summary>
		/// <param name="index">The index of the node.</param>
		/// <param name="value">The <see cref="ILogicalTreeNode"/> that was added.</param>
		protected virtual void OnObjectAdded(int index, ILogicalTreeNode value) {
			if ((this.autoAssignParent) && (value != null))
				value.Parent = this.owner;
		}

		/// <summary>
		/// Occurs after a node has been removed from the collection.
		/// </summary>
		/// <param name="index">The index the node had.</param>
		/// <param name="value">The <see cref="ILogicalTreeNode"/> that was removed.</param>
		protected virtual void OnObjectRemoved(int index, ILogicalTreeNode value) {
			// Parent is cleared only if it still points to this owner, so a node already moved to
			// another parent keeps it.
			if ((this.autoAssignParent) && (value != null) && (value.Parent == this.owner))
				value.Parent = null;
		}

		/// <summary>
		/// Removes all nodes from the collection, releasing them from the owner.
		/// </summary>
		protected override void OnClear() {
			// CollectionBase.Clear calls OnClear before emptying the list and raises no per-item
			// removal, so parents are released here.
			foreach (ILogicalTreeNode value in this.InnerList) {
				if ((this.autoAssignParent) && (value != null) && (value.Parent == this.owner))
					value.Parent = null;
			}
		}

		/// <summary>
		/// Occurs after a node has been removed through the inherited collection members.
		/// </summary>
		/// <param name="index">The index the node had.</param>
		/// <param name="value">The node that was removed.</param>
		protected override void OnRemoveComplete(int index, object value) {
			// This covers removals through the inherited List and RemoveAt members. The Core
			// methods use InnerList and do not reach this hook, so nothing is notified twice.
			base.OnRemoveComplete(index, value);
			this.OnObjectRemoved(index, value as ILogicalTreeNode);
		}

		#endregion

	}

}
