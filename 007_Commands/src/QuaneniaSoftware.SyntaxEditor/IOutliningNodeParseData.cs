namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the data that a parser stores in an outlining node.
	/// </summary>
	public interface IOutliningNodeParseData {

		/// <summary>Gets whether a node indicator should be visible when the node is collapsed.</summary>
		bool IndicatorVisible { get; }

		/// <summary>Gets whether the node represents a language transition.</summary>
		bool IsLanguageTransition { get; }

		/// <summary>Gets the key that identifies the kind of node.</summary>
		string Key { get; }
	}
}
