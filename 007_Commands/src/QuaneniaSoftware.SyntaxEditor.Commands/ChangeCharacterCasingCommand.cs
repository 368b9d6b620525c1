using System;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	using System.Windows.Forms;

	/// <summary>
	/// Represents a command used to change the casing of the selected text or word at the caret.
	/// </summary>
	public class ChangeCharacterCasingCommand : EditCommand {
    private CharacterCasing casing;

		/// <summary>
		/// Initializes a new instance of the <see cref="ChangeCharacterCasingCommand"/> class.
		/// </summary>
		/// <param name="casing">A CharacterCasing value specifying the result casing.</param>
		public ChangeCharacterCasingCommand(CharacterCasing casing) {
      this.casing = casing;
    }

		/// <summary>
		/// Executes the <see cref="EditCommand"/>.
		/// </summary>
		/// <param name="context">A <see cref="EditCommandContext"/> that indicates the context under which the command is being executed.</param>
		public override void Execute(EditCommandContext context) {
			// Ensure the view has focus
			context.View.Focus();
			
			EditPositionRange selectionRange = context.Selection.EditPositionRange;
			SelectionModes selectionMode = context.Selection.Mode;
			bool isSelection = false;
			if (context.Selection.Length == 0) {
				if (context.Selection.EndOffset != context.Document.Length) {
					if (!context.View.IsEditPositionVirtual(selectionRange.EndPosition, false))
						context.Selection.SelectRange(new TextRange(context.Selection.EndOffset, context.Selection.EndOffset + 1));
					else
						return;
				}
				else
					return;
			} else
				isSelection = true;
			
			string text = context.View.SelectedText;
			switch (this.casing) {
				case CharacterCasing.Lower:
					text = text.ToLower();
					break;
					
				case CharacterCasing.Upper:
					text = text.ToUpper();
					break;
					
				default:
					bool isPreviousLetter;
					if (context.Selection.FirstOffset <= 0)
						isPreviousLetter = false;
					else
						isPreviousLetter = char.IsLetter(context.Document[context.Selection.FirstOffset - 1]);

					StringBuilder sb = new StringBuilder();
					for (int i = 0; i < text.Length; i++) {
						char ch = text[i];
						if (char.IsLetter(ch)) {
							if (isPreviousLetter)
								sb.Append(ch);
							else {
								isPreviousLetter = true;
								sb.Append(char.ToUpper(ch));
							}
						}
						else {
							isPreviousLetter = false;
							sb.Append(ch);
						}
					}
					text = sb.ToString();
					break;
			}
			
			try {
				context.Selection.SuspendEvents();

				// Replace the text
				if (context.View.ReplaceSelectedText(DocumentModificationType.ChangeCase, text, DocumentModificationOptions.CheckReadOnly | DocumentModificationOptions.NoVirtualCharacterFill) && isSelection)
					context.Selection.SelectRange(selectionRange, selectionMode);
			}
			finally {
				context.Selection.ResumeEvents();
			}
		}
	}
}
