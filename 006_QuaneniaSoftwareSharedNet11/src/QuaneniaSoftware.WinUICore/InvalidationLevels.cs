namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Enumerates how much of a user interface control must be refreshed after a change.
	/// </summary>
	public enum InvalidationLevels {

		/// <summary>
		/// The geometry, the rendering and the layout of the elements must be refreshed.
		/// </summary>
		GeometryRenderLayout,

		/// <summary>
		/// The renderer has changed, so everything it drew and measured must be refreshed.
		/// </summary>
		Renderer,

		/// <summary>
		/// Everything must be refreshed.
		/// </summary>
		All,

	}

}
