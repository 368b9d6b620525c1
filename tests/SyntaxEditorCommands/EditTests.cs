/*
 * Exercises SyntaxEditor editing commands through KeyedEditor, either as key chords sent with
 * Press or as command objects passed to RaiseCommand or Run, and checks the plain text, selection
 * and caret afterwards. Each test works on one editor in a using block and chains its steps, so
 * every expected string follows from the text and caret the step before left behind. Open builds
 * an editor and places the selection first; Run, as used here, takes a selection's start and end
 * and returns the resulting text.
 */
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Commands;
using Xunit;

namespace Tests.SyntaxEditorCommands
{
	public class EditTests
	{
		/// <summary>
		/// Equal start and end leave a bare caret, so Open(text, 1, 1) puts the caret after the
		/// first character.
		/// </summary>
		private static KeyedEditor Open(string text, int start, int end)
		{
			KeyedEditor editor = new KeyedEditor(text);
			editor.Select(start, end);
			return editor;
		}

		[Fact]
		public void DeleteAndBackspaceKeysRemoveCharactersWordsAndLines()
		{
			using (KeyedEditor editor = Open("abc def ghi\nline two\nend", 1, 1))
			{
				editor.Press(Keys.Delete);
				Assert.Equal("ac def ghi\nline two\nend", editor.PlainText);
				// Backspace removes the "a" before the caret, leaving the caret at offset 0.
				editor.Press(Keys.Back);
				Assert.Equal("c def ghi\nline two\nend", editor.PlainText);
				// From offset 0, Ctrl+Delete removes "c " up to the start of the next word.
				editor.Press(Keys.Control | Keys.Delete);
				Assert.Equal("def ghi\nline two\nend", editor.PlainText);
				// Ctrl+Right lands at the start of "ghi", Right steps past "g", and Ctrl+Back
				// deletes back to the word start, taking only "g".
				editor.Press(Keys.Control | Keys.Right, Keys.Right, Keys.Control | Keys.Back);
				Assert.Equal("def hi\nline two\nend", editor.PlainText);
				// Down keeps column 4 on "line two", and Ctrl+Shift+L deletes that whole line.
				editor.Press(Keys.Down, Keys.Control | Keys.Shift | Keys.L);
				Assert.Equal("def hi\nend", editor.PlainText);
				// The line delete left the caret at the start of "end", so after one Right the
				// delete to line end keeps only "e".
				editor.Press(Keys.Right);
				editor.RaiseCommand(new DeleteToLineEndCommand());
				Assert.Equal("def hi\ne", editor.PlainText);
				editor.RaiseCommand(new DeleteToLineStartCommand());
				Assert.Equal("def hi\n", editor.PlainText);
				// Up returns to column 0 of the first line, and Shift+End then Back removes all of
				// "def hi" but not its line break.
				editor.Press(Keys.Up, Keys.Shift | Keys.End, Keys.Back);
				Assert.Equal("\n", editor.PlainText);
			}
		}

