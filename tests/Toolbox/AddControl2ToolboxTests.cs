/*
 * Runs the AddControl2Toolbox tool under mono with XDG_DATA_HOME pointed at a new temporary
 * folder, then reads the toolbox.txt it writes in each version folder and checks its standard
 * output and error. Arguments go in pairs of assembly path and tab name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests.Toolbox
{
	/// <summary>Runs AddControl2Toolbox.exe as a user does, with the toolbox files under a temporary data folder.</summary>
	public class AddControl2ToolboxTests : IDisposable
	{
		private static readonly string Out = AppDomain.CurrentDomain.BaseDirectory;
		private static readonly string Capture = Path.Combine(Out, "DorreVik.WinForms.CapturePro3.dll");
		/// <summary>
		/// The test never creates this folder itself; Dispose deletes it only if the tool did.
		/// </summary>
		private readonly string _data = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public void Dispose()
		{
			if (Directory.Exists(_data))
				Directory.Delete(_data, true);
		}

		private string Run(string arguments, out string errors)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Out, "AddControl2Toolbox.exe") + "\" " + arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.EnvironmentVariables["XDG_DATA_HOME"] = _data;
			using (Process process = Process.Start(start))
			{
				// Standard output is read to its end before standard error and the exit wait, so
				// both strings are complete when returned.
				string output = process.StandardOutput.ReadToEnd();
				errors = process.StandardError.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		private string[] Toolbox(string version)
		{
			return File.ReadAllLines(Path.Combine(_data, "Microsoft", "VisualStudio", version, "toolbox.txt"));
		}

		[Fact]
		public void ControlsOfTwoAssembliesGoToTheirTabsInEachVersion()
		{
			// Loads System.Windows.Forms by full name to hand the tool the real file path of that
			// assembly.
			string forms = Assembly.Load("System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089").Location;

			string errors;
			string output = Run("\"" + Capture + "\" Capture \"" + forms + "\" \"Windows Forms\"", out errors);

			Assert.Equal("", errors);
			Assert.Contains("Visual Studio 2005, tab Capture: DorreVik.WinForms.CapturePro3.PICCapturePro", output);
			foreach (string version in new[] { "7.0", "7.1", "8.0" })
			{
				string[] toolbox = Toolbox(version);
				// Each line is the tab, the assembly-qualified type name and the assembly path,
				// separated by tabs; the Capture control comes first, and the Windows Forms tab
				// gets Button and Timer but not Form.
				Assert.Equal("Capture\tDorreVik.WinForms.CapturePro3.PICCapturePro, DorreVik.WinForms.CapturePro3\t" + Capture, toolbox[0]);
				Assert.Contains("Windows Forms\tSystem.Windows.Forms.Button, System.Windows.Forms\t" + forms, toolbox);
				Assert.Contains("Windows Forms\tSystem.Windows.Forms.Timer, System.Windows.Forms\t" + forms, toolbox);
				Assert.DoesNotContain("Windows Forms\tSystem.Windows.Forms.Form, System.Windows.Forms\t" + forms, toolbox);
			}
		}

		[Fact]
		public void MissingAssemblyIsReportedAndTheOthersAreStillRegistered()
		{
			string missing = Path.Combine(_data, "missing.dll");

			string errors;
			Run("\"" + missing + "\" Missing \"" + Capture + "\" Capture", out errors);

			Assert.Contains("Cannot load " + missing, errors);
			// The missing assembly is reported on standard error, and the 8.0 toolbox holds the
			// single Capture line.
			Assert.Equal(new[] { "Capture\tDorreVik.WinForms.CapturePro3.PICCapturePro, DorreVik.WinForms.CapturePro3\t" + Capture }, Toolbox("8.0"));
		}
	}
}
