namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the legacy DorreVik Edition type.  For .NET applications please 
	/// use the new License assembly provided for usage.
	/// </summary>
	public enum LicenseEditionType: int
	{
		ImagXpressStandard = 0,

		ImagXpressView = 1,

		ImagXpressDocument = 2,

		ImagXpressPhoto = 3,

		/// <summary>
		/// Aliases with the same values as the four above, so Enum.ToString may return either name
		/// for them.
		/// </summary>
		Standard = ImagXpressStandard,

		View = ImagXpressView,

		Document = ImagXpressDocument,

		Photo = ImagXpressPhoto
	}
}
