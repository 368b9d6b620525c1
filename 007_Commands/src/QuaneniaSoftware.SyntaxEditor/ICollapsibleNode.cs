namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the requirements for an <see cref="IAstNode"/> that can be collapsed by outlining.
	/// </summary>
	public interface ICollapsibleNode : IOutliningNodeParseData {

		/// <summary>Gets the offset of the logical end of the node.</summary>
		int EndOffset { get; }

		/// <summary>Gets whether the node is collapsible.</summary>
		bool IsCollapsible { get; }

		/// <summary>Gets the offset of the logical start of the node.</summary>
		int StartOffset { get; }
	}
}
