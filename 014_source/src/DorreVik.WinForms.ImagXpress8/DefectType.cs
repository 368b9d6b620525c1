namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the <see cref="DorreVik.WinForms.ImagXpress8.ImageX.FillHole"/> for fix processing.
	/// </summary>
	public enum DefectType: int
	{
		/// <summary>
		/// Zero, so an unset DefectType field reads as LightDefect.
		/// </summary>
		LightDefect = 0,

		DarkDefect = 1
	}
}
