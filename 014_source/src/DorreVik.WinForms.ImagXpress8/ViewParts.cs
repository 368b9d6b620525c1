namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// The rubberband (selection rectangle) of an ImageXView.
	/// </summary>
	public class Rubberband
	{
		/// <summary>
		/// Internal constructor: only this assembly creates instances, so users reach it through
		/// the view.
		/// </summary>
		internal Rubberband()
		{
		}
	}

	/// <summary>
	/// The sprite overlay of an ImageXView.
	/// </summary>
	public class Sprite
	{
		internal Sprite()
		{
		}
	}

	/// <summary>
	/// The toolbar of an ImageXView.
	/// </summary>
	public class Toolbar
	{
		internal Toolbar()
		{
		}
	}
}
