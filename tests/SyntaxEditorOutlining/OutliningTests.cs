/*
 * Exercises the editor's outlining in two ways: through a live form, and through the outlining
 * parser. The first test loads a C-like language whose token hook turns braces into block starts
 * and ends. Automatic outlining builds nested nodes, simulated margin clicks toggle them, and the
 * test counts the display lines that remain. The second test builds outlining nodes straight from
 * hand-made AST nodes, then checks their nesting, that the root is never treated as a common
 * ancestor, and that equal parse data acts as one hash key.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using Xunit;

namespace Tests.SyntaxEditorOutlining
{
	public class OutliningTests
	{
		/// <summary>The shipped C-like language with its brace blocks outlined, as a program using it writes it.</summary>
		private class CLanguage : DynamicOutliningSyntaxLanguage
		{
			/// <summary>
			/// Only the upcoming token is inspected. An opening brace starts and a closing brace
			/// ends a node keyed "CodeBlock", so braces pair into nested blocks. For any other
			/// token both ref arguments stay as the caller passed them.
			/// </summary>
			public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
			{
				string key = tokenStream.Peek().Key;
				if (key == "OpenCurlyBraceToken" || key == "CloseCurlyBraceToken")
				{
					outliningKey = "CodeBlock";
					tokenAction = (key == "OpenCurlyBraceToken" ? OutliningNodeAction.Start : OutliningNodeAction.End);
				}
			}
		}

		/// <summary>
		/// Left-clicks the middle of the selection margin beside the given display line by calling
		/// the view's non-public OnMouseDown through reflection. It then pumps the message queue so
		/// the toggle and relayout finish before the caller's asserts.
		/// </summary>
		private static void ClickOutliningMargin(EditorView view, int line)
		{
			Rectangle margin = view.SelectionMarginBounds;
			Rectangle lineBounds = view.GetDisplayLineBounds(line);
			typeof(EditorView).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view,
				new object[] { new MouseEventArgs(MouseButtons.Left, 1, margin.Left + margin.Width / 2, lineBounds.Top + lineBounds.Height / 2, 0) });
			Application.DoEvents();
		}

		[Fact]
		public void BraceBlockOfTheShippedLanguageCollapsesAndExpandsFromTheOutliningMargin()
		{
			CLanguage language = new CLanguage();
			language.DefinitionXml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "007_Commands", "Languages", "C.xml"));
			using (Form form = new Form())
			{
				SyntaxEditor editor = new SyntaxEditor();
				editor.Dock = DockStyle.Fill;
				form.Controls.Add(editor);
				form.Size = new Size(500, 400);
				editor.Document.Language = language;
				// Registered on the language under this key, the style draws collapsed-block text;
				// its 40-point font makes that text wide enough to force the wrap checked at the
				// end.
				HighlightingStyle collapsedText = new HighlightingStyle("OutliningCollapsedTextStyle", null, Color.Gray, Color.Empty);
				collapsedText.FontSize = 40;
				language.HighlightingStyles.Add(collapsedText);
				editor.Document.Outlining.Mode = OutliningMode.Automatic;
				editor.Document.Text = "int max(int a, int b) {\n\tif (a > b) {\n\t\treturn a;\n\t}\n\treturn b;\n}\n";
				form.Show();
				Application.DoEvents();

				OutliningNode function = editor.Document.Outlining.RootNode[0];
				// "int max(int a, int b) " is 22 characters, so the function's '{' is at 22, and
				// its '}' at 64 makes the node end at 65; the inner '{' sits at 36.
				Assert.Equal(22, function.StartOffset);
				Assert.Equal(65, function.EndOffset);
				Assert.Equal(36, function[0].StartOffset);
				EditorView view = editor.SelectedView;
				// Six text lines plus the empty line after the final line break give 7 display
				// lines.
				Assert.Equal(7, view.DisplayLines.Count);

				ClickOutliningMargin(view, 0);
				Assert.False(function.Expanded);
				Assert.Equal(2, view.DisplayLines.Count);
				Assert.True(function[0].Expanded);

				ClickOutliningMargin(view, 0);
				Assert.True(function.Expanded);
				Assert.Equal(7, view.DisplayLines.Count);

				// The nested block starts on the second line
				ClickOutliningMargin(view, 1);
				Assert.False(function[0].Expanded);
				// Hiding the two lines inside the nested block leaves 5 of the 7.
				Assert.Equal(5, view.DisplayLines.Count);

				// A wrapped line breaks before collapsed text too wide, in its style's font, for the rest of the line
				editor.WordWrap = WordWrapType.Word;
				form.Width = 250;
				Application.DoEvents();
				Assert.Equal(36, view.DisplayLines[2].StartOffset);
			}
		}

		/// <summary>
		/// AST node that always reports itself collapsible, with a visible indicator and the key
		/// "Block", and that takes its outlining range from its own text range.
		/// </summary>
		private class CollapsibleNode : AstNodeBase, ICollapsibleNode
		{
			private int contextID;

			public CollapsibleNode(int startOffset, int endOffset) : base(new TextRange(startOffset, endOffset)) {}

			public override int ContextID { get { return contextID; } set { contextID = value; } }
			public bool IsCollapsible { get { return true; } }
			public bool IndicatorVisible { get { return true; } }
			public bool IsLanguageTransition { get { return false; } }
			int ICollapsibleNode.StartOffset { get { return this.StartOffset; } }
			int ICollapsibleNode.EndOffset { get { return this.EndOffset; } }
			string IOutliningNodeParseData.Key { get { return "Block"; } }
		}

		[Fact]
		public void AstNodesBecomeNestedOutliningNodes()
		{
			Document document = new Document();
			document.Text = "a {\n b {\n }\n}\nc {\n}\n";
			document.Outlining.Mode = OutliningMode.Automatic;
			// In this 20-character text, 2-13 runs from the first '{' to just past its '}' at 12,
			// 7-11 covers the inner braces, and 16-20 runs from the last '{' to the end of the
			// text.
			CollapsibleNode outer = new CollapsibleNode(2, 13);
			outer.ChildNodes.Add(new CollapsibleNode(7, 11));
			CollapsibleNodeOutliningParser parser = new CollapsibleNodeOutliningParser();
			parser.AddFromAstNode(outer);
			parser.AddFromAstNode(new CollapsibleNode(16, 20));
			// The inner node was added only as a child of the outer one, yet it comes out as
			// root[0][0].
			parser.UpdateOutlining(document, new TextRange(0, document.Length));

			OutliningNode root = document.Outlining.RootNode;
			Assert.Equal(2, root.Count);
			Assert.Equal(new TextRange(2, 13), root[0].TextRange);
			Assert.Equal(new TextRange(7, 11), root[0][0].TextRange);
			Assert.Equal(new TextRange(16, 20), root[1].TextRange);

			// Top-level blocks share only the root, which is never their common ancestor
			Assert.Null(root[0][0].GetCommonAncestor(root[1]));

			// A node's children of one context hold no null; parse data with the same key are one hash key
			Assert.False(new AstNodeListWrapper(outer, outer.ChildNodes[0].ContextID).Contains(null));
			System.Collections.Hashtable keys = new System.Collections.Hashtable();
			keys[new OutliningNodeParseData("Block", false)] = root[0];
			Assert.True(keys.ContainsKey(new OutliningNodeParseData("Block", false)));
		}
	}
}
