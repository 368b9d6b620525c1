namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies the result of a pattern match.
	/// </summary>
	public enum MatchType {
		/// <summary>No match was made.</summary>
		NoMatch,
		/// <summary>An exact match was made.</summary>
		ExactMatch,
		/// <summary>A match was made that differs only in the casing of an auto-correct pattern.</summary>
		LooseMatch,
	}
}
