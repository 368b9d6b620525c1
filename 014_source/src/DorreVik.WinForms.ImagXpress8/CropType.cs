using System;

namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the different AutoCrop options to use in the
	/// <see cref="ImageX.AutoCrop(DorreVik.WinForms.ImagXpress8.CropType,Int32)"/>
	/// method.
	/// </summary>
	public enum CropType: int
	{		
		/// <summary>
		/// When this option is selected, the ImageXpress automatically chooses the background
		/// color to use as the border to crop.  If no background color is set,
		/// the ImageXpress uses white as the color.  This is the default option,
		/// CropBorderType = IX_CROP_BORDERTYPE_BACKGROUND.
		/// </summary>		
		CropBorderBackgroundColor = 0,

		/// <summary>
		/// When the Auto Crop function completes, the white background and
		/// the adjacent rows and columns matching the foreground color are
		/// removed. 
		/// </summary>		
		CropBorderForegroundColor = 1,
		
		/// <summary>
		/// When this option is selected, the ImageXpress uses black as the
		/// border color to automatically crop.
		/// </summary>		
		CropBorderBlackColor = 2,

		/// <summary>
		/// When this option is selected, the ImageXpress uses white as the
		/// border color to automatically crop.
		/// </summary>		
		CropBorderWhiteColor = 3
		
	} 
			
}
