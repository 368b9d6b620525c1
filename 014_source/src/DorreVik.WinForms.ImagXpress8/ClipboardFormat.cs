using System.Drawing;
using System.Windows.Forms;

namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the clipboard formats that is used on a clipboard operation.
	/// </summary>
	public enum ClipboardFormat: int
	{
		/// <summary>
		/// Specifies clipboard format as CF_DIB. Contains a device-independent bitmap in packed-DIB format. 
		/// </summary>
		Dib = 0,

		/// <summary>
		/// Specifies clipboard format as .Net Bitmap class.
		/// </summary>
		Bitmap = 1,

		/// <summary>
		/// Internal use. Do not use.
		/// </summary>
		All = 2
	}
	
}
