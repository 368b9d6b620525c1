using System;
using System.ComponentModel.Design;
using System.Text;
using System.Reflection;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents an abstract implementation of an <see cref="IAstNode"/>.
	/// </summary>
	/// <remarks>This class serves as the basic node within a tree data structure.  It cannot be instantiated but can serve as a base class for more specialized <i>AstNode</i> types.</remarks>
	public abstract class AstNodeBase : IAstNode {
		
		/// <summary>
		/// Serves as the base value for custom <i>Context ID</i> values.
		/// </summary>
		protected const int ContextIDBase = 5;
		
		/// <summary>
		/// The <i>Context ID</i> that identifies an unknown language.
		/// </summary>
		public const int UnknownContextID	= 0;

		/// <summary>
		/// The <i>Context ID</i> that identifies a language transition.
		/// </summary>
		public const int LanguageTransitionContextID	= 1;

		private AstNodeList childNodes;
		private int endOffset = -1;
		private IAstNode parentNode = null;
		private int startOffset = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="AstNodeBase"/> class.
		/// </summary>
		public AstNodeBase() {
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AstNodeBase"/> class.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/> representing the region of the document contained by the node.</param>
		public AstNodeBase(TextRange textRange) : this() {
			this.StartOffset = textRange.StartOffset;
			this.EndOffset = textRange.EndOffset;
		}

		/// <summary>
		/// Appends a string tree of the current tree structure using the specified <see cref="StringBuilder"/>.
		/// </summary>
		/// <param name="sb">The <see cref="StringBuilder"/> to append the tree to.</param>
		/// <param name="depth">An integer indicating the current tree depth.</param>
		private void _AppendStringTree(StringBuilder sb, int depth) {
			// Indent
			if (depth > 0) sb.Append(new string('\t', depth));
			
			// Append current item
			sb.Append(this.ToString());
			sb.Append(Environment.NewLine);
			
			// Append child items
			if (this.childNodes != null) {
				foreach (IAstNode child in this.childNodes) {
					if (child is AstNodeBase)
						((AstNodeBase)child)._AppendStringTree(sb, depth + 1);
				}
			}
		}

		// IAstNode member implementations

		/// <summary>
		/// Gets the number of child <see cref="IAstNode"/> objects.
		/// </summary>
		public int ChildNodeCount {
			get { return (this.childNodes != null) ? this.childNodes.Count : 0; }
		}

		/// <summary>
		/// Gets an <see cref="AstNodeList"/> containing the child <see cref="IAstNode"/>s.
		/// </summary>
		public AstNodeList ChildNodes {
			get {
				if (this.childNodes == null)
					this.childNodes = new AstNodeList(this);
				return this.childNodes;
			}
		}

		/// <summary>
		/// Returns whether this node contains a specific offset.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns>Whether the node contains the specified offset.</returns>
		public bool Contains(int offset) {
			if (this.HasStartOffset) {
				if (offset >= this.startOffset) {
					if (this.HasEndOffset) {
						return (offset < this.endOffset);
					} else {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gets or sets the context ID that identifies the node within its parent.
		/// </summary>
		public abstract int ContextID {
			get;
			set;
		}

		/// <summary>
		/// Gets a descriptive string for this <see cref="IAstNode"/>.
		/// </summary>
		public virtual string DisplayText {
			get { return this.GetType().Name; }
		}

		/// <summary>
		/// Gets/sets the offset in a document that the <see cref="IAstNode"/> ends at.
		/// </summary>
		/// <remarks>
		/// A value of -1 indicates the offset has no known position.  This typically means that the end point of the <see cref="IAstNode"/> is unknown.
		/// </remarks>
		public int EndOffset {
			get { return this.endOffset; }
			set { this.endOffset = value; }
		}

		/// <summary>
		/// Finds the first ancestor of the specified type.
		/// </summary>
		/// <param name="type">The <see cref="Type"/> of ancestor to search for.</param>
		/// <returns>The first <see cref="IAstNode"/> that is of the specified type.  If none is found, <b>null</b> is returned.</returns>
		public IAstNode FindAncestor(Type type) {
			if (this.parentNode != null) {
				if (type.IsInstanceOfType(this.parentNode)) {
					return this.parentNode;
				} else {
					return this.parentNode.FindAncestor(type);
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the first child <see cref="IAstNode"/> of the specified context.
		/// </summary>
		/// <param name="contextID">The context ID of the child node.</param>
		/// <returns>The first child <see cref="IAstNode"/> within the specified context, or <b>null</b> if there is none.</returns>
		protected IAstNode GetChildNode(int contextID) {
			if (this.childNodes != null) {
				int position = this.childNodes.IndexOf(contextID);
				if (position != -1)
					return this.childNodes[position];
			}
			return null;
		}

		/// <summary>
		/// Returns the first node containing the specified offset or <b>null</b> if no node contains the offset.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns>An <see cref="IAstNode"/> containing the specified offset or <b>null</b>.</returns>
		public IAstNode FindNode(int offset) {
			if (this.childNodes != null) {
				foreach (IAstNode node in this.childNodes) {
					if (node.Contains(offset))
						return node;
				}
				return null;
			} else
				return null;
		}
		
		/// <summary>
		/// Returns the first node containing the specified offset or <b>null</b> if no node contains the offset.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns>An <see cref="IAstNode"/> containing the specified offset or <b>null</b>.</returns>
		public IAstNode FindNodeRecursive(int offset) {
			if (this.childNodes != null) {
				IAstNode node = this.FindNode(offset);
				if (node != null) {
					IAstNode childNode = node.FindNodeRecursive(offset);
					if (childNode != null) return childNode;
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="IAstNode"/> has a valid end offset.
		/// </summary>
		/// <remarks>
		/// An <see cref="IAstNode"/> that does not have a valid end offset has an indefinite end point.
		/// </remarks>
		public bool HasEndOffset {
			get { return (this.endOffset != -1); }
		}
		
		/// <summary>
		/// Gets a value indicating whether the <see cref="IAstNode"/> has a valid start offset.
		/// </summary>
		/// <remarks>
		/// An <see cref="IAstNode"/> that does not have a valid start offset has an indefinite start point.
		/// </remarks>
		public bool HasStartOffset {
			get { return (this.startOffset != -1); }
		}

		/// <summary>
		/// Gets the image index of the <see cref="IAstNode"/>, or -1 for no image.
		/// </summary>
		/// <remarks>
		/// The image list will be determined by the <i>AstNodeParser</i> of the document that the node belongs to.
		/// </remarks>
		public virtual int ImageIndex {
			get { return -1; }
		}

		/// <summary>
		/// Returns whether this node intersects with a specific offset.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns>Whether this node intersects with the specified offset.</returns>
		public bool IntersectsWith(int offset) {
			if (this.HasStartOffset) {
				if (offset >= this.startOffset) {
					if (this.HasEndOffset) {
						return (offset <= this.endOffset);
					} else {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gets whether the node represents the start of a language.
		/// </summary>
		/// <remarks>This is useful for indicating places within a document that information about a language is being retrieved from.</remarks>
		public virtual bool IsLanguageRoot {
			get { return false; }
		}
		
		/// <summary>
		/// Gets a key that is unique to the type of node.
		/// </summary>
		/// <remarks>
		/// This key is used when exporting and importing nodes.  This ensures that state scope information is only importable to a compatible node.
		/// </remarks>
		public virtual string Key {
			get { return this.GetType().FullName; }
		}
		
		/// <summary>
		/// Gets an <see cref="IAstNodeList"/> containing the child <see cref="IAstNode"/>s containing the language transition <see cref="IAstNode"/>s for language strings within the document.
		/// </summary>
		public IAstNodeList LanguageTransitions {
			get { return new AstNodeListWrapper(this, LanguageTransitionContextID); }
		}

		/// <summary>
		/// Gets the length, in characters, where the <see cref="IAstNode"/> occurs.
		/// </summary>
		public int Length {
			get { return Math.Max(0, this.endOffset - this.startOffset); }
		}

		/// <summary>
		/// Gets an offset that is appropriate for navigation within nodes of this type.
		/// </summary>
		public virtual int NavigationOffset {
			get { return this.startOffset; }
		}

		/// <summary>
		/// Gets/sets the parent <see cref="IAstNode"/> (null if none set).
		/// </summary>
		public IAstNode ParentNode {
			get { return this.parentNode; }
			set {
				if (value == (IAstNode)this) throw new ApplicationException(string.Format(SyntaxEditorResources.SelfParentReferenceNotAllowed, this));

				this.parentNode = value;
			}
		}
		
		/// <summary>
		/// Gets the root <see cref="IAstNode"/> (will be <b>null</b> if the <see cref="IAstNode"/> has no parent).
		/// </summary>
		public IAstNode RootNode {
			get {
				IAstNode rootNode = (IAstNode)this;
				while (rootNode.ParentNode != null)
					rootNode = rootNode.ParentNode;
				return rootNode;
			}
		}
		
		/// <summary>
		/// Gets/sets the offset in a document that the <see cref="IAstNode"/> starts at.
		/// </summary>
		/// <remarks>
		/// A value of -1 indicates the offset has no known position.  This typically means that the start point of the <see cref="IAstNode"/> is unknown.
		/// </remarks>
		public int StartOffset {
			get { return this.startOffset; }
			set { this.startOffset = value; }
		}
		
		/// <summary>
		/// Gets/sets the <see cref="TextRange"/> representing the region of the document contained by the node.
		/// </summary>
		public TextRange TextRange {
			get {
				return new TextRange(this.startOffset, this.endOffset);
			}
			set {
				this.StartOffset = value.StartOffset;
				this.EndOffset = value.EndOffset;
			}
		}

		/// <summary>
		/// Returns a string representation of this instance.
		/// </summary>
		/// <returns>A string represtation of this instance.</returns>
		public override string ToString() {
			return String.Format(SyntaxEditorResources.AstNodeBase_ToString, this.startOffset, this.endOffset, this.GetType().Name);
		}

		/// <summary>
		/// Returns a string tree of the entire tree structure.
		/// </summary>
		/// <returns>A <see cref="string"/> containing a hierarchical view of the current tree structure.</returns>
		public string ToStringTree() {
			StringBuilder sb = new StringBuilder();
			this._AppendStringTree(sb, 0);
			return sb.ToString();
		}

	}
}
