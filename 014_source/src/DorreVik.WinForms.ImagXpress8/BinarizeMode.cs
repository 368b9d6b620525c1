namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the different Binarization modes to be used within 
	/// the <see cref="ImageX.Binarize(float,float,DorreVik.WinForms.ImagXpress8.BinarizeMode,DorreVik.WinForms.ImagXpress8.BinarizeBlur)"/>
	/// method.
	/// </summary>
	public enum BinarizeMode: int
	{		
		/// <summary>
		/// This is 0, while DitherType.BinarizeQuickText is 4, so casting between the two enums
		/// gives a different value.
		/// </summary>
		QuickText = 0,

		/// <summary>
		/// Likewise, 1 here is 5 as DitherType.BinarizePhotoHalftone.
		/// </summary>
		PhotoHalftone = 1,

		/// <summary>
		/// Any image can be converted to a gray scale (if it is in color),
		/// then to a 1-bit black and white image that much closer resembles 
		/// the orginal image.  The ordering dither should be used.
		/// </summary>
		Gray = 2
	}
}
