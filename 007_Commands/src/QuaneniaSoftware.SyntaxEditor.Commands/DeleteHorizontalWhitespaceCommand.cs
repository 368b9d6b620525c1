using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command that deletes whitespace to the right and the left of the caret.
    /// </summary>
    public class DeleteHorizontalWhitespaceCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
            context.View.Focus();
            
            if (context.Selection.Length > 0) {
                try {
                    context.Selection.SuspendEvents();
                    string text = IndentationHelper.NormalizeLineWhitespace(context.View.SelectedText);

                    EditPosition firstEditPosition = context.Selection.FirstEditPosition;
                    SelectionModes selectionMode = context.Selection.Mode;
                    if (context.View.ReplaceSelectedText(DocumentModificationType.Delete, text, DocumentModificationOptions.CheckReadOnly)) context.Selection.SelectRange(firstEditPosition, context.Selection.EndEditPosition, selectionMode);
                }
                finally {
                    context.Selection.ResumeEvents();
                }
                return;
            }
            
            // Setup range value
            int start = context.Selection.EndOffset;
            int end = start;
            TextStream textStream = context.Document.GetTextStream(start);
            
            // Find whitespace left of the caret
            while (!textStream.IsAtDocumentLineStart) {
                if (!char.IsWhiteSpace(textStream.PeekCharacterReverse())) break;
                textStream.ReadCharacterReverse();
                start = textStream.Offset;
            }
            bool isAtDocumentLineStart = textStream.IsAtDocumentLineStart;
            textStream.Offset = end;

            // Find whitespace right of the caret
            while (!textStream.IsAtDocumentLineEnd) {
                if (!char.IsWhiteSpace(textStream.PeekCharacter())) break;
                textStream.ReadCharacter();
                end = textStream.Offset;
            }
            bool isAtDocumentLineEnd = textStream.IsAtDocumentLineEnd;
            if (start >= end) return;

            TextRange textRange;
            if (isAtDocumentLineStart || isAtDocumentLineEnd) {
                // Delete all whitespace at the start or end of the line
                textRange = new TextRange(start, end);
            }
            else {
                // Keep a single whitespace character between the surrounding text
                if (end - start <= 1) return;
                textRange = new TextRange(start + 1, end);
            }
            
            // Delete the range
            if (context.Document.IsTextRangeReadOnly(textRange)) return;
            context.Document.DeleteTextWithSource(DocumentModificationType.Delete, textRange.FirstOffset, textRange.AbsoluteLength, DocumentModificationOptions.None, new System.WeakReference(context.View));
        }
    }
}
