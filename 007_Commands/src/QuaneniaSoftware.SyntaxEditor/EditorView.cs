using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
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
		private Point dragStartPoint = Point.Empty;
		private IToken mouseOverToken;
		private Hashtable fonts = new Hashtable();
		private QuaneniaSoftware.WinUICore.ScrollBar horizontalScrollBar;
		private QuaneniaSoftware.WinUICore.ScrollBar verticalScrollBar;
		private bool horizontalScrollBarVisible;
		private bool verticalScrollBarVisible;
		private ScrollBarBlock scrollBarBlock = new ScrollBarBlock();
		private SplitterElement horizontalSplitButton = new SplitterElement(Orientation.Horizontal);
		private SplitterElement verticalSplitButton = new SplitterElement(Orientation.Vertical);

		/// <summary>
		/// The thickness of the split buttons at the ends of the scroll bars.
		/// </summary>
		private const int SplitButtonSize = 6;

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
			get {
				if (displayLines == null)
					return 0;
				if ((isPrintView) || (syntaxEditor.ScrollPastDocumentEnd))
					return Math.Max(0, displayLines.Count - 1);
				return Math.Max(0, displayLines.Count - this.VisibleDisplayLineCount);
			}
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
			if (!isPrintView) {
				int border = syntaxEditor.RendererResolved.EditorViewBorderWidth;
				bounds.Inflate(-border, -border);
				bounds = this.ArrangeScrollBars(bounds);
			}
			int x = bounds.Left;
			indicatorMarginBounds = this.TakeMargin(ref x, bounds, (syntaxEditor.IndicatorMarginVisible && !isPrintView) ? syntaxEditor.IndicatorMarginWidth : 0);
			bool lineNumbers = (isPrintView ? syntaxEditor.PrintSettings.LineNumberMarginVisible : syntaxEditor.LineNumberMarginVisible);
			lineNumberMarginBounds = this.TakeMargin(ref x, bounds, lineNumbers ? this.MeasureLineNumberMarginWidth() : 0);
			userMarginBounds = this.TakeMargin(ref x, bounds, (syntaxEditor.UserMarginVisible && !isPrintView) ? syntaxEditor.UserMarginWidth : 0);
			selectionMarginBounds = this.TakeMargin(ref x, bounds, syntaxEditor.SelectionMarginWidth);
			wordWrapMarginBounds = Rectangle.Empty;
			textAreaBounds = new Rectangle(x, bounds.Top, Math.Max(0, bounds.Right - x), bounds.Height);
			if ((syntaxEditor.WordWrap != WordWrapType.None) && (syntaxEditor.WordWrapColumnIndex > 0)) {
				// Past the wrap column
				int left = textAreaBounds.Left - firstVisibleX + syntaxEditor.WordWrapColumnIndex * syntaxEditor.RenderingCache.GetDefaultFont().CharWidth;
				if (left < textAreaBounds.Right)
					wordWrapMarginBounds = Rectangle.FromLTRB(Math.Max(left, textAreaBounds.Left), textAreaBounds.Top, textAreaBounds.Right, textAreaBounds.Bottom);
			}
			if ((!isPrintView) && (displayLines != null))
				this.UpdateScrollBars(true, true);
		}

		/// <summary>
		/// Places the scroll bars at the right and the bottom of the view, with the split buttons at their ends and the
		/// block in the corner between them, and returns the space that is left for the margins and the text area.
		/// </summary>
		private Rectangle ArrangeScrollBars(Rectangle bounds) {
			int width = (verticalScrollBarVisible ? Math.Min(SystemInformation.VerticalScrollBarWidth, bounds.Width) : 0);
			int height = (horizontalScrollBarVisible ? Math.Min(SystemInformation.HorizontalScrollBarHeight, bounds.Height) : 0);
			SyntaxEditorSplitType splitType = syntaxEditor.SplitType;
			int splitHeight = ((width > 0) && (!syntaxEditor.HasHorizontalSplit) && ((splitType == SyntaxEditorSplitType.FourWay) || (splitType == SyntaxEditorSplitType.DualHorizontal)) ? SplitButtonSize : 0);
			int splitWidth = ((height > 0) && (!syntaxEditor.HasVerticalSplit) && (syntaxEditor.WordWrap == WordWrapType.None) && ((splitType == SyntaxEditorSplitType.FourWay) || (splitType == SyntaxEditorSplitType.DualVertical)) ? SplitButtonSize : 0);
			horizontalSplitButton.SetVisible(splitHeight > 0);
			horizontalSplitButton.Arrange(new Rectangle(bounds.Right - width, bounds.Top, width, splitHeight));
			verticalSplitButton.SetVisible(splitWidth > 0);
			verticalSplitButton.Arrange(new Rectangle(bounds.Right - width - splitWidth, bounds.Bottom - height, splitWidth, height));
			scrollBarBlock.SetVisible((width > 0) && (height > 0));
			scrollBarBlock.Arrange(new Rectangle(bounds.Right - width, bounds.Bottom - height, width, height));
			if (verticalScrollBar != null)
				verticalScrollBar.Bounds = new Rectangle(bounds.Right - width, bounds.Top + splitHeight, width, Math.Max(0, bounds.Height - height - splitHeight));
			if (horizontalScrollBar != null)
				horizontalScrollBar.Bounds = new Rectangle(bounds.Left, bounds.Bottom - height, Math.Max(0, bounds.Width - width - splitWidth), height);
			return new Rectangle(bounds.Left, bounds.Top, Math.Max(0, bounds.Width - width), Math.Max(0, bounds.Height - height));
		}

		/// <summary>
		/// Creates the child elements of the view: the scroll bar block and the split buttons.
		/// </summary>
		/// <returns>The child elements.</returns>
		protected override IList CreateChildren() {
			EditorViewElementCollection children = new EditorViewElementCollection(this);
			children.Add(scrollBarBlock);
			children.Add(horizontalSplitButton);
			children.Add(verticalSplitButton);
			return children;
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
			horizontalScrollBarVisible = (type == ScrollBarType.Horizontal) || (type == ScrollBarType.Both) || (type == ScrollBarType.ForcedHorizontal) || (type == ScrollBarType.ForcedBoth);
			verticalScrollBarVisible = (type == ScrollBarType.Vertical) || (type == ScrollBarType.Both) || (type == ScrollBarType.ForcedVertical) || (type == ScrollBarType.ForcedBoth);
			verticalScrollBar = syntaxEditor.GetScrollBar(position, Orientation.Vertical);
			verticalScrollBar.Scroll -= new ScrollEventHandler(this.OnVerticalScrollBarScroll);
			verticalScrollBar.Scroll += new ScrollEventHandler(this.OnVerticalScrollBarScroll);
			verticalScrollBar.Visible = verticalScrollBarVisible;
			horizontalScrollBar = syntaxEditor.GetScrollBar(position, Orientation.Horizontal);
			horizontalScrollBar.Scroll -= new ScrollEventHandler(this.OnHorizontalScrollBarScroll);
			horizontalScrollBar.Scroll += new ScrollEventHandler(this.OnHorizontalScrollBarScroll);
			horizontalScrollBar.Visible = horizontalScrollBarVisible;
		}

		/// <summary>
		/// Scrolls the view to the line that the user scrolled the vertical scroll bar to.
		/// </summary>
		private void OnVerticalScrollBarScroll(object sender, ScrollEventArgs e) {
			this.FirstVisibleDisplayLineIndex = e.NewValue;
		}

		/// <summary>
		/// Scrolls the view to the position that the user scrolled the horizontal scroll bar to.
		/// </summary>
		private void OnHorizontalScrollBarScroll(object sender, ScrollEventArgs e) {
			if (firstVisibleX == e.NewValue)
				return;
			firstVisibleX = e.NewValue;
			this.Invalidate();
			syntaxEditor.HandleViewHorizontalScroll(new EditorViewEventArgs(this));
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
					int lineWidth = 0;
					for (int line = firstVisibleDisplayLineIndex; line < Math.Min(displayLines.Count, firstVisibleDisplayLineIndex + this.VisibleDisplayLineCount + 1); line++)
						lineWidth = Math.Max(lineWidth, displayLines.GetRenderInfo(line).LastCellWidth);
					scrollBar.Minimum = 0;
					scrollBar.Maximum = Math.Max(textAreaBounds.Width, Math.Max(lineWidth, firstVisibleX + textAreaBounds.Width)) + syntaxEditor.RenderingCache.GetDefaultFont().CharWidth * 4;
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
			return position.Character > displayLines.GetRenderInfo(position.Line).CellCount;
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
			if ((textAreaBounds.Contains(point)) && (findReplace.IncrementalSearch.Active))
				return (findReplace.IncrementalSearch.SearchUp ? syntaxEditor.IncrementalSearchBackwardCursor : syntaxEditor.IncrementalSearchForwardCursor);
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
			if ((syntaxEditor.BracketHighlightingVisible) && (syntaxEditor.Document.Tokens.Count > 0))
				bracketHighlighting.UpdateHighlight();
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

			if ((options & DocumentModificationOptions.IsBlock) == DocumentModificationOptions.IsBlock)
				return this.InsertBlock(type, text, options & ~DocumentModificationOptions.IsBlock);
			if ((selection.Mode == SelectionModes.Block) && (!selection.IsZeroLength) && (selection.EditPositionRange.Lines > 1))
				return this.ReplaceBlock(type, text, options);

			TextRange range = selection.TextRange.NormalizedTextRange;
			range.FixupTextRange(document);
			if ((range.IsZeroLength) && ((options & DocumentModificationOptions.NoVirtualCharacterFill) != DocumentModificationOptions.NoVirtualCharacterFill))
				text = this.GetPaddingText(selection.EndEditPosition, true) + text;

			if (!document.ReplaceTextWithSource(type, range.StartOffset, range.Length, text, options, new WeakReference(this)))
				return false;
			if ((options & DocumentModificationOptions.RetainSelection) != DocumentModificationOptions.RetainSelection)
				selection.SelectRange(new TextRange(selection.EndOffset));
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
		/// Replaces the selection with the lines of a block: each line goes to the next line of the document, at the
		/// character of the selection's first position, with whitespace filled in where a line is shorter.
		/// </summary>
		private bool InsertBlock(DocumentModificationType type, string text, DocumentModificationOptions options) {
			Document document = syntaxEditor.Document;
			string[] lines = text.Replace("\r\n", "\n").Split('\n');
			document.UndoRedo.StartGroup(type);
			try {
				if ((!selection.IsZeroLength) && (!this.DeleteSelectedText(type, options)))
					return false;
				EditPosition position = selection.FirstEditPosition;
				for (int index = 0; index < lines.Length; index++) {
					EditPosition linePosition = new EditPosition(position.Line + index, position.Character);
					if (!document.ReplaceTextWithSource(type, this.PositionToOffset(linePosition), 0, this.GetPaddingText(linePosition, true) + lines[index], options, new WeakReference(this)))
						return false;
				}
			}
			finally {
				document.UndoRedo.EndGroup();
			}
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
			string text = (sourceView != null ? sourceView.SyntaxEditor.Document.GetSubstring(range, LineTerminator.Newline) : string.Empty);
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
					for (int offset = displayLines[position.Line].StartOffset; offset <= displayLines[position.Line].EndOffset; offset++) {
						OutliningNode startNode = syntaxEditor.Document.Outlining.RootNode.FindNodeRecursive(offset);
						if ((startNode != null) && (startNode.StartOffset == offset)) {
							node = startNode;
							break;
						}
					}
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
			if ((syntaxEditor.AllowDrag) && (!selection.IsZeroLength) && (Control.ModifierKeys == Keys.None) && (selection.Mode != SelectionModes.Block) &&
				(selection.TextRange.NormalizedTextRange.Contains(this.LocationToOffset(point, LocationToPositionAlgorithm.Absolute)))) {
				// A press on the selection drags it once the mouse moves, else places the caret when released
				dragStartPoint = point;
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
			if ((dragStartPoint != Point.Empty) && (e.Button == MouseButtons.Left)) {
				Size dragSize = SystemInformation.DragSize;
				if ((Math.Abs(e.X - dragStartPoint.X) > dragSize.Width / 2) || (Math.Abs(e.Y - dragStartPoint.Y) > dragSize.Height / 2)) {
					dragStartPoint = Point.Empty;
					syntaxEditor.CutOrDragSelection(this);
				}
				return;
			}
			if (e.Button == MouseButtons.None) {
				// The token under the mouse
				SyntaxEditorHitTestResult hitTestResult = syntaxEditor.HitTest(new Point(e.X, e.Y));
				IToken token = hitTestResult.Token;
				if (token != mouseOverToken) {
					EditorViewMouseEventArgs args = new EditorViewMouseEventArgs(hitTestResult, e.Button, e.Clicks, e.X, e.Y, e.Delta, mouseOverToken);
					if (mouseOverToken != null)
						syntaxEditor.OnTokenMouseLeave(args);
					mouseOverToken = token;
					if (token != null)
						syntaxEditor.OnTokenMouseEnter(args);
				}
			}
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
			if (dragStartPoint != Point.Empty) {
				EditPosition position = this.LocationToPosition(dragStartPoint, LocationToPositionAlgorithm.Block);
				dragStartPoint = Point.Empty;
				selection.SelectRange(position, position, SelectionModes.ContinuousStream);
			}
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
			if (!isPrintView)
				renderer.DrawEditorViewBorder(e, this.Bounds, this);
			if (indicatorMarginBounds.Width > 0)
				renderer.DrawIndicatorMarginBackground(e, indicatorMarginBounds, this);
			if (lineNumberMarginBounds.Width > 0)
				renderer.DrawLineNumberMarginBackground(e, lineNumberMarginBounds, this);
			if (userMarginBounds.Width > 0)
				renderer.DrawUserMarginBackground(e, userMarginBounds, this);
			if (selectionMarginBounds.Width > 0)
				renderer.DrawSelectionMarginBackground(e, selectionMarginBounds, this);
			renderer.DrawTextAreaBackground(e, textAreaBounds, this);
			if (wordWrapMarginBounds.Width > 0)
				renderer.DrawWordWrapMarginBackground(e, wordWrapMarginBounds, this);

			int lineHeight = this.LineHeight;
			int firstLine = this.FirstLineIndex;
			int lastLine = Math.Min(displayLines.Count - 1, firstLine + textAreaBounds.Height / lineHeight + 1);
			if (isPrintView)
				lastLine = Math.Min(lastLine, firstLine + Math.Max(1, this.VisibleDisplayLineCount) - 1);
			TextRange selectionRange = selection.TextRange.NormalizedTextRange;
			Color selectionBackColor = (hasFocus ? renderer.SelectionFocusedBackColor : renderer.SelectionUnfocusedBackColor);
			Color selectionForeColor = (hasFocus ? renderer.SelectionFocusedForeColor : renderer.SelectionUnfocusedForeColor);

			// The lines are drawn within the margins and the text area only
			GraphicsState state = e.Graphics.Save();
			e.Graphics.SetClip(Rectangle.FromLTRB(indicatorMarginBounds.Left, textAreaBounds.Top, textAreaBounds.Right, textAreaBounds.Bottom), CombineMode.Intersect);
			for (int line = firstLine; line <= lastLine; line++) {
				DisplayLine displayLine = displayLines[line];
				DocumentLine documentLine = displayLine.DocumentLine;
				Rectangle lineBounds = this.GetDisplayLineBounds(line);
				if (!lineBounds.IntersectsWith(e.ClipRectangle))
					continue;
				if (indicatorMarginBounds.Width > 0)
					renderer.DrawIndicatorMarginDisplayLine(e, new Rectangle(indicatorMarginBounds.Left, lineBounds.Top, indicatorMarginBounds.Width, lineHeight), this, documentLine, displayLine);
				if (lineNumberMarginBounds.Width > 0)
					renderer.DrawLineNumberMarginDisplayLine(e, new Rectangle(lineNumberMarginBounds.Left, lineBounds.Top, lineNumberMarginBounds.Width, lineHeight), this, documentLine, displayLine);
				if (userMarginBounds.Width > 0) {
					Rectangle userLineBounds = new Rectangle(userMarginBounds.Left, lineBounds.Top, userMarginBounds.Width, lineHeight);
					QuaneniaSoftware.Drawing.Range lineRange = new QuaneniaSoftware.Drawing.Range(displayLines.IndexOf(documentLine.StartOffset), displayLines.IndexOf(documentLine.EndOffset));
					renderer.DrawUserMarginDisplayLine(new UserMarginPaintEventArgs(e.Graphics, e.ClipRectangle, this, documentLine.Index, lineRange, line, userLineBounds), userLineBounds, this, documentLine, displayLine);
				}
				if (selectionMarginBounds.Width > 0)
					renderer.DrawSelectionMarginDisplayLine(e, new Rectangle(selectionMarginBounds.Left, lineBounds.Top, selectionMarginBounds.Width, lineHeight), this, documentLine, displayLine);

				Rectangle textLineBounds = new Rectangle(textAreaBounds.Left, lineBounds.Top, textAreaBounds.Width, lineHeight);
				GraphicsState lineState = e.Graphics.Save();
				e.Graphics.SetClip(textLineBounds, CombineMode.Intersect);
				bool isCurrentLine = this.IsCurrentLineHighlighted(displayLine);
				if ((isCurrentLine) && (renderer.CurrentLineHighlightBackColor != Color.Empty)) {
					using (SolidBrush brush = new SolidBrush(renderer.CurrentLineHighlightBackColor))
						e.Graphics.FillRectangle(brush, textLineBounds);
				}
				renderer.DrawTextAreaDisplayLinePre(e, textLineBounds, this, documentLine, displayLine);
				this.DrawDisplayLine(e, displayLine, documentLine, textLineBounds, selectionRange, selectionBackColor, selectionForeColor);
				renderer.DrawTextAreaDisplayLinePost(e, textLineBounds, this, documentLine, displayLine);
				if ((isCurrentLine) && (renderer.CurrentLineHighlightBorderColor != Color.Empty)) {
					using (Pen pen = new Pen(renderer.CurrentLineHighlightBorderColor))
						e.Graphics.DrawRectangle(pen, textLineBounds.Left, textLineBounds.Top, textLineBounds.Width - 1, textLineBounds.Height - 1);
				}
				e.Graphics.Restore(lineState);
			}
			e.Graphics.Restore(state);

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
		/// Draws the text of a display line: the characters are merged into runs of one look with the highlighting style
		/// resolver (the token's style, then the span indicators over the character, then the selection), and each run
		/// is drawn with its back color, fore color and font; the adornments of the styles and indicators follow.
		/// </summary>
		private void DrawDisplayLine(PaintEventArgs e, DisplayLine displayLine, DocumentLine documentLine, Rectangle bounds, TextRange selectionRange, Color selectionBackColor, Color selectionForeColor) {
			Document document = syntaxEditor.Document;
			VisualLine visualLine = displayLines.GetRenderInfo(displayLine.Index);
			int startOffset = displayLine.StartOffset;
			int endOffset = Math.Min(displayLine.EndOffset, document.Length);
			int left = bounds.Left - firstVisibleX;
			bool isStreamSelection = (!isPrintView) && (!selectionRange.IsZeroLength) && (selection.Mode != SelectionModes.Block);

			// Selection background, also past the line end when the selection goes on to the next line
			if (isStreamSelection) {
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
			if (endOffset <= startOffset)
				return;

			// Merge the characters into runs and draw each run
			TokenCollection tokens = document.Tokens;
			DocumentLineSpanIndicatorCollection spanIndicators = documentLine.SpanIndicators;
			HighlightingStyleResolver resolver = syntaxEditor.HighlightingStyleResolver;
			resolver.UseCurrentData = false;
			resolver.ResetCurrentData();
			resolver.ResetMergedData(true);
			int tokenIndex = tokens.IndexOf(startOffset);
			int runStartOffset = startOffset;
			int offset = startOffset;
			while (offset < endOffset) {
				while ((tokenIndex + 1 < tokens.Count) && (tokens[tokenIndex + 1].StartOffset <= offset))
					tokenIndex++;
				int cellIndex = visualLine.IndexOfOffset(offset);
				TextMarker cell = visualLine.CellAt(cellIndex);
				if (cell.IsRepeated) {
					// A collapsed outlining node
					this.DrawRun(e, visualLine, resolver, runStartOffset, offset, left, bounds);
					resolver.ResetMergedData(true);
					this.DrawCollapsedNode(e, displayLine.Index, offset, new Rectangle(left + cell.Column, bounds.Top, cell.Width, bounds.Height));
					offset = cell.Line + cell.Repeat;
					runStartOffset = offset;
					continue;
				}

				resolver.ResetCurrentData();
				if ((tokenIndex >= 0) && (tokenIndex < tokens.Count)) {
					HighlightingStyle style = document.Language.ResolveHighlightingStyle(tokens[tokenIndex]);
					if (style != null) {
						resolver.ApplyHighlightingStyleColors(style);
						resolver.ApplyHighlightingStyleFont(style);
					}
				}
				foreach (SpanIndicator spanIndicator in spanIndicators) {
					if (((spanIndicator.Layer == null) || (spanIndicator.Layer.Visible)) && (spanIndicator.TextRange.Contains(offset))) {
						spanIndicator.ApplyHighlightingStyleColors(resolver);
						spanIndicator.ApplyHighlightingStyleFont(resolver);
					}
				}
				if ((isStreamSelection) && (selectionRange.Contains(offset))) {
					resolver.SetBackColor(selectionBackColor);
					resolver.SetForeColor(selectionForeColor);
				}
				if (!resolver.TryMergeCharacter(document[offset], left + cell.Column, left + cell.EndColumn, true)) {
					this.DrawRun(e, visualLine, resolver, runStartOffset, offset, left, bounds);
					resolver.ResetMergedData(false);
					runStartOffset = offset;
				}
				offset++;
			}
			this.DrawRun(e, visualLine, resolver, runStartOffset, endOffset, left, bounds);
			resolver.ResetMergedData(true);

			// Adornments of the token styles and the span indicators
			for (int index = Math.Max(0, tokens.IndexOf(startOffset)); (index < tokens.Count) && (tokens[index].StartOffset < endOffset); index++) {
				HighlightingStyle style = document.Language.ResolveHighlightingStyle(tokens[index]);
				if ((style != null) && (style.HasAdornments)) {
					resolver.ResetLineCount();
					resolver.ApplyHighlightingStyleAdornments(style);
					this.DrawAdornments(e, visualLine, resolver, Math.Max(startOffset, tokens[index].StartOffset), Math.Min(endOffset, tokens.GetTokenEndOffset(index)), left, bounds);
				}
			}
			foreach (SpanIndicator spanIndicator in spanIndicators) {
				if (((spanIndicator.Layer != null) && (!spanIndicator.Layer.Visible)) || (!spanIndicator.TextRange.OverlapsWith(displayLine.TextRange)))
					continue;
				TextRange range = new TextRange(Math.Max(startOffset, spanIndicator.TextRange.StartOffset), Math.Min(endOffset, spanIndicator.TextRange.EndOffset));
				resolver.ResetLineCount();
				spanIndicator.ApplyHighlightingStyleAdornments(resolver);
				this.DrawAdornments(e, visualLine, resolver, range.StartOffset, range.EndOffset, left, bounds);
				spanIndicator.DrawMarks(e, this, bounds, displayLine.Index, range);
			}
			resolver.ResetLineCount();

			// Indentation guides at the tab stops within the leading whitespace
			ISyntaxEditorRenderer renderer = syntaxEditor.RendererResolved;
			if ((syntaxEditor.IndentationGuidesVisible) && (displayLine.IsFirstForDocumentLine)) {
				int indent = startOffset;
				while ((indent < endOffset) && ((document[indent] == ' ') || (document[indent] == '\t')))
					indent++;
				int indentX = left + visualLine.CellAt(visualLine.IndexOfOffset(indent)).Column;
				int tabWidth = Math.Max(1, document.TabSize * syntaxEditor.RenderingCache.GetDefaultFont().CharWidth);
				using (Pen pen = new Pen(renderer.IndentationGuideColor)) {
					pen.DashStyle = DashStyle.Dot;
					for (int x = left + tabWidth; x < indentX; x += tabWidth)
						e.Graphics.DrawLine(pen, x, bounds.Top, x, bounds.Bottom);
				}
			}

			// The glyph along the right side of a line that word wrap goes on with on the next display line
			if ((syntaxEditor.WordWrapGlyphVisible) && (!displayLine.IsLastForDocumentLine)) {
				int x = (wordWrapMarginBounds.Width > 0 ? wordWrapMarginBounds.Left : bounds.Right) - 8, y = bounds.Top + bounds.Height / 2;
				using (Pen pen = new Pen(renderer.WordWrapGlyphColor)) {
					e.Graphics.DrawLine(pen, x, y, x + 6, y);
					e.Graphics.DrawLine(pen, x + 6, y, x + 6, y - 4);
					e.Graphics.DrawLine(pen, x, y, x + 2, y - 2);
					e.Graphics.DrawLine(pen, x, y, x + 2, y + 2);
				}
			}
		}

		/// <summary>
		/// Draws the run of characters that the resolver has merged: its back color, then each character in its cell.
		/// </summary>
		private void DrawRun(PaintEventArgs e, VisualLine visualLine, HighlightingStyleResolver resolver, int startOffset, int endOffset, int left, Rectangle bounds) {
			if ((endOffset <= startOffset) || (resolver.MergedText.Length == 0))
				return;
			if (resolver.BackColor != Color.Empty) {
				using (SolidBrush brush = new SolidBrush(resolver.BackColor))
					e.Graphics.FillRectangle(brush, resolver.MergedLeft, bounds.Top, resolver.MergedWidth, bounds.Height);
			}
			if ((resolver.MergedIsWhitespace) || (resolver.MergedRight < bounds.Left) || (resolver.MergedLeft > bounds.Right))
				return;
			Font font = this.GetFont(resolver.FontFamilyName, resolver.FontSize, resolver.Bold, resolver.Italic);
			Color foreColor = (resolver.ForeColor != Color.Empty ? resolver.ForeColor : syntaxEditor.ForeColor);
			Document document = syntaxEditor.Document;
			for (int offset = startOffset; offset < endOffset; offset++) {
				char c = document[offset];
				if ((c == '\n') || (c == '\t') || (c == ' '))
					continue;
				TextMarker cell = visualLine.CellAt(visualLine.IndexOfOffset(offset));
				// Drawn in a wider box that does not clip, so that italic glyphs may lean into the next cell
				TextRenderer.DrawText(e.Graphics, c.ToString(), font, new Rectangle(left + cell.Column, bounds.Top, Math.Max(1, (int)cell.Width) * 3, bounds.Height), foreColor,
					TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.NoClipping | TextFormatFlags.SingleLine);
			}
		}

		/// <summary>
		/// Draws the border, underlines and strike-outs that the resolver holds under a range of a display line.
		/// </summary>
		private void DrawAdornments(PaintEventArgs e, VisualLine visualLine, HighlightingStyleResolver resolver, int startOffset, int endOffset, int left, Rectangle bounds) {
			if (endOffset <= startOffset)
				return;
			int x1 = left + visualLine.CellAt(visualLine.IndexOfOffset(startOffset)).Column;
			int x2 = left + visualLine.CellAt(visualLine.IndexOfOffset(endOffset - 1)).EndColumn;
			for (int index = 0; index < resolver.LineCount; index++) {
				HighlightingStyleResolver.StyleRun run = resolver.GetRunStyle(index);
				HighlightingStyleLineStyle lineStyle = run.GetLineStyle();
				if (lineStyle == HighlightingStyleLineStyle.None)
					continue;
				using (Pen pen = new Pen(run.GetColor(), (run.GetLineWeight() == HighlightingStyleLineWeight.Double ? 2 : 1))) {
					switch (lineStyle) {
						case HighlightingStyleLineStyle.Dot:
							pen.DashStyle = DashStyle.Dot;
							break;
						case HighlightingStyleLineStyle.Dash:
							pen.DashStyle = DashStyle.Dash;
							break;
						case HighlightingStyleLineStyle.DashDot:
							pen.DashStyle = DashStyle.DashDot;
							break;
					}
					if (run.HasNoLine()) {
						// Border
						e.Graphics.DrawRectangle(pen, x1, bounds.Top, x2 - x1 - 1, bounds.Height - 1);
					}
					else {
						int y = (run.HasAlternateFlag() ? bounds.Bottom - 2 : bounds.Top + bounds.Height / 2);
						if (lineStyle == HighlightingStyleLineStyle.Wave) {
							for (int x = x1; x < x2 - 1; x += 2)
								e.Graphics.DrawLine(pen, x, y - ((x - x1) / 2 % 2), x + 2, y - ((x - x1) / 2 % 2 == 0 ? 1 : 0));
						}
						else
							e.Graphics.DrawLine(pen, x1, y, x2 - 1, y);
					}
				}
			}
		}

		/// <summary>
		/// Draws the collapsed text of an outlining node in a box.
		/// </summary>
		private void DrawCollapsedNode(PaintEventArgs e, int lineIndex, int offset, Rectangle bounds) {
			OutliningNode node = displayLines.FindOutliningNode(lineIndex, offset);
			HighlightingStyle style = syntaxEditor.RenderingCache.MarginStyle();
			Color foreColor = ((style != null) && (style.ForeColor != Color.Empty) ? style.ForeColor : Color.Gray);
			using (Pen pen = new Pen(foreColor))
				e.Graphics.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
			string text = ((node != null) && (node.CollapsedText != null) ? node.CollapsedText : "...");
			// In the style's font, as the text was measured
			Font font = syntaxEditor.Font;
			if ((style != null) && (style.HasFontChange)) {
				HighlightingStyleResolver resolver = syntaxEditor.HighlightingStyleResolver;
				resolver.UseCurrentData = true;
				resolver.ResetCurrentFont();
				style.ApplyFont(resolver);
				font = this.GetFont(resolver.FontFamilyName, resolver.FontSize, resolver.Bold, resolver.Italic);
				resolver.UseCurrentData = false;
			}
			TextRenderer.DrawText(e.Graphics, text, font, bounds, foreColor, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.HorizontalCenter);
		}

		/// <summary>
		/// Returns the font of a family, size and style, created once for the view.
		/// </summary>
		private Font GetFont(string familyName, float size, bool bold, bool italic) {
			int hash = EditorTextMetrics.ComputeFontHash(familyName, size, bold, italic);
			Font font = (Font)fonts[hash];
			if (font == null) {
				font = new Font(familyName, size, (bold ? FontStyle.Bold : FontStyle.Regular) | (italic ? FontStyle.Italic : FontStyle.Regular), GraphicsUnit.Point);
				fonts[hash] = font;
			}
			return font;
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
				if (verticalScrollBar != null) {
					verticalScrollBar.Scroll -= new ScrollEventHandler(this.OnVerticalScrollBarScroll);
					verticalScrollBar.Visible = false;
				}
				if (horizontalScrollBar != null) {
					horizontalScrollBar.Scroll -= new ScrollEventHandler(this.OnHorizontalScrollBarScroll);
					horizontalScrollBar.Visible = false;
				}
				foreach (Font font in fonts.Values)
					font.Dispose();
				fonts.Clear();
				displayLines = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Holds the child elements of a view.
		/// </summary>
		private class EditorViewElementCollection : UIElementCollection {

			internal EditorViewElementCollection(IUIElement owner) : base(owner) {}

			internal void Add(UIElement element) {
				this.AddCore(element);
			}

		}

	}

}
