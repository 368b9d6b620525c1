using System;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the bracket highlighting for an <see cref="EditorView"/>.
	/// </summary>
	public class BracketHighlighting {

		/// <summary>
		/// Either token may be null independently. Both are kept so their old ranges can be
		/// invalidated once they change.
		/// </summary>
		private IToken bracketToken, matchingBracketToken;
		private EditorView editorView;

		/////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Initializes a new instance of the <see cref="BracketHighlighting"/> class.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////////////////////
		internal BracketHighlighting(EditorView editorView) {
			this.editorView = editorView;
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Clears any currently highlighted brackets.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////////////////////
		internal void ClearHighlights() {
			// The field is cleared before Update, so the repaint of that range no longer treats
			// the token as highlighted.
			if (bracketToken != null) {
				int index = editorView.SyntaxEditor.Document.Tokens.IndexOf(bracketToken.StartOffset);
				editorView.InvalidateTextRange(new TextRange(bracketToken.StartOffset, editorView.SyntaxEditor.Document.Tokens.GetTokenEndOffset(index)));

				bracketToken = null;

				editorView.SyntaxEditor.Update();
			}
			if (matchingBracketToken != null) {
				int index = editorView.SyntaxEditor.Document.Tokens.IndexOf(matchingBracketToken.StartOffset);
				editorView.InvalidateTextRange(new TextRange(matchingBracketToken.StartOffset, editorView.SyntaxEditor.Document.Tokens.GetTokenEndOffset(index)));

				matchingBracketToken = null;

				editorView.SyntaxEditor.Update();
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Searches backward for the start bracket that matches the specified end bracket token.
		/// </summary>
		/// <param name="tokenCollection">The <see cref="TokenCollection"/> being searched.</param>
		/// <param name="index">The index in the <see cref="TokenCollection"/> of the token before which the search should be started.</param>
		/// <param name="startBracket">The lexical pattern group of the start bracket.</param>
		/// <param name="currentToken">The end bracket token whose match is searched.</param>
		/// <returns>The matching token if one was found; otherwise <see langword="null"/>.</returns>
		internal DynamicToken FindPreviousMatchingToken(TokenCollection tokenCollection, int index, LexicalPatternGroup startBracket, DynamicToken currentToken) {
			// The depth starts at 1 for currentToken. Tokens of its own group nest one level
			// deeper, and start brackets close one level. Example: scanning back from ")" over "(
			// ) (" counts 2 at ")", 1 at the nearer "(", and returns the farther "(" at 0.
			int count = 1;

			// Search tokens for matching bracket
			while (index > 0) {
				// The pre-decrement skips the token at index itself and still reaches index 0.
				// Tokens that are not DynamicToken are ignored.
				DynamicToken token = tokenCollection[--index] as DynamicToken;
				if (token == null)
					continue;

				if (token.LexicalPatternGroup == startBracket) {
					count--;
					if (count == 0)
						return token;
				}
				else if (token.LexicalPatternGroup == currentToken.LexicalPatternGroup) {
					count++;
				}
			}
			
			// Reached when the start of the collection is hit before the depth returns to zero.
			return null;			
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Searches forward for the end bracket that matches the specified start bracket token.
		/// </summary>
		/// <param name="tokenCollection">The <see cref="TokenCollection"/> being searched.</param>
		/// <param name="index">The index in the <see cref="TokenCollection"/> of the token after which the search should be started.</param>
		/// <param name="currentToken">The start bracket token whose match is searched.</param>
		/// <param name="endBracket">The lexical pattern group of the end bracket.</param>
		/// <returns>The matching token if one was found; otherwise <see langword="null"/>.</returns>
		internal DynamicToken FindNextMatchingToken(TokenCollection tokenCollection, int index, DynamicToken currentToken, LexicalPatternGroup endBracket) {
			int count = 1;

			// Search tokens for matching bracket
			while (index < tokenCollection.Count - 1) {
				// The pre-increment skips the starting token, and the loop bound still lets the
				// last token be examined.
				DynamicToken token = tokenCollection[++index] as DynamicToken;
				if (token == null)
					continue;

				if (token.LexicalPatternGroup == endBracket) {
					count--;
					if (count == 0)
						return token;
				}
				else if (token.LexicalPatternGroup == currentToken.LexicalPatternGroup) {
					count++;
				}
			}

			return null;
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Sets a bracket token to highlight.
		/// </summary>
		/// <param name="isMatchingBracket"><c>true</c> to set the matching bracket token; <c>false</c> to set the bracket token.</param>
		/// <param name="oldToken">The previously highlighted <see cref="IToken"/>.</param>
		/// <param name="token">The <see cref="IToken"/> to highlight.</param>
		/// <param name="index">The index of the token within its collection, or <c>-1</c> if unknown.</param>
		private void HighlightBrackets(bool isMatchingBracket, IToken oldToken, IToken token, int index) {
			// The new token is stored before Update, so both the old and the new range repaint
			// against the new state.
			bool clearedHighlighting = false;
			TokenCollection tokenCollection = editorView.SyntaxEditor.Document.Tokens;
			if (oldToken != null) {
				int oldIndex = tokenCollection.IndexOf(oldToken.StartOffset);
				editorView.InvalidateTextRange(new TextRange(oldToken.StartOffset, tokenCollection.GetTokenEndOffset(oldIndex)));
				clearedHighlighting = true;
			}

			if (isMatchingBracket)
				matchingBracketToken = token;
			else
				bracketToken = token;

			if (clearedHighlighting)
				editorView.SyntaxEditor.Update();

			if (token != null) {
				// Callers pass -1 when the token's index is not known, which forces a lookup by
				// offset.
				if (index == -1)
					index = tokenCollection.IndexOf(token.StartOffset);
				editorView.InvalidateTextRange(new TextRange(token.StartOffset, tokenCollection.GetTokenEndOffset(index)));
				editorView.SyntaxEditor.Update();
			}
		}

		/// <summary>
		/// Recalculates what brackets need to be highlighted.
		/// </summary>
		internal void UpdateHighlight() {
			// Remove currently highlighted brackets when the caret is virtual or text is selected
			if ((editorView.IsEditPositionVirtual(editorView.Selection.EndEditPosition, false)) || (editorView.Selection.Length != 0)) {
				ClearHighlights();
				return;
			}

			TokenCollection tokenCollection = editorView.SyntaxEditor.Document.Tokens;
			int offset = editorView.Selection.EndOffset;
			int index = tokenCollection.IndexOf(offset);
			IToken currentToken = tokenCollection[index];
			IToken matchingToken = null;
			bool found = false;

			// Examine the token at the caret, then the token before the caret
			for (int attempt = 0; ; attempt++) {
				LexicalPatternGroup pair = null;
				if (currentToken is DynamicToken)
					pair = ((DynamicToken)currentToken).LexicalPatternGroup;

				// In inclusive mode any caret position inside the token counts. Otherwise the
				// caret must sit exactly at the end of an end bracket or at the start of a start
				// bracket.
				bool endsOnBracket = true;
				bool startsOnBracket = true;
				if (!editorView.SyntaxEditor.BracketHighlightingInclusive) {
					endsOnBracket = (editorView.Selection.EndOffset == tokenCollection.GetTokenEndOffset(index));
					startsOnBracket = (editorView.Selection.EndOffset == currentToken.StartOffset);
				}

				bool isPairedEnd = ((endsOnBracket) && (currentToken.IsPairedEnd));
				bool isPairedStart = ((startsOnBracket) && (currentToken.IsPairedStart));
				// For a dynamic group, having a StartBracket marks the token as an end bracket,
				// which searches backward. Having an EndBracket marks it as a start bracket, which
				// searches forward.
				bool isGroupBracket = ((pair != null) && (((endsOnBracket) && (pair.StartBracket != null)) || ((startsOnBracket) && (pair.EndBracket != null))));

				if ((isPairedEnd) || (isPairedStart) || (isGroupBracket)) {
					TextStream textStream = editorView.SyntaxEditor.Document.GetTextStream(offset);
					if (isPairedEnd) {
						if (textStream.GoToPreviousMatchingToken(currentToken))
							matchingToken = textStream.Token;
					}
					else if (isPairedStart) {
						if (textStream.GoToNextMatchingToken(currentToken))
							matchingToken = textStream.Token;
					}
					else if (pair.StartBracket != null)
						matchingToken = FindPreviousMatchingToken(tokenCollection, index, pair.StartBracket, (DynamicToken)currentToken);
					else
						matchingToken = FindNextMatchingToken(tokenCollection, index, (DynamicToken)currentToken, pair.EndBracket);

					// found is set even when no match exists, so the bracket itself is still
					// highlighted with a null matching token.
					found = true;
					break;
				}

				// Move to the token before the caret, if there is a different one
				if ((attempt > 0) || (offset <= 0) || (tokenCollection.TokenContains(index, offset - 1)))
					break;

				offset--;
				index = tokenCollection.IndexOfRelative(index, offset);
				// A -1 from the relative search means no token covers the new offset.
				if (index == -1)
					break;
				currentToken = tokenCollection[index];
			}

			// No bracket was found
			if (!found)
				currentToken = null;

			// Handlers may replace either token. The values on e, not the locals, decide what gets
			// highlighted.
			EditorViewBracketHighlightingEventArgs e = new EditorViewBracketHighlightingEventArgs(editorView, currentToken, matchingToken);
			editorView.SyntaxEditor.RaiseBracketHighlightingUpdate(e);

			if (bracketToken != e.BracketToken) {
				// The known index is reused only when the handler kept the found token. Any other
				// token forces a lookup.
				if (e.BracketToken == currentToken)
					HighlightBrackets(false, bracketToken, e.BracketToken, index);
				else
					HighlightBrackets(false, bracketToken, e.BracketToken, -1);
			}
			// Only a matching token that changed is redrawn, which avoids needless repaints.
			if (matchingBracketToken != e.MatchingBracketToken)
				HighlightBrackets(true, matchingBracketToken, e.MatchingBracketToken, -1);
		}

		/// <summary>
		/// Gets the bracket token that is highlighted.
		/// </summary>
		public IToken BracketToken {
			get {
				return bracketToken;
			}
		}

		/// <summary>
		/// Gets whether the specified token is a highlighted bracket.
		/// </summary>
		/// <param name="token">The <see cref="IToken"/> to check.</param>
		/// <returns><c>true</c> if the token is a highlighted bracket; otherwise <c>false</c>.</returns>
		public bool IsHighlightedBracket(IToken token) {
			if (token == bracketToken)
				return true;
			if (token == matchingBracketToken)
				return true;
			return false;
		}

		/// <summary>
		/// Gets the matching bracket token that is highlighted.
		/// </summary>
		public IToken MatchingBracketToken {
			get {
				return matchingBracketToken;
			}
		}
	
	}

}
