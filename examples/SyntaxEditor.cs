using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using Editor = QuaneniaSoftware.SyntaxEditor.SyntaxEditor;

namespace Examples
{
	/// <summary>
	/// The syntax editor control: Examples.exe SyntaxEditor file [screenshot.png]
	/// Opens a window with a SyntaxEditor that shows the file in the shipped C-like language (007_Commands/Languages/C.xml),
	/// with line numbers; the View menu turns word wrap on and off, splits the view and sets a bookmark on the caret's
	/// line, Help, About shows the licence form. With a screenshot path it splits the view, wraps the lines, sets a
	/// bookmark and selects a word, saves a picture of the window and closes.
	/// </summary>
	public static class SyntaxEditor
	{
		public static void Run(string[] args)
		{
			Form form = new Form { Text = "SyntaxEditor - " + Path.GetFileName(args[0]), ClientSize = new Size(640, 400), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
			Editor editor = new Editor { Dock = DockStyle.Fill, LineNumberMarginVisible = true };
			editor.Document.Language = DynamicSyntaxLanguage.LoadFromXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "007_Commands", "Languages", "C.xml"), 0);
			editor.Document.LoadFile(args[0]);

			MainMenu menu = new MainMenu();
			MenuItem view = menu.MenuItems.Add("&View");
			view.MenuItems.Add("&Word Wrap", (sender, e) => editor.WordWrap = editor.WordWrap == WordWrapType.None ? WordWrapType.Word : WordWrapType.None);
			view.MenuItems.Add("&Split", (sender, e) => editor.HorizontalSplitPosition = editor.HasHorizontalSplit ? 0 : editor.Height / 2);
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

			if (args.Length > 1)
			{
				form.Shown += (sender, e) =>
				{
					editor.HorizontalSplitPosition = editor.Height / 2;
					editor.WordWrap = WordWrapType.Word;
					editor.Document.Lines[7].LineIndicators.Add(new BookmarkLineIndicator());
					editor.SelectedView.Selection.SelectRange(editor.Document.Lines[7].StartOffset + 8, 11);
					Timer timer = new Timer { Interval = 1000 };
					timer.Tick += delegate
					{
						timer.Stop();
						Rectangle bounds = form.RectangleToScreen(form.ClientRectangle);
						using (Bitmap picture = new Bitmap(bounds.Width, bounds.Height))
						{
							using (Graphics g = Graphics.FromImage(picture))
								g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
							picture.Save(args[1]);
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
