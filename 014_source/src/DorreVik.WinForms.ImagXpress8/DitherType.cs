namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the <see cref="DorreVik.WinForms.ImagXpress8.ImageX.Dither"/> type to use for image data.
	/// </summary>
	public enum DitherType: int
	{
		NoDither = 0,

		Floyd = 1,

		Ordered = 2,

		Pegasus = 3,

		/// <summary>
		/// This is 4 here but 0 as BinarizeMode.QuickText, so a value cast across the two enums
		/// changes meaning.
		/// </summary>
		BinarizeQuickText = 4,

		/// <summary>
		/// Any image can be converted to a gray scale (if it is in color),
		/// then to a 1-bit black and white image that much closer resembles 
		/// the orginal image.  The ordering dither should be used.
		/// </summary>
		BinarizePhotoHalftone = 5
	}
	
}
