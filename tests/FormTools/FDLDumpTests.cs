/*
 * Tests of the FDLDump program. One test lists a form definition file directly. One opens the file
 * through File > Open... with Dialogs answering the file dialog, then checks that a new window
 * gets the client size the closed one left. One starts the program as a separate Mono process on a
 * missing file. Settings go to SettingsFolder's temporary folder, so a saved size stays inside the
 * test.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DorreVik.Applications.FDLDump;
using Xunit;

namespace Tests.FormTools
{
	public class FDLDumpTests : SettingsFolder
	{
		private static readonly string Fdl = Path.GetFullPath(Path.Combine(Dialogs.Data, "form.fdl"));
		/// <summary>
		/// Each row is one field's texts joined by '|', as Dialogs.Rows returns them: the field
		/// name, then four numbers.
		/// </summary>
		private static readonly string[] Listed = { "Name|20|10|120|20", "Date|20|40|80|20", "Signature|20|70|120|20" };

		[Fact]
		public void FileOfTheCommandLineIsListed()
		{
			// as AppMain.Main does with one argument
			using (FormMain main = new FormMain())
			{
				main.ListFdlFile(Fdl);

				Assert.Equal(Listed, Dialogs.Rows(Dialogs.Find<ListView>(main, "listViewFields")));
			}
		}

		[Fact]
		public void FileOpenListsTheChosenFileAndTheNextStartHasTheWindowAsItWasLeft()
		{
			FormMain main = new FormMain();
			main.Show();
			main.ClientSize = new Size(300, 200);
			// The answer is queued before the click because Click returns only after the dialog it
			// opens has closed.
			Dialogs.PickFile("Select Form Definition File", Fdl);

			Dialogs.Click(main, "File", "Open...");

			Assert.Equal(Listed, Dialogs.Rows(Dialogs.Find<ListView>(main, "listViewFields")));
			main.Close();
			using (FormMain next = new FormMain())
			{
				// The second window reads the size that the first one saved on closing, from the
				// same settings folder.
				Assert.Equal(new Size(300, 200), next.ClientSize);
			}
		}

		[Fact]
		public void MissingFileEndsInTheProgramsExceptionHandlerWithItsLogAndMessageBox()
		{
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DorreVik.Applications.FDLDump.exe");
			string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FdlDumpDomainExceptionLog.log");
			string missing = Path.Combine(Dir, "missing.fdl");
			File.Delete(log);
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + missing + "\"");
			start.UseShellExecute = false;
			using (Process process = Process.Start(start))
			{
				try
				{
					// Polls at most 300 times, 100 ms apart, which is about 30 seconds, for the
					// log to appear; the 500 ms wait then gives the program time before the log is
					// read.
					for (int i = 0; i < 300 && !File.Exists(log); i++)
						Thread.Sleep(100);
					Thread.Sleep(500);

					// the log is written; the program waits on its message box before it exits
					Assert.Contains("Could not find file \"" + missing + "\"", File.ReadAllText(log));
					Assert.False(process.HasExited);
				}
				finally
				{
					process.Kill();
					File.Delete(log);
				}
			}
		}
	}
}
