namespace QuaneniaSoftware.SyntaxEditor
{

	using System.Drawing;

/// <summary>
/// Provides data for the <see cref="SyntaxEditor.IntelliPromptTipImageRequested" /> event.
/// </summary>
	public class IntelliPromptTipImageRequestedEventArgs : System.EventArgs
	{
	
		// Member variables
		private Image _image;
		private string _source;
		
   /// <summary>
	/// Initializes a new instance of the <see cref="IntelliPromptTipImageRequestedEventArgs" /> class.
	/// </summary>
	/// <param name="source">A value of an IMG element's SRC attribute.</param>
		public IntelliPromptTipImageRequestedEventArgs(string source)
		{
			_source = source;
		}
		
		/// <summary>
		/// Gets a value indicating the Image object to display.
		/// </summary>
		public Image Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
			}
		}

   /// <summary>
	/// Gets the source of the image.
	/// </summary>
   /// <value>A <see cref="string" /> identifying the source of the image.</value>
		public string Source
		{
			get
			{
				return _source;
			}
		}

	}
	
}
