namespace QuaneniaSoftware.Drawing {
    
	/// <summary>
	/// Enumerates corner locations.
	/// </summary>
	public enum Corner {

		/// <summary>
		/// The upper left corner.
		/// </summary>
		UpperLeft,
	
		/// <summary>
		/// The upper right corner.
		/// </summary>
		UpperRight,

		/// <summary>
		/// The lower left corner.
		/// </summary>
		LowerLeft,
	
		/// <summary>
		/// The lower right corner.
		/// </summary>
		LowerRight
	}

}
