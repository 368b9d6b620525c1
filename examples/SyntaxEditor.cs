using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using Editor = QuaneniaSoftware.SyntaxEditor.SyntaxEditor;

namespace Examples
{
	/// <summary>
	/// The SyntaxEditor's dynamic languages: Examples.exe SyntaxEditor [definition.xml [source file]]
	/// Loads a language definition (by default the shipped out/Languages/C.xml) into a document, gives it the source file
	/// (by default the definition's example text) and prints each token that is not whitespace with its token key and
	/// highlighting style.
	/// Examples.exe SyntaxEditor edit file [screenshot.png] opens a window with a SyntaxEditor that shows the file in the
	/// shipped language, with line numbers; the View menu turns word wrap on and off, splits the view and sets a bookmark
	/// on the caret's line, Help, About shows the licence form. With a screenshot path it splits the view, wraps the
	/// lines, sets a bookmark on line 8 and selects the line, saves a picture of the window and closes.
	/// </summary>
	public static class SyntaxEditor
	{
		public static void Run(string[] args)
		{
			if ((args.Length > 1) && (args[0] == "edit"))
			{
				Edit(args[1], (args.Length > 2 ? args[2] : null));
				return;
			}
			string definition = (args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine("Languages", "C.xml")));
			Document document = new Document();
			document.LoadLanguageFromXml(definition, 0);
			document.Text = (args.Length > 1 ? File.ReadAllText(args[1]) : document.Language.ExampleText);

			Console.WriteLine("Language {0}: {1} tokens", document.Language.Key, document.Tokens.Count);
			for (int i = 0; i < document.Tokens.Count; i++)
			{
				IToken token = document.Tokens[i];
				if ((token.Length == 0) || (token.IsWhitespace))
					continue;
				HighlightingStyle style = document.Language.GetHighlightingStyle(token);
				Console.WriteLine("{0,5}  {1,-22} {2,-14} {3}", token.StartOffset, token.Key, (style != null ? style.Key : ""), document.GetTokenText(token));
			}
		}

		private static void Edit(string file, string screenshot)
		{
			Form form = new Form { Text = "SyntaxEditor - " + Path.GetFileName(file), ClientSize = new Size(640, 400), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
			Editor editor = new Editor { Dock = DockStyle.Fill, LineNumberMarginVisible = true, WordWrapGlyphVisible = true };
			editor.Document.LoadLanguageFromXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine("Languages", "C.xml")), 0);
			editor.Document.LoadFile(file);

			MainMenu menu = new MainMenu();
			MenuItem view = menu.MenuItems.Add("&View");
			view.MenuItems.Add("&Word Wrap", (sender, e) => editor.WordWrap = (editor.WordWrap == WordWrapType.None ? WordWrapType.Word : WordWrapType.None));
			view.MenuItems.Add("&Split", (sender, e) => editor.HorizontalSplitPosition = (editor.HasHorizontalSplit ? 0 : editor.Height / 2));
			view.MenuItems.Add("&Bookmark", (sender, e) =>
			{
				DocumentLine line = editor.SelectedView.CurrentDocumentLine;
				if (line.LineIndicators.Count > 0)
					line.LineIndicators.Clear();
				else
					line.LineIndicators.Add(new BookmarkLineIndicator());
			});
			menu.MenuItems.Add("&Help").MenuItems.Add("&About...", (sender, e) => editor.ShowAboutForm());
			form.Menu = menu;
			form.Controls.Add(editor);

			if (screenshot != null)
			{
				form.Shown += (sender, e) =>
				{
					editor.HorizontalSplitPosition = editor.Height / 2;
					editor.WordWrap = WordWrapType.Word;
					DocumentLine line = editor.Document.Lines[Math.Min(7, editor.Document.Lines.Count - 1)];
					line.LineIndicators.Add(new BookmarkLineIndicator());
					editor.SelectedView.Selection.SelectRange(line.StartOffset, line.Length);
					Timer timer = new Timer { Interval = 1000 };
					timer.Tick += delegate
					{
						timer.Stop();
						Rectangle bounds = form.RectangleToScreen(form.ClientRectangle);
						using (Bitmap picture = new Bitmap(bounds.Width, bounds.Height))
						{
							using (Graphics g = Graphics.FromImage(picture))
								g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
							picture.Save(screenshot);
						}
						form.Close();
					};
					timer.Start();
				};
			}
			Application.Run(form);
		}
	}
}
