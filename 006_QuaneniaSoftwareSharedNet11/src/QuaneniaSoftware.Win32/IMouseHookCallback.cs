namespace QuaneniaSoftware.Win32 {

	/// <summary>
	/// Receives the mouse messages reported by a <see cref="MouseHook"/>.
	/// </summary>
	public interface IMouseHookCallback {

		/// <summary>
		/// Occurs when the hook sees a mouse message.
		/// </summary>
		/// <param name="e">A <see cref="MouseHookEventArgs"/> that contains the event data.</param>
		void OnMouseHookEvent(MouseHookEventArgs e);

	}

}
