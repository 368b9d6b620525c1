/*
 * Tests editor assistance driven by simulated keys: incremental search started with Ctrl+I, the
 * go-to-line dialog, and auto-replace through a language trigger. Results are read back from the
 * selection, the caret offset, the line text and the events the editor raises.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using Tests.Shared;
using Xunit;

namespace Tests.SyntaxEditorFind
{
	public class TypingAssistTests
	{
		[Fact]
		public void IncrementalSearchFindsAsYouTypeForwardAndReverse()
		{
			using (EditorHost host = new EditorHost("int a = 1;\nint ab = a + 2;\nreturn ab;\n"))
			{
				List<string> events = new List<string>();
				host.Editor.IncrementalSearch += (sender, e) => events.Add(e.Active + " " + e.FindText);
				System.Drawing.Point inText = host.View.TextAreaBounds.Location + new System.Drawing.Size(5, 5);
				host.Key(Keys.Control | Keys.I);
				// While incremental search is active, the text area shows a cursor other than the
				// I-beam; Escape brings the I-beam back.
				Assert.NotEqual(Cursors.IBeam, host.View.GetCursor(inText));
				host.Type("ab");
				Assert.Equal("15 ab", host.View.Selection.TextRange.StartOffset + " " + host.Selected);
				host.Key(Keys.Control | Keys.I);
				Assert.Equal(34, host.View.Selection.TextRange.StartOffset);
				// Backspace searches the shorter text again from the current match
				host.Key(Keys.Back);
				Assert.Equal("34 a", host.View.Selection.TextRange.StartOffset + " " + host.Selected);
				host.Key(Keys.Escape);
				Assert.Equal(Cursors.IBeam, host.View.GetCursor(inText));
				// Typing replaces the selected "a" at 34, so "return ab;" becomes "return xb;".
				host.Type("x");
				Assert.Equal("return xb;", host.Editor.Document.Lines[2].Text);

				// Backwards from "xb": the nearest "in" before it is the one on the line above
				host.Key(Keys.Control | Keys.Shift | Keys.I);
				host.Type("in");
				// "int" on the second line starts at 11, the first "in" found going back from 34.
				Assert.Equal("11 in", host.View.Selection.TextRange.StartOffset + " " + host.Selected);
				host.Key(Keys.Escape);
				// One event per step, giving Active and the search text: the start, each typed
				// letter, the repeat, the backspace, then Escape with Active false.
				Assert.Equal(new[] { "True ", "True a", "True ab", "True ab", "True a", "False a", "True ", "True i", "True in", "False in" }, events);
			}
		}

		[Fact]
		public void GoToLineMovesTheCaretAndRefusesALineOutOfRange()
		{
			using (EditorHost host = new EditorHost("one\ntwo\nthree\n"))
			{
				string label = null;
				List<string> messages = FormDriver.Drive(() => host.Editor.ShowGoToLineForm(host.Form), "GoToForm", form =>
				{
					label = FormDriver.Find<Label>(form, "lineNumberLabel").Text;
					FormDriver.Find<TextBox>(form, "lineNumber").Text = "9";
					FormDriver.Find<Button>(form, "okButton").PerformClick();
					FormDriver.Find<TextBox>(form, "lineNumber").Text = "3";
					FormDriver.Find<Button>(form, "okButton").PerformClick();
				});
				// There are four lines because the trailing newline leaves an empty fourth line.
				Assert.Equal("&Line number (1 - 4):", label);
				Assert.Equal(new[] { "Please enter a valid line number." }, messages);
				Assert.Equal(8, host.Editor.Caret.Offset);
			}
		}

		[Fact]
		public void AutoReplaceReplacesATypedWordWhenItsTriggerCharacterFollows()
		{
			using (EditorHost host = new EditorHost("\n"))
			{
				SyntaxLanguage language = host.Editor.Document.Language;
				AutoReplaceTrigger trigger = new AutoReplaceTrigger("AutoReplace", new CharClass(' '));
				// Adding every lexical state lets the trigger fire wherever the space is typed.
				foreach (ILexicalState state in language.LexicalStates)
					trigger.ValidLexicalStates.Add(state);
				language.Triggers.Add(trigger);
				host.Editor.AutoReplace.Add(new AutoReplaceEntry("teh", "the"));
				List<string> performed = new List<string>();
				host.Editor.AutoReplacePerformed += (sender, e) => performed.Add(e.AutoReplaceEntry.FindText);

				host.Type("teh tehx teh.");
				Assert.Equal("the tehx teh.", host.Editor.Document.Lines[0].Text);
				// Only the first "teh" is followed by the space trigger; "tehx" is not the entry's
				// word, and the last "teh" is followed by ".".
				Assert.Equal(new[] { "teh" }, performed);
			}
		}
	}
}
