/*
 * Checks printing through the editor's PrintSettings: a preview dialog is inspected from a timer
 * while it is shown, and a print to a file is read back as PostScript. Both tests build their
 * editor with EditorWithCode and afterwards dispose the status windows that printing leaves open.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using Xunit;

namespace Tests.SyntaxEditorPrinting
{
	/// <summary>Mono prints through CUPS: the machine's CUPS server must have a printer (README, Prerequisites).</summary>
	public class PrintingTests
	{
		/// <summary>An editor with 130 lines of C-like code, three Letter pages.</summary>
		internal static SyntaxEditor EditorWithCode(int lines)
		{
			SyntaxEditor editor = new SyntaxEditor();
			// The C language definition is found one directory above the base directory, in the
			// 007_Commands folder.
			editor.Document.Language = DynamicSyntaxLanguage.LoadFromXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "007_Commands", "Languages", "C.xml"), 0);
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < lines; i++)
				text.Append("int x" + i + " = " + i + "; // comment\n");
			editor.Document.Text = text.ToString();
			return editor;
		}

		internal static int ColouredPixels(Bitmap image)
		{
			int count = 0;
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
				{
					Color c = image.GetPixel(x, y);
					// Counts pixels whose channel spread is above 80: (200, 40, 40) spreads 160
					// and counts, while grey, black and white spread 0 and do not.
					if (Math.Max(c.R, Math.Max(c.G, c.B)) - Math.Min(c.R, Math.Min(c.G, c.B)) > 80)
						count++;
				}
			return count;
		}

		/// <summary>Mono leaves the status window of the printed pages among the open forms.</summary>
		private static void DisposeStatusWindows()
		{
			// OpenForms is copied first because disposing a form removes it from the collection
			// being enumerated.
			foreach (Form form in new ArrayList(Application.OpenForms))
				if (form.GetType().DeclaringType == typeof(PrintControllerWithStatusDialog))
					form.Dispose();
		}

		[Fact]
		public void PrintPreviewShowsTheDocumentOnThreePagesInColour()
		{
			SyntaxEditor editor = EditorWithCode(130);
			int lastPage = -1, coloured = 0;
			Form dialog = null;
			// PrintPreview blocks while its dialog is up, so the timer inspects the dialog and
			// closes it from inside that loop.
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form form in new ArrayList(Application.OpenForms))
				{
					if ((form is PrintPreviewDialog) && (form.Visible))
					{
						timer.Stop();
						dialog = form;
						PrintPreviewControl preview = ((PrintPreviewDialog)form).PrintPreviewControl;
						// Zoom 1.0 shows the page at full size before it is drawn into the bitmap.
						preview.Zoom = 1.0;
						using (Bitmap page = new Bitmap(preview.Width, preview.Height))
						{
							preview.DrawToBitmap(page, new Rectangle(Point.Empty, preview.Size));
							coloured = ColouredPixels(page);
						}
						// The control keeps its start page within the pages it has
						preview.StartPage = 99;
						// StartPage is zero-based, so 99 kept within three pages reads back as 2.
						lastPage = preview.StartPage;
						form.Close();
					}
				}
			};
			timer.Start();
			editor.PrintPreview();
			// This is read after the dialog has closed; the assertion expects the document's
			// controller not to be a preview controller then.
			bool printsIntoThePreview = editor.PrintSettings.PrintDocument.PrintController.IsPreview;
			timer.Dispose();
			dialog.Dispose();
			editor.Dispose();
			DisposeStatusWindows();

			Assert.Equal(2, lastPage);
			Assert.True(coloured > 100, coloured + " coloured pixels");
			Assert.False(printsIntoThePreview);
		}

		[Fact]
		public void PrintWritesTheDocumentToAPrintFile()
		{
			SyntaxEditor editor = EditorWithCode(130);
			editor.PrintSettings.DocumentTitle = "Printed test";
			// A new GUID file name in the temp folder keeps each run's output separate.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ps");
			editor.PrintSettings.PrintDocument.PrinterSettings.PrintToFile = true;
			editor.PrintSettings.PrintDocument.PrinterSettings.PrintFileName = file;

			// Read before printing: this is the page count a print dialog would show.
			int pagesForThePrintDialog = editor.PrintSettings.TotalPageCount;
			editor.Print(false);
			editor.Dispose();
			DisposeStatusWindows();

			string postScript = File.ReadAllText(file);
			File.Delete(file);
			Assert.StartsWith("%!PS", postScript);
			// The 130 lines print on three pages, matching TotalPageCount.
			Assert.Contains("%%Pages: 3", postScript);
			Assert.Equal(3, pagesForThePrintDialog);
			// Each page shows glyphs (cairo's TJ/Tj operators), not only the white background
			string[] pages = postScript.Split(new string[] { "%%Page: " }, StringSplitOptions.None);
			for (int page = 1; page < pages.Length; page++)
				Assert.Matches(@"\bT[Jj]\b", pages[page]);
		}
	}
}
