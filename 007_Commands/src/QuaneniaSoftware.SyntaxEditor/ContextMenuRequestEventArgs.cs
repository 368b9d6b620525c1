using System;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides data for the <see cref="SyntaxEditor.ContextMenuRequested"/> event.
	/// </summary>
	public class ContextMenuRequestEventArgs : EventArgs {

		/// <summary>
		/// Set once in the constructor and exposed read-only, so handlers cannot change what
		/// another handler sees.
		/// </summary>
		private Point location;
		private Point mouseLocation;
		private bool fromMouse;

		/// <summary>
		/// Initializes a new instance of the <c>ContextMenuRequestEventArgs</c> class.
		/// </summary>
		/// <param name="location">The client location at which the menu is shown.</param>
		/// <param name="mouseLocation">The client location of the mouse.</param>
		/// <param name="fromMouse">Whether the menu was requested with the mouse.</param>
		public ContextMenuRequestEventArgs(Point location, Point mouseLocation, bool fromMouse) {
			// The two points are stored as given and nothing checks that they agree, so a keyboard
			// request can carry a menu location away from the mouse.
			this.location = location;
			this.mouseLocation = mouseLocation;
			this.fromMouse = fromMouse;
		}

		/// <summary>
		/// Gets the client location at which the menu is shown.
		/// </summary>
		public Point Location {
			get { return location; }
		}

		/// <summary>
		/// Gets the client location of the mouse.
		/// </summary>
		public Point MouseLocation {
			get { return mouseLocation; }
		}

		/// <summary>
		/// Gets whether the menu was requested with the mouse (otherwise with the keyboard).
		/// </summary>
		public bool FromMouse {
			get { return fromMouse; }
		}

	}

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.ContextMenuRequested"/> event.
	/// </summary>
	public delegate void ContextMenuRequestEventHandler(object sender, ContextMenuRequestEventArgs e);

}
