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
			foreach (ILexicalState state in language.LexicalStates)
				trigger.ValidLexicalStates.Add(state);
			language.Triggers.Add(trigger);
			host.Editor.TriggerActivated += (sender, e) =>
			{
				IntelliPromptMemberList memberList = host.Editor.IntelliPrompt.MemberList;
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
				Assert.True(memberList.Visible);
				Assert.Equal("Add", memberList.SelectedItem.Text);
				host.Type("Cl");
				Assert.True(memberList.Visible);
				Assert.Equal("Clear", memberList.SelectedItem.Text);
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
		public void QuickInfoAndParameterInfoShowMarkupTipsThatEscapeCloses()
		{
			using (EditorHost host = new EditorHost("Add(1, 2);\n"))
			{
				IntelliPromptQuickInfo quickInfo = host.Editor.IntelliPrompt.QuickInfo;
				quickInfo.Show(0, "<b>int</b> Add(int x, int y)");
				Application.DoEvents();
				Assert.True(quickInfo.Visible);
				Assert.True(quickInfo.Bounds.Width > 20);
				host.Key(Keys.Escape);
				Assert.False(quickInfo.Visible);

				IntelliPromptParameterInfo parameterInfo = host.Editor.IntelliPrompt.ParameterInfo;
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
			}
		}

		[Fact]
		public void SnippetInsertsFromItsShortcutAndTabMovesThroughItsFields()
		{
			using (EditorHost host = new EditorHost("\n"))
			{
				CodeSnippet snippet = new CodeSnippet("for", IntelliPromptCodeSnippets.LanguageCSharp, "for (int $i$ = 0; $i$ < $max$; $i$++) {$end$}");
				snippet.Shortcut = "for";
				snippet.Declarations.Add(new CodeSnippetLiteral("i", "i", "The index"));
				snippet.Declarations.Add(new CodeSnippetLiteral("max", "length", "The end"));
				CodeSnippetFolder folder = new CodeSnippetFolder("C#");
				folder.CodeSnippets.Add(snippet);
				host.Editor.KeyTyping += (sender, e) =>
				{
					if ((e.KeyData == Keys.Tab) && (host.Editor.IntelliPrompt.CodeSnippets.CheckForCodeSnippetShortcut(folder)))
						e.Cancel = true;
				};

				host.Type("for\t");
				Assert.Equal("for (int i = 0; i < length; i++) {}", host.Editor.Document.Lines[0].Text);
				Assert.Equal("i", host.Selected);
				host.Type("k\t");
				Assert.Equal("for (int k = 0; k < length; k++) {}", host.Editor.Document.Lines[0].Text);
				Assert.Equal("length", host.Selected);
				host.Type("10\t");
				Assert.Equal("k", host.Selected);
				host.Key(Keys.Enter);
				Assert.False(host.Editor.IntelliPrompt.CodeSnippets.IsActive);
				Assert.Equal("for (int k = 0; k < 10; k++) {}", host.Editor.Document.Lines[0].Text);
				Assert.Equal(30, host.Editor.Caret.Offset);
			}
		}
	}
}
