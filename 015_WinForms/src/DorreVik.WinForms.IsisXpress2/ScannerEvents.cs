namespace DorreVik.WinForms.IsisXpress2 
{
	using System;

	/// <summary>
	/// ScanningEventArgs derives from System.EventArgs and returns an int
	/// for PageNumber
	/// </summary>
	public class ScanningEventArgs : EventArgs
	{
		/// <summary>
		/// PageNumber stays 0 until the code raising the event sets it.
		/// </summary>
		private int  lclPageNumber;

		public int PageNumber
		{
			get 
			{
				return lclPageNumber;
			}
			set 
			{
				lclPageNumber = value;
			}
		}
    }

	/// <summary>
	/// ScannedEventArgs derives from System.EventArgs and returns an int
	/// for PageNumber
	/// </summary>
	public class ScannedEventArgs : EventArgs 
	{

		private int lclPageNumber;

		public int PageNumber
		{
			get 
			{
				return lclPageNumber;
			}
			set 
			{
				lclPageNumber = value;
			}
		}
    }

	/// <summary>
	/// ProgressEventArgs derives from System.EventArgs and returns an int
	/// for Percent
	/// </summary>
	public class ProgressEventArgs : EventArgs 
	{
		/// <summary>
		/// Percent is stored as given; no 0 to 100 range is enforced here.
		/// </summary>
		private int lclPercent;
		
		public int Percent
		{
			get 
			{
				return lclPercent;
			}
			set 
			{
				lclPercent = value;
			}
		}
	}

	/// <summary>
	/// FeederEmptyEventArgs derives from System.EventArgs and returns an int
	/// for PageNumber and a bool for whether to stop the scanning process
	/// </summary>
	public class FeederEmptyEventArgs : EventArgs
	{
		
		private int lclPageNumber;
		/// <summary>
		/// StopScan is the one value a handler can write back through these args; it stays false
		/// unless a handler sets it.
		/// </summary>
		private bool lclStopScan;

		public int PageNumber
		{
			get 
			{
				return lclPageNumber;
			}
			set 
			{
				lclPageNumber = value;
			}
		}

		public bool StopScan
		{
			get 
			{
				return lclStopScan;
			}
			set 
			{
				lclStopScan = value;
			}
		}
	}
}
