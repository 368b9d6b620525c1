namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the RGB color model used in storing the image.
	/// </summary>
	public enum LjpType: int
	{
		/// <summary>
		/// Zero, so default(LjpType) is Rgb.
		/// </summary>
		Rgb = 0,

		Ycbcr = 1
	}
	
}
