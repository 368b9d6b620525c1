using System;
using DorreVik.WinForms.IsisXpress3;

namespace Examples
{
	/// <summary>
	/// Scans 3 pages from the feeder of the virtual ISIS scanner into TIFF files page001.tif ... in a folder:
	/// Examples.exe IsisXpress &lt;folder&gt;
	/// </summary>
	public static class IsisXpress
	{
		// the virtual scanner's advanced setting: sheets in the feeder
		const int FeederSheets = 0x8011;

		public static void Run(string[] args)
		{
			using (DorreVik.WinForms.IsisXpress3.IsisXpress isis = new DorreVik.WinForms.IsisXpress3.IsisXpress())
			{
				DriverAndScannerList drivers;
				isis.Scanner.GetDriversAndScannerModels(out drivers);
				isis.Scanner.Name = drivers[0].DriverName;
				isis.Scanner.LoadDriver();
				Console.WriteLine("scanner " + drivers[0].ScannerModel + " (driver " + drivers[0].DriverName + ")");

				isis.Scanner.Setting.ScanSetting = ScanSettingInfo.AdvancedTag;
				isis.Scanner.Setting.Advanced = FeederSheets;
				isis.Scanner.Setting.LongValue = 3;
				isis.Scanner.Setting.ScanSetting = ScanSettingInfo.XResolution;
				isis.Scanner.Setting.LongValue = 150;

				isis.Output.CreateFiles = true;
				isis.Output.FileType = FileTypeInfo.TiffG4;
				isis.Output.Directory = args[0];
				isis.Output.Root = "page";
				isis.Output.FileSchema = "###.tif";
				isis.Output.UseSchema = true;
				isis.Scanned += delegate(object sender, ScannedEventArgs e)
				{
					Console.WriteLine("scanned page " + e.PageNumber);
				};
				isis.Scanner.ScanBatch();
			}
		}
	}
}
