namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the processing method for the color data from the image.
	/// </summary>
	public enum DisplayMode: int
	{
		/// <summary>
		/// Zero, so default(DisplayMode) is TrueColor.
		/// </summary>
		TrueColor = 0,

		PaletteColor = 1,

		VgaColor = 2
	}
}
