namespace QuaneniaSoftware.Products {
    
	/// <summary>
	/// Represents the types of Quanenia platforms.
	/// </summary>
	public enum AssemblyPlatform {
		
		/// <summary>
		/// Invalid.
		/// </summary>
		Invalid,
		
		/// <summary>
		/// Windows Forms.
		/// </summary>
		WindowsForms,

        /// <summary>
        /// ASP.NET.
        /// </summary>
        ASPNET,

		/// <summary>
		/// WPF.
		/// </summary>
		WPF,

		/// <summary>
		/// Platform independent.
		/// </summary>
		Independent
	}

}
