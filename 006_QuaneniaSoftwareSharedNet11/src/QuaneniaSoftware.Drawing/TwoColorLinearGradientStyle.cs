namespace QuaneniaSoftware.Drawing {
    
	/// <summary>
	/// Enumerates the styles of linear gradient fills using two colors.
	/// </summary>
	public enum TwoColorLinearGradientStyle {

		/// <summary>
		/// A normal gradient.
		/// </summary>
		Normal,

		/// <summary>
		/// A bump gradient, like a 3D triangle pillow.
		/// </summary>
		TriangleBump,

		/// <summary>
		/// A bump gradient, shaped like a bell curve.
		/// </summary>
		SigmaBellBump,

		/// <summary>
		/// A gradient that keeps the start color as an accent in the top left part.
		/// </summary>
		AccentTL
	}

}
