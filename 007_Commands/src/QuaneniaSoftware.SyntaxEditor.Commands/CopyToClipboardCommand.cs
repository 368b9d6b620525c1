#region Using Directives

using System.ComponentModel;
using System.Windows.Forms;
using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Copies the selection of the <see cref="EditorView"/> to the clipboard; with no selection, the current line is copied.
	/// </summary>
	[ContextMenuDisplayText("&Copy", "Edit")]
	[DisplayName("Copy to Clipboard")]
	[ImageIndex("Copy")]
	[Shortcut(Keys.Control | Keys.C), Shortcut(Keys.Control | Keys.Insert)]
	public class CopyToClipboardCommand : EditCommand {

		/// <summary>
		/// Gets whether the command can be recorded in a macro.
		/// </summary>
		/// <value>Always <c>false</c>, since the command does not change the document.</value>
		public override bool CanRecordInMacro {
			get { return false; }
		}

		/// <summary>
		/// Executes the <see cref="EditCommand"/>.
		/// </summary>
		/// <param name="context">A <see cref="EditCommandContext"/> that indicates the context under which the command is being executed.</param>
		public override void Execute(EditCommandContext context) {
			DataObject dataObject = new DataObject();
			string text;
			int offset;
			int length;
			if (context.Selection.IsZeroLength) {
				// Copy the whole current line
				EditPosition editPosition = context.Selection.EndEditPosition;
				// A virtual line has no document text, so nothing is copied.
				if (context.View.DisplayLines.IsVirtualLine(editPosition.Line)) return;
				DisplayLine displayLine = context.View.DisplayLines[editPosition.Line];
				text = context.Document.GetSubstring(displayLine.TextRange, LineTerminator.CarriageReturnNewline);
				// Blank or whitespace-only lines are copied only when
				// CutCopyBlankLineWhenNoSelection is set.
				if (!context.SyntaxEditor.CutCopyBlankLineWhenNoSelection && text.Trim().Length == 0) return;
				// Only whole-line copies get the marker and the StateFlags(true, false) entry.
				// Block copies get StateFlags(false, true) instead.
				text += SmartClipboardFormatMarker;
				offset = displayLine.StartOffset;
				length = displayLine.Length;
				dataObject.SetData(typeof(StateFlags).FullName, false, new StateFlags(true, false));
			}
			else {
				text = context.View.SelectedText;
				offset = context.Selection.FirstOffset;
				length = context.Selection.Length;
				if (context.Selection.Mode == SelectionModes.Block)
					dataObject.SetData(typeof(StateFlags).FullName, false, new StateFlags(false, true));
			}
			// HTML and RTF are added only for selections that are not block selections; block
			// copies carry plain text alone.
			if (context.Selection.Mode != SelectionModes.Block) {
				if (context.SyntaxEditor.CutCopyDragWithHtml)
					dataObject.SetData(DataFormats.Html, true, context.Document.GetSubstringAsHtml(HtmlExportType.InlineFragment, offset, length, LineTerminator.CarriageReturnNewline));
				if (context.SyntaxEditor.CutCopyDragWithRtf)
					dataObject.SetData(DataFormats.Rtf, true, context.Document.GetSubstringAsRtf(context.SyntaxEditor.Font, offset, length, LineTerminator.CarriageReturnNewline));
			}
			// The text is stored both as Unicode and as plain text so either format can be pasted.
			dataObject.SetData(DataFormats.UnicodeText, true, text);
			dataObject.SetData(DataFormats.Text, true, text);

			CutCopyDragEventArgs e = new CutCopyDragEventArgs(CutCopyDragSource.Copy, dataObject);
			// Handlers may replace the data object, so the object placed on the clipboard is read
			// back from the event arguments.
			context.SyntaxEditor.OnCutCopyDrag(e);
			// Passing true keeps the data after the application exits. A failure here gets one
			// retry, and a second failure is ignored.
			try { Clipboard.SetDataObject(e.DataObject, true); }
			catch {
				try { Clipboard.SetDataObject(e.DataObject, true); }
				catch {}
			}
		}
	}
}
