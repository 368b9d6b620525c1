/*
 * Drives a hosted editor through the IntelliPrompt popups and code snippets, then checks what the
 * document, caret and selection hold afterwards. Each test builds an EditorHost over some starting
 * text and disposes it at the end. The member-list test first wires a '.' trigger through
 * ShowMembersAfterDot. The snippet test writes snippet files to a temporary folder that it deletes
 * at the end.
 */
using System.IO;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace Tests.SyntaxEditorFind
{
	public class IntelliPromptTests
	{
		/// <summary>A key press trigger on '.', as a language definition declares one, that the host answers with a member list.</summary>
		private static void ShowMembersAfterDot(EditorHost host)
		{
			SyntaxLanguage language = host.Editor.Document.Language;
			KeyPressTrigger trigger = new KeyPressTrigger("MemberListTrigger", false, '.');
			// Adding every lexical state of the language lets the trigger fire wherever the dot is
			// typed, not just in one state.
			foreach (ILexicalState state in language.LexicalStates)
				trigger.ValidLexicalStates.Add(state);
			language.Triggers.Add(trigger);
			host.Editor.TriggerActivated += (sender, e) =>
			{
				IntelliPromptMemberList memberList = host.Editor.IntelliPrompt.MemberList;
				// Clear empties any items left from an earlier activation before the three are
				// added again.
				memberList.Clear();
				memberList.ImageList = SyntaxEditor.ReflectionImageList;
				memberList.Add(new IntelliPromptMemberListItem("Count", 0));
				memberList.Add(new IntelliPromptMemberListItem("Clear", 1, "Removes all items."));
				memberList.Add(new IntelliPromptMemberListItem("Add", 2));
				memberList.Show();
			};
		}

		[Fact]
		public void MemberListOpensFiltersAsYouTypeAndInsertsTheChosenItem()
		{
			using (EditorHost host = new EditorHost("\n"))
			{
				ShowMembersAfterDot(host);
				IntelliPromptMemberList memberList = host.Editor.IntelliPrompt.MemberList;
				host.Type("list.");
				// The test expects Add to be selected when the list opens, although it was added
				// last.
				Assert.True(memberList.Visible);
				Assert.Equal("Add", memberList.SelectedItem.Text);
				// Typing "Cl" after the dot must move the selection to Clear while the list stays
				// open; the check comes after the wait.
				host.Type("Cl");
				host.Wait(600);
				Assert.True(memberList.Visible);
				Assert.Equal("Clear", memberList.SelectedItem.Text);
				// Tab commits the selected item: the partial "Cl" is replaced, giving
				// "list.Clear", and the list closes.
				host.Key(Keys.Tab);
				Assert.False(memberList.Visible);
				Assert.Equal("list.Clear", host.Editor.Document.Lines[0].Text);

				// Moving the caret away from the word closes the list without inserting
				host.Type(".Co");
				Assert.Equal("Count", memberList.SelectedItem.Text);
				host.Key(Keys.Home);
				Assert.False(memberList.Visible);
				Assert.Equal("list.Clear.Co", host.Editor.Document.Lines[0].Text);
			}
		}

		[Fact]
		public void QuickInfoParameterInfoAndSmartTagShowTipsThatKeepTheFocusInTheEditor()
		{
			using (EditorHost host = new EditorHost("Add(1, 2);\n"))
			{
				IntelliPromptQuickInfo quickInfo = host.Editor.IntelliPrompt.QuickInfo;
				// Quick info is shown at offset 0 with markup text. DoEvents processes pending
				// window messages so the tip is laid out before its visibility and width are
				// checked.
				quickInfo.Show(0, "<b>int</b> Add(int x, int y)");
				Application.DoEvents();
				Assert.True(quickInfo.Visible);
				Assert.True(quickInfo.Bounds.Width > 20);
				host.Key(Keys.Escape);
				Assert.False(quickInfo.Visible);

				IntelliPromptParameterInfo parameterInfo = host.Editor.IntelliPrompt.ParameterInfo;
				// Two signatures let Down move from index 0 to index 1. The selection is put at
				// offset 4, just after "Add(", before the tip is shown there.
				parameterInfo.Info.Add("int Add(<b>int x</b>, int y)");
				parameterInfo.Info.Add("double Add(<b>double x</b>, double y)");
				host.View.Selection.SelectRange(new TextRange(4));
				parameterInfo.Show(4);
				Application.DoEvents();
				Assert.True(parameterInfo.Visible);
				host.Key(Keys.Down);
				Assert.Equal(1, parameterInfo.SelectedIndex);
				host.Key(Keys.Escape);
				Assert.False(parameterInfo.Visible);

				// A smart tag shows over its text, leaves the focus with the editor and hides once the user types
				SmartTag smartTag = new SmartTag("Fix", null, "Fix <b>Add</b>");
				// The tag covers offsets 0 to 3, the word Add. The test expects exactly one span
				// indicator over that range, carrying the smart tag indicator's default name.
				host.Editor.IntelliPrompt.SmartTag.Add(smartTag, new TextRange(0, 3));
				Assert.Equal(SmartTagSpanIndicator.DefaultName, Assert.Single(host.Editor.Document.SpanIndicatorLayers.GetIndicatorsForTextRange(new TextRange(0, 3), true)).Name);
				Assert.Throws<System.ArgumentOutOfRangeException>(() => host.Editor.IntelliPrompt.SmartTag.AutoHideTimeout = 60001);
				host.Editor.IntelliPrompt.SmartTag.Show(0, smartTag);
				Application.DoEvents();
				Assert.True(host.Editor.IntelliPrompt.SmartTag.Visible);
				// The editor must keep the focus while the tag is visible, so the typing below
				// reaches the document.
				Assert.True(host.Editor.Focused);
				host.Type("x");
				Assert.False(host.Editor.IntelliPrompt.SmartTag.Visible);
			}
		}

		[Fact]
		public void SnippetInsertsFromItsShortcutAndTabMovesThroughItsFields()
		{
			using (EditorHost host = new EditorHost("\n"))
			{
				// A snippet file as Visual Studio keeps them, in a folder whose snippets load header first
				CodeSnippet snippet = new CodeSnippet("for", IntelliPromptCodeSnippets.LanguageCSharp, "for (int $i$ = 0; $i$ < $max$; $i$++) {$end$}");
				snippet.Shortcut = "for";
				snippet.Declarations.Add(new CodeSnippetLiteral("i", "i", "The index"));
				snippet.Declarations.Add(new CodeSnippetLiteral("max", "length", "The end"));
				// A fresh folder named by a GUID without hyphens keeps this run's snippet files
				// apart from anything else in the temp directory.
				string path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(path);
				snippet.SaveToXml(Path.Combine(path, "for.snippet"));
				CodeSnippetFolder folder = new CodeSnippetFolder("C#", path, "*.snippet");
				host.Editor.KeyTyping += (sender, e) =>
				{
					// When Tab follows a known shortcut, the snippet is inserted and the key is
					// cancelled, so no tab character lands in the text.
					if ((e.KeyData == Keys.Tab) && (host.Editor.IntelliPrompt.CodeSnippets.CheckForCodeSnippetShortcut(folder)))
						e.Cancel = true;
				};

				host.Type("for\t");
				Assert.Equal("for (int i = 0; i < length; i++) {}", host.Editor.Document.Lines[0].Text);
				Assert.Equal("i", host.Selected);
				// Typing k replaces the selected i, and all three $i$ places follow it. Tab then
				// selects the next field, max, shown with its default "length".
				host.Type("k\t");
				Assert.Equal("for (int k = 0; k < length; k++) {}", host.Editor.Document.Lines[0].Text);
				Assert.Equal("length", host.Selected);
				// After the last field, Tab wraps back to the first, so k is selected again.
				host.Type("10\t");
				Assert.Equal("k", host.Selected);
				// Enter ends the snippet session and leaves the caret at $end$. Offset 30 lies
				// between "{" and "}" in the 31-character line.
				host.Key(Keys.Enter);
				Assert.False(host.Editor.IntelliPrompt.CodeSnippets.IsActive);
				Assert.Equal("for (int k = 0; k < 10; k++) {}", host.Editor.Document.Lines[0].Text);
				Assert.Equal(30, host.Editor.Caret.Offset);

				// Shift+Tab in the last field goes back to the field before it
				CodeSnippet compare = new CodeSnippet("lt", IntelliPromptCodeSnippets.LanguageCSharp, "$a$ < $b$");
				compare.Declarations.Add(new CodeSnippetLiteral("a", "x", "Left"));
				compare.Declarations.Add(new CodeSnippetLiteral("b", "y", "Right"));
				host.Editor.IntelliPrompt.CodeSnippets.Activate(compare);
				host.Key(Keys.Tab);
				Assert.Equal("y", host.Selected);
				host.Key(Keys.Shift | Keys.Tab);
				Assert.Equal("x", host.Selected);

				// A folder loaded in full loads its subfolders in full too
				Directory.CreateDirectory(Path.Combine(path, "Loops"));
				snippet.SaveToXml(Path.Combine(path, Path.Combine("Loops", "for.snippet")));
				// The false argument asks for the full load, so the child folder Loops must hold
				// the snippet with both of its literals read.
				Assert.Equal(2, new CodeSnippetFolder("C#", path, "*.snippet", false).ChildFolders[0].CodeSnippets[0].Declarations.Count);
				Directory.Delete(path, true);
			}
		}
	}
}
