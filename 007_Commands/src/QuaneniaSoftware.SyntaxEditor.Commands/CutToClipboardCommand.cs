/*
 * Cuts to the clipboard, optionally putting the clipboard's current text in front of the new text.
 * With no selection, the caret's whole display line and its line break are cut. When
 * CutCopyBlankLineWhenNoSelection is off, a whitespace-only line is just deleted and the clipboard
 * is left alone. With a selection, the selected text is cut. The two paths tag the data with
 * different StateFlags values, which the paste command reads back. Each path raises the
 * CutCopyDrag event and deletes only after the clipboard accepts the event's data object.
 */
#region Using Directives

using System.ComponentModel;
using System.Windows.Forms;
using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Cuts the selection of the <see cref="EditorView"/> to the clipboard.
	/// </summary>
	/// <remarks>This command cannot be used with a <see cref="MacroCommand"/>
	/// due to the clipboard/threading issue.</remarks>
	[ContextMenuDisplayText("Cu&t", "Edit")]
	[DisplayName("Cut to Clipboard")]
	[ImageIndex("Cut")]
	[Shortcut(Keys.Control | Keys.X)]
	public class CutToClipboardCommand : EditCommand {
		/// <summary>
		/// When true, the text already on the clipboard becomes a prefix of the cut text instead of
		/// being replaced.
		/// </summary>
		private bool append = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="CutToClipboardCommand"/> class.
		/// </summary>
		public CutToClipboardCommand() : this(false) {}

		/// <summary>
		/// Initializes a new instance of the <see
		/// cref="CutToClipboardCommand"/> class.
		/// </summary>
		/// <param name="append">Indicates whether to append the new content to the clipboard</param>
		public CutToClipboardCommand(bool append) {
			this.append = append;
		}

		/// <summary>
		/// Executes the <see cref="EditCommand"/>.
		/// </summary>
		/// <param name="context">A <see cref="EditCommandContext"/> that indicates the context under which the command is being executed.</param>
		public override void Execute(EditCommandContext context) {
			context.Selection.View.Focus();
			IDataObject oldDataObject = null;
			string oldText = null;
			// Reading the clipboard is retried once; if both reads fail, oldDataObject stays null
			// and the prefix becomes empty.
			if (append) {
				try {
					oldDataObject = Clipboard.GetDataObject();
				}
				catch {
					try { 
						oldDataObject = Clipboard.GetDataObject(); 
					}
					catch {
                    }
				}

                if (oldDataObject != null) {
                    // Unicode text is preferred over plain text. Data that is not a string leaves
                    // oldText null.
                    if (oldDataObject.GetDataPresent(DataFormats.UnicodeText))
                        oldText = oldDataObject.GetData(DataFormats.UnicodeText) as string;
                    else if (oldDataObject.GetDataPresent(DataFormats.Text))
                        oldText = oldDataObject.GetData(DataFormats.Text) as string;
                }
			}				
            // From here on oldText is never null, so the concatenations below work the same
            // whether or not append is set.
            if (oldText == null) oldText = string.Empty;

			// Build data object
			DataObject dataObject = new DataObject();
            
            // A zero-length selection switches to cutting the caret's whole line.
            if (context.Selection.IsZeroLength) {
                EditPosition newEditPosition = context.Selection.EndEditPosition;
                // A virtual line has no document text behind it, so there is nothing to cut.
                if (context.View.DisplayLines.IsVirtualLine(newEditPosition.Line)) return;
                DisplayLine displayLine = context.View.DisplayLines[newEditPosition.Line];
                string text = context.Document.GetSubstring(displayLine.TextRange, LineTerminator.CarriageReturnNewline);
                // A line with TextRange 10..18 that ends before the document's end deletes 8 + 1 =
                // 9 characters, taking its line break. If it ends at Document.Length, no break
                // follows and only 8 are deleted.
                int lineDeleteLength = displayLine.TextRange.Length + (displayLine.EndOffset == context.Document.Length ? 0 : 1);
                // For example, a line of "   " trims to length 0 and is deleted with its break,
                // and nothing is put on the clipboard.
                if (!context.SyntaxEditor.CutCopyBlankLineWhenNoSelection && text.Trim().Length == 0) {
                    context.Document.DeleteText(DocumentModificationType.Cut, displayLine.TextRange.StartOffset, lineDeleteLength, DocumentModificationOptions.CheckReadOnly);
                    return;
                }
                if (context.Selection.Mode != SelectionModes.Block) {
                    if (context.SyntaxEditor.CutCopyDragWithHtml)
                        dataObject.SetData(DataFormats.Html, true, context.Document.GetSubstringAsHtml(HtmlExportType.InlineFragment, displayLine.StartOffset, displayLine.Length, LineTerminator.CarriageReturnNewline) + SmartClipboardFormatMarker);
                    if (context.SyntaxEditor.CutCopyDragWithRtf)
                        dataObject.SetData(DataFormats.Rtf, true, context.Document.GetSubstringAsRtf(context.SyntaxEditor.Font, displayLine.StartOffset, displayLine.Length, LineTerminator.CarriageReturnNewline) + SmartClipboardFormatMarker);
                }
                // StateFlags(true, false) marks this data as a whole-line cut, unlike the (false,
                // true) used for block selections.
                dataObject.SetData(typeof(StateFlags).FullName, false, new StateFlags(true, false));
                // The marker is appended after the prior text and the line text in both plain-text
                // formats.
                dataObject.SetData(DataFormats.UnicodeText, true, oldText + text + SmartClipboardFormatMarker);
                dataObject.SetData(DataFormats.Text, true, oldText + text + SmartClipboardFormatMarker);
                CutCopyDragEventArgs e = new CutCopyDragEventArgs(CutCopyDragSource.Cut, dataObject);
                context.SyntaxEditor.OnCutCopyDrag(e);
                // As with reading, one retry; if it fails again the method returns, so the line is
                // kept in the document.
                try { Clipboard.SetDataObject(e.DataObject, true); }
                catch {
                    try { Clipboard.SetDataObject(e.DataObject, true); }
                    catch {
                        return;
                    }
                }
                // Deletion uses lineDeleteLength, so the line break goes too, which matches the
                // text just copied.
                context.Document.DeleteText(DocumentModificationType.Cut, displayLine.TextRange.StartOffset, lineDeleteLength, DocumentModificationOptions.CheckReadOnly);
                return;
            }

            TextRange textRange = context.Selection.TextRange;
            // The selection's TextRange is checked separately; an empty range cuts nothing.
            if (textRange.IsZeroLength) return;

            // Block selections get only the StateFlags entry and never HTML or RTF.
            if (context.Selection.Mode == SelectionModes.Block) {
                dataObject.SetData(typeof(StateFlags).FullName, false, new StateFlags(false, true));
            }
            else {
                // Unlike the line path, no marker is appended to the HTML or RTF here.
                if (context.SyntaxEditor.CutCopyDragWithHtml)
                    dataObject.SetData(DataFormats.Html, true, context.Document.GetSubstringAsHtml(HtmlExportType.InlineFragment, context.Selection.FirstOffset, context.Selection.Length, LineTerminator.CarriageReturnNewline));
                if (context.SyntaxEditor.CutCopyDragWithRtf)
                    dataObject.SetData(DataFormats.Rtf, true, context.Document.GetSubstringAsRtf(context.SyntaxEditor.Font, context.Selection.FirstOffset, context.Selection.Length, LineTerminator.CarriageReturnNewline));
            }

			// The plain text comes from the view's SelectedText, not from a document substring, so
			// it follows the selection mode.
			string selectedText = context.View.SelectedText;
            dataObject.SetData(DataFormats.UnicodeText, true, oldText + selectedText);
            dataObject.SetData(DataFormats.Text, true, oldText + selectedText);
            CutCopyDragEventArgs eventArgs = new CutCopyDragEventArgs(CutCopyDragSource.Cut, dataObject);
            context.SyntaxEditor.OnCutCopyDrag(eventArgs);
            // The same single retry applies; a second failure returns before the selection is
            // deleted.
            try { Clipboard.SetDataObject(eventArgs.DataObject, true); }
            catch {
              try { Clipboard.SetDataObject(eventArgs.DataObject, true); }
              catch {
                return;
              }
            }

			// Cut the text
			context.View.DeleteSelectedText(DocumentModificationType.Cut, DocumentModificationOptions.CheckReadOnly | DocumentModificationOptions.NoVirtualCharacterFill);
		}
	}
}
