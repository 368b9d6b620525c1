namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies the case sensitivity of a pattern.
	/// </summary>
	public enum CaseSensitivity {
		/// <summary>The pattern is case sensitive.</summary>
		Sensitive,
		/// <summary>The pattern is case insensitive.</summary>
		Insensitive,
		/// <summary>The pattern is case insensitive, and matched text is corrected to the casing of the pattern.</summary>
		AutoCorrect,
	}
}
