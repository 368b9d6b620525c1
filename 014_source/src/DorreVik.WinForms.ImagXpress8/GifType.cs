namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the type of Gif image used during save.
	/// </summary>
	public enum GifType: int
	{
		/// <summary>
		/// Zero, so default(GifType) is Gif89a, not Gif87a.
		/// </summary>
		Gif89a = 0,

		Gif87a = 1
	}
}
