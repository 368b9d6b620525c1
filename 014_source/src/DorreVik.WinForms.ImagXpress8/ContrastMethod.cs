namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the contrast method.
	/// </summary>
	public enum ContrastMethod: int
	{
		/// <summary>
		/// Default method.
		/// </summary>
		DefaultContrast = 0,

		/// <summary>
		/// Compatible with ImageXView. Used internally.
		/// </summary>
		ViewCompatibleContrast = 1
	}	
}
