/*
 * Drives a text editor through key presses, selections and drops, and checks the text, the
 * clipboard and the events raised. The tests cover cut, copy and paste with and without a
 * selection and with a block selection, handlers that rewrite or cancel the clipboard text, and
 * macro recording, pausing, cancelling, replay and XML round trip. Each expected string follows
 * from tracing the offsets given to Select.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Commands;
using QuaneniaSoftware.WinUICore.Commands;
using QuaneniaSoftware.WinUICore.Input;
using Xunit;

namespace Tests.SyntaxEditorCommands
{
	public class ClipboardMacroTests
	{
		[Fact]
		public void CutCopyAndPasteKeysGoThroughTheClipboard()
		{
			using (KeyedEditor editor = new KeyedEditor("one two\nthree"))
			{
				editor.Select(0, 3);
				editor.Press(Keys.Control | Keys.C);
				Assert.Equal("one", Clipboard.GetText());
				// End puts the caret after "one two", so the pasted "one" joins that word.
				editor.Press(Keys.End, Keys.Control | Keys.V);
				Assert.Equal("one twoone\nthree", editor.PlainText);
				editor.Select(3, 7);
				// Offsets 3 to 7 of "one twoone" are " two", which is cut.
				editor.Press(Keys.Control | Keys.X);
				Assert.Equal(" two", Clipboard.GetText());
				// Shift+Insert pastes like Ctrl+V, here at the end of the text.
				editor.Press(Keys.Control | Keys.End, Keys.Shift | Keys.Insert);
				Assert.Equal("oneone\nthree two", editor.PlainText);
				editor.Select(2, 3);
				// Shift+Delete cuts like Ctrl+X: offsets 2 to 3 of "oneone" are the second "e".
				editor.Press(Keys.Shift | Keys.Delete);
				editor.Press(Keys.Control | Keys.Home, Keys.Control | Keys.V);
				Assert.Equal("eonone\nthree two", editor.PlainText);

				// Without a selection, copy takes the whole line, and pasting it inserts it above the caret's line.
				editor.Select(10, 10);
				editor.Press(Keys.Control | Keys.Insert);
				editor.Press(Keys.Control | Keys.Home, Keys.Control | Keys.V);
				Assert.Equal("three two\neonone\nthree two", editor.PlainText);
				// Ctrl+L cuts the caret's line, "eonone" after the paste above it, and its line
				// break becomes CRLF on the clipboard.
				editor.Press(Keys.Control | Keys.L);
				Assert.Equal("three two\nthree two", editor.PlainText);
				Assert.Equal("eonone\r\n", Clipboard.GetText());

				// A block selection pastes as a block, one line below the other.
				editor.Select(1, 1);
				// The block is one column wide and two lines deep, starting at offset 1: the "h"
				// of each "three".
				editor.Press(Keys.Shift | Keys.Alt | Keys.Down, Keys.Shift | Keys.Alt | Keys.Right, Keys.Control | Keys.C);
				editor.Press(Keys.Control | Keys.End, Keys.Control | Keys.V);
				// The first block line goes at the caret, and the second goes on a new line,
				// padded with whitespace to the same column.
				Assert.Equal("three two\nthree twoh\n\t\t h", editor.PlainText);
			}
		}

		[Fact]
		public void CutCopyPasteAndDropRaiseEventsThatChangeOrCancelThem()
		{
			using (KeyedEditor editor = new KeyedEditor("one two"))
			{
				List<string> raised = new List<string>();
				editor.CutCopyDrag += (sender, e) =>
				{
					raised.Add(e.Source.ToString());
					string text = "[" + e.DataObject.GetData(DataFormats.UnicodeText) + "]";
					// The text is bracketed in both formats, so a paste gets "[one ]" instead of
					// "one ".
					e.DataObject.SetData(DataFormats.UnicodeText, text);
					e.DataObject.SetData(DataFormats.Text, text);
				};
				editor.PasteDragDrop += (sender, e) =>
				{
					raised.Add(e.Source + " " + e.Text);
					if (e.Source == PasteDragDropSource.Paste || e.Source == PasteDragDropSource.DragDrop)
						e.Text = (e.Text == "[two]" ? null : e.Text.ToUpper());
				};
				editor.Select(0, 4);
				editor.Press(Keys.Control | Keys.X);
				Assert.Equal("two", editor.PlainText);
				editor.Press(Keys.Control | Keys.V);
				// The cut "one " came back bracketed and uppercased by the two handlers.
				Assert.Equal("[ONE ]two", editor.PlainText);
				editor.Select(6, 9);
				editor.Press(Keys.Control | Keys.C, Keys.Control | Keys.V);
				// The paste of "[two]" was cancelled, so the text did not change.
				Assert.Equal("[ONE ]two", editor.PlainText);
				editor.Drop("xy", new EditPosition(0, 7));
				Assert.Equal("[ONE ]tXYwo", editor.PlainText);
				// No PasteComplete follows the cancelled paste, and DragEnter reports the dropped
				// text before DragDrop.
				Assert.Equal(new[] { "Cut", "Paste [one ]", "PasteComplete [ONE ]", "Copy", "Paste [two]", "DragEnter xy", "DragDrop xy" }, raised);
			}
		}

		[Fact]
		public void RecordedMacroOfThreeKeystrokesReplays()
		{
			using (KeyedEditor editor = new KeyedEditor("a\nb\nc\nd"))
			{
				// The macro commands' own shortcuts (CTRL+ALT is the "other" modifier combination), added to the key map as a host does.
				editor.CommandLinks.AddRange(new CommandLink[] {
					new CommandLink(new ToggleMacroRecordingCommand(), new KeyBinding(ModifierKeys.Other, Keys.T)),
					new CommandLink(new PauseResumeMacroRecordingCommand(), new KeyBinding(ModifierKeys.Other, Keys.A)),
					new CommandLink(new CancelMacroRecordingCommand(), new KeyBinding(ModifierKeys.Other, Keys.R)),
					new CommandLink(new RunMacroCommand(), new KeyBinding(ModifierKeys.ControlShiftAlt, Keys.R))
				});
				// Ctrl+Alt+T toggles recording on; the toggle and pause keys are not recorded
				// themselves.
				editor.Press(Keys.Control | Keys.Alt | Keys.T);
				Assert.Equal(MacroRecordingState.Recording, editor.MacroRecording.State);
				editor.Press(Keys.Home);
				editor.Type("-");
				editor.Press(Keys.Control | Keys.Alt | Keys.A);
				Assert.Equal(MacroRecordingState.Paused, editor.MacroRecording.State);
				// Typed while paused, "+" edits the text but is left out of the macro.
				editor.Type("+");
				editor.Press(Keys.Control | Keys.Alt | Keys.A, Keys.Down, Keys.Control | Keys.Alt | Keys.T);
				Assert.Equal(MacroRecordingState.Idle, editor.MacroRecording.State);
				// The three recorded steps are Home, typing "-" and Down.
				Assert.Equal(3, editor.MacroRecording.LastMacroCommand.Count);

				editor.Press(Keys.Control | Keys.Shift | Keys.Alt | Keys.R);
				// Replay runs on the caret's line, the second one after Down, putting "-" before
				// "b" and moving on to "c".
				Assert.Equal("-+a\n-b\nc\nd", editor.PlainText);

				// A cancelled recording keeps the last macro, which also survives a trip through XML.
				editor.Press(Keys.Control | Keys.Alt | Keys.T);
				editor.Type("x");
				// Typing "x" still edited the text; cancelling only drops the new recording and
				// keeps the old macro.
				editor.Press(Keys.Control | Keys.Alt | Keys.R);
				Assert.Equal(MacroRecordingState.Idle, editor.MacroRecording.State);
				StringWriter xml = new StringWriter();
				using (XmlTextWriter writer = new XmlTextWriter(xml))
					editor.MacroRecording.LastMacroCommand.WriteToXml(writer);
				MacroCommand macro = new MacroCommand();
				macro.ReadFromXml(new XmlTextReader(new StringReader(xml.ToString())));
				editor.RaiseCommand(macro);
				// The macro read back from XML does the same three steps on the third line, giving
				// "-cx".
				Assert.Equal("-+a\n-b\n-cx\nd", editor.PlainText);
			}
		}
	}
}
