using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Transposes words.
	/// </summary>
	public class TransposeWordsCommand : EditCommand {


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {

			// Bring the focus to the view
			context.View.Focus();

			// Make sure that the document is not read-only
			if (context.Document.ReadOnly)
				return;

			// Get a text stream for the current selection position
			TextStream textStream = context.Document.GetTextStream(context.Selection.EndOffset);

			// Move caret to the word start
			textStream.GoToCurrentWordStart();

			// Move back until a word is found
			while ((!char.IsLetterOrDigit(textStream.Character)) && (!textStream.IsAtDocumentStart))
				textStream.GoToPreviousWordStart();

			// If we are not on a word, give up
			if (!char.IsLetterOrDigit(textStream.Character))
				return;

			// Grab the first word
			int startOffset = textStream.Offset;
			textStream.GoToCurrentWordEnd();
			TextRange firstWordTextRange = new TextRange(startOffset, textStream.Offset);

			// Move to the next word
			textStream.GoToNextWordStart();
			// Word starts that are not letters or digits, such as punctuation or spaces, are
			// skipped until a word or the document end is reached.
			while ((!char.IsLetterOrDigit(textStream.Character)) && (!textStream.IsAtDocumentEnd))
				textStream.GoToNextWordStart();

			// If there is no second word, give up
			if (!char.IsLetterOrDigit(textStream.Character))
				return;

			// Grab the second word
			startOffset = textStream.Offset;
			textStream.GoToCurrentWordEnd();
			TextRange secondWordTextRange = new TextRange(startOffset, textStream.Offset);

			// Bail if in read only regions
			if (context.Document.IsTextRangeReadOnly(firstWordTextRange) || context.Document.IsTextRangeReadOnly(secondWordTextRange))
				return;

			// All three edits share one undo group, so a single undo restores both words.
			try {
				context.Selection.SuspendEvents();

				// Start a command group explicitly
				context.Document.UndoRedo.StartGroup(DocumentModificationType.TransposeWords);

				// Grab the two words
				string firstWordString = context.Document.GetSubstring(firstWordTextRange);
				string secondWordString = context.Document.GetSubstring(secondWordTextRange);

				// Transpose the words
				context.Document.ModifyText(DocumentModificationType.TransposeWords, secondWordTextRange.FirstOffset, secondWordTextRange.AbsoluteLength, string.Empty, DocumentModificationOptions.None, new WeakReference(context.View));
				// The second word is removed first. Editing the first word, which lies earlier,
				// would shift the second word's offsets. The first word is then replaced with the
				// second word's text.
				context.Document.ModifyText(DocumentModificationType.TransposeWords, firstWordTextRange.FirstOffset, firstWordTextRange.AbsoluteLength, secondWordString, DocumentModificationOptions.None, new WeakReference(context.View));
				// The first word goes where the second word was, shifted by the length change from
				// the earlier replacement. Example: "ab" at 0 and "cdef" at 5; after "ab" becomes
				// "cdef", the insert is at 5 + (4 - 2) = 7.
				context.Document.ModifyText(DocumentModificationType.TransposeWords, secondWordTextRange.StartOffset + (secondWordTextRange.Length - firstWordTextRange.Length), 0, firstWordString, DocumentModificationOptions.None, new WeakReference(context.View));
			}
			finally {
				// End the group explicitly
				context.Document.UndoRedo.EndGroup();
				// EndGroup and ResumeEvents run in finally, so a failed edit still closes the
				// group.
				context.Selection.ResumeEvents();
			}
		}
	}

}
