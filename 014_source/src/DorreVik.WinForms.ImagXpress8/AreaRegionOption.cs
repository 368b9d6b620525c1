namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Defines the different Cropping options to be considered by the
	/// <see cref="ImageX.Crop(DorreVik.WinForms.ImagXpress8.Region)"/> method.
	/// </summary>
	public enum AreaRegionOption: int
	{		
		/// <summary>
		/// No areas to be calculated. The entire image is included in the 
		/// <see cref="ImageX.Crop()"/> method.
		/// </summary>
		None = 0,

		/// <summary>
		/// Only areas of "true" will be considered in the 
		/// <see cref="ImageX.Crop()"/> method.
		/// </summary>
		Area = 1,

		/// <summary>
		/// Only areas of "false" will be considered in the 
		/// <see cref="ImageX.Crop()"/> method.
		/// </summary>
		Region = 2 		
		
	}	
}
