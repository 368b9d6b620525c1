using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor.Commands;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a view of the document of a <see cref="SyntaxEditor"/>: the margins and the text area that show the
	/// display lines, with the selection and the caret; a split editor has up to four views.
	/// </summary>
	/// <remarks>
	/// A view also prints: a print view lays out a range of the document on pages and draws them with
	/// <see cref="RenderNextPage"/>.
	/// </remarks>
	public class EditorView : UIElement, IDisposable {

		private SyntaxEditor syntaxEditor;
		private DefaultEditorSettings position;
		private bool isPrintView;
		private TextRange printRange;
		private Selection selection;
		private DisplayLineCollection displayLines;
		private DocumentFindReplace findReplace;
		private BracketHighlighting bracketHighlighting;
		private int firstVisibleDisplayLineIndex;
		private int firstVisibleX;
		private bool isDropSite;
		private bool hasFocus;
		private EditPosition caretPosition = EditPosition.Empty;
		private Rectangle textAreaBounds;
		private Rectangle indicatorMarginBounds;
		private Rectangle lineNumberMarginBounds;
		private Rectangle userMarginBounds;
		private Rectangle selectionMarginBounds;
		private Rectangle wordWrapMarginBounds;
		private bool isMouseSelecting;

		/// <summary>
		/// Initializes a new instance of the <c>EditorView</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The owner <see cref="SyntaxEditor"/>.</param>
		/// <param name="position">The position of the view in a split editor.</param>
		internal EditorView(SyntaxEditor syntaxEditor, DefaultEditorSettings position) : this(syntaxEditor, position, false, TextRange.Deleted) {}

		/// <summary>
		/// Initializes a new instance of the <c>EditorView</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The owner <see cref="SyntaxEditor"/>.</param>
		/// <param name="position">The position of the view in a split editor.</param>
		/// <param name="isPrintView">Whether the view prints pages.</param>
		/// <param name="printRange">The range of the document that a print view prints.</param>
		internal EditorView(SyntaxEditor syntaxEditor, DefaultEditorSettings position, bool isPrintView, TextRange printRange) {
			this.syntaxEditor = syntaxEditor;
			this.position = position;
			this.isPrintView = isPrintView;
			this.printRange = printRange;
			this.selection = new Selection(this);
			this.selection.SelectionChanged += new SelectionEventHandler(this.OnSelectionChanged);
			this.findReplace = new DocumentFindReplace(this);
			this.bracketHighlighting = new BracketHighlighting(this);
		}

		#region Properties

		/// <summary>
		/// Gets the bracket highlighting of the view.
		/// </summary>
		public BracketHighlighting BracketHighlighting {
			get { return bracketHighlighting; }
		}

		/// <summary>
		/// Gets whether the selection can be deleted.
		/// </summary>
		public bool CanDelete {
			get { return (!syntaxEditor.Document.ReadOnly) && (selection.EndOffset < syntaxEditor.Document.Length || !selection.IsZeroLength); }
		}

		/// <summary>
		/// Gets whether the clipboard holds text that can be pasted.
		/// </summary>
		public bool CanPaste {
			get {
				if (syntaxEditor.Document.ReadOnly)
					return false;
				try {
					IDataObject data = Clipboard.GetDataObject();
					return (data != null) && ((data.GetDataPresent(DataFormats.UnicodeText)) || (data.GetDataPresent(DataFormats.Text)));
				}
				catch {
					return false;
				}
			}
		}

		/// <summary>
		/// Gets the display line that holds the caret.
		/// </summary>
		public DisplayLine CurrentDisplayLine {
			get { return displayLines[Math.Min(selection.EndEditPosition.Line, displayLines.Count - 1)]; }
		}

		/// <summary>
		/// Gets the document line that holds the caret.
		/// </summary>
		public DocumentLine CurrentDocumentLine {
			get { return syntaxEditor.Document.Lines[syntaxEditor.Document.Lines.IndexOf(selection.EndOffset)]; }
		}

		/// <summary>
		/// Gets the display lines of the view.
		/// </summary>
		public DisplayLineCollection DisplayLines {
			get { return displayLines; }
		}

		/// <summary>
		/// Gets the find and replace operations of the view.
		/// </summary>
		public DocumentFindReplace FindReplace {
			get { return findReplace; }
		}

		/// <summary>
		/// Gets or sets the index of the first display line that is shown.
		/// </summary>
		public int FirstVisibleDisplayLineIndex {
			get { return firstVisibleDisplayLineIndex; }
			set {
				value = Math.Max(0, Math.Min(value, this.VerticalScrollBarMaximum));
				if (firstVisibleDisplayLineIndex == value)
					return;
				firstVisibleDisplayLineIndex = value;
				if (isPrintView)
					return;
				this.UpdateScrollBars(false, true);
				this.Invalidate();
				syntaxEditor.HandleViewVerticalScroll(new EditorViewEventArgs(this));
			}
		}

		/// <summary>
		/// Gets the vertical position, in pixels, of the first display line that is shown.
		/// </summary>
		public int FirstVisibleY {
			get { return firstVisibleDisplayLineIndex * this.LineHeight; }
		}

		/// <summary>
		/// Gets whether the view has the focus.
		/// </summary>
		public bool HasFocus {
			get { return hasFocus; }
		}

		/// <summary>
		/// Gets the bounds of the indicator margin.
		/// </summary>
		public Rectangle IndicatorMarginBounds {
			get { return indicatorMarginBounds; }
		}

		/// <summary>
		/// Gets or sets whether the view is the target of a drag and drop operation.
		/// </summary>
		public bool IsDropSite {
			get { return isDropSite; }
			set { isDropSite = value; }
		}

		/// <summary>
		/// Gets whether the view prints pages.
		/// </summary>
		public bool IsPrintView {
			get { return isPrintView; }
		}

		/// <summary>
		/// Gets the bounds of the line number margin.
		/// </summary>
		public Rectangle LineNumberMarginBounds {
			get { return lineNumberMarginBounds; }
		}

		/// <summary>
		/// Gets the height of a display line.
		/// </summary>
		private int LineHeight {
			get { return Math.Max(1, syntaxEditor.RenderingCache.LineHeight()); }
		}

		/// <summary>
		/// Gets the position of the view in a split editor.
		/// </summary>
		public DefaultEditorSettings Position {
			get { return position; }
		}

		/// <summary>
		/// Gets the selected text; a block selection gives one line of text for each selected line.
		/// </summary>
		public string SelectedText {
			get {
				if (selection.Mode == SelectionModes.Block) {
					StringBuilder characters = new StringBuilder();
					selection.GetSelectionTextRanges(characters, false);
					return characters.ToString();
				}
				return syntaxEditor.Document.GetSubstring(selection.TextRange.NormalizedTextRange, LineTerminator.Newline);
			}
		}

		/// <summary>
		/// Gets the selection of the view.
		/// </summary>
		public Selection Selection {
			get { return selection; }
		}

		/// <summary>
		/// Gets the bounds of the selection margin.
		/// </summary>
		public Rectangle SelectionMarginBounds {
			get { return selectionMarginBounds; }
		}

		/// <summary>
		/// Gets the owner <see cref="SyntaxEditor"/>.
		/// </summary>
		public SyntaxEditor SyntaxEditor {
			get { return syntaxEditor; }
		}

		/// <summary>
		/// Gets the bounds of the text area.
		/// </summary>
		public Rectangle TextAreaBounds {
			get { return textAreaBounds; }
		}

		/// <summary>
		/// Gets the bounds of the user margin.
		/// </summary>
		public Rectangle UserMarginBounds {
			get { return userMarginBounds; }
		}

		/// <summary>
		/// Gets the greatest index of the first visible display line.
		/// </summary>
		public int VerticalScrollBarMaximum {
			get { return (displayLines == null ? 0 : Math.Max(0, displayLines.Count - 1)); }
		}

		/// <summary>
		/// Gets the number of display lines that fit fully in the text area.
		/// </summary>
		public int VisibleDisplayLineCount {
			get { return Math.Max(0, textAreaBounds.Height / this.LineHeight); }
		}

		/// <summary>
		/// Gets the bounds of the word wrap margin.
		/// </summary>
		public Rectangle WordWrapMarginBounds {
			get { return wordWrapMarginBounds; }
		}

		#endregion

		#region Layout

		/// <summary>
		/// Lays out the margins and the text area within the bounds of the view.
		/// </summary>
		protected override void ArrangeCore() {
			Rectangle bounds = this.Bounds;
			int x = bounds.Left;
			indicatorMarginBounds = this.TakeMargin(ref x, bounds, (syntaxEditor.IndicatorMarginVisible && !isPrintView) ? syntaxEditor.IndicatorMarginWidth : 0);
			bool lineNumbers = (isPrintView ? syntaxEditor.PrintSettings.LineNumberMarginVisible : syntaxEditor.LineNumberMarginVisible);
			lineNumberMarginBounds = this.TakeMargin(ref x, bounds, lineNumbers ? this.MeasureLineNumberMarginWidth() : 0);
			userMarginBounds = this.TakeMargin(ref x, bounds, (syntaxEditor.UserMarginVisible && !isPrintView) ? syntaxEditor.UserMarginWidth : 0);
			selectionMarginBounds = this.TakeMargin(ref x, bounds, syntaxEditor.SelectionMarginWidth);
			wordWrapMarginBounds = Rectangle.Empty;
			textAreaBounds = new Rectangle(x, bounds.Top, Math.Max(0, bounds.Right - x), bounds.Height);
			if ((!isPrintView) && (displayLines != null))
				this.UpdateScrollBars(true, true);
		}

		/// <summary>
		/// Returns the bounds of a margin at the left of the remaining space and moves past it.
		/// </summary>
		private Rectangle TakeMargin(ref int x, Rectangle bounds, int width) {
			width = Math.Max(0, Math.Min(width, bounds.Right - x));
			// A hidden margin is empty, so that nothing is drawn in it
			Rectangle margin = (width > 0 ? new Rectangle(x, bounds.Top, width, bounds.Height) : Rectangle.Empty);
			x += width;
			return margin;
		}

		/// <summary>
		/// Returns the width of the line number margin.
		/// </summary>
		private int MeasureLineNumberMarginWidth() {
			if (syntaxEditor.LineNumberMarginWidth > 0)
				return syntaxEditor.LineNumberMarginWidth;
			using (Graphics g = syntaxEditor.CreateGraphics())
				return syntaxEditor.RendererResolved.MeasureLineNumberMarginWidth(g, syntaxEditor);
		}

		/// <summary>
		/// Sets the display lines that the view shows.
		/// </summary>
		/// <param name="displayLines">The <see cref="DisplayLineCollection"/>.</param>
		internal void SetDisplayLines(DisplayLineCollection displayLines) {
			this.displayLines = displayLines;
		}

		/// <summary>
		/// Shows or hides the scroll bars of the view as the scroll bar type of the editor says.
		/// </summary>
		internal void UpdateScrollBarType() {
			if (isPrintView)
				return;
			ScrollBarType type = syntaxEditor.ScrollBarType;
			bool horizontal = (type == ScrollBarType.Horizontal) || (type == ScrollBarType.Both) || (type == ScrollBarType.ForcedHorizontal) || (type == ScrollBarType.ForcedBoth);
			bool vertical = (type == ScrollBarType.Vertical) || (type == ScrollBarType.Both) || (type == ScrollBarType.ForcedVertical) || (type == ScrollBarType.ForcedBoth);
			QuaneniaSoftware.WinUICore.ScrollBar scrollBar = syntaxEditor.GetScrollBar(position, Orientation.Vertical);
			if (scrollBar != null)
				scrollBar.Visible = vertical;
			scrollBar = syntaxEditor.GetScrollBar(position, Orientation.Horizontal);
			if (scrollBar != null)
				scrollBar.Visible = horizontal;
		}

		/// <summary>
		/// Updates the ranges and values of the scroll bars of the view.
		/// </summary>
		/// <param name="horizontal">Whether to update the horizontal scroll bar.</param>
		/// <param name="vertical">Whether to update the vertical scroll bar.</param>
		internal void UpdateScrollBars(bool horizontal, bool vertical) {
			if ((isPrintView) || (displayLines == null))
				return;
			if (vertical) {
				QuaneniaSoftware.WinUICore.ScrollBar scrollBar = syntaxEditor.GetScrollBar(position, Orientation.Vertical);
				if (scrollBar != null) {
					scrollBar.Minimum = 0;
					scrollBar.Maximum = this.VerticalScrollBarMaximum + Math.Max(1, this.VisibleDisplayLineCount) - 1;
					scrollBar.LargeChange = Math.Max(1, this.VisibleDisplayLineCount);
					scrollBar.SmallChange = 1;
					scrollBar.Value = Math.Min(firstVisibleDisplayLineIndex, scrollBar.Maximum);
				}
			}
			if (horizontal) {
				QuaneniaSoftware.WinUICore.ScrollBar scrollBar = syntaxEditor.GetScrollBar(position, Orientation.Horizontal);
				if (scrollBar != null) {
					scrollBar.Minimum = 0;
					scrollBar.Maximum = Math.Max(textAreaBounds.Width, firstVisibleX + textAreaBounds.Width) + syntaxEditor.RenderingCache.GetDefaultFont().CharWidth * 20;
					scrollBar.LargeChange = Math.Max(1, textAreaBounds.Width);
					scrollBar.SmallChange = Math.Max(1, (int)syntaxEditor.RenderingCache.GetDefaultFont().CharWidth);
					scrollBar.Value = Math.Min(firstVisibleX, scrollBar.Maximum);
				}
			}
		}

		#endregion

		#region Positions and offsets

		/// <summary>
		/// Returns the edit position of an offset.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		/// <returns>The <see cref="EditPosition"/> of the offset.</returns>
		public EditPosition OffsetToPosition(int offset) {
			offset = Math.Max(0, Math.Min(offset, syntaxEditor.Document.Length));
			int line = displayLines.IndexOf(offset);
			return new EditPosition(line, displayLines.GetRenderInfo(line).IndexOfOffset(offset));
		}

		/// <summary>
		/// Returns the offset of an edit position; a position in virtual space gives the offset of the line end.
		/// </summary>
		/// <param name="position">The <see cref="EditPosition"/>.</param>
		/// <returns>The document offset.</returns>
		public int PositionToOffset(EditPosition position) {
			if (displayLines.IsVirtualLine(position.Line))
				return syntaxEditor.Document.Length;
			VisualLine visualLine = displayLines.GetRenderInfo(Math.Max(0, position.Line));
			if (visualLine.IsPastEnd(position.Character))
				return visualLine.EndOffset;
			return visualLine.CellAt(Math.Max(0, position.Character)).Line;
		}

		/// <summary>
		/// Returns the display column (the x position, in pixels, within the line) of an edit position.
		/// </summary>
		/// <param name="position">The <see cref="EditPosition"/>.</param>
		/// <returns>The column.</returns>
		public int GetCharacterColumn(EditPosition position) {
			if ((position.IsEmpty) || (displayLines.IsVirtualLine(position.Line)))
				return Math.Max(0, position.Character) * syntaxEditor.RenderingCache.GetDefaultFont().CharWidth;
			return displayLines.GetRenderInfo(position.Line).CellAt(Math.Max(0, position.Character)).Column;
		}

		/// <summary>
		/// Returns the number of document characters that the character at an offset stands for: a collapsed outlining
		/// node counts as one character.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		/// <returns>The number of characters.</returns>
		public int GetCharacterLength(int offset) {
			if ((offset < 0) || (offset >= syntaxEditor.Document.Length))
				return 1;
			int line = displayLines.IndexOf(offset);
			OutliningNode node = displayLines.FindOutliningNode(line, offset);
			if ((node != null) && (!node.Expanded) && (node.StartOffset <= offset) && (node.EndOffset > offset))
				return Math.Max(1, (offset < node.StartOffset + 1 ? node.EndOffset - offset : offset - node.StartOffset + 1));
			return 1;
		}

		/// <summary>
		/// Returns the number of document characters shown as the character at an offset.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		/// <returns>The number of characters.</returns>
		public int GetDisplayedCharacterCount(int offset) {
			return this.GetCharacterLength(offset);
		}

		/// <summary>
		/// Returns whether an edit position is in virtual space, past the end of its line.
		/// </summary>
		/// <param name="position">The <see cref="EditPosition"/>.</param>
		/// <param name="includeVirtualLines">Whether a position on a line past the document end only counts if its character is past column 0.</param>
		/// <returns><c>true</c> if the position is virtual; otherwise, <c>false</c>.</returns>
		public bool IsEditPositionVirtual(EditPosition position, bool includeVirtualLines) {
			if (displayLines.IsVirtualLine(position.Line))
				return (!includeVirtualLines) || (position.Character > 0);
			return displayLines.GetRenderInfo(position.Line).IsPastEnd(position.Character);
		}

		/// <summary>
		/// Returns the whitespace that fills the virtual space up to an edit position, with line breaks for positions
		/// on virtual lines past the document end.
		/// </summary>
		/// <param name="position">The <see cref="EditPosition"/>.</param>
		/// <param name="allowTabs">Whether tabs may be used, unless the document converts tabs to spaces.</param>
		/// <returns>The whitespace, or an empty string.</returns>
		public string GetPaddingText(EditPosition position, bool allowTabs) {
			if (!this.IsEditPositionVirtual(position, false))
				return string.Empty;
			StringBuilder text = new StringBuilder();
			int startColumn = 0;
			if (displayLines.IsVirtualLine(position.Line)) {
				for (int line = displayLines.Count; line <= position.Line; line++)
					text.Append('\n');
			}
			else
				startColumn = displayLines.GetRenderInfo(position.Line).TabColumn;
			int columns = position.Character - (displayLines.IsVirtualLine(position.Line) ? 0 : displayLines.GetRenderInfo(position.Line).CellCount);
			int tabSize = syntaxEditor.Document.TabSize;
			int column = startColumn;
			int endColumn = startColumn + columns;
			if ((allowTabs) && (!syntaxEditor.Document.AutoConvertTabsToSpaces) && (tabSize > 0)) {
				while (column + (tabSize - column % tabSize) <= endColumn) {
					text.Append('\t');
					column += tabSize - column % tabSize;
				}
			}
			text.Append(' ', Math.Max(0, endColumn - column));
			return text.ToString();
		}

		/// <summary>
		/// Returns the whitespace that moves from an offset to the next tab stop: a tab, or spaces when the document
		/// converts tabs to spaces.
		/// </summary>
		/// <param name="offset">The document offset, or <c>-1</c> for a whole tab.</param>
		/// <returns>The whitespace.</returns>
		public string GetSpacesToTabStop(int offset) {
			int tabSize = Math.Max(1, syntaxEditor.Document.TabSize);
			int spaces = tabSize;
			if (offset >= 0) {
				DocumentLine line = syntaxEditor.Document.Lines[syntaxEditor.Document.Lines.IndexOf(offset)];
				int column = 0;
				for (int index = line.StartOffset; index < offset; index++)
					column += (syntaxEditor.Document[index] == '\t' ? tabSize - column % tabSize : 1);
				spaces = tabSize - column % tabSize;
			}
			if (syntaxEditor.Document.AutoConvertTabsToSpaces)
				return new string(' ', spaces);
			return "\t";
		}

		/// <summary>
		/// Returns the offset of the start of the next word after the caret.
		/// </summary>
		/// <returns>The offset.</returns>
		public int FindNextWordStart() {
			return syntaxEditor.Document.Language.WordBreakFinder.FindNextWordStart(syntaxEditor.Document, selection.EndOffset);
		}

		/// <summary>
		/// Returns the offset of the start of the word before the caret.
		/// </summary>
		/// <returns>The offset.</returns>
		public int FindPreviousWordStart() {
			return syntaxEditor.Document.Language.WordBreakFinder.FindPreviousWordStart(syntaxEditor.Document, selection.EndOffset);
		}

		/// <summary>
		/// Returns the text range of the word at the caret.
		/// </summary>
		/// <returns>The <see cref="TextRange"/> of the word.</returns>
		public TextRange GetCurrentWordTextRange() {
			return syntaxEditor.Document.GetWordTextRange(selection.EndOffset);
		}

		/// <summary>
		/// Returns the language of the text at the caret.
		/// </summary>
		/// <returns>The <see cref="SyntaxLanguage"/>.</returns>
		public SyntaxLanguage GetCurrentLanguageForContext() {
			Document document = syntaxEditor.Document;
			int offset = Math.Max(0, selection.EndOffset - 1);
			if ((document.Tokens.Count > 0) && (offset < document.Length)) {
				IToken token = document.Tokens[document.Tokens.IndexOf(offset)];
				if ((token != null) && (token.Language != null))
					return token.Language;
			}
			return document.Language;
		}

		/// <summary>
		/// Returns the outlining state of a display line if a location is over its outlining box in the selection margin.
		/// </summary>
		/// <param name="line">The index of the display line.</param>
		/// <param name="x">The x-coordinate of the location.</param>
		/// <returns>A <see cref="DisplayLineOutliningState"/> value.</returns>
		internal DisplayLineOutliningState GetOutliningStateAt(int line, int x) {
			if ((displayLines.IsVirtualLine(line)) || (!selectionMarginBounds.Contains(x, selectionMarginBounds.Top)))
				return DisplayLineOutliningState.None;
			return displayLines.GetOutliningState(line);
		}

		#endregion

		#region Hit testing

		/// <summary>
		/// Returns the bounds of a display line across the whole view.
		/// </summary>
		/// <param name="line">The index of the display line.</param>
		/// <returns>The bounds.</returns>
		public Rectangle GetDisplayLineBounds(int line) {
			return new Rectangle(this.Bounds.Left, textAreaBounds.Top + (line - this.FirstLineIndex) * this.LineHeight, this.Bounds.Width, this.LineHeight);
		}

		/// <summary>
		/// Gets the index of the first display line that is drawn.
		/// </summary>
		private int FirstLineIndex {
			get { return firstVisibleDisplayLineIndex; }
		}

		/// <summary>
		/// Returns the bounds of the character at an offset.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		/// <returns>The bounds, in client coordinates of the editor.</returns>
		public Rectangle GetCharacterBounds(int offset) {
			return this.GetCharacterBounds(this.OffsetToPosition(offset));
		}

		/// <summary>
		/// Returns the bounds of the character at an edit position.
		/// </summary>
		/// <param name="position">The <see cref="EditPosition"/>.</param>
		/// <returns>The bounds, in client coordinates of the editor.</returns>
		public Rectangle GetCharacterBounds(EditPosition position) {
			int x = textAreaBounds.Left - firstVisibleX + this.GetCharacterColumn(position);
			int width = syntaxEditor.RenderingCache.GetDefaultFont().CharWidth;
			if ((!displayLines.IsVirtualLine(position.Line)) && (!displayLines.GetRenderInfo(position.Line).IsPastEnd(position.Character)))
				width = Math.Max(1, (int)displayLines.GetRenderInfo(position.Line).CellAt(position.Character).Width);
			Rectangle lineBounds = this.GetDisplayLineBounds(position.Line);
			return new Rectangle(x, lineBounds.Top, width, lineBounds.Height);
		}

		/// <summary>
		/// Returns the edit position at a location.
		/// </summary>
		/// <param name="location">The location, in client coordinates of the editor.</param>
		/// <param name="algorithm">A <see cref="LocationToPositionAlgorithm"/> value.</param>
		/// <returns>The <see cref="EditPosition"/>; <see cref="EditPosition.Empty"/> when no character is there and the algorithm is absolute.</returns>
		public EditPosition LocationToPosition(Point location, LocationToPositionAlgorithm algorithm) {
			int line = this.FirstLineIndex + (int)Math.Floor((location.Y - textAreaBounds.Top) / (double)this.LineHeight);
			line = Math.Max(0, line);
			int x = location.X - textAreaBounds.Left + firstVisibleX;
			if (displayLines.IsVirtualLine(line)) {
				if (algorithm == LocationToPositionAlgorithm.Absolute)
					return EditPosition.Empty;
				if ((algorithm == LocationToPositionAlgorithm.BestFit) || (!syntaxEditor.VirtualSpaceAtDocumentEndEnabled))
					line = displayLines.Count - 1;
			}
			if (displayLines.IsVirtualLine(line))
				return new EditPosition(line, Math.Max(0, x / Math.Max(1, (int)syntaxEditor.RenderingCache.GetDefaultFont().CharWidth)));
			VisualLine visualLine = displayLines.GetRenderInfo(line);
			bool allowPastEnd = (algorithm == LocationToPositionAlgorithm.Block) && ((syntaxEditor.VirtualSpaceAtLineEndEnabled) || (selection.Mode == SelectionModes.Block));
			int character = visualLine.IndexAtPoint(Math.Max(0, x), allowPastEnd);
			if ((algorithm == LocationToPositionAlgorithm.Absolute) && ((x < 0) || (visualLine.IsPastEnd(character) && x > visualLine.LastCellWidth)))
				return EditPosition.Empty;
			return new EditPosition(line, character);
		}

		/// <summary>
		/// Returns the offset at a location.
		/// </summary>
		/// <param name="location">The location, in client coordinates of the editor.</param>
		/// <param name="algorithm">A <see cref="LocationToPositionAlgorithm"/> value.</param>
		/// <returns>The offset, or <c>-1</c> when no character is there and the algorithm is absolute.</returns>
		public int LocationToOffset(Point location, LocationToPositionAlgorithm algorithm) {
			EditPosition position = this.LocationToPosition(location, algorithm);
			if (position.IsEmpty)
				return -1;
			return this.PositionToOffset(position);
		}

		/// <summary>
		/// Returns the cursor to show at a location.
		/// </summary>
		/// <param name="point">The location.</param>
		/// <returns>The cursor.</returns>
		public override Cursor GetCursor(Point point) {
			if (textAreaBounds.Contains(point))
				return Cursors.IBeam;
			if (selectionMarginBounds.Contains(point))
				return syntaxEditor.RendererResolved != null ? Cursors.Arrow : null;
			return Cursors.Arrow;
		}

		#endregion

		#region Caret and scrolling

		/// <summary>
		/// Moves the drawn caret to an edit position.
		/// </summary>
		/// <param name="position">The <see cref="EditPosition"/>.</param>
		internal void UpdateCaretBounds(EditPosition position) {
			if (!caretPosition.IsEmpty)
				this.InvalidateCaret();
			caretPosition = position;
			this.InvalidateCaret();
		}

		/// <summary>
		/// Redraws the caret.
		/// </summary>
		internal void RedrawCaret() {
			if (caretPosition.IsEmpty)
				caretPosition = selection.EndEditPosition;
			this.InvalidateCaret();
		}

		/// <summary>
		/// Invalidates the area of the caret.
		/// </summary>
		private void InvalidateCaret() {
			if ((caretPosition.IsEmpty) || (displayLines == null))
				return;
			Rectangle bounds = this.GetCharacterBounds(caretPosition);
			bounds.Inflate(2, 0);
			this.InvalidateRect(bounds);
		}

		/// <summary>
		/// Scrolls the view so that the caret is shown.
		/// </summary>
		public void ScrollToCaret() {
			if (displayLines == null)
				return;
			EditPosition position = selection.EndEditPosition;
			int visibleCount = Math.Max(1, this.VisibleDisplayLineCount);
			if (position.Line < firstVisibleDisplayLineIndex)
				this.FirstVisibleDisplayLineIndex = position.Line;
			else if (position.Line >= firstVisibleDisplayLineIndex + visibleCount)
				this.FirstVisibleDisplayLineIndex = position.Line - visibleCount + 1;
			int x = this.GetCharacterColumn(position);
			int oldX = firstVisibleX;
			if (x < firstVisibleX)
				firstVisibleX = Math.Max(0, x - textAreaBounds.Width / 4);
			else if ((textAreaBounds.Width > 0) && (x >= firstVisibleX + textAreaBounds.Width - 4))
				firstVisibleX = x - textAreaBounds.Width * 3 / 4;
			if (firstVisibleX != oldX) {
				this.UpdateScrollBars(true, false);
				this.Invalidate();
				syntaxEditor.HandleViewHorizontalScroll(new EditorViewEventArgs(this));
			}
		}

		/// <summary>
		/// Scrolls the view so that the caret is shown.
		/// </summary>
		public void ScrollCaretIntoView() {
			this.ScrollToCaret();
		}

		/// <summary>
		/// Scrolls the view so that a document line is shown and moves the caret to its start.
		/// </summary>
		/// <param name="documentLineIndex">The index of the document line.</param>
		public void GoToLine(int documentLineIndex) {
			documentLineIndex = Math.Max(0, Math.Min(documentLineIndex, syntaxEditor.Document.Lines.Count - 1));
			int offset = syntaxEditor.Document.Lines[documentLineIndex].StartOffset;
			syntaxEditor.Document.EnsureTextRangeVisible(new TextRange(offset));
			selection.SelectRange(new TextRange(offset));
			int line = displayLines.IndexOf(offset);
			this.FirstVisibleDisplayLineIndex = Math.Max(0, line - this.VisibleDisplayLineCount / 2);
			this.ScrollToCaret();
		}

		/// <summary>
		/// Scrolls the view so that a text range is shown.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/>.</param>
		public void EnsureVisible(TextRange textRange) {
			this.EnsureVisible(textRange.EndOffset, true);
		}

		/// <summary>
		/// Scrolls the view so that an offset is shown.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		/// <param name="center">Whether the line of the offset is centered when it has to be scrolled into view.</param>
		public void EnsureVisible(int offset, bool center) {
			syntaxEditor.Document.EnsureTextRangeVisible(new TextRange(offset));
			int line = displayLines.IndexOf(offset);
			if ((line < firstVisibleDisplayLineIndex) || (line >= firstVisibleDisplayLineIndex + this.VisibleDisplayLineCount))
				this.FirstVisibleDisplayLineIndex = (center ? Math.Max(0, line - this.VisibleDisplayLineCount / 2) : line);
		}

		#endregion

		#region Invalidation

		/// <summary>
		/// Redraws an area of the view.
		/// </summary>
		/// <param name="bounds">The area, in client coordinates of the editor.</param>
		internal void InvalidateRect(Rectangle bounds) {
			if ((!isPrintView) && (syntaxEditor.IsHandleCreated))
				syntaxEditor.Invalidate(Rectangle.Intersect(bounds, this.Bounds));
		}

		/// <summary>
		/// Redraws the lines that hold a text range.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/>.</param>
		internal void InvalidateTextRange(TextRange textRange) {
			if ((displayLines == null) || (isPrintView))
				return;
			int first = displayLines.IndexOf(Math.Max(0, Math.Min(textRange.FirstOffset, syntaxEditor.Document.Length)));
			int last = displayLines.IndexOf(Math.Max(0, Math.Min(textRange.LastOffset, syntaxEditor.Document.Length)));
			Rectangle top = this.GetDisplayLineBounds(first);
			Rectangle bottom = this.GetDisplayLineBounds(last);
			this.InvalidateRect(Rectangle.Union(top, bottom));
		}

		/// <summary>
		/// Handles a change of the selection: redraws the changed lines and moves the caret.
		/// </summary>
		/// <param name="repaintRange">The range of edit positions to redraw.</param>
		internal void HandleSelectionChanged(EditPositionRange repaintRange) {
			if (!repaintRange.IsEmpty) {
				Rectangle top = this.GetDisplayLineBounds(repaintRange.FirstPosition.Line);
				Rectangle bottom = this.GetDisplayLineBounds(repaintRange.LastPosition.Line);
				this.InvalidateRect(Rectangle.Union(top, bottom));
			}
			this.UpdateCaretBounds(selection.EndEditPosition);
			if (syntaxEditor.SelectedView == this)
				this.ScrollToCaret();
		}

		/// <summary>
		/// Passes a selection event of the view to the editor.
		/// </summary>
		private void OnSelectionChanged(object sender, SelectionEventArgs e) {
			syntaxEditor.HandleSelectionChanged(e);
		}

		/// <summary>
		/// Redraws the view after a document modification.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		internal void HandleDocumentModified(DocumentModificationEventArgs e) {
			if (firstVisibleDisplayLineIndex > this.VerticalScrollBarMaximum)
				firstVisibleDisplayLineIndex = this.VerticalScrollBarMaximum;
			this.Invalidate();
		}

		/// <summary>
		/// Handles the view getting the focus.
		/// </summary>
		internal void HandleGotFocus() {
			hasFocus = true;
			this.Invalidate();
		}

		/// <summary>
		/// Handles the view losing the focus.
		/// </summary>
		internal void HandleLostFocus() {
			hasFocus = false;
			this.Invalidate();
		}

		/// <summary>
		/// Gives the focus to the editor and makes this view the selected view.
		/// </summary>
		public void Focus() {
			if (syntaxEditor.SelectedView != this)
				syntaxEditor.SetSelectedView(this);
			if ((!isPrintView) && (syntaxEditor.CanFocus) && (!syntaxEditor.Focused))
				syntaxEditor.Focus();
			hasFocus = true;
		}

		/// <summary>
		/// Returns whether the display line is the line of the caret and the current line is highlighted.
		/// </summary>
		/// <param name="displayLine">The <see cref="DisplayLine"/>.</param>
		/// <returns><c>true</c> if the line is highlighted; otherwise, <c>false</c>.</returns>
		internal bool IsCurrentLineHighlighted(DisplayLine displayLine) {
			return (!isPrintView) && (syntaxEditor.CurrentLineHighlightingVisible) && (hasFocus) && (selection.IsZeroLength) && (displayLine.Index == selection.EndEditPosition.Line);
		}

		#endregion

		#region Editing

		/// <summary>
		/// Runs an edit command on the view as if it was typed.
		/// </summary>
		/// <param name="command">The <see cref="EditCommand"/> (or other command) to run.</param>
		/// <param name="isFromKeyTyping">Whether the command comes from key typing.</param>
		internal void ExecuteEditCommand(QuaneniaSoftware.WinUICore.Commands.Command command, bool isFromKeyTyping) {
			EditCommand editCommand = command as EditCommand;
			if (editCommand == null) {
				syntaxEditor.RaiseCommand(command);
				return;
			}
			EditCommandContext context = new EditCommandContext(selection, isFromKeyTyping);
			syntaxEditor.MacroRecording.RecordAndExecute(editCommand, context);
		}

		/// <summary>
		/// Runs an edit command on the view.
		/// </summary>
		/// <param name="command">The <see cref="EditCommand"/> to run.</param>
		public void RaiseEditCommand(EditCommand command) {
			this.ExecuteEditCommand(command, false);
		}

		/// <summary>
		/// Replaces the selected text, after filling virtual space at the caret with whitespace.
		/// </summary>
		/// <param name="type">The <see cref="DocumentModificationType"/>.</param>
		/// <param name="text">The new text.</param>
		/// <param name="options">A <see cref="DocumentModificationOptions"/> value.</param>
		/// <returns><c>true</c> if the text was replaced; otherwise, <c>false</c>.</returns>
		public bool ReplaceSelectedText(DocumentModificationType type, string text, DocumentModificationOptions options) {
			Document document = syntaxEditor.Document;
			if (text == null)
				text = string.Empty;
			if (((options & DocumentModificationOptions.CheckReadOnly) == DocumentModificationOptions.CheckReadOnly) && (selection.IsReadOnly))
				return false;

			if ((selection.Mode == SelectionModes.Block) && (!selection.IsZeroLength) && (selection.EditPositionRange.Lines > 1))
				return this.ReplaceBlock(type, text, options);

			TextRange range = selection.TextRange.NormalizedTextRange;
			range.FixupTextRange(document);
			if ((range.IsZeroLength) && ((options & DocumentModificationOptions.NoVirtualCharacterFill) != DocumentModificationOptions.NoVirtualCharacterFill))
				text = this.GetPaddingText(selection.EndEditPosition, true) + text;

			if (!document.ReplaceTextWithSource(type, range.StartOffset, range.Length, text, options, new WeakReference(this)))
				return false;
			if ((options & DocumentModificationOptions.RetainSelection) != DocumentModificationOptions.RetainSelection)
				selection.SelectRange(new TextRange(Math.Min(range.StartOffset + text.Length, document.Length)));
			return true;
		}

		/// <summary>
		/// Replaces each line of a block selection with the text.
		/// </summary>
		private bool ReplaceBlock(DocumentModificationType type, string text, DocumentModificationOptions options) {
			Document document = syntaxEditor.Document;
			EditPositionRange range = selection.EditPositionRange.NormalizedEditPositionRange;
			int firstLine = range.FirstPosition.Line;
			int lastLine = range.LastPosition.Line;
			int startCharacter = Math.Min(selection.StartEditPosition.Character, selection.EndEditPosition.Character);
			int endCharacter = Math.Max(selection.StartEditPosition.Character, selection.EndEditPosition.Character);
			document.UndoRedo.StartGroup(type);
			try {
				for (int line = Math.Min(lastLine, displayLines.Count - 1); line >= firstLine; line--) {
					int start = this.PositionToOffset(new EditPosition(line, startCharacter));
					int end = this.PositionToOffset(new EditPosition(line, endCharacter));
					document.ReplaceTextWithSource(type, start, end - start, text, options, new WeakReference(this));
				}
			}
			finally {
				document.UndoRedo.EndGroup();
			}
			int character = startCharacter + text.Length;
			selection.SelectRange(new EditPositionRange(firstLine, character, lastLine, character), SelectionModes.Block);
			return true;
		}

		/// <summary>
		/// Deletes the selected text.
		/// </summary>
		/// <param name="type">The <see cref="DocumentModificationType"/>.</param>
		/// <returns><c>true</c> if the text was deleted; otherwise, <c>false</c>.</returns>
		public bool DeleteSelectedText(DocumentModificationType type) {
			return this.DeleteSelectedText(type, DocumentModificationOptions.CheckReadOnly);
		}

		/// <summary>
		/// Deletes the selected text.
		/// </summary>
		/// <param name="type">The <see cref="DocumentModificationType"/>.</param>
		/// <param name="options">A <see cref="DocumentModificationOptions"/> value.</param>
		/// <returns><c>true</c> if the text was deleted; otherwise, <c>false</c>.</returns>
		public bool DeleteSelectedText(DocumentModificationType type, DocumentModificationOptions options) {
			if (selection.IsZeroLength)
				return false;
			return this.ReplaceSelectedText(type, string.Empty, options | DocumentModificationOptions.NoVirtualCharacterFill);
		}

		/// <summary>
		/// Deletes the selection, or the character after the caret.
		/// </summary>
		public void Delete() {
			this.RaiseEditCommand(new DeleteCommand());
		}

		/// <summary>
		/// Copies the selection to the clipboard.
		/// </summary>
		public void CopyToClipboard() {
			this.RaiseEditCommand(new CopyToClipboardCommand());
		}

		/// <summary>
		/// Cuts the selection to the clipboard.
		/// </summary>
		public void CutToClipboard() {
			this.RaiseEditCommand(new CutToClipboardCommand());
		}

		/// <summary>
		/// Pastes the text of the clipboard over the selection.
		/// </summary>
		public void PasteFromClipboard() {
			this.RaiseEditCommand(new PasteFromClipboardCommand());
		}

		/// <summary>
		/// Inserts text dragged from a view at an edit position of this view.
		/// </summary>
		/// <param name="sourceView">The view the text was dragged from, or <c>null</c>.</param>
		/// <param name="sourceTextRange">The range of the dragged text in the source view's document.</param>
		/// <param name="position">The <see cref="EditPosition"/> at which the text is dropped.</param>
		/// <param name="move">Whether the text is moved (otherwise copied).</param>
		/// <param name="isBlock">Whether the dragged text is a block selection.</param>
		internal void DropText(EditorView sourceView, TextRange sourceTextRange, EditPosition position, bool move, bool isBlock) {
			Document document = syntaxEditor.Document;
			TextRange range = sourceTextRange.NormalizedTextRange;
			int dropOffset = this.PositionToOffset(position);
			if ((sourceView != null) && (sourceView.SyntaxEditor.Document == document) && (dropOffset >= range.StartOffset) && (dropOffset <= range.EndOffset))
				return;
			string text = (sourceView != null ? sourceView.SyntaxEditor.Document.GetSubstring(range) : string.Empty);
			document.UndoRedo.StartGroup(DocumentModificationType.DragAndDrop);
			try {
				selection.StartEditPosition = position;
				if (!this.ReplaceSelectedText(DocumentModificationType.DragAndDrop, text, DocumentModificationOptions.CheckReadOnly))
					return;
				int insertedOffset = selection.EndOffset - text.Length;
				if ((move) && (sourceView != null)) {
					sourceView.SyntaxEditor.Document.DeleteText(DocumentModificationType.DragAndDrop, range.StartOffset + ((sourceView.SyntaxEditor.Document == document && insertedOffset < range.StartOffset) ? text.Length : 0), range.Length, DocumentModificationOptions.CheckReadOnly);
					if ((sourceView.SyntaxEditor.Document == document) && (insertedOffset > range.StartOffset))
						insertedOffset -= range.Length;
				}
				selection.SelectRange(new TextRange(insertedOffset, insertedOffset + text.Length));
			}
			finally {
				document.UndoRedo.EndGroup();
			}
		}

		#endregion

		#region Mouse

		/// <summary>
		/// Moves the caret to the mouse, extends the selection with Shift, selects a word on a double-click and a line
		/// in the selection margin.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e) {
			if (isPrintView)
				return;
			this.Focus();
			Point point = new Point(e.X, e.Y);
			SyntaxEditorHitTestResult hitTestResult = syntaxEditor.HitTest(point);
			EditorViewMouseEventArgs args = new EditorViewMouseEventArgs(hitTestResult, e.Button, e.Clicks, e.X, e.Y, e.Delta);
			syntaxEditor.RaiseViewMouseDown(args);
			if ((args.Cancel) || (e.Button != MouseButtons.Left))
				return;
			EditPosition position = this.LocationToPosition(point, LocationToPositionAlgorithm.Block);
			if (selectionMarginBounds.Contains(point)) {
				if (this.GetOutliningStateAt(position.Line, e.X) != DisplayLineOutliningState.None) {
					OutliningNode node = syntaxEditor.Document.Outlining.RootNode.FindNodeRecursive(this.PositionToOffset(new EditPosition(position.Line, 0)));
					if ((node != null) && (!node.IsRoot)) {
						node.Expanded = !node.Expanded;
						return;
					}
				}
				if (!displayLines.IsVirtualLine(position.Line)) {
					DisplayLine displayLine = displayLines[position.Line];
					int end = Math.Min(displayLine.EndOffset + 1, syntaxEditor.Document.Length);
					selection.SelectRange(new TextRange(displayLine.StartOffset, end), SelectionModes.ContinuousStream);
				}
				return;
			}
			if ((e.Clicks == 2) && (!displayLines.IsVirtualLine(position.Line))) {
				selection.SelectRange(syntaxEditor.Document.GetWordTextRange(this.PositionToOffset(position)), SelectionModes.ContinuousStream);
				return;
			}
			SelectionModes mode = (((Control.ModifierKeys & Keys.Alt) == Keys.Alt) && (syntaxEditor.IsSelectionModeEnabled(SelectionModes.Block))) ? SelectionModes.Block : SelectionModes.ContinuousStream;
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
				selection.SelectRange(selection.StartEditPosition, position, mode);
			else
				selection.SelectRange(position, position, mode);
			isMouseSelecting = true;
		}

		/// <summary>
		/// Extends the selection while the left mouse button is pressed.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e) {
			if ((!isMouseSelecting) || (e.Button != MouseButtons.Left))
				return;
			EditPosition position = this.LocationToPosition(new Point(e.X, e.Y), LocationToPositionAlgorithm.Block);
			selection.SelectRange(selection.StartEditPosition, position, selection.Mode);
		}

		/// <summary>
		/// Ends a mouse selection.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e) {
			isMouseSelecting = false;
		}

		/// <summary>
		/// Gets whether the view keeps the mouse while a button is pressed.
		/// </summary>
		protected override bool CanSplit {
			get { return true; }
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Draws the view: the margins, the text area with its display lines, the selection and the caret.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnRender(PaintEventArgs e) {
			if (displayLines == null)
				return;
			ISyntaxEditorRenderer renderer = syntaxEditor.RendererResolved;
			Document document = syntaxEditor.Document;
			if (!indicatorMarginBounds.IsEmpty)
				renderer.DrawIndicatorMarginBackground(e, indicatorMarginBounds, this);
			if (!lineNumberMarginBounds.IsEmpty)
				renderer.DrawLineNumberMarginBackground(e, lineNumberMarginBounds, this);
			if (!userMarginBounds.IsEmpty)
				renderer.DrawUserMarginBackground(e, userMarginBounds, this);
			if (!selectionMarginBounds.IsEmpty)
				renderer.DrawSelectionMarginBackground(e, selectionMarginBounds, this);
			renderer.DrawTextAreaBackground(e, textAreaBounds, this);

			int lineHeight = this.LineHeight;
			int firstLine = this.FirstLineIndex;
			int lastLine = Math.Min(displayLines.Count - 1, firstLine + textAreaBounds.Height / lineHeight + 1);
			if (isPrintView)
				lastLine = Math.Min(lastLine, firstLine + Math.Max(1, this.VisibleDisplayLineCount) - 1);
			TextRange selectionRange = selection.TextRange.NormalizedTextRange;
			Color selectionBackColor = (hasFocus ? renderer.SelectionFocusedBackColor : renderer.SelectionUnfocusedBackColor);
			Color selectionForeColor = (hasFocus ? renderer.SelectionFocusedForeColor : renderer.SelectionUnfocusedForeColor);

			for (int line = firstLine; line <= lastLine; line++) {
				DisplayLine displayLine = displayLines[line];
				DocumentLine documentLine = displayLine.DocumentLine;
				Rectangle lineBounds = this.GetDisplayLineBounds(line);
				if (!lineBounds.IntersectsWith(e.ClipRectangle))
					continue;
				if (!indicatorMarginBounds.IsEmpty)
					renderer.DrawIndicatorMarginDisplayLine(e, new Rectangle(indicatorMarginBounds.Left, lineBounds.Top, indicatorMarginBounds.Width, lineHeight), this, documentLine, displayLine);
				if (!lineNumberMarginBounds.IsEmpty)
					renderer.DrawLineNumberMarginDisplayLine(e, new Rectangle(lineNumberMarginBounds.Left, lineBounds.Top, lineNumberMarginBounds.Width, lineHeight), this, documentLine, displayLine);
				if (!selectionMarginBounds.IsEmpty)
					renderer.DrawSelectionMarginDisplayLine(e, new Rectangle(selectionMarginBounds.Left, lineBounds.Top, selectionMarginBounds.Width, lineHeight), this, documentLine, displayLine);

				Rectangle textLineBounds = new Rectangle(textAreaBounds.Left, lineBounds.Top, textAreaBounds.Width, lineHeight);
				renderer.DrawTextAreaDisplayLinePre(e, textLineBounds, this, documentLine, displayLine);
				this.DrawDisplayLine(e, displayLine, textLineBounds, selectionRange, selectionBackColor, selectionForeColor);
				renderer.DrawTextAreaDisplayLinePost(e, textLineBounds, this, documentLine, displayLine);
			}

			// Draw the caret
			if ((!isPrintView) && (hasFocus) && (syntaxEditor.Caret.IsDrawn) && (!caretPosition.IsEmpty)) {
				Rectangle caretBounds = this.GetCharacterBounds(caretPosition);
				if (textAreaBounds.IntersectsWith(caretBounds)) {
					if (syntaxEditor.Caret.OverwriteMode)
						e.Graphics.FillRectangle(SystemBrushes.WindowText, caretBounds.Left, caretBounds.Bottom - 2, caretBounds.Width, 2);
					else
						e.Graphics.FillRectangle(SystemBrushes.WindowText, caretBounds.Left, caretBounds.Top, 2, caretBounds.Height);
				}
			}
		}

		/// <summary>
		/// Draws the text of a display line, token by token, with the selected part highlighted.
		/// </summary>
		private void DrawDisplayLine(PaintEventArgs e, DisplayLine displayLine, Rectangle bounds, TextRange selectionRange, Color selectionBackColor, Color selectionForeColor) {
			Document document = syntaxEditor.Document;
			VisualLine visualLine = displayLines.GetRenderInfo(displayLine.Index);
			int startOffset = displayLine.StartOffset;
			int endOffset = Math.Min(displayLine.EndOffset, document.Length);
			int left = bounds.Left - firstVisibleX;

			// Selection background
			if ((!isPrintView) && (!selectionRange.IsZeroLength) && (selection.Mode != SelectionModes.Block)) {
				int selectionStart = Math.Max(startOffset, selectionRange.StartOffset);
				int selectionEnd = Math.Min(endOffset, selectionRange.EndOffset);
				if (selectionStart <= selectionEnd) {
					int x1 = left + visualLine.CellAt(visualLine.IndexOfOffset(selectionStart)).Column;
					int x2 = left + visualLine.CellAt(visualLine.IndexOfOffset(selectionEnd)).Column;
					if ((selectionRange.EndOffset > endOffset) && (endOffset < document.Length))
						x2 += visualLine.CellWidth;
					using (SolidBrush brush = new SolidBrush(selectionBackColor))
						e.Graphics.FillRectangle(brush, x1, bounds.Top, Math.Max(0, x2 - x1), bounds.Height);
				}
			}
			else if ((!isPrintView) && (selection.Mode == SelectionModes.Block) && (!selection.IsZeroLength)) {
				EditPositionRange range = selection.EditPositionRange.NormalizedEditPositionRange;
				if ((displayLine.Index >= range.FirstPosition.Line) && (displayLine.Index <= range.LastPosition.Line)) {
					int x1 = left + visualLine.CellAt(Math.Min(selection.StartEditPosition.Character, selection.EndEditPosition.Character)).Column;
					int x2 = left + visualLine.CellAt(Math.Max(selection.StartEditPosition.Character, selection.EndEditPosition.Character)).Column;
					using (SolidBrush brush = new SolidBrush(selectionBackColor))
						e.Graphics.FillRectangle(brush, x1, bounds.Top, Math.Max(0, x2 - x1), bounds.Height);
				}
			}

			// Text, token by token
			if (endOffset <= startOffset)
				return;
			TokenCollection tokens = document.Tokens;
			int offset = startOffset;
			int tokenIndex = (tokens.Count > 0 ? tokens.IndexOf(offset) : -1);
			while (offset < endOffset) {
				int runEnd = endOffset;
				HighlightingStyle style = null;
				if ((tokenIndex >= 0) && (tokenIndex < tokens.Count)) {
					runEnd = Math.Min(endOffset, tokens.GetTokenEndOffset(tokenIndex));
					if (runEnd <= offset) {
						tokenIndex++;
						continue;
					}
					style = tokens[tokenIndex].HighlightingStyle;
				}
				this.DrawRun(e, visualLine, offset, runEnd, left, bounds, style, selectionRange, selectionForeColor);
				offset = runEnd;
				tokenIndex++;
			}
		}

		/// <summary>
		/// Draws the characters of a run of one style.
		/// </summary>
		private void DrawRun(PaintEventArgs e, VisualLine visualLine, int startOffset, int endOffset, int left, Rectangle bounds, HighlightingStyle style, TextRange selectionRange, Color selectionForeColor) {
			Document document = syntaxEditor.Document;
			Color foreColor = ((style != null) && (!style.ForeColor.IsEmpty) ? style.ForeColor : syntaxEditor.ForeColor);
			FontStyle fontStyle = FontStyle.Regular;
			if ((style != null) && (style.Bold == QuaneniaSoftware.ComponentModel.DefaultableBoolean.True))
				fontStyle |= FontStyle.Bold;
			if ((style != null) && (style.Italic == QuaneniaSoftware.ComponentModel.DefaultableBoolean.True))
				fontStyle |= FontStyle.Italic;
			Font font = (fontStyle == FontStyle.Regular ? syntaxEditor.Font : new Font(syntaxEditor.Font, fontStyle));
			try {
				if ((style != null) && (!style.BackColor.IsEmpty)) {
					int x1 = left + visualLine.CellAt(visualLine.IndexOfOffset(startOffset)).Column;
					int x2 = left + visualLine.CellAt(visualLine.IndexOfOffset(endOffset)).Column;
					using (SolidBrush brush = new SolidBrush(style.BackColor))
						e.Graphics.FillRectangle(brush, x1, bounds.Top, x2 - x1, bounds.Height);
				}
				for (int offset = startOffset; offset < endOffset; offset++) {
					char c = document[offset];
					if ((c == '\n') || (c == '\t') || (c == ' '))
						continue;
					int x = left + visualLine.CellAt(visualLine.IndexOfOffset(offset)).Column;
					if ((x > bounds.Right) || (x + visualLine.CellWidth * 2 < bounds.Left))
						continue;
					Color color = ((!isPrintView) && (selectionRange.Contains(offset)) && (selection.Mode != SelectionModes.Block) ? selectionForeColor : foreColor);
					TextRenderer.DrawText(e.Graphics, c.ToString(), font, new Point(x, bounds.Top), color, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
				}
			}
			finally {
				if (font != syntaxEditor.Font)
					font.Dispose();
			}
		}

		#endregion

		#region Printing

		/// <summary>
		/// Draws the next page of a print view.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> of the page.</param>
		/// <returns><c>true</c> if more pages follow; otherwise, <c>false</c>.</returns>
		internal bool RenderNextPage(Graphics g) {
			int lastLineIndex = displayLines.IndexOf(Math.Max(0, Math.Min(printRange.LastOffset, syntaxEditor.Document.Length)));
			this.OnRender(new PaintEventArgs(g, this.Bounds));
			firstVisibleDisplayLineIndex += Math.Max(1, this.VisibleDisplayLineCount);
			return (firstVisibleDisplayLineIndex <= lastLineIndex);
		}

		#endregion

		/// <summary>
		/// Releases the view.
		/// </summary>
		public void Dispose() {
			this.Dispose(true);
		}

		/// <summary>
		/// Releases the view.
		/// </summary>
		/// <param name="disposing">Whether managed resources are released.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				selection.SelectionChanged -= new SelectionEventHandler(this.OnSelectionChanged);
				displayLines = null;
			}
			base.Dispose(disposing);
		}

	}

}
