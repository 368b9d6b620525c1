namespace QuaneniaSoftware.Drawing {
    
	/// <summary>
	/// Enumerates the types of vertical alignment.
	/// </summary>
	public enum VerticalAlignment {
		
		/// <summary>
		/// Top aligned.
		/// </summary>
		Top,
		
		/// <summary>
		/// Middle aligned.
		/// </summary>
		Middle,
		
		/// <summary>
		/// Bottom aligned.
		/// </summary>
		Bottom
	}

}
