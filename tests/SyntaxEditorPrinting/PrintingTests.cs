using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using Xunit;

namespace Tests.SyntaxEditorPrinting
{
	/// <summary>Mono prints through CUPS: the print server stand-in serves one printer, which prints to files in a folder.</summary>
	public sealed class PrintServer : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "syntaxeditor-printed-" + Guid.NewGuid().ToString("N"));
		private readonly Process server;

		[DllImport("libcups")]
		private static extern void cupsSetServer(string server);

		public PrintServer()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CupsServer.exe") + "\" " + port + " \"" + Folder + "\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			});
			Assert.StartsWith("listening", server.StandardOutput.ReadLine());
			// What CUPS_SERVER=localhost:<port> does for a program started with it
			Environment.SetEnvironmentVariable("CUPS_SERVER", "localhost:" + port);
			cupsSetServer("localhost:" + port);
		}

		public void Dispose()
		{
			server.Kill();
			Directory.Delete(Folder, true);
		}
	}

	public class PrintingTests : IClassFixture<PrintServer>
	{
		private readonly PrintServer printer;

		public PrintingTests(PrintServer printer)
		{
			this.printer = printer;
		}

		/// <summary>An editor with 130 lines of C-like code, three Letter pages.</summary>
		internal static SyntaxEditor EditorWithCode(int lines)
		{
			SyntaxEditor editor = new SyntaxEditor();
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
					if (Math.Max(c.R, Math.Max(c.G, c.B)) - Math.Min(c.R, Math.Min(c.G, c.B)) > 80)
						count++;
				}
			return count;
		}

		/// <summary>Mono leaves the status window of the printed pages among the open forms.</summary>
		private static void DisposeStatusWindows()
		{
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
						preview.Zoom = 1.0;
						using (Bitmap page = new Bitmap(preview.Width, preview.Height))
						{
							preview.DrawToBitmap(page, new Rectangle(Point.Empty, preview.Size));
							coloured = ColouredPixels(page);
						}
						// The control keeps its start page within the pages it has
						preview.StartPage = 99;
						lastPage = preview.StartPage;
						form.Close();
					}
				}
			};
			timer.Start();
			editor.PrintPreview();
			timer.Dispose();
			dialog.Dispose();
			editor.Dispose();
			DisposeStatusWindows();

			Assert.Equal(2, lastPage);
			Assert.True(coloured > 100, coloured + " coloured pixels");
		}

		[Fact]
		public void PrintSendsTheDocumentToThePrinter()
		{
			SyntaxEditor editor = EditorWithCode(130);
			editor.PrintSettings.DocumentTitle = "Printed test";

			int pagesForThePrintDialog = editor.PrintSettings.TotalPageCount;
			editor.Print(false);
			editor.Dispose();
			DisposeStatusWindows();

			string[] jobs = Directory.GetFiles(printer.Folder);
			Assert.Single(jobs);
			string postScript = File.ReadAllText(jobs[0]);
			Assert.StartsWith("%!PS", postScript);
			Assert.Contains("%%Pages: 3", postScript);
			Assert.Equal(3, pagesForThePrintDialog);
		}
	}
}
