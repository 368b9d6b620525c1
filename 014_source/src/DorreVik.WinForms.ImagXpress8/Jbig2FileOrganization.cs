namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the file organization used for Jbig2 images.
	/// </summary>
	public enum Jbig2FileOrganization: int
	{
		/// <summary>
		/// Zero, so an unset field selects Default rather than Sequential.
		/// </summary>
		Default = 0,

		Sequential = 1,

		RandomAccess = 2
	}
}
