namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies the style of a line drawn by a highlighting style.
	/// </summary>
	public enum HighlightingStyleLineStyle {
		/// <summary>The value is inherited from the default style.</summary>
		Default,
		/// <summary>No line is drawn.</summary>
		None,
		/// <summary>A solid line.</summary>
		Solid,
		/// <summary>A dotted line.</summary>
		Dot,
		/// <summary>A dashed line.</summary>
		Dash,
		/// <summary>A dash-dot line.</summary>
		DashDot,
		/// <summary>A wavy line.</summary>
		Wave,
	}
}
