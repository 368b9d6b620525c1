namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the <see cref="DorreVik.WinForms.ImagXpress8.ImageX.Gray"/> type to use for image data.
	/// </summary>
	public enum GrayMode: int
	{
		/// <summary>
		/// Zero, so an unset GrayMode reads as Standard.
		/// </summary>
		Standard = 0,

		Medical = 1
	}
}