		[Fact]
		public void TabAndShiftTabIndentAndOutdentTheSelectedLines()
		{
			using (KeyedEditor editor = Open("a\nb\nc", 1, 1))
			{
				// With a bare caret, Tab inserts a tab character in place.
				editor.Press(Keys.Tab);
				Assert.Equal("a\t\nb\nc", editor.PlainText);
				// Selecting 0 to 4 crosses into the second line, so Tab indents both whole lines
				// rather than replacing the selection, and the selection grows to cover them.
				editor.Select(0, 4);
				editor.Press(Keys.Tab);
				Assert.Equal("\ta\t\n\tb\nc", editor.PlainText);
				Assert.Equal("\ta\t\n\tb", editor.Selected);
				editor.Press(Keys.Shift | Keys.Tab);
				Assert.Equal("a\t\nb\nc", editor.PlainText);
				editor.Document.Text = "    a\n  b";
				// Selecting from 9 back to 0 covers both lines; Shift+Tab removes the four leading
				// spaces of the first line and the two of the second.
				editor.Select(9, 0);
				editor.Press(Keys.Shift | Keys.Tab);
				Assert.Equal("a\nb", editor.PlainText);
				editor.Document.Text = "\tab";
				// The caret sits after "a"; removing the tab before it moves the caret back with
				// the text, from 2 to 1.
				editor.Select(2, 2);
				editor.Press(Keys.Shift | Keys.Tab);
				Assert.Equal("ab", editor.PlainText);
				Assert.Equal(1, editor.CaretOffset);

				// A block whose first line ends before the block indents the lines it covers
				editor.Document.Text = "a\nbcdef\nghijk";
				editor.SelectedView.Selection.SelectRange(new EditPositionRange(0, 2, 2, 3), SelectionModes.Block);
				editor.Press(Keys.Tab);
				Assert.Equal("a\nbc\tdef\ngh\tijk", editor.PlainText);
			}
		}

		[Fact]
		public void CommentAndUncommentLines()
		{
			using (KeyedEditor editor = Open("a\n  b\nc", 0, 5))
			{
				// The marker goes at column 0 even on the indented line, and the selection widens
				// to take in the markers.
				editor.RaiseCommand(new CommentLinesCommand("//"));
				Assert.Equal("//a\n//  b\nc", editor.PlainText);
				Assert.Equal("//a\n//  b", editor.Selected);
				editor.RaiseCommand(new UncommentLinesCommand("//"));
				Assert.Equal("a\n  b\nc", editor.PlainText);
				Assert.Equal("a\n  b", editor.Selected);
			}
		}

		[Fact]
		public void TabifyAndUntabifyConvertEverySelectedLine()
		{
			using (KeyedEditor editor = new KeyedEditor("        a\n    b\nc"))
			{
				// Selected upwards: the caret is on the first line.
				Assert.Equal("\t\ta\n\tb\nc", editor.Run(new TabifySelectedLinesCommand(), 16, 0));
				// On the tabified text offset 5 falls on the second line, so 5 back to 0 covers
				// both indented lines again.
				Assert.Equal("        a\n    b\nc", editor.Run(new UntabifySelectedLinesCommand(), 5, 0));
				Assert.Equal("\t\ta\n\tb\nc", editor.Run(new ConvertSpacesToTabsCommand(), 0, 15));
				Assert.Equal("        a\n    b\nc", editor.Run(new ConvertTabsToSpacesCommand(), 0, 5));
			}
		}

		[Fact]
		public void WhitespaceCommandsTrimCollapseAndDeleteBlankLines()
		{
			using (KeyedEditor editor = new KeyedEditor("a  \nb\t\nc"))
			{
				// A bare caret on the first line touches only that line: "a  " loses its spaces
				// while "b\t" keeps its tab.
				Assert.Equal("a\nb\t\nc", editor.Run(new TrimTrailingWhitespaceCommand(), 1, 1));
				Assert.Equal("a\nb\nc", editor.Run(new TrimTrailingWhitespaceCommand(), 0, 6));
				editor.Document.Text = "a\n\n  \nb\n\nc";
				// The spaces-only line counts as blank, so it goes along with the two empty lines.
				Assert.Equal("a\nb\nc", editor.Run(new DeleteBlankLinesCommand(), 0, 11));
				editor.Document.Text = "a    b  c";
				// A caret inside the run of four spaces shrinks that run alone to one space.
				Assert.Equal("a b  c", editor.Run(new DeleteHorizontalWhitespaceCommand(), 3, 3));
				// On "a b  c" only the double run shrinks to one space; on "a b c", where each run
				// is a single space, the same command removes them.
				Assert.Equal("a b c", editor.Run(new DeleteHorizontalWhitespaceCommand(), 0, 6));
				Assert.Equal("abc", editor.Run(new DeleteHorizontalWhitespaceCommand(), 0, 5));
			}
		}

