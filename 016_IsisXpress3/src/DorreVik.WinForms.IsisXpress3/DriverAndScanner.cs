using System;
using System.Collections;

namespace DorreVik.WinForms.IsisXpress3
{
	/// <summary>
	/// An installed ISIS driver and the scanner model it drives (Scanner.GetDriversAndScannerModels)
	/// </summary>
	public class DriverAndScanner
	{
		private System.String lclDriverName;
		private System.String lclScannerModel;

		#region Properties

		public System.String DriverName
		{
			get { return lclDriverName; }
			set { lclDriverName = value; }
		}

		public System.String ScannerModel
		{
			get { return lclScannerModel; }
			set { lclScannerModel = value; }
		}

		#endregion
	}

	/// <summary>
	/// The installed ISIS drivers and their scanner models
	/// </summary>
	public class DriverAndScannerList : CollectionBase
	{
		/// <summary>
		/// Returns the new item's index. Duplicates are kept, while CollectionBase's default
		/// validation rejects null.
		/// </summary>
		public int Add(DriverAndScanner driverAndScanner)
		{
			return List.Add(driverAndScanner);
		}

		/// <summary>
		/// Read-only. An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
		/// </summary>
		public DriverAndScanner this[int index]
		{
			get { return (DriverAndScanner)List[index]; }
		}
	}
}
