using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the base requirements for a node of an abstract syntax tree that a semantic parser builds.
	/// </summary>
	public interface IAstNode {

		/// <summary>
		/// Returns whether the node contains the specified offset.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns><see langword="true"/> if the node contains the offset; otherwise, <see langword="false"/>.</returns>
		bool Contains(int offset);

		/// <summary>
		/// Returns the nearest ancestor of the specified type.
		/// </summary>
		/// <param name="type">The type of the ancestor.</param>
		/// <returns>The ancestor <see cref="IAstNode"/>, or <see langword="null"/> if none is found.</returns>
		IAstNode FindAncestor(Type type);

		/// <summary>
		/// Returns the child node that contains the specified offset.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns>The child <see cref="IAstNode"/>, or <see langword="null"/> if none is found.</returns>
		IAstNode FindNode(int offset);

		/// <summary>
		/// Returns the deepest descendant node that contains the specified offset.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns>The descendant <see cref="IAstNode"/>, or <see langword="null"/> if none is found.</returns>
		IAstNode FindNodeRecursive(int offset);

		/// <summary>
		/// Returns whether the node intersects the specified offset (its end offset included).
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns><see langword="true"/> if the node intersects the offset; otherwise, <see langword="false"/>.</returns>
		bool IntersectsWith(int offset);

		/// <summary>Gets the number of child nodes.</summary>
		int ChildNodeCount { get; }

		/// <summary>Gets the list of child nodes.</summary>
		AstNodeList ChildNodes { get; }

		/// <summary>Gets or sets the context ID that identifies the role of the node within its parent.</summary>
		int ContextID { get; set; }

		/// <summary>Gets a descriptive text for the node.</summary>
		string DisplayText { get; }

		/// <summary>Gets or sets the end offset of the node.</summary>
		int EndOffset { get; set; }

		/// <summary>Gets whether the node has an end offset.</summary>
		bool HasEndOffset { get; }

		/// <summary>Gets whether the node has a start offset.</summary>
		bool HasStartOffset { get; }

		/// <summary>Gets the image index of the node.</summary>
		int ImageIndex { get; }

		/// <summary>Gets whether the node is the root node of a language.</summary>
		bool IsLanguageRoot { get; }

		/// <summary>Gets a key that identifies the node.</summary>
		string Key { get; }

		/// <summary>Gets the list of language transition nodes.</summary>
		IAstNodeList LanguageTransitions { get; }

		/// <summary>Gets the length of the node.</summary>
		int Length { get; }

		/// <summary>Gets the offset to which navigation to the node moves.</summary>
		int NavigationOffset { get; }

		/// <summary>Gets or sets the parent node.</summary>
		IAstNode ParentNode { get; set; }

		/// <summary>Gets the root node of the tree.</summary>
		IAstNode RootNode { get; }

		/// <summary>Gets or sets the start offset of the node.</summary>
		int StartOffset { get; set; }

		/// <summary>Gets or sets the text range of the node.</summary>
		TextRange TextRange { get; set; }
	}
}
