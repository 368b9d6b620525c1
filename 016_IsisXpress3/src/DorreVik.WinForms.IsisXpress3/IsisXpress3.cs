/*
 * Wraps a native scanning worker library as a WinForms component. The constructor loads the
 * worker, creates a workspace and a scan instance, and registers two callbacks. It then hands the
 * resulting instance handle to the Licensing, Scanner and Output wrappers, which all call the
 * worker with that same handle. Checked worker calls that return a nonzero status pass it to
 * ErrorHandler, which turns it into a typed exception. The worker reports through OnNotify, which
 * turns its message codes into the Scanning, Scanned, Progress and FeederEmpty events, and Dispose
 * releases the native side.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace DorreVik.WinForms.IsisXpress3
{
	/// <summary>
	/// Static classes that handles errors
	/// </summary>
	internal class ErrorHandler
	{
		/// <summary>
		/// Private, so the class is used only through its static method.
		/// </summary>
		private ErrorHandler()
		{
		}

		/// <summary>
		/// Never returns normally. It first fetches the worker's error text for this instance as an
		/// ANSI string, then throws the exception type chosen by errorNumber. The text is appended
		/// to the message in every case except 10016 and 10017. Codes with no case, such as 10011
		/// to 10013 or anything outside 10000 to 10017, reach the default branch.
		/// </summary>
		public static void HandleIsisError(int errorNumber, IntPtr ISISid)
		{
			string strError = "";
			IntPtr strPtr;
			WorkerImports.WrkrGetScanErrorString(ISISid, out strPtr);
			strError = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(strPtr);

			switch (errorNumber)
			{
			case 10000:
				throw new IsisDriverException(10000, "General ISIS driver error " + strError);

			case 10001:
				throw new ScannerLoadedException(10001, "No scanner is loaded " + strError);

			case 10002:
				throw new OutOfRangeException(10002, "Index out of range " + strError);

			case 10003:
				throw new StringTooLongException(10003, "String too long " + strError);

			case 10004:
				throw new OutOfMemoryException(10004, "Out of memory " + strError);

			case 10005:
				throw new InvalidSettingException(10005, "Invalid scanner setting " + strError);

			case 10006:
				throw new InvalidSchemaException(10006, "Invalid filename schema " + strError);

			case 10007:
				throw new SettingUnavailableException(10007, "Setting not available " + strError);

			case 10008:
				throw new ConfigFileException(10008, "Configuration File error " + strError);

			case 10009:
				throw new CancelException(10009, "Cancel performed " + strError);

			case 10010:
				throw new DibUnavailableException(10010, "No Dib available " + strError);

			case 10014:
				throw new SequenceException(10014, "Sequence error " + strError);

			case 10015:
				throw new SaveTypeException(10015, "Save type error " + strError);

			case 10016:
				throw new InvalidLicenseException(10016, "No license");


			case 10017:
				throw new GeneralIsisException(10017, "ISIS will not work on Windows 95");

			// Unmatched codes are thrown as 10100 with the original number in the text, formatted
			// with the invariant culture. For example, errorNumber 10012 gives "General ISIS error
			// --> 10012 " followed by the worker's text.
			default:
				System.Globalization.CultureInfo objCulture;
				objCulture = new System.Globalization.CultureInfo("");
				string strErrorNumber = errorNumber.ToString(objCulture);
				throw new GeneralIsisException(10100, "General ISIS error  --> " + strErrorNumber + " " + strError);
			}
		}
	}

	[System.Runtime.InteropServices.ComVisible(true)]
	[ToolboxBitmap(typeof(IsisXpress), "IsisXpress.ico")]
	public class IsisXpress : System.ComponentModel.Component
	{
		#region Events

		public delegate void ScanningEventHandler(object sender, ScanningEventArgs e);
		public delegate void ScannedEventHandler(object sender, ScannedEventArgs e);
		public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
		public delegate void FeederEmptyEventHandler(object sender, FeederEmptyEventArgs e);

		#endregion
        
		/// <summary>
		/// Base for the worker's notification codes; the four codes OnNotify recognises are this
		/// value plus 256 to 259.
		/// </summary>
		const int WM_PEGASUS = 30069;
		const int WM_FEEDEREMPTY = WM_PEGASUS + 256;
		const int WM_SCANSTATUS = WM_PEGASUS + 257;
		const int WM_BEFORESCAN = WM_PEGASUS + 258;
		const int WM_AFTERSCAN = WM_PEGASUS + 259;
		/// <summary>
		/// Passed unchanged as the last argument when registering both callbacks.
		/// </summary>
		const int USELESS_PARAM = 17;

		private Scanner lclScanner ;
		private Output lclOutput ;
		private Licensing lclLicensing ;
		/// <summary>
		/// Scan instance handle shared with Licensing, Scanner and Output. Dispose sets it to zero
		/// so that a later Dispose skips the destroy calls.
		/// </summary>
		private IntPtr ISISid ;
		private IntPtr pISISid ;
		private IntPtr pPEGid ;
		/// <summary>
		/// Kept in fields so the delegates handed to the worker stay referenced, and are not
		/// garbage collected, while this component lives.
		/// </summary>
		internal WorkerImports.NotifyProc ptrNotifyProc ;
		internal WorkerImports.DesignRunProc ptrDesignRun ;
		/// <summary>
		/// Workspace handle needed by WrkrScanInit, SetDesignRun, WrkrScanInit2 and
		/// WrkrWorkspaceDestroy.
		/// </summary>
		private IntPtr workSpaceId;


		#region constructors / destructors
        
		/// <summary>
		/// The worker library is loaded before any call into it, and the workspace is created
		/// before WrkrScanInit because its handle is an argument there. A nonzero status at any
		/// checked step makes HandleIsisError throw, so construction stops and the three wrappers
		/// are not created.
		/// </summary>
		public IsisXpress()
		{
			System.Int32 errQuery;
			WorkerImports wrkrImports = new WorkerImports();

			System.Int32 esRunMode;

			//load the embedded dll if it is needed
            WorkerImports.LoadWorkerDllFromResource();

			//see if we are in design mode
			if (DesignMode)
			{
				// Run mode given to WrkrScanInit: 0 while DesignMode is true, 1 otherwise.
				esRunMode = 0;
			}
			else
			{
				esRunMode = 1;
			}
                        
			//inialize the ISISid and the multiple instance pointer
			WorkerImports.WrkrWorkspaceInit(out workSpaceId, "ISISXpress3");

			errQuery = WorkerImports.WrkrScanInit(out pISISid, esRunMode, workSpaceId);

			
			// Assigned before the status check so HandleIsisError can fetch the error text for
			// this very instance.
			ISISid = pISISid;
			if (errQuery != 0)
			   ErrorHandler.HandleIsisError(errQuery, ISISid);
            
			//create the strong typed, proprietary notification callback function
			ptrNotifyProc = new WorkerImports.NotifyProc(OnNotify);
            
			//set the notification callback
			//events are raised from OnNotify as the worker dll fires them

			errQuery = WorkerImports.WrkrScanSetNotify(ISISid, 
				ptrNotifyProc, USELESS_PARAM);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError(errQuery, ISISid);
            
			//create the strong typed callback function and register it
			//the design mode callback allows for control when using acquire for single instance
			//returns true only when in design mode
			ptrDesignRun = new WorkerImports.DesignRunProc(OnDesignRun);
			WorkerImports.SetDesignRun(workSpaceId,  ptrDesignRun, USELESS_PARAM);

			// Fills pPEGid; a failure here is still reported through ISISid.
			errQuery = WorkerImports.WrkrScanInit2(workSpaceId, out pPEGid);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError(errQuery, ISISid);
            

			//instantiate the property constructs
			//these objects invoke methods and properties directly on the worker dll
			lclLicensing = new Licensing(ISISid);
			// All three wrappers get the same instance handle.
			lclScanner = new Scanner(ISISid);
			lclOutput = new Output(ISISid);
		}
    
		/// <summary>
		/// On the finalizer path Dispose(false) still releases the native instance, but a destroy
		/// failure does not throw.
		/// </summary>
		~IsisXpress() 
		{
			Dispose(false);
		}

		/// <summary>
		/// Destroys the scan instance and then its workspace only while ISISid is nonzero, then
		/// zeroes ISISid so a repeated call skips both. A failed destroy throws only when disposing
		/// is true. The worker library is unloaded on every call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			int errQuery = 0;
        
			base.Dispose(disposing);

			if (ISISid != IntPtr.Zero) 
			{
				errQuery = WorkerImports.WrkrScanDestroy(ISISid);
				if (errQuery != 0 && disposing)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				ISISid = IntPtr.Zero;

				errQuery = WorkerImports.WrkrWorkspaceDestroy(workSpaceId);

			}

			WorkerImports.UnloadWorkerDll();
		}


		#endregion

		#region events
		[Category("IsisXpress")]
		public event ScanningEventHandler Scanning;
		[Category("IsisXpress")]
		public event ScannedEventHandler Scanned;
		[Category("IsisXpress")]
		public event ProgressEventHandler Progress;
		[Category("IsisXpress")]
		public event FeederEmptyEventHandler FeederEmpty;
		#endregion

		#region events callbacks
        
		/// <summary>
		/// Callback registered through SetDesignRun; it answers with the component's DesignMode,
		/// which is true at design time and false at run time.
		/// </summary>
		private bool OnDesignRun(IntPtr dwID)
		{
			//only run the drivers if NOT in Design mode so that you can control start up when using 
			// acquire for a single instance

			if (DesignMode)
				return true;
			else
				return false;
		}



		/// <summary>
		/// OnNotify delegate
		/// </summary>
		private int OnNotify(IntPtr dwID, int dwMsg, int dwData)
		{  

			// dwMsg selects the event and dwData carries its page number or percentage. The result
			// is 0 except for an empty feeder, where 1 is returned if no FeederEmpty handler is
			// attached or if the handler leaves StopScan true.
			switch ( dwMsg)
			{
				case WM_FEEDEREMPTY :
					if (FeederEmpty != null)
					{
						FeederEmptyEventArgs feederEmptyEventArgs = new FeederEmptyEventArgs();

						feederEmptyEventArgs.PageNumber = dwData;
						// StopScan starts true. A handler that sets it to false makes this case
						// break, so the method returns 0 instead of 1.
						feederEmptyEventArgs.StopScan = true;
						FeederEmpty(this, feederEmptyEventArgs);

						if (feederEmptyEventArgs.StopScan)
							return 1;
					}
					else
						return 1;
					break;

				case WM_SCANSTATUS :
					if (Progress != null)
					{
						ProgressEventArgs progressEventArgs = new ProgressEventArgs();
						// dwData is passed through unchanged as the percentage.
						progressEventArgs.Percent = dwData;
						Progress(this, progressEventArgs);
					}
					break;
				case WM_BEFORESCAN :
					if (Scanning != null)
					{
						ScanningEventArgs scanningEventArgs = new ScanningEventArgs();
						scanningEventArgs.PageNumber = dwData;
						Scanning(this, scanningEventArgs);
					}
					break;
				case WM_AFTERSCAN :
					if (Scanned != null)
					{
						ScannedEventArgs scannedEventArgs = new ScannedEventArgs();
						scannedEventArgs.PageNumber = dwData;
						Scanned(this, scannedEventArgs);
					}
					break;
				// Unrecognised message codes raise nothing and are answered with 0.
				default:
					break;
			} //switch

			return 0;

		}
        
		#endregion


		#region methods

		/// <summary>
		/// Shows the about dialog modally and blocks until it is closed.
		/// </summary>
		[Category("IsisXpress")]
		public void AboutBox()
		{
			System.Windows.Forms.Form objAboutBox;
			objAboutBox = new DorreVik.WinForms.Common.AboutBox();
			objAboutBox.ShowDialog();
		}

		#endregion

		#region Properties

        #region Debug Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.String DebugLogFile
		{

			// The path is read as UTF-16 with PtrToStringUni, unlike the ANSI strings the other
			// getters read.
			get
			{
				System.String strDebugLogFile = "";
				IntPtr	ptrString ;
				System.Int32 errQuery;
        
				errQuery = WorkerImports.WrkrGetDebugLogFile(ISISid, out ptrString);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				strDebugLogFile = System.Runtime.InteropServices.Marshal.PtrToStringUni(ptrString);
				return strDebugLogFile;
			}
			set
			{
				System.Int32 errQuery;
        
				errQuery = WorkerImports.WrkrSetDebugLogFile(ISISid, value);
				if ( errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Boolean Debug
		{
			get
			{
				System.Int32 errQuery;
				System.Boolean pbIsisDebugOutput;
        
				errQuery = WorkerImports.WrkrGetDebug(ISISid, out pbIsisDebugOutput);
				if ( errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				return pbIsisDebugOutput;
			}
			set
			{
				System.Int32 errQuery = WorkerImports.WrkrPutDebug (ISISid, value );
				if ( errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}

		/// <summary>
		/// The worker's integer is cast to ErrorLevelInfo without validation, so a value with no
		/// matching member still comes back as that number.
		/// </summary>
		[Browsable(true)]
		public ErrorLevelInfo ErrorLevel
		{
			get
			{
				System.Int32 errQuery, pEsErrorLevel;

				errQuery = WorkerImports.WrkrGetErrorLevel(ISISid, out pEsErrorLevel);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError (errQuery, ISISid);

				return (ErrorLevelInfo)pEsErrorLevel;
			}
			set
			{
				System.Int32 errQuery;

				errQuery = WorkerImports.WrkrPutErrorLevel(ISISid, (int)value);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}
        
        #endregion

		#region Property Accessors
		/// <summary>
		/// These return the same wrapper instances the constructor created, each bound to the
		/// shared instance handle.
		/// </summary>
		[Browsable(false)]
		public Scanner Scanner
		{
			get { 
				    return lclScanner;
			    }
		}

		[Browsable(false)]
		public Output Output
		{
			get { 
				    return lclOutput;
			    }
		}

		[Browsable(false)]
		public Licensing Licensing
		{
			get { 
				    return lclLicensing;
			    }
		}
		#endregion

		#endregion
	}

	#region Event Handler Args Classes

	/// <summary>
	/// Filled by OnNotify for the before-scan message; PageNumber is that message's dwData.
	/// </summary>
	public class ScanningEventArgs : System.EventArgs
	{
		private System.Int32 lclPageNumber;

		#region Properties

		public System.Int32 PageNumber
		{
			get { return lclPageNumber; }
			set { lclPageNumber = value; }
		}

		#endregion
	}

	/// <summary>
	/// Filled by OnNotify for the after-scan message; PageNumber is that message's dwData.
	/// </summary>
	public class ScannedEventArgs : System.EventArgs
	{
		private System.Int32 lclPageNumber;

		#region Properties

		public System.Int32 PageNumber
		{
			get { return lclPageNumber; }
			set { lclPageNumber = value; }
		}
		#endregion
	}

	/// <summary>
	/// Filled by OnNotify for the scan status message.
	/// </summary>
	public class ProgressEventArgs : System.EventArgs
	{
		private System.Int32 lclPercent;

		#region Properties

		public System.Int32 Percent
		{
			get { return lclPercent; }
			set { lclPercent = value; }
		}
		#endregion
	}

	/// <summary>
	/// OnNotify presets StopScan to true and reads it back after the handlers run; false makes
	/// OnNotify return 0 instead of 1.
	/// </summary>
	public class FeederEmptyEventArgs : System.EventArgs
	{
		private System.Int32 lclPageNumber;
		private System.Boolean lclStopScan;

		#region Properties

		public System.Int32 PageNumber
		{
			get { return lclPageNumber; }
			set { lclPageNumber = value; }
		}

		public System.Boolean StopScan
		{
			get { return lclStopScan; }
			set { lclStopScan = value; }
		}

		#endregion
	}


	#endregion
}
