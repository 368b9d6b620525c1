using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.Drawing {
    
	/// <summary>
	/// Defines an interface for a class that provides double-buffering.
	/// </summary>
	public interface IDoubleBufferCanvas : IDisposable {

		#region Properties
		
	    /// <summary>
		/// Gets a <see cref="Graphics"/> to draw in.
	    /// </summary>
		Graphics Graphics { get; }
	
		#endregion

		#region Methods
		#region Copy
		
		/// <summary>
		/// Copies part of the memory buffer onto the screen.
		/// </summary>
		/// <param name="sourceRect">A <see cref="Rectangle"/> containing the region to be copied.</param>
		/// <param name="destLocation">A <see cref="Point"/> containing the location on the screen to be drawn to.</param>
		void Copy(Rectangle sourceRect, Point destLocation);

		#endregion

		#region Flush
		
		/// <summary>
		/// Flushes drawing to the screen.
		/// </summary>
		void Flush();

		#endregion

		#region Invert
		
		/// <summary>
		/// Inverts the display within the specified region.
		/// </summary>
		/// <param name="bounds">A <see cref="Rectangle"/> containing the region to be inverted.</param>
		void Invert(Rectangle bounds);
	
		#endregion

		#region PrepareGraphics
		
		/// <summary>
		/// Creates a buffer and prepares it for drawing.
		/// </summary>
		/// <param name="e">The <see cref="PaintEventArgs"/> for the current paint event.</param>
		void PrepareGraphics(PaintEventArgs e);

		#endregion

		#region Reset
		
		/// <summary>
		/// Resets the memory buffer to contain what was on the screen when the paint event started.
		/// </summary>
		void Reset();

		#endregion
		#endregion
	}
}