		[Fact]
		public void CaseKeysChangeTheSelectionOrTheCharacterAtTheCaret()
		{
			using (KeyedEditor editor = Open("abc DEF", 0, 3))
			{
				// Ctrl+Shift+U upper-cases the selection and Ctrl+U lower-cases it; the selection
				// stays on the changed text.
				editor.Press(Keys.Control | Keys.Shift | Keys.U);
				Assert.Equal("ABC DEF", editor.PlainText);
				Assert.Equal("ABC", editor.Selected);
				editor.Select(4, 7);
				editor.Press(Keys.Control | Keys.U);
				Assert.Equal("ABC def", editor.PlainText);
				// At a bare caret only the character after it, the "C" at offset 2, flips.
				Assert.Equal("ABc def", editor.Run(new ToggleCharacterCasingCommand(), 2, 2));
				// With everything selected every letter flips case.
				Assert.Equal("abC DEF", editor.Run(new ToggleCharacterCasingCommand(), 0, 7));
			}
		}

		[Fact]
		public void TransposeKeysSwapCharactersWordsAndLines()
		{
			using (KeyedEditor editor = Open("abc one two\nx\ny", 1, 1))
			{
				// The caret sits between "a" and "b"; the swap leaves it after both, at 2.
				editor.Press(Keys.Control | Keys.T);
				Assert.Equal("bac one two\nx\ny", editor.PlainText);
				Assert.Equal(2, editor.CaretOffset);
				editor.Select(7, 7);
				// Offset 7 is the space between "one" and "two", and the two words trade places
				// around it.
				editor.Press(Keys.Control | Keys.Shift | Keys.T);
				Assert.Equal("bac two one\nx\ny", editor.PlainText);
				editor.Select(12, 12);
				// Offset 12 is the start of the "x" line, which swaps with the line below it.
				editor.Press(Keys.Control | Keys.Shift | Keys.Alt | Keys.T);
				Assert.Equal("bac two one\ny\nx", editor.PlainText);
			}
		}

		[Fact]
		public void EnterDuplicateAndOpenLineCommandsAddLines()
		{
			using (KeyedEditor editor = Open("ab\ncd", 1, 1))
			{
				editor.Press(Keys.Enter);
				Assert.Equal("a\nb\ncd", editor.PlainText);
				// The caret is at the start of "b" and the copy goes below, so the caret ends at
				// 4, the start of the copy.
				editor.RaiseCommand(new DuplicateLineCommand());
				Assert.Equal("a\nb\nb\ncd", editor.PlainText);
				Assert.Equal(4, editor.CaretOffset);
				// Ctrl+Enter opens an empty line above the caret's line and puts the caret on it,
				// still at 4.
				editor.Press(Keys.Control | Keys.Enter);
				Assert.Equal("a\nb\n\nb\ncd", editor.PlainText);
				Assert.Equal(4, editor.CaretOffset);
				// Ctrl+Shift+Enter opens an empty line below the current one and moves the caret
				// onto it, at 5.
				editor.Press(Keys.Control | Keys.Shift | Keys.Enter);
				Assert.Equal("a\nb\n\n\nb\ncd", editor.PlainText);
				Assert.Equal(5, editor.CaretOffset);
			}
		}

		[Fact]
		public void InsertKeyTogglesOverwriteMode()
		{
			using (KeyedEditor editor = Open("abcd", 1, 1))
			{
				editor.Press(Keys.Insert);
				Assert.True(editor.OverwriteMode);
				// In overwrite mode "XY" replaces "bc" rather than pushing it right.
				editor.Type("XY");
				Assert.Equal("aXYd", editor.PlainText);
				editor.Press(Keys.Insert);
				Assert.False(editor.OverwriteMode);
				editor.Type("Z");
				Assert.Equal("aXYZd", editor.PlainText);
			}
		}
	}
}
