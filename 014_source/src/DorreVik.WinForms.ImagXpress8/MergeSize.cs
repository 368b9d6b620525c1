using System;

namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the different merging sizes used in the 
	/// <see cref="ImageXView.Merge(Int32, Int32)"/> method.
	/// </summary>
	public enum MergeSize : int
	{
		/// <summary>
		/// Crop takes the image specified in the method's parameter and positions it within 
		/// the extents of the <see cref="ImageXView">ImageXView</see> control.  
		/// Both images (the existing <see cref="ImageXView">ImageXView</see> image and the image coming in for the merge) are the same size, 
		/// and are positioned next to each other in the order specified in the method's parameter.
		/// </summary>
		Crop = 0,

		/// <summary>
		/// ResizeArea resizes the images to fit into the <see cref="ImageXView">ImageXView</see> 
		/// control disregarding aspect ratio.
		/// </summary>
		ResizeArea = 1,
		
		/// <summary>
		/// ResizeImage resizes the images to fit into the <see cref="ImageXView">ImageXView</see> 
		/// control maintaining aspect ratio.
		/// </summary>
		ResizeImage = 2,

		/// <summary>
		/// Tile positions the image specified in the method's parameter consecutively
		/// after the <see cref="ImageXView">ImageXView</see> image. They are then tiled
		/// from left to right across the display area until both 
		/// images have been completely positioned. 
		/// </summary>
		TileImage = 3
	}	
}
