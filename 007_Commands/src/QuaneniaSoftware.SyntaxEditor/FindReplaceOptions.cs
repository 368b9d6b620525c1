namespace QuaneniaSoftware.SyntaxEditor
{

	using System;

	/// <summary>
	/// Represents the options of a find or replace operation.
	/// </summary>
	public class FindReplaceOptions
	{

		// Member variables
		private string                _findText = String.Empty;
		/// <summary>
		/// Both texts start empty, and the FindText and ReplaceText setters turn null into an empty
		/// string, so neither property ever returns null.
		/// </summary>
		private string                _replaceText = String.Empty;
		private bool                  _matchCase;
		private bool                  _matchWholeWord;
		/// <summary>
		/// Hidden text in collapsed outlining nodes is searched unless a caller turns this off.
		/// Every other flag starts false.
		/// </summary>
		private bool                  _searchHiddenText = true;
		private bool                  _searchInSelection;
		private bool                  _searchUp;
		/// <summary>
		/// Without a change, the find text is matched literally.
		/// </summary>
		private FindReplaceSearchType _searchType = FindReplaceSearchType.Normal;

		/// <summary>
		/// Gets or sets the text to find.
		/// </summary>
		public string FindText {get {return _findText;} set {_findText = (value == null ? String.Empty : value);}}

		/// <summary>
		/// Gets or sets whether the case of the find text must match.
		/// </summary>
		public bool MatchCase {get {return _matchCase;} set {_matchCase = value;}}

		/// <summary>
		/// Gets or sets whether only whole words match.
		/// </summary>
		public bool MatchWholeWord {get {return _matchWholeWord;} set {_matchWholeWord = value;}}

		/// <summary>
		/// Gets or sets the text that replaces a match.
		/// </summary>
		public string ReplaceText {get {return _replaceText;} set {_replaceText = (value == null ? String.Empty : value);}}

		/// <summary>
		/// Gets or sets whether text in collapsed outlining nodes is searched.
		/// </summary>
		public bool SearchHiddenText {get {return _searchHiddenText;} set {_searchHiddenText = value;}}

		/// <summary>
		/// Gets or sets whether only the selection is searched.
		/// </summary>
		public bool SearchInSelection {get {return _searchInSelection;} set {_searchInSelection = value;}}

		/// <summary>
		/// Gets or sets how the find text is matched.
		/// </summary>
		public FindReplaceSearchType SearchType {get {return _searchType;} set {_searchType = value;}}

		/// <summary>
		/// Gets or sets whether the search runs towards the start of the document.
		/// </summary>
		public bool SearchUp {get {return _searchUp;} set {_searchUp = value;}}

	}

}
