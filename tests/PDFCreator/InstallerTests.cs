using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests.PDFCreator
{
	public class InstallerTests
	{
		[Fact]
		public void InstallerAndUninstallerRunTheServiceInstallerThroughInstallutil()
		{
			// The stub's output shares the program's, so the hook names show that installutil ran
			// the installer.
			Assert.Contains("OnAfterInstall", Run("PDFCreatorInstaller.exe"));
			Assert.Contains("OnAfterUninstall", Run("PDFCreatorUninstaller.exe"));
		}

		// Runs the program as the README says, in out/ with stubs/installutil on the PATH; installutil writes to the same output.
		private static string Run(string program)
		{
			string outDir = AppDomain.CurrentDomain.BaseDirectory;
			ProcessStartInfo info = new ProcessStartInfo("mono", program);
			info.WorkingDirectory = outDir;
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			// Prepended, so the stub is found before any other installutil on the PATH.
			info.EnvironmentVariables["PATH"] = Path.GetFullPath(Path.Combine(outDir, "..", "stubs", "installutil")) + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
			using (Process process = Process.Start(info))
			{
				return process.StandardOutput.ReadToEnd();
			}
		}
	}
}
