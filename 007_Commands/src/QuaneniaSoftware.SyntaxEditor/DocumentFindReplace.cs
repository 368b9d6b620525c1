namespace QuaneniaSoftware.SyntaxEditor
{

	using System;
	using System.Text;

	/// <summary>
	/// Provides the find, replace and mark operations of a <see cref="Document"/>, or of an <see cref="EditorView"/>,
	/// whose selection then gives the start of a search and shows each match.
	/// </summary>
	public class DocumentFindReplace
	{

		/// <summary>
		/// The key of the span indicator layer that <see cref="MarkAll(FindReplaceOptions, Type)"/> adds indicators to.
		/// </summary>
		public const string MarkAllLayerKey = "FindReplaceMarkAll";

		// Member variables
		private Document          _document;
		private EditorView        _view;
		private IncrementalSearch _incrementalSearch;
		private TextRange         _currentRange = TextRange.Deleted;   // The last match when no view is used
		private TextRange         _searchRange = TextRange.Deleted;    // The selection searched in, for SearchInSelection
		private string            _sessionText;                        // The find text of the running find session
		/// <summary>
		/// -1 means no match has been found yet in this session. Wrap-around detection in Find
		/// depends on it.
		/// </summary>
		private int               _sessionStartOffset = -1;            // The offset of the first match of the session

		/// <summary>
		/// Initializes a new instance of the <c>DocumentFindReplace</c> class for a document.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to search.</param>
		internal DocumentFindReplace(Document document)
		{
			_document = document;
		}

		/// <summary>
		/// Initializes a new instance of the <c>DocumentFindReplace</c> class for a view.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> whose document is searched.</param>
		internal DocumentFindReplace(EditorView view)
		{
			_view = view;
		}

		/// <summary>
		/// Gets the document that is searched.
		/// </summary>
		private Document Document
		{
			// The view's document is read on each access, so the search follows whichever document
			// the editor shows.
			get {return (_view != null ? _view.SyntaxEditor.Document : _document);}
		}

		/// <summary>
		/// Gets the current text range: the selection of the view, or the last match.
		/// </summary>
		private TextRange CurrentRange
		{
			get
			{
				if (_view != null)
					return _view.Selection.TextRange.NormalizedTextRange;
				// With no match yet, the search starts at offset 0.
				return (_currentRange.IsDeleted ? new TextRange(0) : _currentRange);
			}
		}

		/// <summary>
		/// Builds the pattern matcher for the options.
		/// </summary>
		internal static PatternMatcher CreatePattern(FindReplaceOptions options)
		{
			string pattern;
			switch (options.SearchType)
			{
				case FindReplaceSearchType.RegularExpression:
					pattern = options.FindText;
					break;
				case FindReplaceSearchType.Wildcard:
					pattern = RegexParser.ConvertWildcardToRegex(options.FindText);
					break;
				default:
					// Plain text is escaped so that regular expression characters in it match
					// themselves.
					pattern = RegexParser.EscapeRegexText(options.FindText);
					break;
			}
			RegexNode node = new RegexParser().Parse(pattern, true, false, (options.MatchCase ? CaseSensitivity.Sensitive : CaseSensitivity.Insensitive));
			return new RegexCompiler().Compile(node, false);
		}

		/// <summary>
		/// Returns whether the character at an offset is part of a word.
		/// </summary>
		private bool IsWordCharacter(int offset)
		{
			// Offsets outside the document count as non-word characters, so a match at the start
			// or end of the document passes the whole-word test.
			if ((offset < 0) || (offset >= this.Document.Length))
				return false;
			char c = this.Document[offset];
			return (Char.IsLetterOrDigit(c) || (c == '_'));
		}

		/// <summary>
		/// Searches for the next match in a range of start offsets.
		/// </summary>
		private bool FindMatch(PatternMatcher pattern, FindReplaceOptions options, int startOffset, int firstOffset, int lastOffset, out int matchOffset, out int matchLength, out FindReplaceGroupCollection groups)
		{
			while (true)
			{
				bool found;
				if (options.SearchUp)
					found = this.Document.FindTextBackward(pattern, startOffset, firstOffset, options.SearchHiddenText, false, out matchOffset, out matchLength, out groups);
				else
					found = this.Document.FindTextForward(pattern, startOffset, lastOffset, options.SearchHiddenText, false, out matchOffset, out matchLength, out groups);
				// Within a selection, a match that runs past the end of the search range is
				// rejected.
				if ((found) && (options.SearchInSelection) && (!_searchRange.IsDeleted) && (matchOffset + matchLength > _searchRange.LastOffset))
					found = false;
				if (!found)
					return false;
				// A zero-length match is accepted without the whole-word test.
				if ((matchLength == 0) || (!options.MatchWholeWord) || ((!this.IsWordCharacter(matchOffset - 1)) && (!this.IsWordCharacter(matchOffset + matchLength))))
					return true;
				// Otherwise the search retries one character further in the search direction. The
				// loop ends because each retry moves the start by one until it leaves the range.
				startOffset = (options.SearchUp ? matchOffset - 1 : matchOffset + 1);
				if ((startOffset < firstOffset) || (startOffset > lastOffset))
					return false;
			}
		}

		/// <summary>
		/// Finds the next match of the options from the current selection, selects it and returns it.
		/// </summary>
		/// <param name="options">The <see cref="FindReplaceOptions"/> to use.</param>
		/// <returns>A <see cref="FindReplaceResultSet"/> that holds the match, if any.</returns>
		public FindReplaceResultSet Find(FindReplaceOptions options)
		{
			FindReplaceResultSet result = new FindReplaceResultSet();
			if (options.FindText.Length == 0)
				return result;

			PatternMatcher pattern = CreatePattern(options);
			TextRange current = this.CurrentRange;
			// A new search range is taken when the selection is outside the remembered one. A
			// zero-length selection clears it, so the whole document is searched.
			if ((options.SearchInSelection) && ((_searchRange.IsDeleted) || (!_searchRange.Contains(current))))
				_searchRange = (current.IsZeroLength ? TextRange.Deleted : current);
			int firstOffset = ((options.SearchInSelection) && (!_searchRange.IsDeleted) ? _searchRange.FirstOffset : 0);
			int lastOffset = ((options.SearchInSelection) && (!_searchRange.IsDeleted) ? _searchRange.LastOffset : this.Document.Length);
			// New find text starts a new session, so wrapping is measured from its first match.
			if (options.FindText != _sessionText)
			{
				_sessionText = options.FindText;
				_sessionStartOffset = -1;
			}

			// Start after the current match (forward), or take matches that end before it (backward)
			int startOffset;
			if (options.SearchUp)
				startOffset = current.FirstOffset;
			else
				startOffset = (((options.SearchInSelection) && (current == _searchRange)) ? current.FirstOffset : current.LastOffset);
			startOffset = Math.Max(firstOffset, Math.Min(lastOffset, startOffset));

			int matchOffset;
			int matchLength;
			FindReplaceGroupCollection groups;
			bool found = this.FindMatch(pattern, options, startOffset, firstOffset, lastOffset, out matchOffset, out matchLength, out groups);
			if (!found)
			{
				// Continue at the other end
				result.PastDocumentEnd = true;
				// PastDocumentEnd is set even when this second search also finds nothing.
				found = this.FindMatch(pattern, options, (options.SearchUp ? lastOffset : firstOffset), firstOffset, lastOffset, out matchOffset, out matchLength, out groups);
			}
			if (found)
			{
				// The session's first match is recorded. A later match that wrapped and reached or
				// passed it means the whole range has been searched.
				if (_sessionStartOffset == -1)
					_sessionStartOffset = matchOffset;
				else if ((result.PastDocumentEnd) && ((options.SearchUp) ? (matchOffset <= _sessionStartOffset) : (matchOffset >= _sessionStartOffset)))
					result.PastSearchStartOffset = true;
				TextRange match = new TextRange(matchOffset, matchOffset + matchLength);
				result.Add(match);
				this.SelectMatch(match, options);
			}
			return result;
		}

		/// <summary>
		/// Shows a match: selects it in the view, or remembers it.
		/// </summary>
		private void SelectMatch(TextRange match, FindReplaceOptions options)
		{
			_currentRange = match;
			if (_view != null)
			{
				if (options.SearchHiddenText)
					this.Document.EnsureTextRangeVisible(match);
				_view.Selection.SelectRange(match);
			}
		}

		/// <summary>
		/// Gets the incremental search of the view.
		/// </summary>
		public IncrementalSearch IncrementalSearch
		{
			get
			{
				if (_incrementalSearch == null)
					_incrementalSearch = new IncrementalSearch(_view);
				return _incrementalSearch;
			}
		}

		/// <summary>
		/// Marks the lines of all matches with bookmark line indicators.
		/// </summary>
		/// <param name="options">The <see cref="FindReplaceOptions"/> to use.</param>
		/// <returns>A <see cref="FindReplaceResultSet"/> that holds the matches.</returns>
		public FindReplaceResultSet MarkAll(FindReplaceOptions options)
		{
			FindReplaceResultSet result = this.FindAll(options);
			int lastLineIndex = -1;
			foreach (TextRange match in result)
			{
				int lineIndex = this.Document.Lines.IndexOf(match.StartOffset);
				// FindAll returns matches in ascending order, so only consecutive matches share a
				// line. Each line gets at most one bookmark.
				if (lineIndex == lastLineIndex)
					continue;
				lastLineIndex = lineIndex;
				bool marked = false;
				foreach (LineIndicator indicator in this.Document.LineIndicators.GetIndicatorsForDocumentLine(lineIndex))
					marked |= (indicator is BookmarkLineIndicator);
				if (!marked)
					this.Document.LineIndicators.Add(new BookmarkLineIndicator(), lineIndex);
			}
			return result;
		}

		/// <summary>
		/// Marks all matches with span indicators of the specified type, in the layer <see cref="MarkAllLayerKey"/>.
		/// </summary>
		/// <param name="options">The <see cref="FindReplaceOptions"/> to use.</param>
		/// <param name="indicatorType">The type of <see cref="SpanIndicator"/> to add; it must have a constructor with no arguments.</param>
		/// <returns>A <see cref="FindReplaceResultSet"/> that holds the matches.</returns>
		public FindReplaceResultSet MarkAll(FindReplaceOptions options, Type indicatorType)
		{
			FindReplaceResultSet result = this.FindAll(options);
			SpanIndicatorLayer layer = this.Document.SpanIndicatorLayers[MarkAllLayerKey];
			if (layer == null)
			{
				layer = new SpanIndicatorLayer(MarkAllLayerKey, 600);
				this.Document.SpanIndicatorLayers.Add(layer);
			}
			foreach (TextRange match in result)
			{
				// Matches already covered by an indicator are skipped, so repeated calls do not
				// stack indicators.
				if (!layer.OverlapsWith(match))
					layer.Add((SpanIndicator)Activator.CreateInstance(indicatorType), match);
			}
			return result;
		}

		/// <summary>
		/// Finds all matches of the options, in the document or in the selection.
		/// </summary>
		private FindReplaceResultSet FindAll(FindReplaceOptions options)
		{
			FindReplaceResultSet result = new FindReplaceResultSet();
			if (options.FindText.Length == 0)
				return result;
			PatternMatcher pattern = CreatePattern(options);
			TextRange current = this.CurrentRange;
			if ((options.SearchInSelection) && (!_searchRange.IsDeleted) && (_searchRange.Contains(current)))
				current = _searchRange;
			int firstOffset = ((options.SearchInSelection) && (!current.IsZeroLength) ? current.FirstOffset : 0);
			int lastOffset = ((options.SearchInSelection) && (!current.IsZeroLength) ? current.LastOffset : this.Document.Length);
			bool searchUp = options.SearchUp;
			// The matches are always collected forwards, in ascending order. The caller's options
			// object is changed temporarily and is restored in finally, even on an exception.
			options.SearchUp = false;
			try
			{
				int startOffset = firstOffset;
				int matchOffset;
				int matchLength;
				FindReplaceGroupCollection groups;
				while ((startOffset <= lastOffset) && (this.FindMatch(pattern, options, startOffset, firstOffset, lastOffset, out matchOffset, out matchLength, out groups)))
				{
					if (matchOffset + matchLength > lastOffset)
						break;
					result.Add(new TextRange(matchOffset, matchOffset + matchLength));
					// This advances at least one character, so a zero-length match cannot repeat
					// forever. For example, a match at 5 of length 3 resumes at 8, and one of
					// length 0 resumes at 6.
					startOffset = matchOffset + Math.Max(1, matchLength);
				}
			}
			finally
			{
				options.SearchUp = searchUp;
			}
			return result;
		}

		/// <summary>
		/// Returns the replacement text of a match: the replace text, where for a regular expression <c>$0</c> to
		/// <c>$9</c> stand for the groups of the match.
		/// </summary>
		private static string GetReplacementText(FindReplaceOptions options, FindReplaceGroupCollection groups)
		{
			// Outside regular expressions, "$1" is kept as literal text.
			if ((options.SearchType != FindReplaceSearchType.RegularExpression) || (options.ReplaceText.IndexOf('$') == -1))
				return options.ReplaceText;
			StringBuilder text = new StringBuilder();
			string replaceText = options.ReplaceText;
			for (int index = 0; index < replaceText.Length; index++)
			{
				if ((replaceText[index] == '$') && (index + 1 < replaceText.Length) && (Char.IsDigit(replaceText[index + 1])))
				{
					// "$0" is the whole match, under the empty group name. Only one digit is read,
					// so "$12" is group 1 followed by "2". An unknown group adds nothing. A "$" at
					// the end, or before a non-digit, is kept as is.
					FindReplaceGroup group = groups[(replaceText[index + 1] == '0' ? "" : replaceText[index + 1].ToString())];
					if (group != null)
						text.Append(group.Text);
					index++;
				}
				else
					text.Append(replaceText[index]);
			}
			return text.ToString();
		}

		/// <summary>
		/// Replaces the current match with the replace text and finds the next match.
		/// </summary>
		/// <param name="options">The <see cref="FindReplaceOptions"/> to use.</param>
		/// <returns>A <see cref="FindReplaceResultSet"/> that holds the next match, if any.</returns>
		public FindReplaceResultSet Replace(FindReplaceOptions options)
		{
			bool replaced = false;
			TextRange current = this.CurrentRange;
			if ((options.FindText.Length > 0) && (!current.IsZeroLength))
			{
				// Replace the current range if it is a match
				PatternMatcher pattern = CreatePattern(options);
				int matchOffset;
				int matchLength;
				FindReplaceGroupCollection groups;
				// The selection counts as a match only if a match starts exactly at its first
				// offset and has the same length.
				if ((this.Document.FindTextForward(pattern, current.FirstOffset, current.FirstOffset, true, false, out matchOffset, out matchLength, out groups)) && (matchLength == current.AbsoluteLength))
				{
					string text = GetReplacementText(options, groups);
					if (this.Document.ReplaceText(DocumentModificationType.Replace, current.FirstOffset, current.AbsoluteLength, text, DocumentModificationOptions.CheckReadOnly))
					{
						replaced = true;
						// The caret goes after the replacement when searching down and before it
						// when searching up, so the following Find never matches inside the new
						// text. For example, replacing 10 to 13 with "abcd" puts it at 14.
						TextRange replacedRange = new TextRange(current.FirstOffset + (options.SearchUp ? 0 : text.Length));
						if (!_searchRange.IsDeleted)
							_searchRange = new TextRange(_searchRange.FirstOffset, _searchRange.LastOffset + text.Length - current.AbsoluteLength);
						_currentRange = replacedRange;
						if (_view != null)
							_view.Selection.SelectRange(replacedRange);
					}
				}
			}
			// Find runs even when nothing was replaced, so Replace on a non-match just moves to
			// the next one.
			FindReplaceResultSet result = this.Find(options);
			result.ReplaceOccurred = replaced;
			return result;
		}

		/// <summary>
		/// Replaces all matches, in the document or in the selection, as one undoable group.
		/// </summary>
		/// <param name="options">The <see cref="FindReplaceOptions"/> to use.</param>
		/// <returns>A <see cref="FindReplaceResultSet"/> that holds the replaced ranges.</returns>
		public FindReplaceResultSet ReplaceAll(FindReplaceOptions options)
		{
			FindReplaceResultSet matches = this.FindAll(options);
			FindReplaceResultSet result = new FindReplaceResultSet();
			if (matches.Count == 0)
				return result;
			PatternMatcher pattern = CreatePattern(options);
			Document document = this.Document;
			// A single undo reverts every replacement. The group is ended in finally, even on an
			// exception.
			document.UndoRedo.StartGroup(DocumentModificationType.ReplaceAll);
			string[] texts = new string[matches.Count];
			int shift = 0;
			try
			{
				// Work from the last match to the first so that the offsets stay valid
				for (int index = matches.Count - 1; index >= 0; index--)
				{
					TextRange match = matches[index];
					int matchOffset;
					int matchLength;
					FindReplaceGroupCollection groups;
					// The match is run again at its offset only to get the groups for "$n"
					// references.
					document.FindTextForward(pattern, match.StartOffset, match.StartOffset, true, false, out matchOffset, out matchLength, out groups);
					string text = GetReplacementText(options, groups);
					if (document.ReplaceText(DocumentModificationType.ReplaceAll, match.StartOffset, match.Length, text, DocumentModificationOptions.CheckReadOnly))
					{
						// A null entry marks a replacement that ReplaceText refused. The shift
						// sums the length changes of all replacements.
						texts[index] = text;
						shift += text.Length - match.Length;
					}
				}
			}
			finally
			{
				document.UndoRedo.EndGroup();
			}
			// After subtracting its own change, the shift is the sum of the changes of the earlier
			// matches. For example, matches at 0 and 10 of length 3 replaced by 5 characters give
			// 12 to 17, then 0 to 5. The results come last match first.
			for (int index = matches.Count - 1; index >= 0; index--)
			{
				if (texts[index] == null)
					continue;
				shift -= texts[index].Length - matches[index].Length;
				result.Add(new TextRange(matches[index].StartOffset + shift, matches[index].StartOffset + shift + texts[index].Length));
			}
			result.ReplaceOccurred = (result.Count > 0);
			return result;
		}

	}

}
