/*
 * Drives the IsisXpress2 control against its virtual scanner, with a fresh control and an empty
 * temporary folder for each test. A scan needs the scanner selected and its driver loaded first.
 * Settings are changed through the one shared Setting object: choose a ScanSetting, then read or
 * write its value. A scan then either leaves the image size on Output or writes numbered files and
 * raises Scanned once per page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DorreVik.WinForms.IsisXpress2;
using Xunit;

namespace Tests.IsisXpress
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own control and folder,
	/// and Dispose runs after it.
	/// </summary>
	public class IsisXpress2Tests : IDisposable
	{
		// the virtual scanner's advanced setting: sheets in the feeder
		const int FeederSheets = 0x8011;

		readonly DorreVik.WinForms.IsisXpress2.IsisXpress isis = new DorreVik.WinForms.IsisXpress2.IsisXpress();
		/// <summary>
		/// The GUID keeps runs from sharing or reusing a folder.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "isis2-" + Guid.NewGuid().ToString("N"));

		public IsisXpress2Tests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			isis.Dispose();
			// The true flag deletes recursively, so scanned pages go with the folder.
			Directory.Delete(dir, true);
		}

		void LoadScanner()
		{
			// Select must come before LoadDriver; the first test shows Name stays empty until
			// Select picks "virtual".
			isis.Scanner.Select();
			isis.Scanner.LoadDriver();
		}

		/// <summary>
		/// Setting acts as one cursor: LongValue reads and writes whichever ScanSetting was chosen
		/// last, so the two lines must stay in this order.
		/// </summary>
		void Set(ScanSettingInfo setting, int value)
		{
			isis.Scanner.Setting.ScanSetting = setting;
			isis.Scanner.Setting.LongValue = value;
		}

		[Fact]
		public void TheScannerIsSelectedAndLoaded()
		{
			Assert.Equal("", isis.Scanner.Name);
			isis.Scanner.Select();
			Assert.Equal("virtual", isis.Scanner.Name);
			Assert.False(isis.Scanner.DriverLoaded);
			isis.Scanner.LoadDriver();
			Assert.True(isis.Scanner.DriverLoaded);
		}

		[Fact]
		public void SettingsAreChangedReadBackAndScanned()
		{
			LoadScanner();
			Setting setting = isis.Scanner.Setting;
			setting.ScanSetting = ScanSettingInfo.YResolution;
			Assert.Equal(DataTypeInfo.ListLong, setting.DataType);
			Assert.Equal(7, setting.ListCount);
			Assert.Equal(75, setting.ListLong(0));
			setting.LongValue = 75;
			Assert.Equal(75, setting.LongValue);
			Set(ScanSettingInfo.BitsPerSample, 8);
			// Set moved the shared cursor, so setting now reads BitsPerSample.
			Assert.Equal(8, setting.LongValue);
			setting.ScanSetting = ScanSettingInfo.Brightness;
			Assert.Equal(DataTypeInfo.RangeLong, setting.DataType);
			Assert.Equal(255, setting.RangeMaximumLong);
			// 256 is one past RangeMaximumLong, 255.
			Assert.Throws<OutOfRangeException>(() => setting.LongValue = 256);
			setting.ScanSetting = ScanSettingInfo.PageSize;
			Assert.Equal("Letter", setting.StringDefault());
			Assert.Equal("Legal", setting.ListString(1));
			setting.StringValue = "Legal";
			Assert.Equal("Legal", setting.StringValue);

			// 1050 is the 14-inch Legal length at the YResolution of 75 set above; 1700 is 8.5
			// inches at 200 per inch.
			isis.Scanner.ScanSingle();
			Assert.Equal(1700, isis.Output.DibWidth);
			Assert.Equal(1050, isis.Output.DibHeight);
		}

		[Fact]
		public void SettingsAreSavedAndLoaded()
		{
			LoadScanner();
			string file = Path.Combine(dir, "scanner.ini");
			Set(ScanSettingInfo.Contrast, 200);
			isis.Scanner.SaveSettings(file);
			Set(ScanSettingInfo.Contrast, 10);
			isis.Scanner.LoadSettings(file);
			Assert.Equal(200, isis.Scanner.Setting.LongValue);
			File.WriteAllText(file, "[another driver]\n");
			Assert.Throws<ConfigFileException>(() => isis.Scanner.LoadSettings(file));
		}

		[Fact]
		public void ABatchOfThreePagesIsScannedToFiles()
		{
			LoadScanner();
			isis.Scanner.Setting.ScanSetting = ScanSettingInfo.AdvancedTag;
			isis.Scanner.Setting.Advanced = FeederSheets;
			isis.Scanner.Setting.LongValue = 3;
			isis.Output.CreateFiles = true;
			isis.Output.FileType = FileTypeInfo.TiffG3;
			isis.Output.Directory = dir;
			isis.Output.Root = "scan";
			// Each # is one digit of the page number, so root "scan" gives scan001.tif to
			// scan003.tif.
			isis.Output.FileSchema = "###.tif";
			isis.Output.UseSchema = true;
			List<int> scanned = new List<int>();
			isis.Scanned += delegate(object sender, ScannedEventArgs e) { scanned.Add(e.PageNumber); };
			// no FeederEmpty handler: the batch stops when the feeder is empty
			isis.Scanner.ScanBatch();

			Assert.Equal(new[] { 1, 2, 3 }, scanned);
			Assert.Equal(3, Directory.GetFiles(dir).Length);
			// The using block releases the file before Dispose deletes the folder.
			using (Bitmap page = new Bitmap(Path.Combine(dir, "scan003.tif")))
			{
				Assert.Equal(1700, page.Width);
			}
		}

		[Fact]
		public void OnePageIsScannedToADib()
		{
			LoadScanner();
			// 850 is 8.5 inches at 100 per inch; the height stays 2200 because only XResolution
			// changed.
			Set(ScanSettingInfo.XResolution, 100);
			isis.Output.CreateDib = true;
			isis.Scanner.ScanSingle();
			IntPtr dib = new IntPtr(isis.Output.HDib);
			// BITMAPINFOHEADER: size, width, height, planes, bits per pixel
			Assert.Equal(40, Marshal.ReadInt32(dib));
			Assert.Equal(850, Marshal.ReadInt32(dib, 4));
			Assert.Equal(2200, Marshal.ReadInt32(dib, 8));
			// Offset 14 skips the 2-byte planes field at 12 and reads the bit count, 1 for this
			// page.
			Assert.Equal(1, Marshal.ReadInt16(dib, 14));
			Assert.Equal(850, isis.Output.DibWidth);
			Assert.Equal(2200, isis.Output.DibHeight);
		}

		[Fact]
		public void AboutBoxIsShown()
		{
			string title = null;
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
				// A WinForms timer ticks only while a message loop runs, so the test needs
				// AboutBox to keep its own loop until its form is closed.
				timer.Tick += delegate
				{
					if (Application.OpenForms.Count > 0)
					{
						Form about = Application.OpenForms[Application.OpenForms.Count - 1];
						title = about.Text;
						about.Close();
					}
				};
				timer.Start();
				isis.AboutBox();
			}
			Assert.Equal("About DorreVik.WinForms.IsisXpress2", title);
		}

		[Fact]
		public void ScanningNeedsALoadedDriver()
		{
			// Without LoadDriver, scanning throws number 10001, and HDib has no image to return.
			ScannerLoadedException notLoaded = Assert.Throws<ScannerLoadedException>(() => isis.Scanner.ScanSingle());
			Assert.Equal(10001, notLoaded.Number);
			Assert.Contains("no scanner driver is loaded", notLoaded.Message);
			Assert.Throws<DibUnavailableException>(() => isis.Output.HDib);
		}
	}
}
