using System;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Enumerates the kinds of change that cause a user interface control to be invalidated.
	/// </summary>
	[Flags]
	public enum InvalidationTypes {

		/// <summary>
		/// Only the control itself changed.  This member is a bit field (1).
		/// </summary>
		OnlyThis = 0x0001,

		/// <summary>
		/// A property of the object model changed.  This member is a bit field (2).
		/// </summary>
		ObjectModel = 0x0002,

		/// <summary>
		/// The structure (the child elements) changed.  This member is a bit field (4).
		/// </summary>
		Structural = 0x0004,

		/// <summary>
		/// The layout is updated and the control is painted at once, not when the next paint message arrives.  This member is a bit field (8).
		/// </summary>
		SyncLayoutAndRender = 0x0008,

	}

}
