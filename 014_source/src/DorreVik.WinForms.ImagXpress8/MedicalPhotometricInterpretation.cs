namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Defines the different interpretations for the photometric interpretation field.
	/// This field specifies the intended interpretation of the image data,
	/// e.g., RGB, monochrome, CMYK.
	/// </summary>
	public enum MedicalPhotometricInterpretation : int
	{
		/// <summary>
		/// Minimum is displayed as white and Max as black
		/// </summary>
		Monochrome1 = 0,

		/// <summary>
		/// Minimum is displayed as black and Max as white. 
		/// </summary>
		Monochrome2 = 1
	}	
}
