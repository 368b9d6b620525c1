namespace QuaneniaSoftware.Products {
    
	/// <summary>
	/// Represents the types of Quanenia assembly license types.
	/// </summary>
	public enum AssemblyLicenseType {
		
		/// <summary>
		/// Invalid.
		/// </summary>
		Invalid,
		
		/// <summary>
		/// Beta version.
		/// </summary>
		Beta,
		
		/// <summary>
		/// Pre-release version.
		/// </summary>
		PreRelease,
		
		/// <summary>
		/// Evaluation version.
		/// </summary>
		Evaluation,
		
		/// <summary>
		/// Full version.
		/// </summary>
		Full
	}

}
