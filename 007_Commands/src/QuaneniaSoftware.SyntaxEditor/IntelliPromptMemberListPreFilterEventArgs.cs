namespace QuaneniaSoftware.SyntaxEditor
{

/// <summary>
/// Provides data for the <see cref="SyntaxEditor.IntelliPromptMemberListPreFilter" /> event.
/// </summary>
	public class IntelliPromptMemberListPreFilterEventArgs : System.EventArgs
	{
	
		// Member Variables
		private object _context;
		private System.Collections.Hashtable _items;
		private SyntaxEditor _syntaxEditor;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListPreFilterEventArgs" /> class.
		/// </summary>
		/// <param name="syntaxEditor">A reference to a <see cref="SyntaxEditor" /> object.</param>
		/// <param name="context">The shared context of the IntelliPrompt completion item list.</param>
		/// <param name="items"> The hashtable of item objects representing the items in the completion item list.</param>
		public IntelliPromptMemberListPreFilterEventArgs(SyntaxEditor syntaxEditor, object context, System.Collections.Hashtable items)
		{
			_syntaxEditor = syntaxEditor;
			_context = context;
			_items = items;
		}
		
		/// <summary>
		/// Gets the shared context of the IntelliPrompt completion item list.
		/// </summary>
		/// <value>An <see cref="object" /> that represents the shared context of the IntelliPrompt completion item list.</value>
		public object Context 
		{
			get {return _context;}
		}
		
		/// <summary>
		/// Gets the collection of items being displayed in the current completion item list.
		/// </summary>
		/// <value>An <see cref="System.Collections.Hashtable" /> that represents the collection of items being displayed in the current completion item list.</value>
		public System.Collections.Hashtable Items 
		{
			get {return _items;}
		}

		/// <summary>
		/// Gets a reference to the <see cref="SyntaxEditor" /> used to raise the event.
		/// </summary>
		/// <value>A <see cref="SyntaxEditor" /> object used to raise the event.</value>
		public SyntaxEditor SyntaxEditor 
		{
			get {return _syntaxEditor;}
		}
			
	}
	
}
