using System;
using System.Collections;

namespace QuaneniaSoftware.ComponentModel {

	/// <summary>
	/// Provides the base class for a node in a logical tree.
	/// </summary>
	public abstract class LogicalTreeNodeBase : ILogicalTreeNode, IDisposable {

		private IList				children;
		private ILogicalTreeNode	parent;

		/// <summary>
		/// Occurs when the node is disposed.
		/// </summary>
		public event EventHandler Disposed;

		/// <summary>
		/// Initializes a new instance of the <see cref="LogicalTreeNodeBase"/> class.
		/// </summary>
		protected LogicalTreeNodeBase() {
		}

		#region Properties

		/// <summary>
		/// Gets the children of this node.
		/// </summary>
		/// <value>An <see cref="IList"/> containing the children of this node, or <see langword="null"/> if the node has none.</value>
		public IList Children {
			get {
				// Children are created on first access. If CreateChildren returns null, it is
				// called again on every access.
				if (this.children == null)
					this.children = this.CreateChildren();
				return this.children;
			}
		}

		/// <summary>
		/// Gets or sets the parent of this node.
		/// </summary>
		/// <value>An <see cref="ILogicalTreeNode"/> indicating the parent of this node.</value>
		public ILogicalTreeNode Parent {
			get {
				return this.parent;
			}
			set {
				// OnParentChanged runs only on a real change and after the field is set, so an
				// override sees the new parent. Setting Parent does not touch the parent's
				// Children.
				if (this.parent != value) {
					this.parent = value;
					this.OnParentChanged();
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Creates the collection that holds the children of this node.
		/// </summary>
		/// <returns>An <see cref="IList"/>, or <see langword="null"/> if the node has no children.</returns>
		protected virtual IList CreateChildren() {
			// By default the node is a leaf.
			return null;
		}

		/// <summary>
		/// Releases all resources used by the node.
		/// </summary>
		public void Dispose() {
			this.Dispose(true);
			// This class declares no finalizer, so suppressing it only matters for derived types
			// that add one.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the resources used by the node.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing) {
			// Disposed is raised only by an explicit Dispose, never with disposing set to false.
			if ((disposing) && (this.Disposed != null))
				this.Disposed(this, EventArgs.Empty);
		}

		/// <summary>
		/// Returns the nearest ancestor of the specified type.
		/// </summary>
		/// <param name="type">The <see cref="Type"/> of ancestor to find.</param>
		/// <returns>The ancestor of the specified type, or <see langword="null"/> if there is none.</returns>
		public object FindAncestor(Type type) {
			return LogicalTreeNodeBase.FindAncestor(this, type);
		}

		/// <summary>
		/// Returns the common ancestor of this node and the specified node.
		/// </summary>
		/// <param name="value">The other <see cref="ILogicalTreeNode"/>.</param>
		/// <returns>The shared <see cref="ILogicalTreeNode"/> ancestor, or <see langword="null"/> if there is none.</returns>
		public ILogicalTreeNode GetCommonAncestor(ILogicalTreeNode value) {
			return LogicalTreeNodeBase.GetCommonAncestor(this, value);
		}

		/// <summary>
		/// Returns whether this node is a parent, grandparent, or further removed ancestor of the specified node.
		/// </summary>
		/// <param name="value">The <see cref="ILogicalTreeNode"/> to test.</param>
		/// <returns><see langword="true"/> if this node is an ancestor; otherwise, <see langword="false"/>.</returns>
		public bool IsAncestorOf(ILogicalTreeNode value) {
			return LogicalTreeNodeBase.IsAncestorOf(this, value);
		}

		/// <summary>
		/// Returns whether this node is a child, grandchild, or further removed descendant of the specified node.
		/// </summary>
		/// <param name="value">The <see cref="ILogicalTreeNode"/> to test.</param>
		/// <returns><see langword="true"/> if this node is a descendant; otherwise, <see langword="false"/>.</returns>
		public bool IsDescendantOf(ILogicalTreeNode value) {
			// The arguments are swapped: this node descends from value exactly when value is an
			// ancestor of this node. A node is never its own descendant.
			return LogicalTreeNodeBase.IsAncestorOf(value, this);
		}

		/// <summary>
		/// Occurs after the <see cref="Parent"/> property has changed.
		/// </summary>
		protected virtual void OnParentChanged() {
		}

		#endregion

		#region Tree helpers shared with other ILogicalTreeNode implementations

		/// <summary>
		/// Returns the nearest ancestor of a node that is of the specified type.
		/// </summary>
		internal static object FindAncestor(ILogicalTreeNode node, Type type) {
			// The search starts at the parent, so the node itself is never returned even if it
			// matches. Parent chains must be acyclic, or these loops never end.
			for (ILogicalTreeNode ancestor = node.Parent; ancestor != null; ancestor = ancestor.Parent) {
				if (type.IsInstanceOfType(ancestor))
					return ancestor;
			}
			return null;
		}

		/// <summary>
		/// Returns the nearest node that is, or is an ancestor of, both nodes.
		/// </summary>
		internal static ILogicalTreeNode GetCommonAncestor(ILogicalTreeNode node, ILogicalTreeNode value) {
			for (ILogicalTreeNode ancestor = node; ancestor != null; ancestor = ancestor.Parent) {
				// The search starts at the node itself, so if either node is an ancestor of the
				// other, that node is returned. For example, with A the parent of B,
				// GetCommonAncestor(B, A) is A. Nodes in separate trees give null.
				if ((ancestor == value) || (LogicalTreeNodeBase.IsAncestorOf(ancestor, value)))
					return ancestor;
			}
			return null;
		}

		/// <summary>
		/// Returns whether a node is an ancestor of another node.
		/// </summary>
		internal static bool IsAncestorOf(ILogicalTreeNode node, ILogicalTreeNode value) {
			// A null node has no ancestors.
			if (value == null)
				return false;
			// The search starts at value.Parent, so a node is not its own ancestor.
			for (ILogicalTreeNode ancestor = value.Parent; ancestor != null; ancestor = ancestor.Parent) {
				if (ancestor == node)
					return true;
			}
			return false;
		}

		#endregion

	}

}
