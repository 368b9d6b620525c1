using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;
using System.IO;


namespace DorreVik.Applications.FDLDump
{
	/// <summary>
	/// Primary Application class and entry point.
	/// </summary>
	public class AppMain
	{
        /// <summary>
        /// Constructor. SINGLE Main is the entry point.
        /// </summary>
		public AppMain()
		{
			
		}
		/// <summary>
		/// Primary start-up code.
		/// </summary>
		/// <param name="args">Command line arguments.</param>
		[STAThread]
		static void Main(string[] args)
		{
			//
			// Add exception handler(s).
			//
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);			
			// Registered first, before startup work, so failures outside the message loop are
			// logged too, including those thrown before Application.Run.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            //
            // Arguments
            //
            if (args.Length > 1)
            {
                // Zero or one argument is accepted. Anything more shows usage and ends without
                // opening the window.
                MessageBox.Show("usage: DorreVik.Applications.FDLDump.exe [file]", Application.ProductName);
                return;
            }

            //
            // Startup
            //
            Application.EnableVisualStyles();
            Application.DoEvents();

            //
            // License information.
            //
            UnlockPICSSXICR.PS_Unlock(0, 0, 0, 0);

            FormMain f = new FormMain();
            if (args.Length == 1)
            {
                // The path is made absolute against the launch directory. Because Application.Run
                // has not started yet, an exception here goes to the AppDomain handler, not the
                // thread handler.
                f.ListFdlFile(Path.GetFullPath(args[0]));
            }

			// Application.ThreadException only covers exceptions raised while this message loop is
			// running.
			Application.Run(f);
		}
		/// <summary>
		/// Unhandled exception in the application thread.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">ThreadException event args.</param>
		/// <remarks>
		/// This method logs the error to the file "FdlDumpThreadExceptionLog.log"
		/// and shows a message dialog to the user.
		/// </remarks>
		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			//
			// Write out to a log file.
			//
			string userMessage = "";
			// Any failure to write the log, such as an unwritable program folder, drops to the
			// catch. The message then carries the details instead.
			try
			{
				string fileName = Path.GetDirectoryName(Application.ExecutablePath);
				fileName = Path.Combine(fileName, "FdlDumpThreadExceptionLog.log");

				// This constructor overwrites the file, so each exception replaces the previous
				// log.
				using (StreamWriter sw = new StreamWriter(fileName))
				{
					sw.WriteLine("================================================================================================");
					sw.WriteLine("Contoso Software -- .NET Application Thread Exception Log");
					sw.WriteLine(Assembly.GetExecutingAssembly().FullName);
					sw.WriteLine("================================================================================================");
					sw.WriteLine("");
					sw.WriteLine("An unhandled exception occurred in " + Path.GetFileName(Application.ExecutablePath));
					sw.WriteLine("Please send this file to Contoso Software (support@vendor.example) in order for this issue to be evaluated.");
					sw.WriteLine("");
					sw.WriteLine(e.Exception.Message);
					sw.WriteLine("");
					sw.WriteLine("Stack Trace:");
					sw.WriteLine("");
					sw.WriteLine(e.Exception.StackTrace);
				}

				userMessage = "An unhandled exception has occurred, and a log file has been created at:\n\n";
				userMessage += fileName + "\n\n";
				userMessage += "Please e-mail this file to Contoso Software support (support@vendor.example) for additional assistance.";
			}
			catch (Exception)
			{
				//
				// unable to access the file - just write out the error message
				//
				userMessage = "An unhandled exception has occurred.  Please contact Contoso Software (support@vendor.example) with the following information:\n\n";
				userMessage += e.Exception.Message + "\n\nStack Trace:\n" + e.Exception.StackTrace;
			}
			finally
			{
				// Runs whether or not the log was written, so the user always sees a message
				// before the exit.
				MessageBox.Show(
					userMessage,
					"Application Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);

				// This ends the message loop normally, unlike the AppDomain handler, which
				// terminates the process outright.
				Application.Exit();
			}
		}
		/// <summary>
		/// Unhandled AppDomain exception.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">UnhandledException event args.</param>
		/// <remarks>
		/// This method logs the error to the file "FdlDumpDomainExceptionLog.log"
		/// and shows a message dialog to the user.
		/// </remarks>
		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			//
			// Log the exception.
			//
			string userMessage = "";
			// ExceptionObject is typed as object, so the cast uses "as" rather than a direct cast.
			Exception ex = e.ExceptionObject as Exception;
			try
			{
				string fileName = Path.GetDirectoryName(Application.ExecutablePath);
				fileName = Path.Combine(fileName, "FdlDumpDomainExceptionLog.log");

				using (StreamWriter sw = new StreamWriter(fileName))
				{
					sw.WriteLine("================================================================================================");
					sw.WriteLine("Contoso Software -- .NET Application Domain Exception Log");
					sw.WriteLine(Assembly.GetExecutingAssembly().FullName);
					sw.WriteLine("================================================================================================");
					sw.WriteLine("");
					sw.WriteLine("An unhandled exception occurred in " + Path.GetFileName(Application.ExecutablePath));
					sw.WriteLine("Please send this file to Contoso Software (support@vendor.example) in order for this issue to be evaluated.");
					sw.WriteLine("");
					sw.WriteLine(ex.Message);
					sw.WriteLine("");
					sw.WriteLine("Stack Trace:");
					sw.WriteLine("");
					sw.WriteLine(ex.StackTrace);
				}

				userMessage = "An unhandled exception has occurred, and a log file has been created at:\n\n";
				userMessage += fileName + "\n\n";
				userMessage += "Please e-mail this file to Contoso Software support (support@vendor.example) for additional assistance.";
			}
			catch (Exception)
			{
				//
				// Unable to access the file - just write out the error message.
				//
				userMessage = "An unhandled exception has occurred.  Please contact Contoso Software (support@vendor.example) with the following information:\n\n";
				userMessage += ex.Message + "\n\nStack Trace:\n" + ex.StackTrace;
			}
			finally
			{
				MessageBox.Show(
					userMessage,
					"Application Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);

				// Terminates at once with exit code -1 after the dialog closes.
				System.Environment.Exit(-1);
			}
		}
	}
}
