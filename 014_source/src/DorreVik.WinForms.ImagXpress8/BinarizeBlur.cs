namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the <see cref="DorreVik.WinForms.ImagXpress8.ImageX.Binarize(float,float,DorreVik.WinForms.ImagXpress8.BinarizeMode,DorreVik.WinForms.ImagXpress8.BinarizeBlur)"/> 
	/// blur level to use in the binarization process.
	/// </summary>
	public enum BinarizeBlur: int
	{
		/// <summary>
		/// No blurring is done, for best results with high resolution faxes.
		/// </summary>
		NoBlur = 0,

		/// <summary>
		/// Value 1, between NoBlur and Smart. These numbers are the enum's contract, so reordering
		/// the members must not renumber them.
		/// </summary>
		Gaussian = 1,

		/// <summary>
		/// Blurring is smartly applied (constainting so as to not loose details at text edges, 
		/// but blur areas of the image where the edges do not exist).  Should be used 
		/// with low resolution fax images (most common) that contain text or graphics.  
		/// Significant improvements are shown with low contrast text as well as graphics.
		/// </summary>
		Smart = 2
	}
}
