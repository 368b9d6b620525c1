using System;
using System.Drawing.Printing;

namespace QuaneniaSoftware.SyntaxEditor {

	public partial class PrintSettings {

		/// <summary>
		/// Handles the BeginPrint event for the <see cref="PrintDocument"/> instance: creates the print view for the
		/// range to print (the selection, or the whole document).
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <c>PrintEventArgs</c> that contains the event data.</param>
		private void OnPrintDocument_BeginPrint(object sender, PrintEventArgs e) {
			// A Selection print range falls back to the whole document when nothing is selected.
			// The normalized range is used, so a backward selection still gives a start offset
			// before the end offset.
			if ((this.printDocument.PrinterSettings.PrintRange == PrintRange.Selection) && (this.syntaxEditor.SelectedView.Selection.Length > 0))
				this.printRange = this.syntaxEditor.SelectedView.Selection.TextRange.NormalizedTextRange;
			else
				this.printRange = new TextRange(0, this.syntaxEditor.Document.Length);
			this.printView = new EditorView(this.syntaxEditor, DefaultEditorSettings.Primary, true, this.printRange);
			this.printView.SetDisplayLines(new DisplayLineCollection(this.syntaxEditor, true));
			// Reset on every BeginPrint, so printing again does not continue the previous job's
			// page count.
			this.printPageNumber = -1;
		}

	}

}
