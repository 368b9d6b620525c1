namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the type of Jpeg 2000 compression.
	/// </summary>
	public enum Jp2Type: int
	{
		/// <summary>
		/// Zero, so default(Jp2Type) is Lossy, not Lossless.
		/// </summary>
		Lossy = 0,

		Lossless = 1
	}
}
