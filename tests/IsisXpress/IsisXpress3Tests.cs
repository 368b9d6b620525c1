/*
 * Drives the IsisXpress3 control against the virtual ISIS scanner, with one fresh control and
 * temporary folder per test. The driver is found by listing drivers and assigning the first
 * DriverName to Name before LoadDriver. Helpers write a value by first choosing its setting on the
 * shared Setting object, set the feeder's sheet count, and point Output at the folder with a
 * numbering schema. The tests then check accepted and rejected values, saved settings, batches and
 * their events, image files and bitmaps, and the debug log.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorreVik.WinForms.IsisXpress3;
using Xunit;

namespace Tests.IsisXpress
{
	public class IsisXpress3Tests : IDisposable
	{
		// the virtual scanner's advanced setting: sheets in the feeder
		const int FeederSheets = 0x8011;

		readonly DorreVik.WinForms.IsisXpress3.IsisXpress isis = new DorreVik.WinForms.IsisXpress3.IsisXpress();
		readonly string dir = Path.Combine(Path.GetTempPath(), "isis3-" + Guid.NewGuid().ToString("N"));

		public IsisXpress3Tests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			isis.Dispose();
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Only the first listed driver is used; the listing test expects exactly one.
		/// </summary>
		void LoadScanner()
		{
			DriverAndScannerList drivers;
			isis.Scanner.GetDriversAndScannerModels(out drivers);
			// An unknown name makes LoadDriver throw IsisDriverException and leaves DriverLoaded
			// false, as the last test checks.
			isis.Scanner.Name = drivers[0].DriverName;
			isis.Scanner.LoadDriver();
		}

		void Set(ScanSettingInfo setting, int value)
		{
			isis.Scanner.Setting.ScanSetting = setting;
			isis.Scanner.Setting.LongValue = value;
		}

		/// <summary>
		/// The advanced setting is chosen by number; sheets is how many pages a batch finds before
		/// the feeder runs empty.
		/// </summary>
		void SetFeederSheets(int sheets)
		{
			isis.Scanner.Setting.ScanSetting = ScanSettingInfo.AdvancedTag;
			isis.Scanner.Setting.Advanced = FeederSheets;
			isis.Scanner.Setting.LongValue = sheets;
		}

		/// <summary>
		/// Each # in the schema is one digit of the page number: "##.tif" gives page01.tif, "#.tif"
		/// gives page1.tif.
		/// </summary>
		void ScanToFiles(FileTypeInfo type, string schema)
		{
			isis.Output.CreateFiles = true;
			isis.Output.FileType = type;
			isis.Output.Directory = dir;
			isis.Output.Root = "page";
			isis.Output.FileSchema = schema;
			isis.Output.UseSchema = true;
		}

		[Fact]
		public void DriversAreListedAndTheScannerIsLoaded()
		{
			DriverAndScannerList drivers;
			isis.Scanner.GetDriversAndScannerModels(out drivers);
			Assert.Equal(1, drivers.Count);
			Assert.Equal("Virtual ISIS scanner", drivers[0].ScannerModel);
			Assert.False(isis.Scanner.DriverLoaded);
			isis.Scanner.Name = drivers[0].DriverName;
			isis.Scanner.LoadDriver();
			Assert.True(isis.Scanner.DriverLoaded);
			Assert.Equal(drivers[0].DriverName, isis.Scanner.Name);
		}

		[Fact]
		public void SettingsAreChangedReadBackAndScanned()
		{
			LoadScanner();
			Setting setting = isis.Scanner.Setting;
			setting.ScanSetting = ScanSettingInfo.XResolution;
			Assert.Equal(DataTypeInfo.ListLong, setting.DataType);
			Assert.Equal(200, setting.LongDefault());
			// Walking indexes 0 to ListCount - 1 finds 100 wherever it sits in the list.
			Assert.Contains(100, Enumerable.Range(0, setting.ListCount).Select(i => setting.ListLong(i)));
			setting.LongValue = 100;
			Assert.Equal(100, setting.LongValue);
			// 101 is not a list entry, so it fails with InvalidSettingException, unlike the
			// OutOfRangeException the rational width gives below.
			Assert.Throws<InvalidSettingException>(() => setting.LongValue = 101);
			// 3 samples of 8 bits are the 24 bits per pixel checked after the scan.
			Set(ScanSettingInfo.SamplesPerPixel, 3);
			Set(ScanSettingInfo.BitsPerSample, 8);
			Assert.Equal(8, setting.LongValue);
			setting.ScanSetting = ScanSettingInfo.PageSize;
			Assert.Equal(DataTypeInfo.ListString, setting.DataType);
			setting.StringValue = "A4";
			Assert.Equal("A4", setting.StringValue);
			setting.ScanSetting = ScanSettingInfo.ImageWidth;
			RationalType width = setting.RationalValue;
			// Choosing A4 set the width to 8.27 inches, read here as numerator over denominator.
			Assert.Equal(8.27, (double)width.Numerator / width.Denominator);
			// A width of 9/1 inches is expected to fall outside the allowed range.
			Assert.Throws<OutOfRangeException>(() => setting.RationalValue = new RationalType(9, 1));
			setting.ScanSetting = ScanSettingInfo.AdvancedTag;
			// Advanced 1 names a setting this driver reports as unsupported, so reading its value
			// throws.
			setting.Advanced = 1;
			Assert.False(setting.Supported);
			Assert.Throws<SettingUnavailableException>(() => setting.LongValue);

			// 827 is 8.27 inches at 100 per inch; 2338 is A4's 11.69 inches at 200 per inch.
			isis.Scanner.ScanSingle();
			Assert.Equal(24, isis.Output.DibBitsPerPixel);
			Assert.Equal(827, isis.Output.DibWidth);
			Assert.Equal(2338, isis.Output.DibHeight);
		}

		[Fact]
		public void SettingsAreSavedAndLoaded()
		{
			LoadScanner();
			string file = Path.Combine(dir, "scanner.ini");
			Set(ScanSettingInfo.XResolution, 300);
			isis.Scanner.Setting.ScanSetting = ScanSettingInfo.PageSize;
			isis.Scanner.Setting.StringValue = "Legal";
			isis.Scanner.SaveSettings(file);
			isis.Scanner.Setting.StringValue = "A5";
			Set(ScanSettingInfo.XResolution, 75);

			isis.Scanner.LoadSettings(file);
			Assert.Equal(300, isis.Scanner.Setting.LongValue);
			isis.Scanner.Setting.ScanSetting = ScanSettingInfo.ImageLength;
			// The restored Legal page size brings back a 14-inch length.
			Assert.Equal(14.0, (double)isis.Scanner.Setting.RationalValue.Numerator / isis.Scanner.Setting.RationalValue.Denominator);

			File.WriteAllText(file, "[virtual]\nXResolution=301\n");
			Assert.Throws<ConfigFileException>(() => isis.Scanner.LoadSettings(file));
			isis.Scanner.Setting.ScanSetting = ScanSettingInfo.XResolution;
			Assert.Equal(300, isis.Scanner.Setting.LongValue);
			// A missing file fails with the same ConfigFileException.
			Assert.Throws<ConfigFileException>(() => isis.Scanner.LoadSettings(Path.Combine(dir, "none.ini")));
		}

		[Fact]
		public void ABatchOfThreePagesIsScannedToFiles()
		{
			LoadScanner();
			SetFeederSheets(3);
			ScanToFiles(FileTypeInfo.TiffG4, "##.tif");
			List<int> scanned = new List<int>();
			int feederEmpty = 0;
			isis.Scanned += delegate(object sender, ScannedEventArgs e) { scanned.Add(e.PageNumber); };
			// FeederEmpty reports the page count reached when the feeder ran out: 3 after three
			// sheets.
			isis.FeederEmpty += delegate(object sender, FeederEmptyEventArgs e) { feederEmpty = e.PageNumber; };
			isis.Scanner.ScanBatch();

			Assert.Equal(new[] { 1, 2, 3 }, scanned);
			Assert.Equal(3, feederEmpty);
			Assert.Equal(3, Directory.GetFiles(dir).Length);
			for (int i = 1; i <= 3; i++)
			{
				using (Bitmap page = new Bitmap(Path.Combine(dir, "page0" + i + ".tif")))
				{
					// 1700 × 2200 is 8.5 × 11 inches at 200 per inch.
					Assert.Equal(1700, page.Width);
					Assert.Equal(2200, page.Height);
				}
			}
		}

		[Fact]
		public void FeederEmptyCanGoOnAndCancelStops()
		{
			LoadScanner();
			SetFeederSheets(2);
			ScanToFiles(FileTypeInfo.TiffPackBits, "#.tif");
			// MultiplePages puts the whole batch into one file, so the schema yields only
			// page1.tif.
			isis.Output.MultiplePages = true;
			int refills = 0;
			// The first empty feeder finds refills at 0, so StopScan is false and 2 more sheets
			// are scanned; the second finds 1 and stops, giving the 4 frames checked below.
			isis.FeederEmpty += delegate(object sender, FeederEmptyEventArgs e) { e.StopScan = refills++ > 0; };
			isis.Scanner.ScanBatch();
			using (Image pages = Image.FromFile(Path.Combine(dir, "page1.tif")))
			{
				Assert.Equal(4, pages.GetFrameCount(FrameDimension.Page));
			}

			int scanned = 0;
			// Cancel is called inside the first Scanned event; ScanBatch then throws
			// CancelException before a second page is reported.
			isis.Scanned += delegate(object sender, ScannedEventArgs e) { if (++scanned == 1) isis.Scanner.Cancel(); };
			Assert.Throws<CancelException>(() => isis.Scanner.ScanBatch());
			Assert.Equal(1, scanned);
		}

		[Fact]
		public void FileTypesNeedTheirPixels()
		{
			LoadScanner();
			// 8-bit gray pixels don't fit bilevel TIFF G4, so the scan fails with
			// SaveTypeException.
			Set(ScanSettingInfo.BitsPerSample, 8);
			ScanToFiles(FileTypeInfo.TiffG4, "#.tif");
			Assert.Throws<SaveTypeException>(() => isis.Scanner.ScanSingle());
			// The 8-bit pixels remain, yet InvalidSchemaException is expected, so the schema
			// without # is judged before the file type.
			isis.Output.FileSchema = "page.tif";
			Assert.Throws<InvalidSchemaException>(() => isis.Scanner.ScanSingle());
			// Neither failed scan leaves a file behind.
			Assert.Empty(Directory.GetFiles(dir));
		}

		[Fact]
		public void AGrayPageIsWrittenToJpegAsScanned()
		{
			LoadScanner();
			// 100 per inch both ways gives 850 × 1100 for an 8.5 × 11-inch sheet.
			Set(ScanSettingInfo.XResolution, 100);
			Set(ScanSettingInfo.YResolution, 100);
			Set(ScanSettingInfo.BitsPerSample, 8);
			ScanToFiles(FileTypeInfo.JpegGray, "#.jpg");
			isis.Scanner.ScanSingle();
			using (Bitmap page = new Bitmap(Path.Combine(dir, "page1.jpg")))
			{
				Assert.Equal(new Size(850, 1100), page.Size);
				Assert.Equal(100, page.HorizontalResolution);
				// The flags are masked so only the gray color-space bit is compared; the pixel
				// check below uses a range because JPEG is lossy, and x = 822 lies just inside 850
				// - 25, the quarter inch from the right edge.
				Assert.Equal(ImageFlags.ColorSpaceGray, (ImageFlags)page.Flags & ImageFlags.ColorSpaceGray);
				// the right side of the frame, a quarter inch from the edge of the sheet
				Assert.InRange(page.GetPixel(822, 300).R, 0, 64);
			}
		}

		[Fact]
		public void OnePageIsScannedToABitmap()
		{
			LoadScanner();
			// CreateDib keeps the scan in memory for ToHdib and ToBitmap.
			isis.Output.CreateDib = true;
			isis.Scanner.ScanSingle();
			Assert.NotEqual(IntPtr.Zero, isis.Output.ToHdib());
			using (Bitmap page = isis.Output.ToBitmap())
			{
				Assert.Equal(1700, page.Width);
				Assert.Equal(2200, page.Height);
				// At 200 per inch a quarter inch is 50 pixels, so x = 51 falls on the frame and x
				// = 100, half an inch in, falls on white.
				Assert.Equal(200, page.HorizontalResolution);
				// the frame of the sheet is black at a quarter inch, the sheet white within
				Assert.Equal(Color.Black.ToArgb(), page.GetPixel(51, 1000).ToArgb());
				Assert.Equal(Color.White.ToArgb(), page.GetPixel(100, 1000).ToArgb());
			}
		}

		[Fact]
		public void TheDebugLogIsWritten()
		{
			string log = Path.Combine(dir, "debug.log");
			// Logging is switched on before LoadScanner so the driver load is recorded too.
			isis.DebugLogFile = log;
			isis.Debug = true;
			LoadScanner();
			isis.Scanner.ScanSingle();
			Assert.Equal(log, isis.DebugLogFile);
			string text = File.ReadAllText(log);
			Assert.Contains("driver virtual loaded", text);
			Assert.Contains("page 1: image 1, 1700 x 2200 pixels of 1 bits", text);
		}

		[Fact]
		public void AboutBoxIsShown()
		{
			string title = null;
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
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
			Assert.Equal("About DorreVik.WinForms.IsisXpress3", title);
		}

		[Fact]
		public void ScanningNeedsALoadedDriver()
		{
			// Without LoadDriver, ScanBatch throws number 10001 just as scanning one page does.
			ScannerLoadedException notLoaded = Assert.Throws<ScannerLoadedException>(() => isis.Scanner.ScanBatch());
			Assert.Equal(10001, notLoaded.Number);
			Assert.Contains("no scanner driver is loaded", notLoaded.Message);
			isis.Scanner.Name = "no such scanner";
			Assert.Throws<IsisDriverException>(() => isis.Scanner.LoadDriver());
			Assert.False(isis.Scanner.DriverLoaded);
		}
	}
}
