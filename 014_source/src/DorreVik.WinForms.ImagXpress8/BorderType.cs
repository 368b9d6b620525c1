namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the type of Border to be displayed around the 
	/// the ImageXView control.
	/// </summary>
	public enum BorderType: int
	{
		/// <summary>
		/// The ImageXView has no border.
		/// </summary>
		None = 0,

		/// <summary>
		/// The ImageXView displays with an Inset border.
		/// </summary>
		Inset = 1,

		/// <summary>
		/// The ImageXView displays with a Raised border.
		/// </summary>
		Raised = 2,

		/// <summary>
		/// The ImageXView displays with a Flat border.
		/// </summary>
		Flat = 3,

		/// <summary>
		/// The ImageXView displays with a Raised 
		/// extended border which is used for resizing.
		/// </summary>
		RaisedResizer = 4,

		/// <summary>
		/// The ImageXView displays with an Inset 
		/// extended border which is used for resizing.
		/// </summary>
		InsetResizer = 5,

		/// <summary>
		/// The ImageXView displays with a thick Inset 
		/// extended border which is used for resizing.
		/// </summary>
		InsetThickResizer = 6
	}	
}
