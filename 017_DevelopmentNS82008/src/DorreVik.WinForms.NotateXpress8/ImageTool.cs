namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// An image annotation; NotateXpress makes one for each image element the worker reports
	/// </summary>
	public class ImageTool : Element
	{
	}
}
