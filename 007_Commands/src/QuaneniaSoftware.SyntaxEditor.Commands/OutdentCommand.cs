using System;
using System.Xml;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{

    /// <summary>
    /// Represents a class that outdents the current line.
    /// </summary>
    public class OutdentCommand : EditCommand
    {
		private bool isFromKeyTyping;
        
        /// <summary>
        /// Initializes a new instance of the <c>OutdentCommand</c> class.
        /// </summary>
        public OutdentCommand() : base() { }

        /// <summary>
        /// Initializes a new instance of the <c>OutdentCommand</c> class.
        /// </summary>
        /// <param name="isFromKeyTyping">A value indicating whether the command was executed from a key typing environment.</param>
        public OutdentCommand(bool isFromKeyTyping) { this.isFromKeyTyping = isFromKeyTyping; }

        /// <summary>
        /// Executes the command: removes one level of indentation (a tab or up to a tab size of spaces) from the
        /// start of each selected line.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
            context.View.Focus();
            if (context.Document.IsTextRangeReadOnly(context.Selection.TextRange)) return;

            int firstOffset = context.Selection.FirstOffset;
            int lastOffset = context.Selection.LastOffset;
            int firstDocumentLine = context.Document.Lines.IndexOf(firstOffset);
            int lastDocumentLine = context.Document.Lines.IndexOf(lastOffset);
            // A selection that ends exactly at the start of a later line does not outdent that
            // line.
            if ((lastDocumentLine > firstDocumentLine) && (context.Document.Lines[lastDocumentLine].StartOffset == lastOffset))
                lastDocumentLine--;
            int rangeStartOffset = context.Document.Lines[firstDocumentLine].StartOffset;
            // The range spans whole lines, so every line is trimmed from column 0.
            int rangeEndOffset = context.Document.Lines[lastDocumentLine].EndOffset;

            int startOffset = context.Selection.StartOffset;
            int endOffset = context.Selection.EndOffset;
            // Using Newline terminators lets the text split on '\n' and rejoin with "\n" without
            // changing the line text.
            string[] lines = context.Document.GetSubstring(rangeStartOffset, rangeEndOffset - rangeStartOffset, LineTerminator.Newline).Split(new char[] { '\n' });
            int tabSize = context.Document.TabSize;
            for (int i = 0; i < lines.Length; i++) {
                int removeLength = 0;
                // One leading tab is removed, or else up to tabSize spaces plus a tab that follows
                // them within that count. With tabSize 4, "\tx" and "  \tx" become "x", and six
                // spaces before x become two.
                if ((lines[i].Length > 0) && (lines[i][0] == '\t'))
                    removeLength = 1;
                else {
                    while ((removeLength < lines[i].Length) && (removeLength < tabSize) && (lines[i][removeLength] == ' '))
                        removeLength++;
                    if ((removeLength < lines[i].Length) && (removeLength < tabSize) && (lines[i][removeLength] == '\t'))
                        removeLength++;
                }
                lines[i] = lines[i].Substring(removeLength);
            }

            try {
                context.Selection.SuspendEvents();
                context.Selection.SelectRange(new TextRange(rangeStartOffset, rangeEndOffset));
                context.View.ReplaceSelectedText(DocumentModificationType.Indent, string.Join("\n", lines), DocumentModificationOptions.CheckReadOnly);
                // When several lines change, all of them are selected.
                if (firstDocumentLine != lastDocumentLine)
                    context.Selection.SelectRange(new TextRange(rangeStartOffset, context.Document.Lines[lastDocumentLine].EndOffset));
                else {
                    // Keep the caret and selection on the same characters of a single line
                    int removedLength = rangeEndOffset - context.Document.Lines[lastDocumentLine].EndOffset;
                    // With 4 characters removed, a caret 2 characters into the line is clamped to
                    // the line start.
                    context.Selection.SelectRange(new TextRange(Math.Max(rangeStartOffset, startOffset - removedLength), Math.Max(rangeStartOffset, endOffset - removedLength)));
                }
            }
            finally {
                context.Selection.ResumeEvents();
            }
        }

        /// <summary>
        /// Reads the serialized XML element into its associated object instance.
        /// </summary>
        /// <param name="reader">The <c>XmlReader</c> that is being deserialized.</param>
        public override void ReadFromXml(XmlReader reader) {
			this.isFromKeyTyping = System.Convert.ToBoolean(reader.GetAttribute("IsFromKeyTyping"));
        }
        
        /// <summary>
        /// Writes the object instance XML element out to its associated serialized XML element.
        /// </summary>
        /// <param name="writer">The <c>XmlWriter</c> that is being serialized.</param>
        public override void WriteToXml(XmlWriter writer) {
			writer.WriteAttributeString("IsFromKeyTyping", this.isFromKeyTyping.ToString());
        }
    }
}
