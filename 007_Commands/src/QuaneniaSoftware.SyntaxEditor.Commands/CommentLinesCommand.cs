using System;
using System.Xml;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command that adds a commenting string to selected lines.
    /// </summary>
    public class CommentLinesCommand : EditCommand
    {
        string commentText;
        
        /// <summary>
        /// Initializes a new instance of the <c>CommentLinesCommand</c> class.
        /// </summary>
        public CommentLinesCommand() : base() { }

        /// <summary>
        /// Initializes a new instance of the <c>CommentLinesCommand</c> class.
        /// </summary>
        /// <param name="commentText">The text to insert in front of commented lines.</param>
        public CommentLinesCommand(string commentText) { this.commentText = commentText; }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
            context.View.Focus();
            
            string comment = this.commentText;
            if ((comment == null) || (comment.Length == 0)) {
                comment = context.Document.Language.LineCommentDelimiter;
                if ((comment == null) || (comment.Length == 0)) return;
            }

            // Can't comment virtual lines
            DisplayLineCollection displayLines = context.View.DisplayLines;
            if (displayLines.IsVirtualLine(context.Selection.FirstEditPosition.Line)) return;

            int firstLine = context.Selection.FirstDocumentPosition.Line;
            int lastLine = firstLine;
            bool excludesLastLine = false;

            // Determine last line to comment
            if (!context.Document.Lines[lastLine].Contains(context.Selection.LastOffset)) {
                if (displayLines.IsVirtualLine(context.Selection.LastEditPosition.Line))
                    lastLine = context.Document.Lines.Count - 1;
                else
                    lastLine = context.Selection.LastDocumentPosition.Line;

                // Don't comment a line that the selection only reaches at its start
                if ((lastLine > firstLine) && (context.Selection.LastEditPosition.Character == 0) && (context.Selection.LastOffset != context.Document.Length)) {
                    lastLine--;
                    excludesLastLine = true;
                }
            }

            // Comment from start of first line to end of last line
            try {
                context.Selection.SuspendEvents();
                context.Selection.SelectRange(new TextRange(context.Document.Lines[firstLine].StartOffset, context.Document.Lines[lastLine].EndOffset));
                string replaceText = context.View.SelectedText;
                replaceText = comment + replaceText;
                replaceText = replaceText.Replace("\n", "\n" + comment);
                if (context.View.ReplaceSelectedText(DocumentModificationType.CommentLines, replaceText, DocumentModificationOptions.CheckReadOnly | DocumentModificationOptions.NoVirtualCharacterFill)) {
                    context.Selection.SelectRange(new TextRange(context.Document.Lines[firstLine].StartOffset, context.Selection.LastOffset + (excludesLastLine ? 1 : 0)));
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
            this.commentText = reader.GetAttribute("CommentText");
        }
        
        /// <summary>
        /// Writes the object instance XML element out to its associated serialized XML element.
        /// </summary>
        /// <param name="writer">The <c>XmlWriter</c> that is being serialized.</param>
        public override void WriteToXml(XmlWriter writer) {
            if (this.commentText != null) writer.WriteAttributeString("CommentText", commentText);
        }
    }
}
