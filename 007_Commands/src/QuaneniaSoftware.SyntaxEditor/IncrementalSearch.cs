namespace QuaneniaSoftware.SyntaxEditor
{

	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Represents the incremental search of an <see cref="EditorView"/>: once started, each typed character extends the
	/// find text and the next match is selected; Backspace shortens the text, the search keys look for the next match,
	/// and any other key ends the search.
	/// </summary>
	public class IncrementalSearch : ISyntaxEditorListener
	{

		// Member variables
		private EditorView         _view;
		private bool               _active;
		/// <summary>
		/// Grows by one character per typed key and shrinks on Backspace; it always matches text in
		/// the document, except while it is empty.
		/// </summary>
		private string             _findText = String.Empty;
		private bool               _searchUp;
		/// <summary>
		/// Offset where the current match begins. Search(false) restarts from here, so a longer
		/// find text refines the same match instead of skipping past it.
		/// </summary>
		private int                _startOffset;
		private FindReplaceOptions _options = new FindReplaceOptions();

		/// <summary>
		/// Initializes a new instance of the <c>IncrementalSearch</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> that is searched.</param>
		internal IncrementalSearch(EditorView view)
		{
			_view = view;
		}

		/// <summary>
		/// Gets whether the incremental search is running.
		/// </summary>
		public bool Active {get {return _active;}}

		/// <summary>
		/// Gets the text that is searched for.
		/// </summary>
		public string FindText {get {return _findText;}}

		/// <summary>
		/// Gets whether the search runs towards the start of the document.
		/// </summary>
		public bool SearchUp {get {return _searchUp;}}

		/// <summary>
		/// Starts the incremental search, or, if it runs, finds the next match in the specified direction.
		/// </summary>
		/// <param name="searchUp">Whether to search towards the start of the document.</param>
		public void PerformSearch(bool searchUp)
		{
			// Set even while the search runs, so pressing the reverse search key turns the
			// direction for the next match.
			_searchUp = searchUp;
			// The first call only enters search mode with an empty find text; nothing is searched
			// until a character is typed.
			if (!_active)
			{
				_active = true;
				_findText = String.Empty;
				_startOffset = _view.Selection.FirstOffset;
				// Paired with UntrackFormActivation in Stop; every start must be matched by
				// exactly one Stop.
				_view.SyntaxEditor.TrackFormActivation(this);
				this.RaiseEvent(true);
				return;
			}
			// With an empty find text there is nothing to look for, so the key press only sets the
			// direction.
			if (_findText.Length > 0)
				this.Search(true);
		}

		/// <summary>
		/// Ends the incremental search.
		/// </summary>
		public void Stop()
		{
			// Mouse down, focus loss, a view change and Deactivate all call Stop, so this guard
			// keeps the untracking and the event from running twice.
			if (!_active)
				return;
			_active = false;
			_view.SyntaxEditor.UntrackFormActivation(this);
			this.RaiseEvent(false);
		}

		/// <summary>
		/// Selects the next match of the find text.
		/// </summary>
		/// <param name="next">Whether to search after the current match (otherwise at its start).</param>
		private bool Search(bool next)
		{
			_options.FindText = _findText;
			_options.SearchUp = _searchUp;
			if (!next)
				_view.Selection.SelectRange(new TextRange(_searchUp ? _startOffset + _findText.Length : _startOffset));
			bool found = (_view.FindReplace.Find(_options).Count > 0);
			if (found)
				_startOffset = _view.Selection.FirstOffset;
			// Raised whether or not a match was found, so handlers always see the current find
			// text.
			this.RaiseEvent(true);
			return found;
		}

		/// <summary>
		/// Shows the cursor of the search direction, or the normal one once it ends, and raises the
		/// <see cref="SyntaxEditor.IncrementalSearch"/> event.
		/// </summary>
		private void RaiseEvent(bool active)
		{
			_view.SyntaxEditor.UpdateCursor();
			_view.SyntaxEditor.OnIncrementalSearch(new IncrementalSearchEventArgs(active, _findText, _searchUp));
		}

		/// <summary>
		/// Backspace and printable characters are consumed. The two incremental search commands
		/// pass through so they reach PerformSearch. Any other key stops the search and still acts
		/// on the editor, except Escape, which is consumed.
		/// </summary>
		void ISyntaxEditorListener.OnContextKeyTyping(KeyTypingEventArgs e)
		{
			if (!_active)
				return;
			if (e.KeyData == Keys.Back)
			{
				if (_findText.Length > 0)
				{
					_findText = _findText.Substring(0, _findText.Length - 1);
					this.Search(false);
				}
				// Consumed even when the find text is empty, so Backspace never deletes document
				// text during a search.
				e.Cancel = true;
			}
			else if ((e.KeyData == Keys.None) && (!Char.IsControl(e.KeyChar)))
			{
				_findText += e.KeyChar;
				// A character that gives no match is dropped again: if "fo" matches but no "fox"
				// exists, typing "x" leaves "fo".
				if (!this.Search(false))
					_findText = _findText.Substring(0, _findText.Length - 1);
				e.Cancel = true;
			}
			else if ((e.Command is Commands.IncrementalSearchCommand) || (e.Command is Commands.ReverseIncrementalSearchCommand))
				return;
			else
			{
				this.Stop();
				if (e.KeyData == Keys.Escape)
					e.Cancel = true;
			}
		}

		bool ISyntaxEditorListener.HandleMouseDown(MouseEventArgs e)
		{
			this.Stop();
			// Returning false lets the click go on to the editor after the search ends.
			return false;
		}

		bool ISyntaxEditorListener.HandleMouseWheel(MouseEventArgs e)
		{
			return false;
		}

		bool ISyntaxEditorListener.OnViewMouseHover(EditorViewMouseEventArgs e)
		{
			return false;
		}

		void ISyntaxEditorListener.HandleLostFocus(EventArgs e)
		{
			this.Stop();
		}

		void ISyntaxEditorListener.OnSelectionChanged(SelectionEventArgs e)
		{
		}

		void ISyntaxEditorListener.OnDocumentTextChanging(DocumentModificationEventArgs e)
		{
		}

		void ISyntaxEditorListener.OnSelectedViewChanged(EventArgs e)
		{
			this.Stop();
		}

		bool ISyntaxEditorListener.IsActive()
		{
			return _active;
		}

		void ISyntaxEditorListener.Deactivate()
		{
			this.Stop();
		}

		bool ISyntaxEditorListener.IsFormDeactivationMonitored()
		{
			return false;
		}

	}

	/// <summary>
	/// Provides data for the <see cref="SyntaxEditor.IncrementalSearch"/> event.
	/// </summary>
	public class IncrementalSearchEventArgs : EventArgs
	{

		// Member variables
		private bool   _active;
		private string _findText;
		private bool   _searchUp;

		/// <summary>
		/// Initializes a new instance of the <c>IncrementalSearchEventArgs</c> class.
		/// </summary>
		/// <param name="active">Whether the incremental search is running.</param>
		/// <param name="findText">The text that is searched for.</param>
		/// <param name="searchUp">Whether the search runs towards the start of the document.</param>
		public IncrementalSearchEventArgs(bool active, string findText, bool searchUp)
		{
			_active = active;
			_findText = findText;
			_searchUp = searchUp;
		}

		/// <summary>Gets whether the incremental search is running.</summary>
		public bool Active {get {return _active;}}

		/// <summary>Gets the text that is searched for.</summary>
		public string FindText {get {return _findText;}}

		/// <summary>Gets whether the search runs towards the start of the document.</summary>
		public bool SearchUp {get {return _searchUp;}}

	}

}
