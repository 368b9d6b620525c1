namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents an object that creates the shared default renderer of a renderer type.
	/// </summary>
	public interface IUIRendererFactory {

		/// <summary>
		/// Creates a renderer.
		/// </summary>
		/// <returns>The new <see cref="IUIRenderer"/>.</returns>
		IUIRenderer CreateRenderer();

	}

}
