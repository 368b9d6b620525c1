namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents an <see cref="IAstNode"/> that serves as a marker for language transitions within the document.
	/// </summary>
	/// <remarks>This node type is applied to special <see cref="IAstNode"/> instances that identify when a language transition occurs within the document.  This is useful for offsetting the language transition details from the nodes that they affect.</remarks>
	public sealed class LanguageTransitionAstNode : AstNodeBase, ICollapsibleNode {

		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageTransitionAstNode"/> class.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/> representing the region of the document contained by the node.</param>
		public LanguageTransitionAstNode(TextRange textRange) : base(textRange) {
		}

		// ICollapsibleNode implementation

		/// <summary>
		/// Gets the offset of the logical end of the node.
		/// </summary>
		int ICollapsibleNode.EndOffset {
			get { return this.EndOffset; }
		}

		/// <summary>
		/// Gets whether the node is collapsible.
		/// </summary>
		bool ICollapsibleNode.IsCollapsible {
			get { return (this.EndOffset > this.StartOffset); }
		}

		/// <summary>
		/// Gets the offset of the logical start of the node.
		/// </summary>
		int ICollapsibleNode.StartOffset {
			get { return this.StartOffset; }
		}

		/// <summary>
		/// Gets whether a node indicator should be visible when the node is collapsed.
		/// </summary>
		/// <remarks>This value has no meaning for terminal nodes.</remarks>
		bool IOutliningNodeParseData.IndicatorVisible {
			get { return true; }
		}
        
		/// <summary>
		/// Gets whether the node represents a language transition marker.
		/// </summary>
		bool IOutliningNodeParseData.IsLanguageTransition {
			get { return true; }
		}

		/// <summary>
		/// Gets the context ID that identifies the data returned by the <b>GetChild</b> method.
		/// </summary>
		public override int ContextID {
			get { return LanguageTransitionContextID; }
			set { }
		}

		/// <summary>
		/// Gets a descriptive string for this <i>AstNode</i>.
		/// </summary>
		public override string DisplayText {
			get { return SyntaxEditorResources.LanguageTransition; }
		}
	}
}
