namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Enumerates the types of Office 2003 color schemes.
	/// </summary>
	[System.ObsoleteAttribute("This enumeration is obsolete. Please use the improved WindowsColorScheme enumeration instead.", true)]
	public enum Office2003ColorSchemeType {

		/// <summary>
		/// Windows default.
		/// </summary>
		WindowsDefault,
	
		/// <summary>
		/// Windows classic (or unknown).
		/// </summary>
		WindowsClassic,
	
		/// <summary>
		/// Windows XP Blue.
		/// </summary>
		WindowsXPBlue,
	
		/// <summary>
		/// Windows XP olive green.
		/// </summary>
		WindowsXPOliveGreen,
	
		/// <summary>
		/// Windows XP silver.
		/// </summary>
		WindowsXPSilver
	}
	
}
