namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies when a language performs automatic outlining.
	/// </summary>
	public enum AutomaticOutliningBehavior {
		/// <summary>No automatic outlining is performed.</summary>
		None,
		/// <summary>Automatic outlining is performed after each semantic parse.</summary>
		PostSemanticParse,
		/// <summary>Automatic outlining is performed when the semantic parse data of the document changes.</summary>
		SemanticParseDataChange,
	}
}
