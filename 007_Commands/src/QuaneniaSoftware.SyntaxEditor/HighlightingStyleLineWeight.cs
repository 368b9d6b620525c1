namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies the weight of a line drawn by a highlighting style.
	/// </summary>
	public enum HighlightingStyleLineWeight {
		/// <summary>The value is inherited from the default style.</summary>
		Default,
		/// <summary>A single-pixel line.</summary>
		Single,
		/// <summary>A double-pixel line.</summary>
		Double,
	}
}
