namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// The default attributes of the button tool (those of BaseToolbarDefaults)
	/// </summary>
	public class ButtonToolbarDefaults : BaseToolbarDefaults
	{
	}

	/// <summary>
	/// The default attributes of the image tool (those of BaseToolbarDefaults)
	/// </summary>
	public class ImageToolbarDefaults : BaseToolbarDefaults
	{
	}
}
