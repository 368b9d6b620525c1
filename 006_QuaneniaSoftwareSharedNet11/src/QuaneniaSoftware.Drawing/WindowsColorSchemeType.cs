namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Enumerates the types of Windows color schemes.
	/// </summary>
	public enum WindowsColorSchemeType {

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
		/// Windows XP royale.
		/// </summary>
		WindowsXPRoyale,

		/// <summary>
		/// Windows XP silver.
		/// </summary>
		WindowsXPSilver,

		/// <summary>
		/// Visual Studio 2005.
		/// </summary>
		VisualStudio2005
	}

}
