/*
 * Starts the FDL test application. It installs handlers for unhandled exceptions, checks the
 * command line, unlocks the two imaging components, builds the main form and runs its message
 * loop. With two arguments, the first is taken as an FDL file and the second as an image file, and
 * both are made absolute and passed to the form before it is shown. Each exception handler writes
 * a log next to the executable, falls back to showing the exception text if that fails, then shows
 * a message and ends the application.
 */
namespace DorreVik.Applications.FDLTest
{
	using System;
	using System.Windows.Forms;

	using System.IO;
	using System.Threading;

	using DorreVik.WinForms.ImagXpress7;
	using DorreVik.WinForms.SSXICR4;

	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	public class AppMain
	{
		public AppMain()
		{
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread, including for its
		/// common dialogs.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{		
			// Registered before any form exists, so exceptions thrown on the UI thread during
			// Application.Run go to Application_ThreadException instead of the default Windows
			// Forms error dialog.
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			// Catches exceptions that nothing else handles on any thread, including ones raised
			// outside the message loop.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

			// Only more than two arguments is rejected. With zero or one argument the form starts
			// with nothing loaded, because only the two-argument case opens files.
			if(args.Length > 2)
			{
				MessageBox.Show("usage: DorreVik.Applications.FDLTest.exe [fdl file] [image file]", Application.ProductName);
				return;
			}

			// Called before FormMain is constructed, because visual styles apply only to controls
			// created after this call.
			Application.EnableVisualStyles();
			Application.DoEvents();

			// Unlock the control(s)
			UnlockPICImagXpress.PS_Unlock(0, 0, 0, 0);
			UnlockPICSSXICR.PS_Unlock(0, 0, 0, 0);

			FormMain frmMain = new FormMain();

			if(args.Length == 2)
			{
				// Both paths are resolved against the working directory at launch, so "a.fdl" run
				// from C:\work becomes C:\work\a.fdl.
				frmMain.OpenFdlFile(Path.GetFullPath(args[0]), Path.GetFullPath(args[1]));
			}

			// Blocks until the main form closes.
			Application.Run(frmMain);
		}

		/// <summary>
		/// Writes the message and stack trace to FdlTestThreadExceptionLog.log in the executable's
		/// folder, replacing any earlier log of that name, then tells the user where the log is.
		/// </summary>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			string strException = String.Empty;

			try
			{
				string strLogPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),
					"FdlTestThreadExceptionLog.log");

				using (StreamWriter stmWrite = new StreamWriter(strLogPath))
				{
					stmWrite.WriteLine("================================================================================================");
					stmWrite.WriteLine("DorreVik Corporation -- .NET Application Thread Exception Log");
					stmWrite.WriteLine(System.Reflection.Assembly.GetExecutingAssembly().FullName);
					stmWrite.WriteLine("================================================================================================");
					stmWrite.WriteLine("");
					stmWrite.WriteLine("An unhandled exception occurred in " + Path.GetFileName(Application.ExecutablePath));
					stmWrite.WriteLine("Please send this file to DorreVik (support@vendor.example) in order for this issue to be evaluated.");
					stmWrite.WriteLine("");
					stmWrite.WriteLine(e.Exception.Message);
					stmWrite.WriteLine(""); 
					stmWrite.WriteLine("Stack Trace:"); 
					stmWrite.WriteLine("");
					stmWrite.WriteLine(e.Exception.StackTrace);
				}

				strException = "An unhandled exception has occurred, and a log file has been created at:\n\n" + strLogPath +
					"\n\n";

				strException += "Please e-mail this file to DorreVik support (support@vendor.example) for additional assistance.";
			}
			catch(Exception)
			{
                // Reached if the log cannot be created or written, for example in a read-only
                // folder, so the message box carries the exception text itself.
                strException = "An unhandled exception has occurred.  Please contact DorreVik (support@vendor.example) with the following information:\n\n";
                strException = strException + e.Exception.Message + "\n\nStack Trace:\n" + e.Exception.StackTrace;
			}
			finally
			{
				// Runs whether or not logging worked, so a message is always shown.
				// Application.Exit then closes the message loops rather than killing the process.
				MessageBox.Show(strException, "Application Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Application.Exit();
			}
		}

		/// <summary>
		/// Follows the same flow as Application_ThreadException but uses its own log file. The
		/// exception arrives as an object and is cast to Exception.
		/// </summary>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			string strException = String.Empty;
			Exception exThrown = e.ExceptionObject as Exception;

			try
			{
				string strLogPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),
					"FdlTestDomainExceptionLog.log");

				using (StreamWriter stmWrite = new StreamWriter(strLogPath))
				{
					stmWrite.WriteLine("================================================================================================");
					stmWrite.WriteLine("DorreVik Corporation -- .NET Application Domain Exception Log");
					stmWrite.WriteLine(System.Reflection.Assembly.GetExecutingAssembly().FullName);
					stmWrite.WriteLine("================================================================================================");
					stmWrite.WriteLine("");
					stmWrite.WriteLine("An unhandled exception occurred in " + Path.GetFileName(Application.ExecutablePath));
					stmWrite.WriteLine("Please send this file to DorreVik (support@vendor.example) in order for this issue to be evaluated.");
					stmWrite.WriteLine("");
					stmWrite.WriteLine(exThrown.Message);
					stmWrite.WriteLine(""); 
					stmWrite.WriteLine("Stack Trace:"); 
					stmWrite.WriteLine("");
					stmWrite.WriteLine(exThrown.StackTrace);
				}

				strException = "An unhandled exception has occurred, and a log file has been created at:\n\n" + strLogPath +
					"\n\n";

				strException += "Please e-mail this file to DorreVik support (support@vendor.example) for additional assistance.";
			}
			catch(Exception)
			{
				strException = "An unhandled exception has occurred.  Please contact DorreVik (support@vendor.example) with the following information:\n\n";
                strException = strException + exThrown.Message + "\n\nStack Trace:\n" + exThrown.StackTrace;
			}
			finally
			{
				MessageBox.Show(strException, "Application Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Ends the process at once with exit code -1 instead of going through the message
				// loop. This also works when the event comes from a thread other than the UI
				// thread.
				System.Environment.Exit(-1);
			}
		}
	}
}
