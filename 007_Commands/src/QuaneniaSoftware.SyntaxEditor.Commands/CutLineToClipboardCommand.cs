/*
 * Cuts every display line touched by the selection, whole, to the clipboard and then deletes them.
 * Plain and Unicode text are always stored, and HTML and RTF only for non-block selections when
 * the editor enables them. The CutCopyDrag event sees the data object before the clipboard does,
 * and the clipboard receives the event's DataObject. Deletion happens only after the clipboard
 * accepts the data, and it is skipped when the range is read-only.
 */
#region Using Directives

using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Cuts the selection of the <see cref="EditorView"/> to the clipboard.
	/// </summary>
	[ContextMenuDisplayText("Cut &line", "Edit")]
	[DisplayName("Cut Line to Clipboard")]
	[ImageIndex("Cut")]
	[Shortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)]
	public class CutLineToClipboardCommand : EditCommand {

		/// <summary>
		/// Executes the <see cref="EditCommand"/>.
		/// </summary>
		/// <param name="context">A <see cref="EditCommandContext"/> that indicates the context under which the command is being executed.</param>
		public override void Execute(EditCommandContext context) {
			context.View.Focus();
		
			DisplayLineCollection displayLines = context.View.DisplayLines;
    
			// Build selection
			EditPosition firstEditPosition = context.Selection.FirstEditPosition;
			// The range starts at the first selected line's start rather than at the caret, so a
			// partial selection still cuts whole lines.
			int textStartOffset = displayLines[firstEditPosition.Line].StartOffset;
			EditPosition lastEditPosition = context.Selection.LastEditPosition;
			int textEndOffset = displayLines[lastEditPosition.Line].EndOffset; 
            if (lastEditPosition.Line < context.View.DisplayLines.Count - 1) textEndOffset++;

			TextRange range = new TextRange(textStartOffset, textEndOffset);
			// This happens when the only line involved is an empty last line.
			if (range.IsZeroLength)
				return;

			// Copy to clipboard
			string text = context.Document.GetSubstring(range, LineTerminator.CarriageReturnNewline);
			DataObject dataObject = new DataObject();
			if (context.Selection.Mode != SelectionModes.Block) {
				if (context.SyntaxEditor.CutCopyDragWithHtml)
					dataObject.SetData(DataFormats.Html, true, context.Document.GetSubstringAsHtml(HtmlExportType.InlineFragment, range.StartOffset, range.Length, LineTerminator.CarriageReturnNewline) + SmartClipboardFormatMarker);
				if (context.SyntaxEditor.CutCopyDragWithRtf)
					dataObject.SetData(DataFormats.Rtf, true, context.Document.GetSubstringAsRtf(context.SyntaxEditor.Font, range.StartOffset, range.Length, LineTerminator.CarriageReturnNewline) + SmartClipboardFormatMarker);
			}
			dataObject.SetData(DataFormats.UnicodeText, true, text);
			dataObject.SetData(DataFormats.Text, true, text);
      CutCopyDragEventArgs e = new CutCopyDragEventArgs(CutCopyDragSource.Cut, dataObject);
      context.SyntaxEditor.OnCutCopyDrag(e);
      // The clipboard can be busy, so the call is retried once; a second failure returns before
      // any text is deleted.
      try { Clipboard.SetDataObject(e.DataObject, true); }
      catch {
        try { Clipboard.SetDataObject(e.DataObject, true); }
        catch {
          return;
        }
      }

			// Delete selection
			if (!context.Document.IsTextRangeReadOnly(range))
				context.Document.DeleteText(DocumentModificationType.Cut, range.StartOffset, range.Length);
		}
	}
}
