namespace QuaneniaSoftware.Drawing {
    
	/// <summary>
	/// Enumerates the types of background fill rotation.
	/// </summary>
	public enum BackgroundFillRotationType {
		
		/// <summary>
		/// No rotation.
		/// </summary>
		None, 

		/// <summary>
		/// Rotation based upon orientation.
		/// </summary>
		Orientation,

		/// <summary>
		/// Rotation based upon the side.
		/// </summary>
		Side
	}

}
