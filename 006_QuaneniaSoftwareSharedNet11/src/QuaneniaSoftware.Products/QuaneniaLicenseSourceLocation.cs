namespace QuaneniaSoftware.Products {
    
	/// <summary>
	/// Represents the types of source locations for Quanenia license keys.
	/// </summary>
	public enum QuaneniaLicenseSourceLocation {
		
		/// <summary>
		/// No source location.
		/// </summary>
		None, 
		
		/// <summary>
		/// A fixed seed source location.
		/// </summary>
		Fixed, 
		
		/// <summary>
		/// A registry source location.
		/// </summary>
		Registry,

		/// <summary>
		/// Assembly saved context.
		/// </summary>
		AssemblySavedContext
	}

}
