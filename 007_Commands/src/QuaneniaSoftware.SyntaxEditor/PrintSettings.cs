using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Windows.Forms.Design;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// This class represents the print settings for a <c catalog="QuaneniaSoftware.SyntaxEditor">SyntaxEditor</c> control.
	/// </summary>
	[TypeConverter(typeof(QuaneniaSoftware.ComponentModel.ExpandableNullableObjectConverter))]
	public partial class PrintSettings : QuaneniaSoftware.ComponentModel.DisposableObject {

		private string			documentTitle			= "Printed by Quanenia Software SyntaxEditor";
		private bool			expandOutliningNodes	= true;
		private bool			lineNumberMarginVisible = false;
		private bool			outliningIndicatorsVisible = false;
		private string			pageTextFormat			= "Page {0} of {1}";
		private PrintDocument	printDocument;
		private int				printPageNumber			= 1;
		private TextRange		printRange;
		private EditorView		printView				= null;
		private bool			selectionMarginMarksVisible = false;
		private SyntaxEditor	syntaxEditor;
		private bool			whitespaceLineEndsVisible = false;
		private bool			whitespaceSpacesVisible = false;
		private bool			whitespaceTabsVisible	= false;
		private WordWrapType	wordWrap				= WordWrapType.Word;
		private bool			wordWrapGlyphVisible	= true;

	// Internal Methods (2) 

		/// <summary>
		/// Initializes a new instance of the <see cref="PrintSettings"/> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance that created it.</param>
		internal PrintSettings(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
			this.printDocument = new PrintDocument();
			this.printDocument.PrinterSettings.FromPage = 1;
			// The page range allowed by default runs from 1 to 999.
			this.printDocument.PrinterSettings.ToPage = 999;
			this.printDocument.BeginPrint += new PrintEventHandler(OnPrintDocument_BeginPrint);
			this.printDocument.EndPrint += new PrintEventHandler(OnPrintDocument_EndPrint);
			this.printDocument.PrintPage += new PrintPageEventHandler(OnPrintDocument_PrintPage);
		}

		/// <summary>
		/// Handles the EndPrint event for the <see cref="PrintDocument"/> instance.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <c>PrintEventArgs</c> that contains the event data.</param>
		private void OnPrintDocument_EndPrint(object sender, PrintEventArgs e) {
			// The view exists only for one print job and is dropped when the job ends.
			this.printView.Dispose();
			this.printView = null;
		}

		/// <summary>
		/// Handles the PrintPage event for the <see cref="PrintDocument"/> instance.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <c>PrintPageEventArgs</c> that contains the event data.</param>
		private void OnPrintDocument_PrintPage(object sender, PrintPageEventArgs e) {
			// Hundredths of an inch in points: Mono's printer Graphics draws text unconverted from its page unit (display)
			if ((!this.printDocument.PrintController.IsPreview) && (e.Graphics.PageUnit == GraphicsUnit.Display)) {
				e.Graphics.PageUnit = GraphicsUnit.Point;
				// The Display unit is 1/100 inch and Point is 1/72 inch. Scaling by 0.72 maps 100
				// hundredths (one inch) to 72 points.
				e.Graphics.ScaleTransform(0.72f, 0.72f);
			}
			
			// The view is re-measured and its lines rebuilt only when the margin bounds change,
			// not on every page.
			if (this.printView.Bounds != e.MarginBounds) {
				this.printView.Measure(e.Graphics, e.MarginBounds.Size);
				this.printView.Arrange(e.MarginBounds);
				
				// Calculate line wraps
				this.printView.DisplayLines.SetMaxLineWidth(this.WordWrap != WordWrapType.None ? this.printView.TextAreaBounds.Width : int.MaxValue);
				this.printView.DisplayLines.Rebuild();
			}
			
			// Move to the first page to print
			if (this.printPageNumber == -1) {
				this.printPageNumber = 1;
				switch (this.printDocument.PrinterSettings.PrintRange) {
					case PrintRange.Selection:
						this.printView.FirstVisibleDisplayLineIndex = this.printView.DisplayLines.IndexOf(this.printRange.StartOffset);
						break;
					case PrintRange.SomePages:
						int firstDisplayLineIndex = this.printView.VisibleDisplayLineCount * (this.printDocument.PrinterSettings.FromPage - 1);
						if ((firstDisplayLineIndex < 0) || (firstDisplayLineIndex >= this.printView.DisplayLines.Count) || (this.printPageNumber > this.printDocument.PrinterSettings.ToPage))
							e.Cancel = true;
						if (e.Cancel)
							return;
						this.printView.FirstVisibleDisplayLineIndex = firstDisplayLineIndex;
						break;
				}
			}
			
			// Print the page and get whether there are more pages to print
			e.HasMorePages = this.printView.RenderNextPage(e.Graphics);
			// The title and page text lie outside the margin bounds, so the clip is widened to the
			// whole page before they are drawn.
			e.Graphics.SetClip(e.PageBounds);
			switch (this.printDocument.PrinterSettings.PrintRange) {
				case PrintRange.Selection:
					// EndOffset - 1 is kept at 0 or above, so an empty selection at offset 0 does
					// not look up offset -1. Printing stops once the first visible line is past
					// the selection's last line.
					if (this.printView.FirstVisibleDisplayLineIndex > this.printView.DisplayLines.IndexOf(Math.Max(0, this.printRange.EndOffset - 1))) e.HasMorePages = false;
					break;
				case PrintRange.SomePages:
					// For example, with FromPage 2 and ToPage 3, the first page printed gives 2 +
					// 1 = 3, which is not over the limit. The next gives 2 + 2 = 4, which stops.
					// So pages 2 and 3 are printed.
					if (this.printDocument.PrinterSettings.FromPage + this.printPageNumber > this.printDocument.PrinterSettings.ToPage) e.HasMorePages = false;
					break;
			}
			
			Font printFont = new Font("Microsoft Sans Serif", 10);
			StringFormat textFormat = QuaneniaSoftware.Drawing.DrawingHelper.GetStringFormat(StringAlignment.Center, StringAlignment.Near, StringTrimming.None, false, false);
			
			// Draw the document title
			if (this.DocumentTitle != null) {
				// The title is drawn in the top margin, one font height plus 5 above the margin
				// bounds.
				Rectangle textBounds = new Rectangle(e.MarginBounds.Left, e.MarginBounds.Top - printFont.Height - 5, e.MarginBounds.Width, printFont.Height);
				e.Graphics.DrawString(this.DocumentTitle, printFont, SystemBrushes.WindowText, textBounds, textFormat);
			}
			
			// Get the total page count
			int totalPageCount;
			switch (this.printDocument.PrinterSettings.PrintRange) {
				case PrintRange.Selection:
					int diff = this.printView.DisplayLines.IndexOf(Math.Max(0, this.printRange.EndOffset - 1)) - this.printView.DisplayLines.IndexOf(this.printRange.StartOffset) + 1;
					// For example, 120 selected lines at 50 lines per page gives 120 / 50 + 1 = 3.
					// A line count of zero is treated as 1 to avoid dividing by zero.
					totalPageCount = diff / ((this.printView.VisibleDisplayLineCount == 0) ? 1 : this.printView.VisibleDisplayLineCount) + 1;
					break;
				case PrintRange.SomePages:
					totalPageCount = this.printDocument.PrinterSettings.ToPage - this.printDocument.PrinterSettings.FromPage + 1;
					break;
				default:
					int diff2 = this.printView.DisplayLines.Count;
					totalPageCount = diff2 / ((this.printView.VisibleDisplayLineCount == 0) ? 1 : this.printView.VisibleDisplayLineCount) + 1;
					break;
			}
			
			// Draw the page text
			Rectangle printPageBounds = new Rectangle(e.MarginBounds.Left, e.MarginBounds.Bottom + 4, e.MarginBounds.Width, printFont.Height);
			// {0} is the current page number and {1} is the total. The post-increment advances the
			// number for the next page.
			e.Graphics.DrawString(string.Format(this.PageTextFormat, this.printPageNumber++, totalPageCount), printFont, SystemBrushes.WindowText, printPageBounds, textFormat);
			textFormat.Dispose();
		}

	// Protected Methods (1) 

		/// <summary>
		/// Releases the unmanaged resources used by the object and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">Whether to release the managed and unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Only the reference to the editor is dropped. The print document is left as it
				// is.
				this.syntaxEditor = null;
			}
			base.Dispose(disposing);
		}

	// Public Methods (2) 

		/// <summary>
		/// Determines whether the specified object is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns><see langword="true"/> if the specified object is equal to this instance; otherwise, <see langword="false"/>.</returns>
		public override bool Equals(object obj) {
			// Equality compares only the document title and the page text format. No other setting
			// takes part.
			if ((obj == null) || !(obj is PrintSettings))
				return false;
			PrintSettings other = (PrintSettings)obj;
			if (this.DocumentTitle != other.DocumentTitle)
				return false;
			return this.PageTextFormat == other.PageTextFormat;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for this instance.</returns>
		public override int GetHashCode() {
			return base.GetHashCode();
		}
	
	// Public Properties (13) 

		/// <summary>
		/// Gets or sets the document title that should appear at the top of every page.
		/// </summary>
		[Category("Appearance")]
		[Description("Designates the document title that should appear at the top of every page.")]
		[DefaultValue("Printed by Quanenia Software SyntaxEditor")]
		public string DocumentTitle {
			get {
				return this.documentTitle;
			}
			set {
				this.documentTitle = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to expand collapsed outlining nodes for printing.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to expand collapsed outlining nodes for printing.")]
		[DefaultValue(true)]
		public bool ExpandOutliningNodes {
			get {
				return this.expandOutliningNodes;
			}
			set {
				this.expandOutliningNodes = value;
			}
		}


		/// <summary>
		/// Gets or sets whether to show the line number margin on a page.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to show the line number margin on a page.")]
		[DefaultValue(false)]
		public bool LineNumberMarginVisible {
			get {
				return this.lineNumberMarginVisible;
			}
			set {
				this.lineNumberMarginVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to show the outlining indicators on a page.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to show the outlining indicators on a page.")]
		[DefaultValue(false)]
		public bool OutliningIndicatorsVisible {
			get {
				return this.outliningIndicatorsVisible;
			}
			set {
				this.outliningIndicatorsVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets the format to use when displaying the page number on a page.
		/// </summary>
		[Category("Appearance")]
		[Description("Designates the format to use when displaying the page number on a page.")]
		[DefaultValue("Page {0} of {1}")]
		public string PageTextFormat {
			get {
				return this.pageTextFormat;
			}
			set {
				this.pageTextFormat = value;
			}
		}

		/// <summary>
		/// Gets a <see cref="PrintDocument"/> instance associated with this instance.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PrintDocument PrintDocument {
			get {
				return this.printDocument;
			}
		}

		/// <summary>
		/// Gets or sets whether to show the selection margin marks on a page.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to show the selection margin marks on a page.")]
		[DefaultValue(false)]
		public bool SelectionMarginMarksVisible {
			get {
				return this.selectionMarginMarksVisible;
			}
			set {
				this.selectionMarginMarksVisible = value;
			}
		}

		/// <summary>
		/// Gets the total number of pages to print.
		/// </summary>
		/// <value>The total number of pages to print.</value>
		public int TotalPageCount {
			get {
				// Get a work in process EditorView instance that will provide information about the number of pages
				EditorView workView = new EditorView(this.syntaxEditor, DefaultEditorSettings.Primary, true, new TextRange(0, Int32.MaxValue));
				workView.SetDisplayLines(new DisplayLineCollection(this.syntaxEditor, true));
				
				// Calculate the page bounds to print (from the paper: Mono's PageSettings.Bounds already leaves out the margins)
				PageSettings pageSettings = printDocument.DefaultPageSettings;
				// Landscape swaps width and height. For example, 850 x 1100 paper with margins of
				// 100 gives 650 x 900 bounds, or 900 x 650 in landscape.
				Size paperSize = (pageSettings.Landscape ? new Size(pageSettings.PaperSize.Height, pageSettings.PaperSize.Width) : new Size(pageSettings.PaperSize.Width, pageSettings.PaperSize.Height));
				Rectangle pageBounds = new Rectangle(pageSettings.Margins.Left, pageSettings.Margins.Top, paperSize.Width - pageSettings.Margins.Left - pageSettings.Margins.Right, paperSize.Height - pageSettings.Margins.Top - pageSettings.Margins.Bottom);
				
				// Arrange
				workView.Arrange(pageBounds);

				// Calculate word wrapping
				workView.DisplayLines.SetMaxLineWidth((this.WordWrap != WordWrapType.None) ? workView.TextAreaBounds.Width : int.MaxValue);
				
				// Rebuild display lines
				workView.DisplayLines.Rebuild();

				// This uses the same formula as the page total printed on each page, so the two
				// agree.
				return (workView.DisplayLines.Count / ((workView.VisibleDisplayLineCount == 0) ? 1 : workView.VisibleDisplayLineCount) + 1);
			}
		}

		/// <summary>
		/// Gets or sets whether to show an end-of-line character in place of line feeds on a page.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to show an end-of-line character in place of line feeds on a page.")]
		[DefaultValue(false)]
		public bool WhitespaceLineEndsVisible {
			get {
				return this.whitespaceLineEndsVisible;
			}
			set {
				this.whitespaceLineEndsVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to display a space glyph in place of spaces on a page.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to display a space glyph in place of spaces on a page.")]
		[DefaultValue(false)]
		public bool WhitespaceSpacesVisible {
			get {
				return this.whitespaceSpacesVisible;
			}
			set {
				this.whitespaceSpacesVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to display a tab glyph in place of tabs on a page.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to display a tab glyph in place of tabs on a page.")]
		[DefaultValue(false)]
		public bool WhitespaceTabsVisible {
			get {
				return this.whitespaceTabsVisible;
			}
			set {
				this.whitespaceTabsVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of word wrapping to perform.
		/// </summary>
		[Category("Appearance")]
		[Description("The type of word wrapping to perform.")]
		[DefaultValue(WordWrapType.Word)]
		public WordWrapType WordWrap {
			get {
				return this.wordWrap;
			}
			set {
				this.wordWrap = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to draw a word wrap glyph along the right side of lines with soft line breaks.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to draw a word wrap glyph along the right side of lines with soft line breaks.")]
		[DefaultValue(true)]
		public bool WordWrapGlyphVisible {
			get {
				return this.wordWrapGlyphVisible;
			}
			set {
				this.wordWrapGlyphVisible = value;
			}
		}

	}

}
