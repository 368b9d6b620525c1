namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the type of <see cref="DorreVik.WinForms.ImagXpress8.ImageX.Deskew(DorreVik.WinForms.ImagXpress8.DeskewType)"/>
	/// performed on the image.
	/// </summary>
	public enum DeskewType: int
	{
		/// <summary>
		/// Use normal method.
		/// </summary>
		Normal = 0,

		/// <summary>
		/// Use AdjustSize method.
		/// </summary>
		AdjustSize = 1,

		/// <summary>
		/// Use PreserveCrop method.
		/// </summary>
		PreserveCrop = 2,

		/// <summary>
		/// Use PreserveResize method.
		/// </summary>
		PreserveResize = 3,

		/// <summary>
		/// Use PhotoCrop method.
		/// </summary>
		PhotoCrop = 4
	}
	
}
