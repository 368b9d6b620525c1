/*
 * Registers a Windows service at install time: one installer sets the process account to
 * LocalSystem, another sets the service name, and both join Installers so an install run handles
 * them.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;

namespace PDFCreatorService
{
	/// <summary>
	/// Installs the PDFCreator service; installutil.exe runs it on pdfcreatorservice.exe.
	/// </summary>
	[RunInstaller(true)]
	public class ProjectInstaller : System.Configuration.Install.Installer
	{
		private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
		private System.ServiceProcess.ServiceInstaller serviceInstaller1;

		public ProjectInstaller()
		{
			this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
			this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
			// With LocalSystem the install asks for no user name or password.
			this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
			this.serviceInstaller1.ServiceName = "PDFCreator";
			this.Installers.AddRange(new System.Configuration.Install.Installer[] {
				this.serviceProcessInstaller1,
				this.serviceInstaller1});
		}
	}
}
