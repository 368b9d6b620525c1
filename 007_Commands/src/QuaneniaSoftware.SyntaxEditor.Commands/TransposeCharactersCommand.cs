using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Transposes characters.
	/// </summary>
	public class TransposeCharactersCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {

			// Bring the focus to the view
			context.View.Focus();

			// Make sure that the document is not read-only
			if (context.Document.ReadOnly)
				return;

			TextStream textStream = context.Document.GetTextStream(context.Selection.EndOffset);
			// At a line start the first two characters are swapped, and at a line end the last
			// two. Lines shorter than two characters are left alone.
			if (textStream.IsAtDocumentLineStart) {
				// At the line start, so move forward one character
				if (textStream.IsAtDocumentLineEnd)
					return;
				textStream.ReadCharacter();
				if (textStream.IsAtDocumentLineEnd)
					return;
			}
			else if (textStream.IsAtDocumentLineEnd) {
				// At the line end, so move back one character
				textStream.ReadCharacterReverse();
				if (textStream.IsAtDocumentLineStart)
					return;
			}

			int startOffset = textStream.Offset;
			// The characters before and at the offset are replaced by the same two reversed.
			// Example: "abc" with offset 2 becomes "acb".
			context.Document.ModifyText(DocumentModificationType.TransposeCharacters, startOffset - 1, 2, context.Document[startOffset].ToString() + context.Document[startOffset - 1], DocumentModificationOptions.CheckReadOnly, new WeakReference(context.View));

		}


	}

}
