using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the base requirements for a list of <see cref="IAstNode"/> objects.
	/// </summary>
	public interface IAstNodeList : ICollection {

		/// <summary>
		/// Adds a node to the list.
		/// </summary>
		/// <param name="value">The <see cref="IAstNode"/> to add.</param>
		/// <returns>The index at which the node was added.</returns>
		int Add(IAstNode value);

		/// <summary>
		/// Adds an array of nodes to the list.
		/// </summary>
		/// <param name="values">The <see cref="IAstNode"/> objects to add.</param>
		void AddRange(IAstNode[] values);

		/// <summary>
		/// Removes all nodes from the list.
		/// </summary>
		void Clear();

		/// <summary>
		/// Returns whether the list contains the specified node.
		/// </summary>
		/// <param name="value">The <see cref="IAstNode"/> to locate.</param>
		/// <returns><see langword="true"/> if the node is in the list; otherwise, <see langword="false"/>.</returns>
		bool Contains(IAstNode value);

		/// <summary>
		/// Returns the index of the specified node.
		/// </summary>
		/// <param name="value">The <see cref="IAstNode"/> to locate.</param>
		/// <returns>The index of the node, or -1 if it is not in the list.</returns>
		int IndexOf(IAstNode value);

		/// <summary>
		/// Removes the specified node from the list.
		/// </summary>
		/// <param name="value">The <see cref="IAstNode"/> to remove.</param>
		void Remove(IAstNode value);

		/// <summary>
		/// Copies the nodes of the list to a new array.
		/// </summary>
		/// <returns>An array of the nodes of the list.</returns>
		IAstNode[] ToArray();

		/// <summary>Gets whether the list has a fixed size.</summary>
		bool IsFixedSize { get; }

		/// <summary>Gets whether the list is read-only.</summary>
		bool IsReadOnly { get; }

		/// <summary>Gets the node that owns the list.</summary>
		IAstNode ParentNode { get; }

		/// <summary>Gets the node at the specified index.</summary>
		IAstNode this[int index] { get; }
	}
}
