/*
 * Runs installutil.exe with the /u switch on pdfcreatorservice.exe to uninstall that service, then
 * exits without waiting for it.
 */
using System;

namespace PDFCreatorUninstaller
{
    class Uninstaller
    {
        [STAThread]
        static void Main(string[] args)
        {
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo("installutil.exe", "pdfcreatorservice.exe /u");
            
            System.Diagnostics.Process.Start(startInfo);
        }
    }
}
