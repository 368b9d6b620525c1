namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies RGB color model type used in ApplyJointColorLookupTable.
	/// </summary>
	public enum JoinType: int
	{
		/// <summary>
		/// Cmyk here is 3, not ColorSpace.Cmyk's 1, so do not cast between them.
		/// </summary>
		Rgb = 0,

		Hsl = 1,

		Cmy = 2,

		Cmyk = 3,

		Argb = 4
	}
	
}
