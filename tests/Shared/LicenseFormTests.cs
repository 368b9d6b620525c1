/*
 * Opens the license form with no license key and reads its labels, link drawing, copy button and
 * upgrade check through FormDriver. The upgrade tests start a separate service process on a free
 * loopback port, then run the form in a new AppDomain whose configuration file names that
 * service's URL, and marshal back the message box texts the form shows.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using QuaneniaSoftware.Products;
using Xunit;
using SharedInfo = QuaneniaSoftware.Products.Shared.AssemblyInfo;

namespace Tests.Shared
{
	public class LicenseFormTests
	{
		private static QuaneniaLicense NoKey()
		{
			// What a license provider hands on when no key is found: an empty key whose check failed (invalid length).
			return new QuaneniaLicense(SharedInfo.Instance, string.Empty, string.Empty, QuaneniaLicenseSourceLocation.None, 2);
		}

		[Fact]
		public void AboutFormShowsTheProductAndAnUnlicensedStatusWithoutAKey()
		{
			string status = null, title = null, files = null, version = null;
			FormDriver.Drive(() => SharedInfo.Instance.ShowLicenseForm(NoKey()), "LicenseForm", form =>
			{
				status = FormDriver.Find<Label>(form, "lblStatusMessage").Text;
				title = form.Text;
				files = FormDriver.Find<ListView>(form, "lvRedistributableFiles").Items[0].Text;
				version = FormDriver.Find<Label>(form, "lblProductVersion").Text;
			});

			Assert.Equal(SharedInfo.Instance.Resources.GetString("LicenseEvaluationMessage"), status);
			Assert.Equal("Product", title);
			Assert.Equal("QuaneniaSoftware.Shared.Net11.dll", files);
			// The label text ends with a space.
			Assert.Equal("Version 4.0.0.0 ", version);
		}

		[Fact]
		public void StatusLinkDrawsItsTextInsideItsBox()
		{
			int linkPixels = 0;
			FormDriver.Drive(() => SharedInfo.Instance.ShowLicenseForm(NoKey()), "LicenseForm", form =>
			{
				LinkLabel link = FormDriver.Find<LinkLabel>(form, "linkRequestTrialLicense");
				Bitmap bitmap = new Bitmap(link.Width, link.Height);
				// The link is drawn off screen into a bitmap of its own size.
				link.DrawToBitmap(bitmap, new Rectangle(Point.Empty, link.Size));
				for (int x = 0; x < bitmap.Width; x++)
					for (int y = 0; y < bitmap.Height; y++)
						if (bitmap.GetPixel(x, y).ToArgb() == link.LinkColor.ToArgb())
							linkPixels++;
			});

			Assert.NotEqual(0, linkPixels);
		}

		[Fact]
		public void CopyPutsTheLicenseDataOnTheClipboard()
		{
			// The button is on the License tab, which Ctrl+Shift+click on the status link brings up
			var messages = FormDriver.Drive(() => SharedInfo.Instance.ShowLicenseForm(NoKey()), "LicenseForm",
				form => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(form.GetType().GetField("btnCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form), new object[] { EventArgs.Empty }));

			// FormDriver records the message box the copy shows and closes it.
			Assert.Equal(new[] { "License data successfully copied to the clipboard." }, messages);
			string copied = Clipboard.GetText();
			Assert.StartsWith("Product Name: Shared" + "Product Version: 4.0.0.0", copied.Replace(Environment.NewLine, ""));
			// The 2 passed to QuaneniaLicense in NoKey shows up here.
			Assert.Contains("Exceptions: 2", copied);
		}

		[Fact]
		public void UpgradeCheckReportsTheNewerVersionTheServiceKnows()
		{
			int port = FreePort();
			// The service is given the newer version it should report for this product.
			using (Process service = StartService(port, "SharedNet11=9.1.0@2030-01-02"))
			{
				string[] messages = CheckForUpgradeWithServiceAt("http://127.0.0.1:" + port + "/");
				// The service is stopped after the check but before the asserts, so a failed
				// assert does not leave it running.
				service.Kill();

				Assert.Single(messages);
				Assert.StartsWith("You have version 4.0.0. Version 9.1.0, released ", messages[0]);
			}
		}

		[Fact]
		public void UpgradeCheckShowsTheFormsErrorWhenTheServiceCannotBeReached()
		{
			string[] messages = CheckForUpgradeWithServiceAt("http://127.0.0.1:" + FreePort() + "/");

			Assert.Single(messages);
			Assert.StartsWith("The upgrade check failed: ", messages[0]);
		}

		private static int FreePort()
		{
			// Port 0 lets the system choose a free loopback port; the listener is stopped so that
			// the port can be used by another listener.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static Process StartService(int port, string versions)
		{
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpgradeCheckService.exe");
			Process service = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" http://127.0.0.1:" + port + "/ " + versions)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			});
			// Waits for the first output line so that the service is listening before the form
			// checks.
			Assert.StartsWith("listening", service.StandardOutput.ReadLine());
			return service;
		}

		/// <summary>The program that uses the form names the service in its configuration file; the form runs in a domain that has one.</summary>
		private static string[] CheckForUpgradeWithServiceAt(string url)
		{
			string config = Path.GetTempFileName();
			// The appSettings key gives the upgrade check URL the form reads from its
			// configuration.
			File.WriteAllText(config, "<configuration><appSettings><add key=\"QuaneniaSoftware.WebServices.UpgradeCheck\" value=\"" + url + "\"/></appSettings></configuration>");
			AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
			AppDomain domain = AppDomain.CreateDomain("upgrade check", null, setup);
			try
			{
				// UpgradeCheckUser derives from MarshalByRefObject, so it runs in the new domain
				// and only the string array crosses back.
				UpgradeCheckUser user = (UpgradeCheckUser)domain.CreateInstanceAndUnwrap(typeof(UpgradeCheckUser).Assembly.FullName, typeof(UpgradeCheckUser).FullName);
				return user.CheckForUpgrade();
			}
			finally
			{
				// The domain is unloaded and the temporary file deleted even when the check
				// throws.
				AppDomain.Unload(domain);
				File.Delete(config);
			}
		}

		public class UpgradeCheckUser : MarshalByRefObject
		{
			public string[] CheckForUpgrade()
			{
				return FormDriver.Drive(() => SharedInfo.Instance.ShowLicenseForm(NoKey()), "LicenseForm",
					form => FormDriver.ClickLink(FormDriver.Find<LinkLabel>(form, "linkUpgradeAvaliable"))).ToArray();
			}
		}
	}
}
