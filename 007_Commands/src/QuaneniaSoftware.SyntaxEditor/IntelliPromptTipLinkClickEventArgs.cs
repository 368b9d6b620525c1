namespace QuaneniaSoftware.SyntaxEditor
{

/// <summary>
/// Provides data for the <see cref="SyntaxEditor.IntelliPromptTipLinkClick" /> event.
/// </summary>
	public class IntelliPromptTipLinkClickEventArgs : System.EventArgs
	{
	
	    private string _href;
	    
        /// <summary>
        /// Initializes a new instance of the <see cref="IntelliPromptTipLinkClickEventArgs" /> class.
        /// </summary>
        /// <param name="hRef">The HREF for the link.</param>
        public IntelliPromptTipLinkClickEventArgs(string hRef)
        {
            _href = hRef;
        }
	
        /// <summary>
        /// Gets the HREF for the link.
        /// </summary>
        /// <value>A <see cref="string" /> containing the HREF for the link.</value>
        public string HRef
        {
            get{return _href;}
        }
    
	}
	
}
