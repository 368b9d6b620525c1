/*
 * Drives the find-and-replace dialog against an editor on a shown form, setting its boxes and
 * check boxes by control name and clicking its buttons as a user would. Each test opens the dialog
 * modally through UseForm and does its work in the callback the driver runs while the dialog is
 * up. Afterwards it checks the selection the search left, the edited document text, the sequence
 * of status changes and the list of message texts the driver returns.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore;
using Tests.Shared;
using Xunit;

namespace Tests.SyntaxEditorFind
{
	public class FindReplaceFormTests
	{
		/// <summary>
		/// Offsets used below: "ab" starts at 15 on the second line and at 34 on the third, the
		/// lone "a" of "= a +" is at 20, the digit "2" at 24 and "return" at 27.
		/// </summary>
		private const string Text = "int a = 1;\nint ab = a + 2;\nreturn ab;\n";

		/// <summary>
		/// The handler is attached before ShowDialog, so status changes are recorded from the first
		/// click on; the using block disposes the form after the callback has run.
		/// </summary>
		private static List<string> UseForm(EditorHost host, FindReplaceOptions options, System.Action<Form> act, List<string> statuses = null)
		{
			using (FindReplaceForm form = new FindReplaceForm(host.Editor, options))
			{
				if (statuses != null)
					form.StatusChanged += (sender, e) => statuses.Add(e.ChangeType.ToString());
				return FormDriver.Drive(() => form.ShowDialog(host.Form), "FindReplaceForm", act);
			}
		}

		private static void Click(Form form, string button)
		{
			FormDriver.Find<Button>(form, button).PerformClick();
		}

		[Fact]
		public void FindNextGoesForwardBackwardByWholeWordRegexAndWildcard()
		{
			using (EditorHost host = new EditorHost(Text))
			{
				List<string> found = new List<string>();
				List<string> statuses = new List<string>();
				List<string> messages = UseForm(host, new FindReplaceOptions(), form =>
				{
					FormDriver.Find<TextBox>(form, "textBoxFind").Text = "ab";
					Click(form, "buttonFind");
					found.Add(host.View.Selection.TextRange.StartOffset + " " + host.Selected);
					Click(form, "buttonFind");
					found.Add(host.View.Selection.TextRange.StartOffset + " " + host.Selected);
					// Searching backwards from the match at 34 finds the earlier "ab" at 15 again.
					FormDriver.Find<CheckBox>(form, "checkBoxSearchBackwards").Checked = true;
					Click(form, "buttonFind");
					found.Add(host.View.Selection.TextRange.StartOffset + " " + host.Selected);
					FormDriver.Find<CheckBox>(form, "checkBoxSearchBackwards").Checked = false;
					FormDriver.Find<CheckBox>(form, "checkBoxMatchWholeWord").Checked = true;
					// A whole-word search for "a" from 15 skips the "a" inside "ab" and stops at
					// 20.
					FormDriver.Find<TextBox>(form, "textBoxFind").Text = "a";
					Click(form, "buttonFind");
					found.Add(host.View.Selection.TextRange.StartOffset + " " + host.Selected);
					FormDriver.Find<CheckBox>(form, "checkBoxMatchWholeWord").Checked = false;
					FormDriver.Find<CheckBox>(form, "checkBoxWildcardSearch").Checked = true;
					FormDriver.Find<TextBox>(form, "textBoxFind").Text = "[0-9]+";
					Click(form, "buttonFind");
					found.Add(host.View.Selection.TextRange.StartOffset + " " + host.Selected);
					FormDriver.Find<ComboBox>(form, "comboBoxWildcardPresets").SelectedIndex = 1;
					// With the second preset, the expected match at 27 only fits "?" as one
					// character and "*" as any run; read as a regular expression, "r?t*;" would
					// first match the ";" at 25, right after the "2".
					FormDriver.Find<TextBox>(form, "textBoxFind").Text = "r?t*;";
					Click(form, "buttonFind");
					found.Add(host.View.Selection.TextRange.StartOffset + " " + host.Selected);
				}, statuses);
				Assert.Empty(messages);
				Assert.Equal(new[] { "15 ab", "34 ab", "15 ab", "20 a", "24 2", "27 return ab;" }, found);
				// Six Find statuses, one per click, then Ready once the dialog has closed.
				Assert.Equal(new[] { "Find", "Find", "Find", "Find", "Find", "Find", "Ready" }, statuses);
			}
		}

		[Fact]
		public void ReplaceAllWithRegexGroupsReportsTheCountAndASearchThatFindsNothingSaysSo()
		{
			using (EditorHost host = new EditorHost(Text))
			{
				List<string> messages = UseForm(host, new FindReplaceOptions(), form =>
				{
					// A regular expression whose groups the replacement puts in another order
					FormDriver.Find<CheckBox>(form, "checkBoxWildcardSearch").Checked = true;
					FormDriver.Find<TextBox>(form, "textBoxFind").Text = "(a)(b)";
					// $2 is "b", $1 is "a" and $0 is the whole "ab", so each of the two matches,
					// at 15 and 34, becomes "ba_ab".
					FormDriver.Find<TextBox>(form, "textBoxReplaceWith").Text = "$2$1_$0";
					Click(form, "buttonReplaceAll");
					FormDriver.Find<CheckBox>(form, "checkBoxWildcardSearch").Checked = false;
					FormDriver.Find<TextBox>(form, "textBoxFind").Text = "while";
					Click(form, "buttonFind");
				});
				// Line ends are turned into "\n" so the comparison does not depend on the
				// terminator the document uses.
				Assert.Equal("int a = 1;\nint ba_ab = a + 2;\nreturn ba_ab;\n", host.Editor.Document.Text.Replace("\r\n", "\n"));
				Assert.Equal(new[] { "2 occurrence(s) replaced.", "The specified text was not found." }, messages);
			}
		}
	

		[Fact]
		public void ReplaceMarkAllAndTheInsertMenuOfPatterns()
		{
			using (EditorHost host = new EditorHost("ab ab\nx\nab\n"))
			{
				List<string> statuses = new List<string>();
				string inserted = null;
				string marked = "";
				List<string> messages = UseForm(host, new FindReplaceOptions(), form =>
				{
					// Mark All bookmarks the lines of the matches
					FormDriver.Find<TextBox>(form, "textBoxFind").Text = "ab";
					Click(form, "buttonMarkAll");
					// Each line's indicator count is appended as one digit: the first line holds
					// two matches but one bookmark, the second none and the third one, giving
					// "101".
					for (int line = 0; line < 3; line++)
						marked += host.Editor.Document.Lines[line].LineIndicators.Count;

					// The first Replace finds, the next ones replace and find the next match, past the end to the start
					FormDriver.Find<TextBox>(form, "textBoxReplaceWith").Text = "c";
					// This first click only selects the "ab" at 0; each later click replaces the
					// selection with "c" and then selects the next "ab".
					Click(form, "buttonReplace");
					Click(form, "buttonReplace");
					Click(form, "buttonReplace");
					// The fourth click replaces the last "ab". Finding none after wrapping to the
					// start, it reports PastDocumentEnd and the not-found message.
					Click(form, "buttonReplace");

					// "?" opens the patterns of the search type on the shared owner-drawn context menu; a pick inserts its pattern
					FormDriver.Find<CheckBox>(form, "checkBoxWildcardSearch").Checked = true;
					FormDriver.Find<TextBox>(form, "textBoxFind").Text = "";
					Button insert = FormDriver.Find<Button>(form, "buttonWildcardInsert");
					// PerformClick on the "?" button returns only after its menu closes, so the
					// pick comes from a timer that fires inside the menu's loop and waits until
					// the form has an active menu tracker.
					Timer pick = new Timer { Interval = 100 };
					pick.Tick += delegate
					{
						object tracker = typeof(Control).GetProperty("ActiveTracker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form, null);
						if (tracker == null)
							return;
						// The timer is disposed before the click, so it cannot fire again while
						// the menu item runs.
						pick.Dispose();
						Menu menu = (Menu)tracker.GetType().GetField("TopMenu").GetValue(tracker);
						Assert.IsType<OwnerDrawMenuItem>(menu.MenuItems[1]);
						menu.MenuItems[1].PerformClick();
						// Deactivate closes the menu, which lets the button's PerformClick return.
						tracker.GetType().GetMethod("Deactivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tracker, null);
					};
					pick.Start();
					insert.PerformClick();
					inserted = FormDriver.Find<TextBox>(form, "textBoxFind").Text;
				}, statuses);
				Assert.Equal("c c\nx\nc\n", host.Editor.Document.Text.Replace("\r\n", "\n"));
				Assert.Equal(new[] { "Replace", "Replace", "Replace", "Replace", "PastDocumentEnd", "Ready" }, statuses);
				Assert.Equal(new[] { "The specified text was not found." }, messages);
				Assert.Equal("101", marked);
				// Item 1 of the wildcard patterns put ">" into the emptied find box.
				Assert.Equal(">", inserted);
			}
		}
	}
}
