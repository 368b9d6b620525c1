namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies the outlining action that a token or node causes.
	/// </summary>
	public enum OutliningNodeAction {
		/// <summary>The outlining does not change.</summary>
		NoChange,
		/// <summary>An outlining node starts.</summary>
		Start,
		/// <summary>An outlining node ends.</summary>
		End,
	}
}
