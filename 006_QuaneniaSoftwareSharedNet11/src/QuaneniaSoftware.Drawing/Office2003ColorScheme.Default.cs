namespace QuaneniaSoftware.Drawing {

	public partial class Office2003ColorScheme {

		#region DefaultColorSchemeType
		/// <summary>
		/// Gets the color scheme type that matches the current visual style of the system.
		/// </summary>
		/// <value>One of the Windows XP types when visual styles are on; otherwise <see cref="Office2003ColorSchemeType.WindowsClassic"/>.</value>
		public static Office2003ColorSchemeType DefaultColorSchemeType {
			get {
				// Maps the Windows visual style to the matching Office 2003 scheme; any other
				// value, including classic or unrecognized styles, falls back to WindowsClassic.
				switch (WindowsColorScheme.DefaultColorSchemeType) {
					case WindowsColorSchemeType.WindowsXPOliveGreen:
						return Office2003ColorSchemeType.WindowsXPOliveGreen;
					case WindowsColorSchemeType.WindowsXPSilver:
						return Office2003ColorSchemeType.WindowsXPSilver;
					case WindowsColorSchemeType.WindowsXPBlue:
						return Office2003ColorSchemeType.WindowsXPBlue;
					default:
						return Office2003ColorSchemeType.WindowsClassic;
				}
			}
		}
		#endregion

	}

}
