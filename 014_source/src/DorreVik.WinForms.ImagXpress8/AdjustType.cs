namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the type of <see cref="DorreVik.WinForms.ImagXpress8.ImageX.Adjust"/> 
	/// performed on the image.
	/// </summary>
	public enum AdjustType: int
	{
		/// <summary>
		/// As percentage of current values.
		/// </summary>
		AsPercent = 0,

		/// <summary>
		/// Absolute in output units.
		/// </summary>
		InUnits = 1
	}
}
