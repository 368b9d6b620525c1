namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies the corner style of a border drawn by a highlighting style.
	/// </summary>
	public enum HighlightingStyleBorderCornerStyle {
		/// <summary>The value is inherited from the default style.</summary>
		Default,
		/// <summary>Square corners.</summary>
		Square,
		/// <summary>Corners rounded by one pixel.</summary>
		SinglePixelRounded,
	}
}
