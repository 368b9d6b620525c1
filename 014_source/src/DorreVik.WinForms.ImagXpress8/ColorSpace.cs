namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the color space of the image data.
	/// </summary>
	public enum ColorSpace: int
	{
		/// <summary>
		/// Zero, so an unset ColorSpace field reads as Rgb.
		/// </summary>
		Rgb = 0,

		Cmyk = 1
	}
}
