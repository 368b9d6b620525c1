/*
 * Swaps the caret's document line with the line below it in one modification, then puts the caret
 * on the following line at the same character. On the last line, that line and the one above it
 * are swapped instead. Selection events are suspended during the edit and resumed in the finally
 * block.
 */
using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Transposes lines.
	/// </summary>
	public class TransposeLinesCommand : EditCommand {
		private const string DefaultLineTerminatorString = "\n";


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			if (context.Document.ReadOnly)
				return;

			if (context.Document.Lines.Count > 1) {

				// Can't be on virtual space
				if (context.View.DisplayLines.IsVirtualLine(context.Selection.EndEditPosition.Line))
					return;

				DocumentPosition endDocumentPosition = context.Selection.EndDocumentPosition;
				// The last line has no line below, so the pair shifts up one; Lines.Count > 1
				// keeps Line - 1 at zero or more.
				if (endDocumentPosition.Line == context.Document.Lines.Count - 1)
					endDocumentPosition = new DocumentPosition(endDocumentPosition.Line - 1, endDocumentPosition.Character);

				int startOffset = context.Document.Lines[endDocumentPosition.Line].StartOffset;
				int endOffset = context.Document.Lines[endDocumentPosition.Line + 1].EndOffset;
				// If the two lines read "ab" and "cd", strings is ["ab", "cd"] and the replacement
				// text is "cd\nab".
				string[] strings = context.Document.GetSubstring(startOffset, endOffset - startOffset, LineTerminator.Newline).Split(DefaultLineTerminatorString.ToCharArray());
				try {
					context.Selection.SuspendEvents();
					context.Document.ModifyText(DocumentModificationType.TransposeLines, startOffset, endOffset - startOffset, strings[1] + DefaultLineTerminatorString + strings[0], DocumentModificationOptions.None, new WeakReference(context.View));
					context.SyntaxEditor.Caret.Offset = context.Document.PositionToOffset(new DocumentPosition(endDocumentPosition.Line + 1, endDocumentPosition.Character));
				}	
				finally {
					context.Selection.ResumeEvents();
				}
			}
		}


	}

}
