using System;

namespace QuaneniaSoftware.WinUICore.Input {

	/// <summary>
	/// Enumerates the combinations of modifier keys that can be pressed.  Each combination is a bit of its own, so a
	/// <see cref="QuaneniaSoftware.WinUICore.Commands.KeyBinding"/> can accept several combinations (for example <c>None | Shift</c>).
	/// </summary>
	[Flags]
	public enum ModifierKeys {

		/// <summary>
		/// No modifier key is pressed.  This member is a bit field (1).
		/// </summary>
		None = 0x0001,

		/// <summary>
		/// Only the SHIFT key is pressed.  This member is a bit field (2).
		/// </summary>
		Shift = 0x0002,

		/// <summary>
		/// Only the CTRL key is pressed.  This member is a bit field (4).
		/// </summary>
		Control = 0x0004,

		/// <summary>
		/// The CTRL and SHIFT keys are pressed.  This member is a bit field (8).
		/// </summary>
		ControlShift = 0x0008,

		/// <summary>
		/// The SHIFT and ALT keys are pressed.  This member is a bit field (16).
		/// </summary>
		ShiftAlt = 0x0010,

		/// <summary>
		/// The CTRL, SHIFT and ALT keys are pressed.  This member is a bit field (32).
		/// </summary>
		ControlShiftAlt = 0x0020,

		/// <summary>
		/// Any other combination (ALT alone, or CTRL and ALT).  This member is a bit field (64).
		/// </summary>
		Other = 0x0040,

	}

}
