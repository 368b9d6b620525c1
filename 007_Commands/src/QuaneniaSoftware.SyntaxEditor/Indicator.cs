namespace QuaneniaSoftware.SyntaxEditor
{

/// <summary>
/// Represents a decorator that is attached to a document, such as a breakpoint indicator.
/// </summary>
	public abstract class Indicator
	{
	
		// Member variables
		private bool   _canNavigateTo = true;
		private string _name;
		private object  _tag;

	/// <summary>
	/// Initializes a new instance of the Indicator class.
	/// </summary>
	/// <param name="name">The name that uniquely identifies the indicator.</param>
		public Indicator(string name)
			: base()
		{
			_name = name;
		}

	/// <summary>
	/// Gets a value indicating whether the indicator is considered in navigation contexts.
	/// </summary>
	/// <value><b>true</b> if the indicator is considered in navigation contexts; otherwise, <b>false</b>.</value>
		public bool CanNavigateTo 
		{
			get 
			{
				return _canNavigateTo;
			}
			set 
			{
				_canNavigateTo = value;
			}
		}

	/// <summary>
	/// Gets the display priority loaded from the underlying <see cref="SpanIndicatorLayer" />.
	/// </summary>
	public abstract int DisplayPriority {get;}

	/// <summary>
	/// Draws the glyph.
	/// </summary>
	/// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
	/// <param name="bounds">The bounds of the drawing region.</param>
	public abstract void DrawGlyph(System.Windows.Forms.PaintEventArgs e, System.Drawing.Rectangle bounds);
	
	/// <summary>
	/// Gets a value indicating whether the indicator will change the font or forecolor.
	/// </summary>
	public abstract bool HasFontChange {get;}
	
	/// <summary>
	/// Gets a value indicating whether the indicator has a glyph.
	/// </summary>
	public abstract bool HasGlyph {get;}

	/// <summary>
	/// Gets a value indicating whether the indicator is bound to a document via <see cref="SpanIndicatorLayer" /> and <see cref="SpanIndicatorLayerCollection" />.
	/// </summary>
	public abstract bool IsBound {get;}

	/// <summary>
	/// Gets the unique name of the indicator.
	/// </summary>
		public string Name {get {return _name;}}
	
	/// <summary>
	/// Gets or sets the data associated with the indicator.
	/// </summary>
		public object Tag 
		{
			get 
			{
				return _tag;
			}
			set 
			{
				_tag = value;
			}
		}
	
	
		// Internal Class Members
		// ======================================================================

	/// <summary>
	/// Provides a default sorting routine for indicator instances.
	/// </summary>
		internal class DisplayPriorityComparer : System.Collections.IComparer
		{
			public int Compare(object x, object y) 
			{
				return ((Indicator)x).DisplayPriority.CompareTo(((Indicator)y).DisplayPriority);
			}
		}
	
	}

}
