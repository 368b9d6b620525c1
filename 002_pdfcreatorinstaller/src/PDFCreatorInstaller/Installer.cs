/*
 * Starts installutil.exe with pdfcreatorservice.exe as its only argument, then ends.
 */
using System;
using System.Diagnostics;

namespace PDFCreatorInstaller
{
    class Installer
    {
        [STAThread]
        static void Main(String[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("installutil.exe", "pdfcreatorservice.exe");
            // Main returns right after starting the process, without waiting for it or reading its
            // exit code.
            Process.Start(info);
        }
    }
}
