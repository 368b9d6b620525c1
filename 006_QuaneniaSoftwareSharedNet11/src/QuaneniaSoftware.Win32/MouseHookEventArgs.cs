using System;
using System.Drawing;

namespace QuaneniaSoftware.Win32 {

	/// <summary>
	/// Provides the data of a mouse message reported by a <see cref="MouseHook"/>.
	/// </summary>
	public class MouseHookEventArgs : EventArgs {

		private int		message;
		private Point	position;

		/// <summary>
		/// Initializes a new instance of the <see cref="MouseHookEventArgs"/> class.
		/// </summary>
		/// <param name="message">The window message (such as <c>WM_LBUTTONDOWN</c>).</param>
		/// <param name="position">The position of the mouse, in screen coordinates.</param>
		public MouseHookEventArgs(int message, Point position) {
			// The values are fixed at construction; the position is in screen coordinates as read
			// when the message was filtered.
			this.message = message;
			this.position = position;
		}

		/// <summary>
		/// Gets the window message.
		/// </summary>
		/// <value>The window message.</value>
		public int Message {
			get {
				return this.message;
			}
		}

		/// <summary>
		/// Gets the position of the mouse, in screen coordinates.
		/// </summary>
		/// <value>The position of the mouse.</value>
		public Point Position {
			get {
				return this.position;
			}
		}

	}

}
