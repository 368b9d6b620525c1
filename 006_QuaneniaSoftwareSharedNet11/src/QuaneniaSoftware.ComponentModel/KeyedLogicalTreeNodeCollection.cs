using System;

namespace QuaneniaSoftware.ComponentModel {

	/// <summary>
	/// Provides the base class for a collection of <see cref="IKeyedLogicalTreeNode"/> objects that can be found by their key.
	/// </summary>
	public abstract class KeyedLogicalTreeNodeCollection : LogicalTreeNodeCollection {

		/// <summary>
		/// Initializes a new instance of the <see cref="KeyedLogicalTreeNodeCollection"/> class.
		/// </summary>
		/// <param name="owner">The <see cref="ILogicalTreeNode"/> that owns the collection; the value can be <see langword="null"/>.</param>
		protected KeyedLogicalTreeNodeCollection(ILogicalTreeNode owner) : base(owner) {
		}

		/// <summary>
		/// Gets whether more than one node in the collection may have the same key.
		/// </summary>
		/// <value><c>true</c> if duplicate keys are allowed; otherwise, <c>false</c>.  The default is <c>false</c>.</value>
		public virtual bool AllowDuplicateKeys {
			// Return true in a derived collection to skip the uniqueness check in CheckKey.
			get {
				return false;
			}
		}

		/// <summary>
		/// Returns whether the collection contains a node with the specified key.
		/// </summary>
		/// <param name="key">The key to locate.</param>
		/// <returns><c>true</c> if a node with the key is in the collection; otherwise, <c>false</c>.</returns>
		public bool Contains(string key) {
			return (this.IndexOf(key) != -1);
		}

		/// <summary>
		/// Returns the index of the first node with the specified key.
		/// </summary>
		/// <param name="key">The key to locate.</param>
		/// <returns>The index of the node, or <c>-1</c> if no node has the key.</returns>
		public int IndexOf(string key) {
			for (int index = 0; index < this.Count; index++) {
				// Nodes that are not IKeyedLogicalTreeNode never match. Keys are compared with
				// string ==, which is ordinal and case-sensitive, and a null key matches another
				// null key.
				IKeyedLogicalTreeNode node = this.InnerList[index] as IKeyedLogicalTreeNode;
				if ((node != null) && (node.Key == key))
					return index;
			}
			return -1;
		}

		/// <summary>
		/// Inserts a node into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the node is inserted.</param>
		/// <param name="value">The <see cref="IKeyedLogicalTreeNode"/> to insert.</param>
		/// <exception cref="ArgumentException">Another node has the same key and <see cref="AllowDuplicateKeys"/> is <c>false</c>.</exception>
		protected override void InsertCore(int index, ILogicalTreeNode value) {
			// -1 exempts no existing slot, because an insert replaces nothing. The check runs
			// before the insert, so a duplicate leaves the collection unchanged.
			this.CheckKey(value, -1);
			base.InsertCore(index, value);
		}

		/// <summary>
		/// Replaces the node at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the node to replace.</param>
		/// <param name="value">The new <see cref="IKeyedLogicalTreeNode"/>.</param>
		/// <exception cref="ArgumentException">Another node has the same key and <see cref="AllowDuplicateKeys"/> is <c>false</c>.</exception>
		protected override void SetCore(int index, ILogicalTreeNode value) {
			// The replaced index is exempt, so putting a node back at its own position with the
			// same key passes.
			this.CheckKey(value, index);
			base.SetCore(index, value);
		}

		/// <summary>
		/// Ensures that no node other than the one at the specified index has the key of a node.
		/// </summary>
		private void CheckKey(ILogicalTreeNode value, int replacedIndex) {
			IKeyedLogicalTreeNode node = value as IKeyedLogicalTreeNode;
			// Values without a key are not checked and can always be stored.
			if ((this.AllowDuplicateKeys) || (node == null))
				return;
			int index = this.IndexOf(node.Key);
			if ((index != -1) && (index != replacedIndex))
				throw new ArgumentException("A node with the key '" + node.Key + "' is already in the collection.", "value");
		}

	}

}
