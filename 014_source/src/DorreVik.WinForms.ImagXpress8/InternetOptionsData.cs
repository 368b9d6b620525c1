/*
 * FTP mode, plus proxy server, user name and password strings for internet loading.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	internal struct InternetOptionsData
	{
		internal FtpMode ftpMode;
		internal string proxyServer;
		internal string userName;
		internal string password;
	}
}
