/*
 * Checks the document's undo history: edits made between StartGroup and EndGroup undo and redo as
 * one named step, consecutive typing merges into one step, and the Modified flag is false again
 * whenever undo or redo returns to the point where it was set false.
 */
using System;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace Tests.SyntaxEditorText
{
	public class UndoRedoTests
	{
		[Fact]
		public void AGroupOfEditsIsUndoneAndRedoneAsOneStep()
		{
			Document document = new Document();
			document.Text = "abc\ndef";
			document.UndoRedo.StartGroup(DocumentModificationType.Indent);
			document.InsertText(DocumentModificationType.Indent, 0, "\t");
			document.InsertText(DocumentModificationType.Indent, 5, "\t");
			document.DeleteText(DocumentModificationType.Delete, 2, 1);
			document.UndoRedo.EndGroup();
			Assert.Equal("\tac\n\tdef", document.GetText(LineTerminator.Newline));
			Assert.Single(document.UndoRedo.UndoStack);
			Assert.Equal("Indent", document.UndoRedo.UndoStack.GetName(0));

			document.UndoRedo.Undo();
			Assert.Equal("abc\ndef", document.GetText(LineTerminator.Newline));
			Assert.Equal(4, document.Lines[1].StartOffset);
			Assert.True(document.UndoRedo.CanRedo);

			document.UndoRedo.Redo();
			Assert.Equal("\tac\n\tdef", document.GetText(LineTerminator.Newline));
			Assert.Equal(4, document.Lines[1].StartOffset);
			Assert.False(document.UndoRedo.CanRedo);
		}

		[Fact]
		public void TypingMergesIntoOneStepAndTheSavePointClearsTheModifiedFlag()
		{
			Document document = new Document();
			document.Text = "a";
			document.InsertText(DocumentModificationType.Typing, 1, "b");
			document.InsertText(DocumentModificationType.Typing, 2, "c");
			Assert.Single(document.UndoRedo.UndoStack);

			document.Modified = false;
			// The d typed after the save point is a step of its own, since the first undo below
			// leaves abc.
			document.InsertText(DocumentModificationType.Typing, 3, "d");
			Assert.True(document.Modified);

			document.UndoRedo.Undo();
			Assert.Equal("abc", document.Text);
			Assert.False(document.Modified);
			document.UndoRedo.Redo();
			Assert.True(document.Modified);

			document.UndoRedo.Undo();
			document.UndoRedo.Undo();
			Assert.Equal("a", document.Text);
			Assert.True(document.Modified);
			document.UndoRedo.Redo();
			Assert.Equal("abc", document.Text);
			Assert.False(document.Modified);
		}
	}
}
