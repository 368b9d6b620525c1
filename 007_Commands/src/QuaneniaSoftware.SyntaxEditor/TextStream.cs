using System;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {

	/////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Provides a class for streaming text.
	/// </summary>
	/////////////////////////////////////////////////////////////////////////////////////////
	public class TextStream : DisposableObject {

		private Document document;
		/// <summary>
		/// Re-read on every refresh so that an index beyond a shrunk collection is detected.
		/// </summary>
		private int tokenCount;
		/// <summary>
		/// Starts at -1 so that the constructor's first assignment through Offset differs for any
		/// non-negative start offset. That assignment is therefore clamped and raises
		/// OnOffsetChanged, even for offset 0.
		/// </summary>
		private int offset = -1;
		/// <summary>
		/// Cached token position that Offset changes do not update. Token lookups call
		/// RefreshTokenIndex before trusting it; SeekToken is the exception.
		/// </summary>
		private int tokenIndex = -1;

		/// <summary>
		/// Initializes a new instance of the TextStream class.
		/// </summary>
		/// <remarks>The Offset will be initialized to 0.</remarks>
		public TextStream(Document document)
			: this(document, 0) {
		}

		/// <summary>
		/// Initializes a new instance of the TextStream class.
		/// </summary>
		public TextStream(Document document, int offset) {
			this.document = document;
			// Goes through the setter, so the start offset is clamped to 0..Length. The virtual
			// OnOffsetChanged runs here, before any derived constructor body.
			this.Offset = offset;

			// Seeds the cache with a full search so that later refreshes can use the cheaper local
			// checks.
			tokenIndex = document.Tokens.IndexOf(offset);
		}

		/// <summary>
		/// Attempts to advance the token index.
		/// </summary>
		/// <returns><c>true</c> if the seek moved to another token.</returns>
		private bool AdvanceTokenIndex() {
			if (tokenIndex + 1 < this.document.Tokens.Count) {
				// The index moves before Offset so the cache already matches the new position when
				// OnOffsetChanged runs.
				this.Offset = this.document.Tokens[++tokenIndex].StartOffset;
				return true;
			}

			// Past the last token the stream still moves to the document end but reports failure.
			// A failed forward search therefore leaves the stream at Length, not where it began.
			if (offset < this.document.Length)
				this.Offset = this.document.Length;

			return false;
		}

		/// <summary>
		/// Attempts to rewind the token index.
		/// </summary>
		/// <returns><c>true</c> if the seek moved to another token.</returns>
		private bool RewindTokenIndex() {
			if (tokenIndex > 0) {
				this.Offset = this.document.Tokens[--tokenIndex].StartOffset;
				return true;
			}

			// Before the first token the stream moves to offset 0 and reports failure, so a failed
			// backward search ends at the document start.
			if (offset > 0)
				this.Offset = 0;

			return false;
		}

		/// <summary>
		/// Refreshes the token index so the text stream's position is valid.
		/// </summary>
		private void RefreshTokenIndex() {
			tokenCount = this.document.Tokens.Count;
			// An index at or past the count, as after tokens were removed, skips the shortcuts and
			// goes to the full search.
			if (tokenIndex < tokenCount) {
				if (this.document.Tokens.TokenContains(tokenIndex, offset))
					return;	// No need to recalculate

				// Check the next token
				if ((tokenIndex + 1 < tokenCount) && (this.document.Tokens.TokenContains(tokenIndex + 1, offset))) {
					tokenIndex++;
					return;
				}

				// Find the position relative to the current position
				if (Math.Abs(this.document.Tokens[tokenIndex].StartOffset - offset) < 50) {
					// Near the cached token a relative search from it is used. With the cached
					// token starting at 200, offset 230 searches locally, while offset 300 falls
					// back to IndexOf.
					tokenIndex = this.document.Tokens.IndexOfRelative(tokenIndex, offset);
					return;
				}
			}

			// Fallback on basic search
			tokenIndex = this.document.Tokens.IndexOf(offset);
		}

		/// <summary>
		/// Gets the character at the text stream's position.
		/// </summary>
		public char Character {
			get {
				return this.document[offset];
			}
		}
		
		/// <summary>
		/// Returns a clone of the text stream positioned at the same position as the current text stream.
		/// </summary>
		public virtual TextStream Clone() {
			// Built by the document rather than copied, so the clone rebuilds its token cache from
			// the offset.
			return this.document.GetTextStream(offset);
		}
		
		/// <summary>
		/// Performs the main cleanup before the object is completely disposed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				// After this, Document returns null and members that read the document throw
				// NullReferenceException.
				this.document = null;
				this.offset = 0;
			}
			
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Gets the <see cref="Document"/> on which the text stream is operating.
		/// </summary>
		/// <preliminary />
		public Document Document {
			get {
				return this.document;
			}
		}
		
		/// <summary>
		/// Gets the <see cref="DocumentLine"/> for the line the text stream is positioned at.
		/// </summary>
		/// <preliminary />
		public DocumentLine DocumentLine {
			get {
				return (DocumentLine)this.document.Lines[this.DocumentLineIndex];
			}
		}
		
		/// <summary>
		/// Gets the index of the <see cref="DocumentLine"/> for the line the text stream is positioned at.
		/// </summary>
		/// <preliminary />
		public int DocumentLineIndex {
			get {
				return this.document.Lines.IndexOf(offset);
			}
		}
		
		/// <summary>
		/// Seeks to the line end offset for the <see cref="DocumentLine"/>.
		/// </summary>
		public void GoToCurrentDocumentLineEnd() {
			this.Offset = this.Document.Lines[this.DocumentLineIndex].EndOffset;
		}
		
		/// <summary>
		/// Seeks to the line start offset for the <see cref="DocumentLine"/>.
		/// </summary>
		public void GoToCurrentDocumentLineStart() {
			this.Offset = this.Document.Lines[this.DocumentLineIndex].StartOffset;
		}
		
		/// <summary>
		/// Seeks to the starting offset of the <see cref="IToken"/> that is at the current position in the text stream.
		/// </summary>
		public void GoToCurrentTokenStart() {
			this.Offset = this.Token.StartOffset;
		}
		
		/// <summary>
		/// Seeks to the end of the current word.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToCurrentWordEnd() {
			int oldOffset = offset;
			this.Offset = this.document.Language.WordBreakFinder.FindCurrentWordEnd(this.document, offset);
			// Compared after the setter clamps, so true only if the position really changed.
			return (offset != oldOffset);
		}
		
		/// <summary>
		/// Seeks to the start of the current word.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToCurrentWordStart() {
			int oldOffset = offset;
			this.Offset = this.document.Language.WordBreakFinder.FindCurrentWordStart(this.document, offset);
			return (offset != oldOffset);
		}
		
		/// <summary>
		/// Seeks to the end of the document.
		/// </summary>
		public void GoToDocumentEnd() {
			this.Offset = this.document.Length;
		}
		
		/// <summary>
		/// Seeks to the start of the document.
		/// </summary>
		public void GoToDocumentStart() {
			this.Offset = 0;
		}

		/// <summary>
		/// Seeks to the start of the next document line.
		/// </summary>
		public void GoToNextDocumentLineStart() {
			// EndOffset + 1 steps past the line's last character; on the last line the setter
			// clamps the result to Length.
			this.Offset = this.Document.Lines[this.DocumentLineIndex].EndOffset + 1;
		}

		/// <summary>
		/// Seeks to the token that closes the pair opened by the specified token.
		/// </summary>
		public bool GoToNextMatchingToken(IToken startToken) {
			// Only tokens flagged as pair starts have a closing partner; any other token returns
			// false without moving.
			if (startToken.IsPairedStart)
				return this.GoToNextMatchingToken(startToken, startToken.MatchingTokenID);
			return false;
		}
		
		/// <summary>
		/// Seeks to the token that closes the pair opened by the specified token.
		/// </summary>
		public bool GoToNextMatchingToken(IToken startToken, int endTokenID) {
			// Counts the start token itself; each further start token of the same ID opens a level
			// and each end token closes one. For "( ( ) )" from the first "(" the count runs 1, 2,
			// 1, 0, so the outer ")" matches.
			int pairCount = 1;
			SyntaxLanguage startLanguage = startToken.Language;

			// Scans from the token after the current one, so the stream is expected to sit on
			// startToken. With no match, Offset is left unchanged.
			for (int index = TokenIndex + 1; index < this.document.Tokens.Count; index++) {
				IToken token = this.document.Tokens[index];
				// Tokens of another language never change the count. Because the end ID is tested
				// first, equal start and end IDs match the next such token.
				if ((token.ID == endTokenID) && (token.Language == startLanguage)) {
					pairCount--;
					if (pairCount == 0) {
						this.Offset = token.StartOffset;
						return true;
					}
				}
				else if ((token.ID == startToken.ID) && (token.Language == startLanguage))
					pairCount++;
			}
			
			return false;
		}

		/// <summary>
		/// Seeks to the next non-whitespace or non-comment token.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToNextNonWhitespaceOrCommentToken() {
			// Resyncs the cached index with Offset first, so the scan starts from the token under
			// the current position.
			this.RefreshTokenIndex();
			while (this.AdvanceTokenIndex()) {
				if (!this.Token.IsWhitespace && !this.Token.IsComment)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Seeks to the next non-whitespace token.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToNextNonWhitespaceToken() {
			this.RefreshTokenIndex();
			while (this.AdvanceTokenIndex()) {
				if (!this.Token.IsWhitespace)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Seeks to the next token.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToNextToken() {
			this.RefreshTokenIndex();
			return this.AdvanceTokenIndex();
		}
		
		/// <summary>
		/// Seeks to the next token a given number of times.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToNextToken(int count) {
			this.RefreshTokenIndex();
			
			// A count of 0 or less succeeds without moving. If the end is hit part-way, the stream
			// stays at the document end and false is returned.
			for (int index = 0; index < count; index++)
				if (!this.AdvanceTokenIndex())
					return false;
			return true;
		}
		
		/// <summary>
		/// Seeks to the next token with the specified ID.
		/// </summary>
		/// <param name="id">The ID of the token to look for.</param>
		/// <returns>
		/// <c>true</c> if a token with the specified ID was found; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToNextTokenWithID(int id) {
			this.RefreshTokenIndex();
			while (this.AdvanceTokenIndex()) {
				if (this.Token.ID == id)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Seeks to the next token with one the specified IDs.
		/// </summary>
		/// <param name="ids">The IDs of the token to look for.</param>
		/// <returns>
		/// <c>true</c> if a token with one of the specified IDs was found; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToNextTokenWithID(int[] ids) {
			this.RefreshTokenIndex();
			while (this.AdvanceTokenIndex()) {
				// Array.IndexOf throws ArgumentNullException for a null ids array.
				if (Array.IndexOf(ids, this.Token.ID) != -1)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Seeks to the next token with the specified key.
		/// </summary>
		/// <param name="key">The key of the token to look for.</param>
		/// <returns>
		/// <c>true</c> if a token with the specified key was found; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToNextTokenWithKey(string key) {
			this.RefreshTokenIndex();
			while (this.AdvanceTokenIndex()) {
				// String equality here is ordinal and case-sensitive; a null key matches tokens
				// whose Key is null.
				if (this.Token.Key == key)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Seeks to the start of the next word.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToNextWordStart() {
			int oldOffset = offset;
			this.Offset = this.document.Language.WordBreakFinder.FindNextWordStart(this.document, offset);
			return (offset != oldOffset);
		}

		/// <summary>
		/// Seeks to the end of the previous document line.
		/// </summary>
		public void GoToPreviousDocumentLineEnd() {
			// One character before the current line start; on the first line the setter clamps it
			// to 0.
			this.Offset = this.Document.Lines[this.DocumentLineIndex].StartOffset - 1;
		}
		
		/// <summary>
		/// Seeks to the token that opens the pair closed by the specified token.
		/// </summary>
		public bool GoToPreviousMatchingToken(IToken endToken) {
			// Only tokens flagged as pair ends have an opening partner; any other token returns
			// false without moving.
			if (endToken.IsPairedEnd)
				return this.GoToPreviousMatchingToken(endToken, endToken.MatchingTokenID);
			return false;
		}
		
		/// <summary>
		/// Seeks to the token that opens the pair closed by the specified token.
		/// </summary>
		public bool GoToPreviousMatchingToken(IToken endToken, int startTokenID) {
			// Mirror of the forward search: the end token counts as 1, further end tokens raise
			// the count and start tokens lower it, scanning back from the token before the current
			// one.
			int pairCount = 1;
			SyntaxLanguage endLanguage = endToken.Language;

			for (int index = TokenIndex - 1; index >= 0; index--) {
				IToken token = this.document.Tokens[index];
				if ((token.ID == startTokenID) && (token.Language == endLanguage)) {
					pairCount--;
					if (pairCount == 0) {
						this.Offset = token.StartOffset;
						return true;
					}
				}
				else if ((token.ID == endToken.ID) && (token.Language == endLanguage))
					pairCount++;
			}
			
			return false;
		}
		
		/// <summary>
		/// Seeks to the previous non-whitespace or non-comment token.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToPreviousNonWhitespaceOrCommentToken() {
			this.RefreshTokenIndex();
			while (this.RewindTokenIndex()) {
				if (!this.Token.IsWhitespace && !this.Token.IsComment)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Seeks to the previous non-whitespace token.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToPreviousNonWhitespaceToken() {
			this.RefreshTokenIndex();
			while (this.RewindTokenIndex()) {
				if (!this.Token.IsWhitespace)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Seeks to the previous token.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToPreviousToken() {
			this.RefreshTokenIndex();
			return this.RewindTokenIndex();
		}
		
		/// <summary>
		/// Seeks to the previous token a given number of times.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToPreviousToken(int count) {
			this.RefreshTokenIndex();
			
			// A count of 0 or less succeeds without moving. If the start is hit part-way, the
			// stream stays at offset 0 and false is returned.
			for (int index = 0; index < count; index++)
				if (!this.RewindTokenIndex())
					return false;
			return true;
		}
		
		/// <summary>
		/// Seeks to the previous token with the specified ID.
		/// </summary>
		/// <param name="id">The ID of the token to look for.</param>
		/// <returns>
		/// <c>true</c> if a token with the specified ID was found; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToPreviousTokenWithID(int id) {
			this.RefreshTokenIndex();
			while (this.RewindTokenIndex()) {
				if (this.Token.ID == id)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Seeks to the previous token with one the specified IDs.
		/// </summary>
		/// <param name="ids">The IDs of the tokens to look for.</param>
		/// <returns>
		/// <c>true</c> if a token with one of the specified IDs was found; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToPreviousTokenWithID(int[] ids) {
			this.RefreshTokenIndex();
			while (this.RewindTokenIndex()) {
				if (Array.IndexOf(ids, this.Token.ID) != -1)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Seeks to the previous token with the specified key.
		/// </summary>
		/// <param name="key">The key of the token to look for.</param>
		/// <returns>
		/// <c>true</c> if a token with the specified key was found; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToPreviousTokenWithKey(string key) {
			this.RefreshTokenIndex();
			while (this.RewindTokenIndex()) {
				if (this.Token.Key == key)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Seeks to the start of the previous word.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the seek was performed; otherwise, <c>false</c>.
		/// </returns>
		public bool GoToPreviousWordStart() {
			int oldOffset = offset;
			this.Offset = this.document.Language.WordBreakFinder.FindPreviousWordStart(this.document, offset);
			return (offset != oldOffset);
		}
		
		/// <summary>
		/// Gets a value indicating whether the text stream is positioned at the end of the document.
		/// </summary>
		public bool IsAtDocumentEnd {
			get {
				return (offset >= this.document.Length);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the text stream is positioned at the end of the current document line.
		/// </summary>
		public bool IsAtDocumentLineEnd {
			get {
				if (this.IsCharacterLineTerminator)
					return true;

				return this.IsAtDocumentEnd;
			}
		}
		
		/// <summary>
		/// Gets whether the position is at the start of a document line.
		/// </summary>
		public bool IsAtDocumentLineStart {
			get {
				// Only '\n' marks a line break here; offset 0 always counts as a line start.
				if (offset > 0)
					return (this.document[offset - 1] == '\n');

				return true;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the text stream is positioned at the start of the document.
		/// </summary>
		public bool IsAtDocumentStart {
			get {
				return (offset == 0);
			}
		}
		
		/// <summary>
		/// Gets whether the position is at the start of a token.
		/// </summary>
		public bool IsAtTokenStart {
			get {
				return (offset == this.Token.StartOffset);
			}
		}
		
		/// <summary>
		/// Identifies if the character at the text stream's position is a line terminator.
		/// </summary>
		public bool IsCharacterLineTerminator {
			get {
				return (this.Character == '\n');
			}
		}

		/// <summary>
		/// Identifies if the character at the text stream's position is read only.
		/// </summary>
		public bool IsCharacterReadOnly {
			get {
				return this.document.IsTextRangeReadOnly(new TextRange(offset, offset));
			}
		}
		
		/// <summary>
		/// Identifies if the character at the text stream's position is whitespace.
		/// </summary>
		public bool IsCharacterWhitespace {
			get {
				return Char.IsWhiteSpace(this.Character);
			}
		}
		
		/// <summary>
		/// Gets the length of the text stream.
		/// </summary>
		public int Length {
			get {
				return this.document.Length;
			}
		}

		/// <summary>
		/// Peeks at the character at the current position without advancing the position.
		/// </summary>
		public char PeekCharacter() {
			return this.document[offset];
		}
		
		/// <summary>
		/// Peeks at the character before the current position without advancing the position.
		/// </summary>
		public char PeekCharacterReverse() {
			if (offset > 0)
				return this.document[offset - 1];
			// '\0' at the document start cannot be told apart from an actual '\0' character before
			// the position.
			return '\0';
		}
		
		/// <summary>
		/// Peeks at the token at the current position without advancing the position.
		/// </summary>
		public IToken PeekToken() {
			this.RefreshTokenIndex();
			return this.document.Tokens[tokenIndex];
		}
		
		/// <summary>
		/// Peeks at the token before the token at the current position without advancing the position.
		/// </summary>
		public IToken PeekTokenReverse() {
			this.RefreshTokenIndex();
			if (tokenIndex > 0)
				return this.document.Tokens[tokenIndex - 1];
			return null;
		}
		
		/// <summary>
		/// Reads the character at the current position.
		/// </summary>
		public char ReadCharacter() {
			// Read before seeking; at the document end the seek clamps, so the offset stays at
			// Length.
			char result = this.document[offset];
			this.SeekCharacter(1);
			return result;
		}
		
		/// <summary>
		/// Reads the character before the current position and moves the position back to it.
		/// </summary>
		public char ReadCharacterReverse() {
			if (offset > 0) {
				// Moves first and then reads, so the returned character is the one now at the
				// position.
				this.SeekCharacter(-1);
				return this.document[offset];
			}
			return '\0';
		}

		/// <summary>
		/// Reads the token at the current position.
		/// </summary>
		public IToken ReadToken() {
			// PeekToken refreshes the cache that SeekToken relies on. On the last token the index
			// clamps, so the stream moves to that token's start rather than past it.
			IToken token = this.PeekToken();
			this.SeekToken(1);
			return token;
		}
		
		/// <summary>
		/// Reads the token before the current position and moves the position back to it.
		/// </summary>
		public IToken ReadTokenReverse() {
			// The refresh is needed because SeekToken works from the cached index. From inside a
			// token this moves to the previous token's start, not the current token's start.
			this.RefreshTokenIndex();
			if (tokenIndex > 0) {
				this.SeekToken(-1);
				return this.document.Tokens[tokenIndex];
			}
			return null;
		}
		
		/// <summary>
		/// Seeks the specified number of characters within the text stream.
		/// </summary>
		/// <param name="delta">The number of characters to seek within the text stream.</param>
		public void SeekCharacter(int delta) {
			// Clamped to 0..Length. A delta of 0 leaves the offset as it is and raises no change
			// notification.
			if (delta > 0)
				this.Offset = Math.Min(offset + delta, this.document.Length);
			else
				this.Offset = Math.Max(offset + delta, 0);
		}
		
		/// <summary>
		/// Seeks the specified number of tokens within the text stream.
		/// </summary>
		/// <param name="delta">The number of tokens to seek within the text stream.</param>
		public void SeekToken(int delta) {
			// Works from the cached index, which is not refreshed here. After setting Offset
			// directly, read TokenIndex first so the delta applies to the token under the
			// position.
			this.TokenIndex = tokenIndex + delta;
		}
		
		/// <summary>
		/// Gets or sets the offset of the text stream.
		/// </summary>
		public int Offset {
			get {
				return offset;
			}
			set {
				// Compares the requested value, not the clamped one, so OnOffsetChanged also fires
				// when clamping leaves the offset where it was. For example, setting 150 while
				// already at Length 100 raises it. The cached token index is not updated here.
				if (offset != value) {
					offset = Math.Max(0, Math.Min(this.document.Length, value));
					this.OnOffsetChanged();
				}
			}
		}

		/// <summary>
		/// Occurs after the <see cref="TextStream.Offset"/> has changed.
		/// </summary>
		protected virtual void OnOffsetChanged() {
		}

		/// <summary>
		/// Gets the <see cref="IToken"/> at the text stream's position.
		/// </summary>
		public IToken Token {
			get {
				this.RefreshTokenIndex();
				
				return this.document.Tokens[tokenIndex];
			}
		}
		
		/// <summary>
		/// Gets index of the token the text stream is positioned at.
		/// </summary>
		public int TokenIndex {
			get {
				this.RefreshTokenIndex();
				return tokenIndex;	
			}
			set {
				// Clamps to 0..Count-1 and sets the index before Offset, so the cache agrees with
				// the new position when OnOffsetChanged runs.
				tokenIndex = Math.Max(0, Math.Min(this.document.Tokens.Count - 1, value));
				this.Offset = this.document.Tokens[tokenIndex].StartOffset;
			}
		}

		/// <summary>
		/// Gets the text of the <see cref="IToken"/> at the current position.
		/// </summary>
		public string TokenText {
			get {
				return this.document.GetSubstring(this.document.Tokens.GetTokenTextRange(this.TokenIndex), LineTerminator.Newline);
			}
		}
		
	}
		
}
