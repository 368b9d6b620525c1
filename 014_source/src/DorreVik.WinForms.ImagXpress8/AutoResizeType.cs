namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the type of AutoResize that occurs to change the size of the image to fit the view's 
	/// display area in VB, when one or more images are loaded into the view's cached image collection. 
	/// </summary>
	public enum AutoResizeType: int
	{
		/// <summary>
		/// Images larger than the display area are cropped to the size of the display area. 
		/// Images smaller than the display area are displayed at their normal size.
		/// </summary>
		CropImageToControl = 0,
		
		/// <summary>
		/// Use this property to resize the ImageXView control instance to fit the size of the image.
		/// </summary>
		ResizeControl = 1,

		/// <summary>
		/// Resize the image to fit the display area of the image view.
		/// </summary>
		ResizeImage = 2,		
		
		/// <summary>
		/// Tile the image across the entire surface of the ImageXView control.		
		/// </summary>
		TileImage = 3,

		/// <summary>
		/// Resize the image to fit the display area of the image view, but make sure that aspect ratio is maintained.
		/// </summary>
		BestFit = 4,

		/// <summary>
		/// Crop the image to the ImageXView control's dimensions.
		/// </summary> 
		CropImage = 5,

		/// <summary>
		/// If the width of the image is greater that the width of the ImageXView control, shrink the 
		/// image's width down to the width of the ImageXView control. If the width of the image is 
		/// smaller than the ImageXView control, increase the width of the image until it reaches the 
		/// width of the control. The height of the image is increased or reduced to maintain the aspect ratio.
		/// </summary>
		FitWidth = 6,

		/// <summary>
		/// If the height of the image is greater that the height of the ImageXView control, shrink 
		/// the image's height down to the height of the ImageXView control. If the height of the image 
		/// is smaller than the ImageXView control, increase the height of the image until it reaches 
		/// the height of the control. The width of the image is increased or reduced to maintain the 
		/// aspect ratio.
		/// </summary>
		FitHeight = 7
	}
}
