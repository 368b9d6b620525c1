using System;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Enumerates the states in which a user interface element is drawn.
	/// </summary>
	[Flags]
	public enum UIElementDrawState {

		/// <summary>
		/// The element is drawn normally.
		/// </summary>
		None = 0x0000,

		/// <summary>
		/// The mouse is over the element.  This member is a bit field (1).
		/// </summary>
		Hot = 0x0001,

		/// <summary>
		/// The element is pressed.  This member is a bit field (2).
		/// </summary>
		Pressed = 0x0002,

		/// <summary>
		/// The element is disabled.  This member is a bit field (4).
		/// </summary>
		Disabled = 0x0004,

		/// <summary>
		/// The element is checked.  This member is a bit field (8).
		/// </summary>
		Checked = 0x0008,

	}

}
