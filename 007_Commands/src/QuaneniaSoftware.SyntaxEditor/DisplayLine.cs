namespace QuaneniaSoftware.SyntaxEditor {

	using System;
	using QuaneniaSoftware.Drawing;
	using QuaneniaSoftware.Text;
	using QuaneniaSoftware.Text.Searching;
	using QuaneniaSoftware.SyntaxEditor.ContentProviders;

	/// <summary>
	/// Represents a single line of display in the editor.
	/// </summary>
	public class DisplayLine : ITextRange {

		internal const int					NoDivider = 0;
		internal const int					DividerBefore = 1;
		internal const int					DividerAfter = 2;
		internal const int					DividerBoth = 3;

		private DisplayLineCollection		displayLineCollection;
		private int							displayIndex;
		private int							offset;
		private int							version;

		/// <summary>
		/// Initializes a new instance of the <see cref="DisplayLine"/> class.
		/// </summary>
		/// <param name="displayLineCollection">The containing <see cref="DisplayLineCollection"/>.</param>
		/// <param name="displayIndex">The 0-based display line index within the collection.</param>
		/// <param name="offset">The zero-based document offset at the start of the display line.</param>
		internal DisplayLine(DisplayLineCollection displayLineCollection, int displayIndex, int offset) {
			// Initialize variables
			this.displayLineCollection = displayLineCollection;
			this.displayIndex = displayIndex;
			this.offset = offset;

			version = displayLineCollection.Version;
		}

		/// <summary>
		/// Gets or sets the <see cref="TextRange"/> of the item.
		/// </summary>
		/// <value>The <see cref="TextRange"/> associated with this display line.</value>
		TextRange ITextRange.TextRange {
			get {
				// Equivalent to this.TextRange
				return this.TextRange;
			}
			set {
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Ensures that the collection has not changed in a way that makes this instance invalid.
		/// </summary>
		private void CheckVersion() {
			if (version != displayLineCollection.Version) throw new InvalidOperationException(Module.CollectionChangedExceptionMessage); 
		}
		
		/// <summary>
		/// Gets a value indicating whether this display line contains the specified offset.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		/// <returns>
		/// <see langword="true"/> if the display line contains the specified offset; otherwise, <see langword="false"/>.
		/// </returns>
		public bool Contains(int offset) {
			if (offset >= this.offset) return (offset < EndOffset);
			return false;
		}

		/// <summary>
		/// Gets the <see cref="DocumentLine"/> that contains this display line.
		/// </summary>
		/// <value>The <see cref="DocumentLine"/> that contains this display line.</value>
		public DocumentLine DocumentLine {
			get {
				int documentIndex = DocumentLineIndex;
				if (documentIndex != -1) return displayLineCollection.SyntaxEditor.Document.Lines[documentIndex];
				return null;
			}
		}
		
		/// <summary>
		/// Gets the 0-based index of the <see cref="DocumentLine"/> this display line belongs to.
		/// </summary>
		/// <value>The 0-based index of the <see cref="DocumentLine"/> this display line belongs to.</value>
		public int DocumentLineIndex {
			get { return this.displayLineCollection.GetDocumentLineIndex(Index); }
		}
		
		/// <summary>
		/// Gets the zero-based, exclusive end offset of the display line.
		/// </summary>
		/// <value>The zero-based, exclusive end offset of the display line.</value>
		public int EndOffset { 
			get { 
				CheckVersion();
				return offset + Length; 
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="DisplayLine"/> has a content divider after it.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if this <see cref="DisplayLine"/> has a content divider after it; otherwise
		/// <see langword="false"/>.
		/// </value>
		public bool HasContentDividerAfter { 
			get { return displayLineCollection.IsLineFlagged(Index, DividerAfter); }
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="DisplayLine"/> has a content divider before it.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if this <see cref="DisplayLine"/> has a content divider before it; otherwise
		/// <see langword="false"/>.
		/// </value>
		public bool HasContentDividerBefore {
			get { return displayLineCollection.IsLineFlagged(Index, DividerBefore); }
		}

		/// <summary>
		/// Gets a value indicating whether this display line has a hard line break at the end.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if this display line has a hard line break at the end; otherwise
		/// <see langword="false"/>.
		/// </value>
		public bool HasHardLineBreak {
			get {
				// Get the document line index
				int documentIndex = DocumentLineIndex;

				// If document line index is -1, this means this is a virtual line at the end of the file
				if (documentIndex == -1) return true;

				// Otherwise, compare the document index against the next line's document index
				return (documentIndex != displayLineCollection.GetDocumentLineIndex(displayIndex + 1));
			}
		}

		/// <summary>
		/// Gets the zero-based index of this display line within the <see cref="DisplayLineCollection"/>.
		/// </summary>
		/// <value>The zero-based index of this display line within the <see cref="DisplayLineCollection"/>.</value>
		public int Index {
			get {
				CheckVersion();
				return displayIndex; 
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this display line is the first for the document line it belongs to.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if this display line is the first for the document line it belongs to; otherwise,
		/// <see langword="false"/>.
		/// </value>
		public bool IsFirstForDocumentLine {
			get {
				// Get the document line
				DocumentLine line = this.DocumentLine;
				if (line != null) {
					return (this.offset == line.StartOffset);
				}
				return false;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this display line is the last for the document line it belongs to.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if this display line is the last for the document line it belongs to; otherwise,
		/// <see langword="false"/>.
		/// </value>
		public bool IsLastForDocumentLine {
			get {
				// Get the document line
				DocumentLine line = this.DocumentLine;
				if (line != null) {
					return (this.EndOffset == line.EndOffset);
				}
				return false;
			}
		}

		/// <summary>
		/// Checks if the specified document offset occurs at the end of the line.
		/// </summary>
		/// <param name="offset">The document offset to check.</param>
		public bool IsLineEnd(int offset) {
			return (this.EndOffset == offset);
		}

		/// <summary>
		/// Checks if the specified document offset occurs at the start of the line.
		/// </summary>
		/// <param name="offset">The document offset to check.</param>
		public bool IsLineStart(int offset) {
			return (this.StartOffset == offset);
		}
		
		/// <summary>
		/// Gets a value indicating whether this is a virtual display line.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if this is a virtual display line; otherwise <see langword="false"/>.
		/// </value>
		public bool IsVirtual {
			get { return displayLineCollection.IsVirtualLine(Index); }
		}
		
		/// <summary>
		/// Gets the number of text characters in the display line.
		/// </summary>
		/// <value>The number of text characters in the display line.</value>
		public int Length {
			get { return displayLineCollection.GetLineLength(Index); }
		}
		
		/// <summary>
		/// Gets the change type for this line.
		/// </summary>
		/// <value>The change type for this line.</value>
		/// <remarks>
		/// <para>A value of <see cref="UndoableModificationChangeType.None"/> is returned when the line modification marking option is disabled.</para>
		/// </remarks>
		public UndoableModificationChangeType LineModificationChangeType {
			get { 
				// Check if line modification marking is enabled
				if(displayLineCollection.SyntaxEditor.Document.LineModificationMarkingEnabled) {
					// Currently just returns the change type for the whole display line
					return displayLineCollection.SyntaxEditor.Document.UndoRedo.GetChangeType(new TextRange(offset - 1, EndOffset + 1));
				} 
				else {
					return UndoableModificationChangeType.None;
				} 
			}
		}
		
		/// <summary>
		/// Gets the <see cref="DisplayLineOutliningState"/> for this display line.
		/// </summary>
		/// <value>The <see cref="DisplayLineOutliningState"/> for this display line.</value>
		public DisplayLineOutliningState OutliningState { 
			get { return displayLineCollection.GetOutliningState(Index); }
		}

		/// <summary>
		/// Gets the zero-based, inclusive start offset of the display line.
		/// </summary>
		/// <value>The zero-based, inclusive start offset of the display line.</value>
		public int StartOffset {
			get { 
				CheckVersion();
				return offset; 
			}
		}

		/// <summary>
		/// Gets the document text associated with this display line.
		/// </summary>
		/// <value>The text associated with this display line.</value>
		public string Text { 
			get { return displayLineCollection.SyntaxEditor.Document.GetSubstring(offset, Length, LineTerminator.Newline); }
			set { displayLineCollection.SyntaxEditor.Document.ReplaceText(DocumentModificationType.Typing, offset, Length, value); }
		}

		/// <summary>
		/// Gets the text range associated with this display line.
		/// </summary>
		/// <value>The text range associated with this display line.</value>
		public TextRange TextRange { 
			get { return new TextRange(offset, EndOffset); }
		}

	}
}
