using System;

namespace DorreVik.WinForms.BarcodeXpress5
{
	/// <summary>
	/// Writer class definition
	/// </summary>
	/// <remarks>
	/// The barcode writers create barcode images with the barcode instance of a BarcodeXpress component.
	/// </remarks>
	public class Writer : IDisposable
	{
		internal IntPtr BarcodeId = IntPtr.Zero;

		/// <summary>
		/// Writer class constructor.
		/// </summary>
		/// <param name="barcodeXpress">The BarcodeXpress component the writer works with.</param>
		public Writer( BarcodeXpress barcodeXpress )
		{
			// The handle is copied when the writer is made, so it is the instance the component
			// holds at that moment.
			BarcodeId = barcodeXpress.BarcodeId;
		}

		/// <summary>
		/// Releases the writer; the barcode instance stays with its BarcodeXpress component.
		/// </summary>
		public void Dispose()
		{
			// Only this copy is cleared; the native instance is left to the BarcodeXpress
			// component.
			BarcodeId = IntPtr.Zero;
			GC.SuppressFinalize( this );
		}
	}
}
