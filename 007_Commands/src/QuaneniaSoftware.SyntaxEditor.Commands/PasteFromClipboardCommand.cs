#region Using Directives

using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Pastes the clipboard contents at the current selection or caret position.
	/// </summary>
	/// <remarks>This command cannot be used with a <see cref="MacroCommand"/>
	/// due to the clipboard/threading issue.</remarks>
	[ContextMenuDisplayText("&Paste", "Edit")]
	[DisplayName("Paste From Clipboard")]
	[ImageIndex("Paste")]
	[Shortcut(Keys.Control | Keys.V)]
	public class PasteFromClipboardCommand : EditCommand {

		private IDataObject clipboardData;

		/// <summary>
		/// Initializes a new instance of the <see cref="PasteFromClipboardCommand"/> class.
		/// </summary>
		public PasteFromClipboardCommand() : base() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PasteFromClipboardCommand"/> class.
		/// </summary>
		/// <param name="clipboardData">An <see cref="IDataObject"/> providing clipboard data.</param>
		public PasteFromClipboardCommand(IDataObject clipboardData) : this() {
			this.clipboardData = clipboardData;
		}

		/// <summary>
		/// Executes the <see cref="EditCommand"/>.
		/// </summary>
		/// <param name="context">A <see cref="EditCommandContext"/> that indicates the context under which the command is being executed.</param>
		public override void Execute(EditCommandContext context) {
			// Ensure the view has focus
			context.Selection.View.Focus();

			IDataObject clipboardData = this.clipboardData;
			if (clipboardData == null) {
				try {
					clipboardData = Clipboard.GetDataObject();
				}
				catch {
          clipboardData = Clipboard.GetDataObject();
				}
			}

			if (clipboardData == null) return;

			// Fire the event
      string text = null;
			PasteDragDropEventArgs e;

      if (clipboardData.GetDataPresent(DataFormats.UnicodeText))
        text = clipboardData.GetData(DataFormats.UnicodeText) as string;
      else if (clipboardData.GetDataPresent(DataFormats.Text))
        text = clipboardData.GetData(DataFormats.Text) as string;
      if (text == null)
        return;

      e = new PasteDragDropEventArgs(PasteDragDropSource.Paste, clipboardData, text);
      context.SyntaxEditor.OnPasteDragDrop(e);
      // If text is set to null, then the event was cancelled
      if (e.Text == null)
        return;

      StateFlags metadata = null;
      if (clipboardData.GetDataPresent(typeof(StateFlags).FullName))
        metadata = clipboardData.GetData(typeof(StateFlags).FullName) as StateFlags;

			// Paste text from clipboard
			if (metadata != null && metadata.IsPrimary) {
				if (!context.Selection.IsReadOnly) {
					try {
						context.Selection.SuspendEvents();
						context.Document.UndoRedo.StartGroup(DocumentModificationType.Paste);

						EditPosition firstEditPosition = context.Selection.FirstEditPosition;
						TextRange selectionTextRange = context.Selection.TextRange.NormalizedTextRange;
						if (!selectionTextRange.IsZeroLength) context.Document.DeleteText(DocumentModificationType.Paste, selectionTextRange);
						context.Selection.StartEditPosition = new EditPosition(firstEditPosition.Line, 0);
						if (context.View.ReplaceSelectedText(DocumentModificationType.Paste, e.Text, DocumentModificationOptions.CheckReadOnly))
							context.Selection.StartEditPosition = new EditPosition(firstEditPosition.Line + 1, firstEditPosition.Character);
					}
					finally {
						context.Document.UndoRedo.EndGroup();
						context.Selection.ResumeEvents();
					}
				}
			}
			else if (metadata != null && metadata.IsSecondary)
				context.View.ReplaceSelectedText(DocumentModificationType.Paste, e.Text, DocumentModificationOptions.CheckReadOnly | DocumentModificationOptions.IsBlock);
			else
				context.View.ReplaceSelectedText(DocumentModificationType.Paste, e.Text, DocumentModificationOptions.CheckReadOnly);

      e = new PasteDragDropEventArgs(PasteDragDropSource.PasteComplete, clipboardData, e.Text);
      context.SyntaxEditor.OnPasteDragDrop(e);
		}

		/// <summary>
		/// Restores the object's state by reading the XML.
		/// </summary>
		/// <param name="reader">A <see cref="XmlReader"/> to use for reading XML.</param>
		public override void ReadFromXml(XmlReader reader) {
			string clipboardText = reader.GetAttribute(XmlClipboardStringAttribute);
			if (clipboardText != null)
				this.clipboardData = new DataObject(DataFormats.Text, clipboardText);
		}

		/// <summary>
		/// Stores the object's state as an XML node.
		/// </summary>
		/// <param name="writer">An <see cref="XmlWriter"/> to use for writing XML.</param>
		public override void WriteToXml(XmlWriter writer) {
			if (this.clipboardData != null) {
				string clipboardText = this.clipboardData.GetDataPresent(DataFormats.Text) ? this.clipboardData.GetData(DataFormats.Text).ToString() : null;
				if (clipboardText != null)
					writer.WriteAttributeString(XmlClipboardStringAttribute, clipboardText);
			}
		}
	}
}
