using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Converts leading tab characters to spaces for selected display lines.
	/// </summary>
	public class UntabifySelectedLinesCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {
			// The range covers whole display lines from the first to the last selected line, so
			// partly selected lines are converted in full.
			TextRange linesTextRange = new TextRange(context.View.DisplayLines[context.Selection.FirstEditPosition.Line].StartOffset, context.View.DisplayLines[context.Selection.LastEditPosition.Line].EndOffset);
			if (linesTextRange.IsZeroLength)
				return;
			// The text is taken with Newline terminators, converted using the document's tab size,
			// and written back with read-only checking requested.
			context.Document.ModifyText(DocumentModificationType.ConvertTabsToSpaces, linesTextRange.StartOffset, linesTextRange.Length, IndentationHelper.ConvertLeadingTabsToSpaces(context.Document.GetSubstring(linesTextRange, LineTerminator.Newline), context.Document.TabSize, true), DocumentModificationOptions.CheckReadOnly, new WeakReference(context.View));
		}
	}
}
