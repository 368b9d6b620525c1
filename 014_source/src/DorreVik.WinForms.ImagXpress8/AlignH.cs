namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the way Strings are displayed horizontally on the TextImage.
	/// </summary>
	public enum AlignHorizontal: int
	{
		/// <summary>
		/// Aligns the text left on the Panel.
		/// </summary>		
		Left = 0,

		/// <summary>
		/// Aligns the text centered in the middle of the Panel.
		/// </summary>		
		Center = 1,

		/// <summary>
		/// Aligns the text right on the Panel.
		/// </summary>		
		Right = 2
	}
	
	/// <summary>
	/// Specifies the way Strings are displayed vertically on the TextImage.
	/// </summary>
	public enum AlignVertical: int
	{
		/// <summary>
		/// Aligns the text at the top of the Panel.
		/// </summary>		
		Top = 0,

		/// <summary>
		/// Aligns the text centered vertically on the Panel.
		/// </summary>		
		Center = 1,

		/// <summary>
		/// Aligns the text at the bottom of the Panel.
		/// </summary>		
		Bottom = 2
	}

}
