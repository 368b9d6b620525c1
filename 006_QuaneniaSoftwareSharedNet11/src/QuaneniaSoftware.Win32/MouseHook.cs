using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.Win32 {

	/// <summary>
	/// Reports the mouse messages of the application's windows to a callback while it is installed.
	/// </summary>
	/// <remarks>
	/// The hook is an application message filter on the thread that creates it, so it sees the mouse messages of the
	/// application's own windows (which is what a popup needs to close itself when the user clicks elsewhere); it works the
	/// same on Windows and under Mono.
	/// </remarks>
	public class MouseHook : IMessageFilter, IDisposable {

		private IMouseHookCallback callback;

		/// <summary>
		/// Initializes a new instance of the <see cref="MouseHook"/> class and installs it.
		/// </summary>
		/// <param name="callback">The <see cref="IMouseHookCallback"/> that is notified of mouse messages.</param>
		public MouseHook(IMouseHookCallback callback) {
			this.callback = callback;
			// The filter joins the message loop of the current thread, so the hook must be created
			// on the UI thread whose windows it watches.
			Application.AddMessageFilter(this);
		}

		/// <summary>
		/// Uninstalls the hook.
		/// </summary>
		public void Dispose() {
			// Clearing the callback makes a second Dispose do nothing and stops any message that
			// is already queued from reaching the callback.
			if (this.callback != null) {
				Application.RemoveMessageFilter(this);
				this.callback = null;
			}
		}

		/// <summary>
		/// Passes mouse messages to the callback; the messages are never consumed.
		/// </summary>
		bool IMessageFilter.PreFilterMessage(ref Message m) {
			// WM_NCMOUSEMOVE..WM_NCXBUTTONDBLCLK and WM_MOUSEMOVE..WM_MOUSEHWHEEL
			if ((this.callback != null) && (((m.Msg >= 0x00A0) && (m.Msg <= 0x00AD)) || ((m.Msg >= 0x0200) && (m.Msg <= 0x020E))))
				this.callback.OnMouseHookEvent(new MouseHookEventArgs(m.Msg, Control.MousePosition));
			// Returning false lets the message reach its window; returning true would swallow the
			// user's clicks. The position passed on is the cursor's screen position, not the
			// message's own coordinates.
			return false;
		}

	}

}
