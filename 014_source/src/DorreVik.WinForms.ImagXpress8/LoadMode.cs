using System;

namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the type of buffer used with the image.
	/// </summary>
	public enum LoadMode: int
	{
		/// <summary>
		/// Uses default input buffers allocated by the ImagXpress Control.
		/// </summary>
		Normal = 0,

		/// <summary>
		/// The image to load has been defined and stored in a Buffer or FileRaw.
		/// </summary>
		Raw = 1
	}  
}
