namespace DorreVik.WinForms.IsisXpress2
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using DorreVik.WinForms.Common;
	
	/// <summary>
	/// IsisXpress.cs
	/// This component drives ISIS scanners and delivers the scanned
	/// pages as files or DIBs.
	/// </summary>
	[ToolboxBitmap(typeof(IsisXpress),"IsisXpress.ico")]
	[ComVisible(true)]
	public class IsisXpress : Component 
	{
		private Scanner lclScanner;
		private Output lclOutput;		
		private Licensing lclLicensing;
		private const int WM_PEGASUS		= 0x7575;
		/// <summary>
		/// The worker passes these message codes to OnNotify as dwMsg, so they must match its
		/// values. Any code not in the switch returns 0.
		/// </summary>
		private const int WM_FEEDEREMPTY	= 0x7675;
		private const int WM_SCANSTATUS		= 0x7676;
		private const int WM_BEFORESCAN		= 0x7677;
		private const int WM_AFTERSCAN		= 0x7678;
		private const int USELESS_PARAM		= 0x11;
		// isisxpress's individual instance id, this id internally is passed to the 
		// Worker layer.
		private int ISISid = 0;
		/// <summary>
		/// This is the native handle from WrkrScanInit. ISISid is its int form, and that is what
		/// every worker call takes.
		/// </summary>
		private IntPtr pISISid;
		private IntPtr pPEGid;

		/// <summary>
		/// The delegate is kept in a field so it is not garbage collected while native code can
		/// still call it. The same holds for ptrDesignRun.
		/// </summary>
		internal WorkerImports.NotifyProc ptrNotifyProc;
		internal WorkerImports.DesignRunProc ptrDesignRun;
		public delegate void ScanningEventHandler(object sender, ScanningEventArgs e);
		public delegate void ScannedEventHandler(object sender, ScannedEventArgs e);
		public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
		public delegate void FeederEmptyEventHandler(object sender, FeederEmptyEventArgs e);
		[Category("IsisXpress")]
		public event ScanningEventHandler Scanning;
		[Category("IsisXpress")]
		public event ScannedEventHandler Scanned;
		[Category("IsisXpress")]
		public event ProgressEventHandler Progress;
		[Category("IsisXpress")]
		public event FeederEmptyEventHandler FeederEmpty;

		/// <summary>
		/// Constructor
		/// </summary>
		public IsisXpress()
		{
			WorkerImports workerImports = new WorkerImports();

			//Load Worker DLL from Embedded Resource
			WorkerImports.LoadWorkerDllFromResource();

			// call WrkrScanInit to create a disposable resource object
			int resultCode;
			// The worker takes 0 for design mode and 1 for run mode, the reverse of a bool-to-int
			// mapping.
			int designMode;
			if(this.DesignMode)
			{
				designMode = 0;
			}
			else
			{
				designMode = 1;
			}
			resultCode = WorkerImports.WrkrScanInit(out this.pISISid, designMode);
			// Licensing, Scanner and Output receive this id at construction and keep it.
			ISISid = (System.Int32)this.pISISid;

			// A nonzero result is an ISIS error code, and 0 means success.
			if (0 != resultCode)
			{
				ErrorHandler.HandleIsisError(resultCode, ISISid);
			}

			// setup the notify proc callback function 
			// save a reference to it in a field
			ptrNotifyProc = new WorkerImports.NotifyProc(this.OnNotify);

			// WrkrScanSetNotify, set a callback for this.OnNotify
			resultCode = WorkerImports.WrkrScanSetNotify(ISISid, ptrNotifyProc, USELESS_PARAM);
			
			if (0 != resultCode)
			{
				ErrorHandler.HandleIsisError(resultCode, ISISid);
			}

			//WrkrScanDesignRun, setup a callback function for the DesignMode behavior
			ptrDesignRun = new WorkerImports.DesignRunProc(this.OnDesignRun);
			WorkerImports.SetDesignRun(ISISid, ptrDesignRun, USELESS_PARAM);

			// call WrkrScanInit2 to get the peg handle, which is a IntPtr
			resultCode = WorkerImports.WrkrScanInit2(ISISid, out this.pPEGid);
			if (0 != resultCode)
			{
				ErrorHandler.HandleIsisError(resultCode, ISISid);
			}

			// setup our license class	
			this.lclLicensing = new Licensing(ISISid);

			// setup our Scanner class
			this.lclScanner = new Scanner(ISISid);

			// setup our Output class
			this.lclOutput = new Output(ISISid);
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~IsisXpress()
		{
			//call dispose
			Dispose(false);
		}
		
		/// <summary>
		/// Handles the garbage collection
		/// </summary>
		/// <param name="disposing">Garbage collect status</param>
		protected override void Dispose( bool disposing )
		{
			int resultCode = 0;

			base.Dispose( disposing );
			
			//destroy the native instance
			if (ISISid != 0)
			{
				// ISISid is set to 0 afterwards, so a repeated Dispose does not destroy the native
				// instance twice.
				resultCode = WorkerImports.WrkrScanDestroy(ISISid);
			
				// Errors are only reported on an explicit Dispose. From the finalizer (disposing
				// false) they are dropped, because an exception on the finalizer thread would end
				// the process.
				if (resultCode != 0 && disposing)
				{
					//if the call doesn't go true then collect and isolate the error
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				//reinitialize to zero
				ISISid = 0;
			}

			// This runs on every Dispose call, even when no native instance was left to destroy.
			WorkerImports.UnloadWorkerDll();
		}

		/// <summary>
		/// OnDesignRun performs the WrkrDesignRun callback that reports
		/// whether the control is in design mode
		/// </summary>
		/// <param name="dwID">control unique ID</param>
		/// <returns>Notes whether the DesignMode for the control is true or false</returns>
		private bool OnDesignRun(int dwID)
		{
			if(this.DesignMode)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// The return value goes back to the worker. Only WM_FEEDEREMPTY can return 1, which stops
		/// the scan, and every other path returns 0. dwID is not read.
		/// </summary>
		private int OnNotify(int dwID, int dwMsg, int dwData)
		{
			switch(dwMsg)
			{
				//WM_FEEDEREMPTY
				//This message is sent by the library
				//when the feeder has no more pages;
				//returning 1 stops the scan
				case WM_FEEDEREMPTY:
					if(this.FeederEmpty != null)
					{
						FeederEmptyEventArgs feederEmptyEventArgs = new FeederEmptyEventArgs();
						feederEmptyEventArgs.PageNumber = dwData;
						// Defaults to true, so the scan stops unless a handler sets StopScan to
						// false.
						feederEmptyEventArgs.StopScan = true;
						FeederEmpty(this, feederEmptyEventArgs);

						if (feederEmptyEventArgs.StopScan)
						{
							return 1;
						}
					} //end if FeederEmpty is not null
					else
					{
						// With no FeederEmpty handler the scan always stops.
						return 1;
					}
					// Reached only when a handler cleared StopScan; returning 0 lets the scan
					// continue.
					break;

				//WM_SCANSTATUS
				//reports the percent complete for the
				//current scan
				case WM_SCANSTATUS:
					if(this.Progress != null)
					{
						ProgressEventArgs progressEventArgs = new ProgressEventArgs();
						// For this message dwData is a percentage, while for the other messages it
						// is a page number.
						progressEventArgs.Percent = dwData;
						Progress(this, progressEventArgs);
					}
					break;

				case WM_BEFORESCAN:
					if(this.Scanning != null)
					{
						ScanningEventArgs scanningEventArgs = new ScanningEventArgs();
						scanningEventArgs.PageNumber = dwData;
						Scanning(this, scanningEventArgs);
					}
					break;
				
				case WM_AFTERSCAN:
					if(this.Scanned != null)
					{
						ScannedEventArgs scannedEventArgs = new ScannedEventArgs();	
						scannedEventArgs.PageNumber = dwData;
						Scanned(this, scannedEventArgs);
					}
					break;
			//end switch
			}
			return 0;
		}

		/// <summary>
		/// Method that displays the version inquiry dialog.
		/// </summary>
		[Category("IsisXpress")]
		public void AboutBox()
		{
			DorreVik.WinForms.Common.AboutBox about = new DorreVik.WinForms.Common.AboutBox();
			about.ShowDialog();
		}

		/// <summary>
		/// Property setting is Boolean to indicate if you wish to write out a debug file.
		/// </summary>
		[Browsable(true)]
		public bool Debug
		{
			set 
			{
				int resultCode = WorkerImports.WrkrPutDebug(ISISid, value);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			get
			{
				bool lclDebug;
				int resultCode;

				resultCode = WorkerImports.WrkrGetDebug(ISISid, out lclDebug);
				if(0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
				return lclDebug;
			}
		}

		/// <summary>
		/// Property is used to set the level of error messages that the integration should provide
		/// </summary>
		/// <param>ErrorLevelInfo type of ErrorLevel</param>
		/// <returns>ErrorLevelInfo type</returns>
		[Browsable(true)]
		public ErrorLevelInfo ErrorLevel
		{
			set 
			{
				// The enum value is passed as its int, so the worker must accept 0 to 2.
				int resultCode = WorkerImports.WrkrPutErrorLevel(ISISid, (int) value);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			get
			{
				int iLevel;
				int resultCode;

				resultCode = WorkerImports.WrkrGetErrorLevel(ISISid, out iLevel);
				if(0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				// A level outside 0 to 2 becomes an unnamed enum value rather than an error.
				return (ErrorLevelInfo) iLevel;
			}
		}

		/// <summary>
		/// Scanner object accessor property
		/// </summary>
		[Browsable(false)]
		public Scanner Scanner
		{
			get
			{
				// The same instance is returned on every call; it is created once in the
				// constructor.
				return lclScanner;
			}
		}

		/// <summary>
		/// Output object accessor property
		/// </summary>
		[Browsable(false)]
		public Output Output
		{
			get 
			{
				return lclOutput;
			}
		}

		/// <summary>
		/// Licensing object accessor property
		/// </summary>
		[Browsable(false)]
		public Licensing Licensing
		{
			get
			{
				return lclLicensing;
			}
		}
	}
}
