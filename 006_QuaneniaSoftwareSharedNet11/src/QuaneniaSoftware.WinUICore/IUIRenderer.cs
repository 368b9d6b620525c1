using System;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents an object that draws user interface elements.
	/// </summary>
	public interface IUIRenderer {

		/// <summary>
		/// Occurs when a property of the renderer has changed, so that what it drew must be drawn again.
		/// </summary>
		event EventHandler PropertyChanged;

	}

}
