using System;
using System.Collections;

namespace QuaneniaSoftware.ComponentModel {
    
	/// <summary>
	/// Represents a node in a logical tree.
	/// </summary>
    public interface ILogicalTreeNode {

		#region Properties
		
		/// <summary>
		/// Gets the children of this item.
		/// </summary>
		/// <value>An <see cref="IList"/> containing the children of this item.</value>
		IList Children { get; }
	
		/// <summary>
		/// Gets or sets the parent of this item.
		/// </summary>
		/// <value>An <see cref="ILogicalTreeNode"/> indicating the parent of this item.</value>
		ILogicalTreeNode Parent { get; set; }

		#endregion

		#region FindAncestor
		
		/// <summary>
		/// Returns a specified ancestor of the tree.
		/// </summary>
		/// <param name="type">The <see cref="Type"/> of ancestor to find.</param>
		/// <returns>An <see cref="Object"/> that is the ancestor of the specified type.</returns>
		object FindAncestor(Type type);

		#endregion

		#region GetCommonAncestor
		
		/// <summary>
		/// Returns the common ancestor of this member and the specified member.
		/// </summary>
		/// <param name="value">The other <see cref="ILogicalTreeNode"/> to test.</param>
		/// <returns>The shared <see cref="ILogicalTreeNode"/> ancestor.</returns>
		ILogicalTreeNode GetCommonAncestor(ILogicalTreeNode value);

		#endregion

		#region IsAncestorOf
		
		/// <summary>
		/// Returns a value indicating whether this <see cref="ILogicalTreeNode"/> is a parent, grandparent, or further removed ancestor of the specified <see cref="ILogicalTreeNode"/>.
		/// </summary>
		/// <param name="value">The <see cref="ILogicalTreeNode"/> to test.</param>
		/// <returns><see langword="true"/> if the <see cref="ILogicalTreeNode"/> is an ancestor; otherwise, <see langword="false"/>.</returns>
		bool IsAncestorOf(ILogicalTreeNode value);
	
		#endregion

		#region IsDescendantOf
		
		/// <summary>
		/// Returns a value indicating whether this <see cref="ILogicalTreeNode"/> is a child, grandchild, or further removed descendant of the specified <see cref="ILogicalTreeNode"/>.
		/// </summary>
		/// <param name="value">The <see cref="ILogicalTreeNode"/> to test.</param>
		/// <returns><see langword="true"/> if the <see cref="ILogicalTreeNode"/> is a descendant; otherwise, <see langword="false"/>.</returns>
		bool IsDescendantOf(ILogicalTreeNode value);

		#endregion

	}

}
