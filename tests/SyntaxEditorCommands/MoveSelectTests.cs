/*
 * Checks caret movement and selection keys on KeyedEditor: arrows, Home and End, word and page
 * keys, shifted keys that extend the selection, Shift+Alt block selection and the bracket-matching
 * keys. Numbers gives more lines than the view shows so the page keys have room to move, and
 * Brackets is a dynamic-language definition, loaded from XML held in memory, that gives the editor
 * one bracket pair to match.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using Xunit;

namespace Tests.SyntaxEditorCommands
{
	public class MoveSelectTests
	{
		/// <summary>
		/// Fifteen lines holding 0 to 14, so each line's text is its own index.
		/// </summary>
		private const string Numbers = "0\n1\n2\n3\n4\n5\n6\n7\n8\n9\n10\n11\n12\n13\n14";

		// A language whose only brackets are ( and ), matched through the pattern groups' bracket references.
		private const string Brackets = "<LexicalState ID=\"B\" Type=\"Language\" Secure=\"False\"><HighlightingStyles>"
			+ "<HighlightingStyle Key=\"S\" /><HighlightingStyle Key=\"$WhiteSpace\" /></HighlightingStyles><LexicalStates>"
			+ "<LexicalState ID=\"DefaultState\" DefaultTokenKey=\"T\" DefaultHighlightingStyle=\"S\"><LexicalPatternGroups>"
			+ "<LexicalPatternGroup Type=\"Explicit\" TokenKey=\"Open\" Pattern=\"(\" EndBracket=\"Close\" />"
			+ "<LexicalPatternGroup Type=\"Explicit\" TokenKey=\"Close\" Pattern=\")\" StartBracket=\"Open\" />"
			+ "<LexicalPatternGroup Type=\"Regex\" TokenKey=\"Word\" Pattern=\"[a-z]+\" />"
			+ "</LexicalPatternGroups></LexicalState></LexicalStates></LexicalState>";

		[Fact]
		public void ArrowsHomeEndAndWordKeysMoveTheCaret()
		{
			using (KeyedEditor editor = new KeyedEditor("one two\n  three\nfour"))
			{
				editor.Press(Keys.Right, Keys.Right);
				Assert.Equal(2, editor.CaretOffset);
				editor.Press(Keys.Control | Keys.Right);
				// Ctrl+Right from offset 2 stops at 4, the start of "two".
				Assert.Equal(4, editor.CaretOffset);
				editor.Press(Keys.Down);
				// Column 4 of the second line, which starts at offset 8.
				Assert.Equal(12, editor.CaretOffset);
				editor.Press(Keys.Home);
				// Home goes first to the first non-blank column, 10, after the two spaces, and a
				// second Home to the line start at 8.
				Assert.Equal(10, editor.CaretOffset);
				editor.Press(Keys.Home);
				Assert.Equal(8, editor.CaretOffset);
				editor.Press(Keys.End);
				Assert.Equal(15, editor.CaretOffset);
				editor.Press(Keys.Control | Keys.Left);
				// Ctrl+Left from the end of "  three" stops at the start of the word, 10.
				Assert.Equal(10, editor.CaretOffset);
				editor.Press(Keys.Left);
				Assert.Equal(9, editor.CaretOffset);
				editor.Press(Keys.Up);
				// From column 1 of the second line, Up lands on column 1 of the first.
				Assert.Equal(1, editor.CaretOffset);
				editor.Press(Keys.Control | Keys.End);
				// 20 is the document's length: 8 + 8 + 4 characters.
				Assert.Equal(20, editor.CaretOffset);
				editor.Press(Keys.Control | Keys.Home);
				Assert.Equal(0, editor.CaretOffset);

				// Below the last line, where virtual space is allowed, the caret keeps its column
				editor.VirtualSpaceAtDocumentEndEnabled = true;
				editor.Press(Keys.Control | Keys.End, Keys.Down);
				Assert.Equal(new EditPosition(3, 4), editor.SelectedView.Selection.EndEditPosition);
			}
		}

		[Fact]
		public void PageKeysMoveByTheVisibleLines()
		{
			using (KeyedEditor editor = new KeyedEditor(Numbers))
			{
				// One page here is the visible line count less one; the range check makes sure the
				// view holds fewer lines than Numbers has.
				int page = editor.SelectedView.VisibleDisplayLineCount - 1;
				Assert.InRange(page, 2, 10);
				editor.Press(Keys.PageDown);
				Assert.Equal(page, editor.Document.Lines.IndexOf(editor.CaretOffset));
				editor.Press(Keys.PageDown, Keys.PageUp);
				// PageDown then PageUp returns the caret to the line the first PageDown reached.
				Assert.Equal(page, editor.Document.Lines.IndexOf(editor.CaretOffset));
				int top = editor.SelectedView.FirstVisibleDisplayLineIndex;
				editor.Press(Keys.Control | Keys.PageUp);
				Assert.Equal(top, editor.Document.Lines.IndexOf(editor.CaretOffset));
				editor.Press(Keys.Control | Keys.PageDown);
				// Ctrl+PageUp and Ctrl+PageDown move the caret to the top line shown and to the
				// line a page below it, without scrolling.
				Assert.Equal(top + page, editor.Document.Lines.IndexOf(editor.CaretOffset));
				editor.Press(Keys.Control | Keys.Down);
				// Ctrl+Down and Ctrl+Up scroll the view by one line.
				Assert.Equal(top + 1, editor.SelectedView.FirstVisibleDisplayLineIndex);
				editor.Press(Keys.Control | Keys.Up);
				Assert.Equal(top, editor.SelectedView.FirstVisibleDisplayLineIndex);
				editor.Press(Keys.Control | Keys.Home, Keys.Shift | Keys.PageDown);
				// From offset 0, Shift+PageDown selects up to the start of line page, so the
				// selection length equals that line's start offset.
				Assert.Equal(editor.Document.Lines[page].StartOffset, editor.SelectedView.Selection.Length);
			}
		}

		[Fact]
		public void ShiftedKeysExtendTheSelection()
		{
			using (KeyedEditor editor = new KeyedEditor("one two\nthree"))
			{
				editor.Press(Keys.Shift | Keys.Right, Keys.Shift | Keys.Right);
				Assert.Equal("on", editor.Selected);
				editor.Press(Keys.Control | Keys.Shift | Keys.Right);
				// Ctrl+Shift+Right extends to the start of the next word, taking the space with
				// it.
				Assert.Equal("one ", editor.Selected);
				editor.Press(Keys.Shift | Keys.End);
				Assert.Equal("one two", editor.Selected);
				editor.Press(Keys.Shift | Keys.Down);
				// From the end of "one two", Shift+Down goes to the end of the shorter "three".
				Assert.Equal("one two\nthree", editor.Selected);
				editor.Press(Keys.Shift | Keys.Home);
				// Shift+Home pulls the caret back to the start of the second line, keeping the
				// line break selected.
				Assert.Equal("one two\n", editor.Selected);
				editor.Press(Keys.Shift | Keys.Left, Keys.Control | Keys.Shift | Keys.Left);
				// Shift+Left crosses back over the line break and Ctrl+Shift+Left stops at the
				// start of "two".
				Assert.Equal("one ", editor.Selected);
				editor.Press(Keys.Escape);
				// Escape drops the selection and leaves the caret at 4.
				Assert.Equal("", editor.Selected);
				editor.Press(Keys.Control | Keys.Shift | Keys.End);
				Assert.Equal("two\nthree", editor.Selected);
				editor.Press(Keys.Control | Keys.A);
				Assert.Equal("one two\nthree", editor.Selected);
				editor.Press(Keys.Right, Keys.Control | Keys.Shift | Keys.Home);
				// Right after Ctrl+A leaves the caret at the end, so Ctrl+Shift+Home selects
				// everything again.
				Assert.Equal("one two\nthree", editor.Selected);
				editor.Press(Keys.Control | Keys.Shift | Keys.W);
				// The caret is at 0 after the Ctrl+Shift+Home, so the word selected is "one".
				Assert.Equal("one", editor.Selected);
			}
		}

		[Fact]
		public void ShiftAltKeysSelectABlockThatTypingReplacesOnEachLine()
		{
			using (KeyedEditor editor = new KeyedEditor("abcd\nefgh\nijkl"))
			{
				editor.Press(Keys.Right);
				// From column 1, the block spans columns 1 to 3 on the first two lines.
				editor.Press(Keys.Shift | Keys.Alt | Keys.Down, Keys.Shift | Keys.Alt | Keys.Right, Keys.Shift | Keys.Alt | Keys.Right);
				Assert.Equal(SelectionModes.Block, editor.SelectedView.Selection.Mode);
				Assert.Equal("bc\nfg", editor.Selected);
				editor.Type("X");
				// The typed character replaces the block's text on each of its lines; the third
				// line is outside the block and unchanged.
				Assert.Equal("aXd\neXh\nijkl", editor.PlainText);
			}
		}

		[Fact]
		public void BracketKeysMoveToAndSelectUpToTheMatchingBracket()
		{
			using (KeyedEditor editor = new KeyedEditor("f(a(b)c)"))
			{
				editor.BracketHighlightingVisible = true;
				// The language is set after the text; matching uses the StartBracket and
				// EndBracket links between the Open and Close token keys.
				editor.Document.Language = DynamicSyntaxLanguage.LoadFromXml(new MemoryStream(Encoding.UTF8.GetBytes(Brackets)), 0);
				editor.Press(Keys.Right);
				editor.Press(Keys.Control | Keys.OemCloseBrackets);
				// From the "(" at 1 the caret jumps to its matching ")" at 7.
				Assert.Equal(7, editor.CaretOffset);
				editor.Press(Keys.Right, Keys.Control | Keys.OemCloseBrackets);
				// After Right the caret sits behind the ")" at 7, and the same key jumps back to
				// the "(" at 1.
				Assert.Equal(1, editor.CaretOffset);
				editor.Press(Keys.Right, Keys.Right, Keys.Control | Keys.Shift | Keys.OemCloseBrackets);
				// From the inner "(" at 3 the selection covers only what lies between it and its
				// ")" at 5.
				Assert.Equal("b", editor.Selected);
			}
		}
	}
}
