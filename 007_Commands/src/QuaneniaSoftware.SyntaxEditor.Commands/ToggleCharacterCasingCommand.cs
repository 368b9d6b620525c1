using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a command that toggles the case of all characters in the selection.
    /// </summary>
    public class ToggleCharacterCasingCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
			context.View.Focus();
            
            EditPositionRange editPositionRange = context.Selection.EditPositionRange;
            SelectionModes selectionMode = context.Selection.Mode;

            // Handle no selection
            bool hasSelection = false;
            if (context.Selection.Length == 0) {
                // Return if we're at the end of the document
                if (context.Selection.EndOffset == context.Document.Length) return;
                if (context.View.IsEditPositionVirtual(editPositionRange.EndPosition, false)) return;
                context.Selection.SelectRange(new TextRange(context.Selection.EndOffset, context.Selection.EndOffset + 1));
            }
            else
                hasSelection = true;

            // Convert text to new casing
 			string text = context.View.SelectedText;
 			StringBuilder result = new StringBuilder();
 			foreach (char curChar in text) {
				// Ignore non-letter chars
				if (char.IsLetter(curChar)) {
	 				if (char.IsUpper(curChar))
	 				    result.Append(char.ToLower(curChar));
	 				else
	 				    result.Append(char.ToUpper(curChar));
				}
				else
 				    result.Append(curChar);
			}

			// Replace the selection
			try {
				context.Selection.SuspendEvents();
                if (context.View.ReplaceSelectedText(DocumentModificationType.ToggleCase, result.ToString(), DocumentModificationOptions.CheckReadOnly | DocumentModificationOptions.NoVirtualCharacterFill)) {
                    if (hasSelection) context.Selection.SelectRange(editPositionRange, selectionMode);
                }
			}
			finally {
				context.Selection.ResumeEvents();
			}
        }
    }
}
