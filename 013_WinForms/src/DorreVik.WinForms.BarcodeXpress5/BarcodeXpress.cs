namespace DorreVik.WinForms.BarcodeXpress5
{
    using System;
    using System.Globalization;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;

    #region Error Handler Class
    ///<summary>
    /// Internal class that handles the barcode errors
    ///</summary>
	internal class ErrorHandler
	{
		private ErrorHandler()
		{
		}

        /// <summary>
        /// This method never returns, because every case throws, so callers invoke it only for a
        /// nonzero result. Codes 9000 to 9015 and 9100 to 9106 with a case of their own get a
        /// subclass. Any other code, including gaps in those ranges, throws the base
        /// BarcodeException.
        /// </summary>
        public static void HandleBarcodeError(int errorNumber)
		{
			switch (errorNumber)
			{
				case 9000:
					throw new OutOfMemoryException(errorNumber, "Out of Memory");
				case 9001:
					throw new InvalidParameterException(errorNumber, "Invalid Parameter");
				case 9002:
					throw new ParameterOutOfRangeException(errorNumber, "Parameter out of range");
				case 9003:
					throw new InvalidBitmapException(errorNumber, "Invalid bitmap");
				case 9004:
					throw new UnableReadBitmapException(errorNumber, "Unable to read bitmap");
				case 9005:
					throw new UnsupportBarcodeTypeException(errorNumber, "Unsupported barcode type");
				case 9006:
					throw new InvalidIndexException(errorNumber, "Invalid index");
				case 9007:
					throw new InvalidBarcodeValueException(errorNumber, "Invalid Barcode value set");
				case 9008:
					throw new InsufficientWidthException(errorNumber, "Insufficient Barcode width");
				case 9009:
					throw new InsufficientHeightException(errorNumber, "Insufficient Barcode height");
				case 9010:
					throw new UnableCreateUPCEException(errorNumber, "Unable to create UPC-E Barcode");
				case 9011:
					throw new InvalidLicenseException(errorNumber, "Invalid license");
				case 9012:
					throw new TimeoutErrorException(errorNumber, "Timeout Error");
				case 9013:
					throw new ImageNotAvailableException(errorNumber, "Image not available");
				case 9014:
					throw new InternalErrorException(errorNumber, "Internal Error");
				case 9015:
					throw new InvalidAreaException(errorNumber, "Area is outside required range");
					//pdf417 specific error codes

				case 9100:
					throw new PDF417EncodingException(errorNumber, "PDF417 encoding error");
				case 9101:
					throw new RowCountException(errorNumber, "Invalid row count for the barcode type");
				case 9102:
					throw new ColumnCountException(errorNumber, "Invalid column count for the barcode type");
				case 9104:
					throw new LargeDataSizeException(errorNumber, "Barcode data too large for the barcode symbol size");
				case 9105:
					throw new InvalidErrorCorrectionLevelException(errorNumber, "Error correction level is invalid");
				case 9106:
					throw new ErrorCorrectionLevelTooHighException(errorNumber, "Error correction level is too high, will not fit in barcode symbol with the data");
				default:
					// The invariant culture keeps the number free of culture-specific formatting.
					// For example, code 9200 gives "General Barcode error  --> 9200".
					CultureInfo ci = new CultureInfo("");
					string errNumber = errorNumber.ToString(ci);
					throw new BarcodeException(errorNumber, "General Barcode error  --> " + errNumber);


			}
		}
	}
	#endregion Error Handler
	#region Barcode xPress Class (Main Component Class)

    ///<summary>
    /// Represents the Barcode xPress component. Provides encoding and decoding 
    /// functions for the following barcode symbologies: UPC-A/E, EAN/JAN, Code 39, 
    /// ITF, Codabar, 2-digit and 5-digit supplemental, Code 128,  PDF417, Code 93, 
    /// Datamatrix, Maxicode, Postnet, Aztec, QRCode, Microqr, and RSS.
    ///</summary>
    [ToolboxBitmap(typeof(BarcodeXpress),"barcode_5_32bit_16.ico")]
	public class BarcodeXpress : System.ComponentModel.Component
	{
		private const int USELESS_PARAM = 17;
		private bool disposed;
        public Writer writer;
        public Reader reader;
        private Licensing licensing;
		internal System.IntPtr BarcodeId;
		private System.IntPtr PegLicenseId;
        private System.IntPtr pBarcodeId;
        private IntPtr WorkspaceId;
        internal WorkerImports.DesignRunProc ptrDesignRun;

        ///<summary>
        /// BarcodeXpress Constructor
        ///</summary>
        ///<returns>
        /// The function returns an instance of BarcodeXpress
        ///</returns>
        ///<remarks>
        /// The constructor will unpack the worker DLL if it is embedded into the project,
        /// and will instantiate a new workspace and a new barcode instance. If any errors
        /// occur during constructor creation, an exception will be thrown.
        ///</remarks>
		public BarcodeXpress()
		{
			//barcode dll
			int barRes = 0;
			// The worker DLL must be loaded before any of the worker calls below.
			WorkerImports.LoadWorkerDllFromResource();
			
			int rtFlag;
			// The flag is 0 in design mode and 1 otherwise. It is passed to WorkerSetRunTime
			// below.
			if(DesignMode)
				rtFlag = 0;
			else
				rtFlag = 1;

            // Order matters here. The workspace comes first, the barcode instance is created
            // inside it, and the run-time flag and license setup need both handles.
            barRes = WorkerImports.WorkerInitialize(out WorkspaceId,"BarcodeXpress5");
            if (barRes != 0)
            {
                ErrorHandler.HandleBarcodeError(barRes);
            }

            barRes = WorkerImports.WorkerInitializeBarcode(WorkspaceId,out pBarcodeId);
            // Stored before the error check. If the constructor throws, the finalizer still runs
            // Dispose(false) and destroys whatever handle was returned.
            BarcodeId = pBarcodeId;
			if(barRes != 0)
			{
				ErrorHandler.HandleBarcodeError(barRes);
			}

			barRes = WorkerImports.WorkerSetRunTime(BarcodeId, rtFlag);
			if(barRes != 0)
			{
				ErrorHandler.HandleBarcodeError(barRes);
			}

			//handling design time mode
            ptrDesignRun = new WorkerImports.DesignRunProc(this.OnDesignRun);
            // Kept in ptrDesignRun so the delegate stays reachable as long as this object. A
            // delegate passed only to native code can be collected while the worker still calls
            // it.
            WorkerImports.SetDesignRun(WorkspaceId, this.ptrDesignRun, USELESS_PARAM);

			barRes = WorkerImports.WorkerInitialize2(WorkspaceId,out PegLicenseId);
			if(barRes != 0)
			{
				ErrorHandler.HandleBarcodeError(barRes);
			}

			// The sub-objects are built last, once BarcodeId is valid. Licensing and Reader keep a
			// copy of the handle value.
			licensing = new Licensing(BarcodeId);
            writer = new Writer(this);
			reader = new Reader(BarcodeId);
		}
		~BarcodeXpress()
		{
			// On the finalizer path only unmanaged resources are released, because managed objects
			// such as writer may already be finalized.
			Dispose(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (!disposed)
			{
				try 
				{
					if(disposing)
					{
						if (writer != null)
						{
							writer.Dispose();
							writer = null;
						}
					}

					if (this.BarcodeId != IntPtr.Zero)
					{
						int barRes = 0;

						barRes = WorkerImports.WorkerDestroyBarcode(BarcodeId);
						BarcodeId = IntPtr.Zero;
						// Worker errors are raised only when disposing. The finalizer path never
						// throws for a worker result.
						if(barRes != 0 && disposing)
						{
							ErrorHandler.HandleBarcodeError(barRes); 
						}

                        // The workspace is destroyed only inside this branch, so it is released
                        // only when a barcode instance exists.
                        barRes = WorkerImports.WorkerDestroyWorkspace(this.WorkspaceId);
                        if (barRes != 0 && disposing)
                        {
                            ErrorHandler.HandleBarcodeError(barRes);
                        }
                    }

					// Runs on both paths, after the handles are gone.
					WorkerImports.UnloadWorkerDll();
				} 
				finally 
				{
					// Placed in finally so base disposal and the disposed flag happen even when an
					// error above throws. A second Dispose call then does nothing.
					base.Dispose(disposing);
					disposed = true;
				}
				//unmanaged
				GC.KeepAlive(this);
			}
		}

		#region release methods

        ///<summary>
        /// The AboutBox method displays the About dialog box.
        ///</summary>
		[Category("BarcodeXpress")]
        public void AboutBox()
		{
			// Starts as null so the finally block disposes the box only if construction succeeded.
			DorreVik.WinForms.Common.AboutBox box = null;
			try
			{
                box = new DorreVik.WinForms.Common.AboutBox();
				box.ShowDialog();
			}
			finally
			{
				if(box != null )
				{
					box.Dispose();
				}
			}
		}

        ///<summary>
        /// The Debug property indicates whether or not debug logging will be written.
        ///</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)] 
		public bool Debug
		{
			get 
			{
				int barRes = 0;
				int out_ = 0;
				barRes = WorkerImports.WorkerGetDebug(BarcodeId, out out_);
				if(barRes != 0)
				{
					ErrorHandler.HandleBarcodeError(barRes);
				}
				// Any nonzero worker value reads as true.
				return Convert.ToBoolean(out_);
			}
			set 
			{
				int barRes = 0;
				// True goes to the worker as 1 and false as 0.
				barRes = WorkerImports.WorkerSetDebug(BarcodeId,Convert.ToInt32(value));
				if(barRes != 0)
				{
					ErrorHandler.HandleBarcodeError(barRes);
				}
			}
		}

        ///<summary>
        /// The DebugLogFile property sets the location and filename of the debug log. 
        /// The default location of the debug log is a temp file in the current user's 
        /// temp directory. The temp directory is determined by the TMP environment variable.
        ///</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)] 
		public string DebugLogFile
		{
			get 
			{
				int barRes = 0;
				string newLog="";
				IntPtr ptrLog; //unmanaged code passing a string over
				barRes = WorkerImports.WorkerGetDebugLogFile(BarcodeId,out ptrLog);
				if(barRes != 0)
				{
					ErrorHandler.HandleBarcodeError(barRes);
				}
				// The log path is read as an ANSI string, while WriteToStream reads UTF-16. Each
				// must match what the worker returns.
				newLog = Marshal.PtrToStringAnsi(ptrLog);
				return newLog;
			}
			set 
			{
				int barRes = 0;
				barRes = WorkerImports.WorkerSetDebugLogFile(BarcodeId,value);
				if(barRes != 0)
				{
					ErrorHandler.HandleBarcodeError(barRes);
				}
			}
		}

        ///<summary>
        /// The ErrorLevel property sets the amount of detail to write to the debug log 
        /// including warning, informational, and debugging messages.
        ///</summary>
        [Browsable(true)] 
		public ErrorLevelInfo ErrorLevel
		{
			get 
			{
				int barRes = 0;
				int out_ = 0;
				barRes = WorkerImports.WorkerGetErrorLevel(BarcodeId,out out_);
				if(barRes != 0)
				{
					ErrorHandler.HandleBarcodeError(barRes);
				}
				// The cast doesn't check the range, so a worker value outside ErrorLevelInfo comes
				// back as an undefined enum value.
				return (ErrorLevelInfo) out_;
			}
			set 
			{
				int barRes = 0;
				barRes = WorkerImports.WorkerSetErrorLevel(BarcodeId, (int) value);
				if(barRes != 0)
				{
					ErrorHandler.HandleBarcodeError(barRes);
				}
			}
		}

        ///<summary>
        /// The Performance property outputs the number of milliseconds that it took the 
        /// operation in the previous Barcode xPress operation.
        ///</summary>
        [Browsable(true)] 
		public string Performance
		{
			get 
			{
				int barRes = 0;
				string perf="";
				IntPtr ptrLog;
				barRes =  WorkerImports.WorkerGetPerformance(BarcodeId, out ptrLog);
				if(barRes != 0)
				{
					ErrorHandler.HandleBarcodeError(barRes);
				}
				// Read as an ANSI string, like DebugLogFile.
				perf = Marshal.PtrToStringAnsi(ptrLog);
				return perf;
			}
		}

        ///<summary>
        /// The Licensing property returns an instance of the Licensing sub-object.
        ///</summary>
		[Browsable(false)]
		public Licensing Licensing
		{
			get 
			{
				return licensing;
			}
		}

        ///<summary>
        /// Internal method that manages the barcode and worker DLL startup
        ///</summary>
		private bool OnDesignRun( System.IntPtr dwID )
		{
			if(DesignMode) //If design mode return true
				return true;
			else 
				return false;
		}

        ///<summary>
        /// The ReadFromStream function reads the public and writeable properties of an 
        /// instance of the BarcodeXpress from a parameter as a string.
        ///</summary>
        ///<param name="streamIn">
        /// This parameter is a string consisting of the streamed contents of a .NET 
        /// BarcodeXpress instance.
        ///</param>
        ///<remarks>
        /// A BarcodeXpress exception will be thrown if the string is not correct.
        ///</remarks>
        [Browsable(true)]
        public void ReadFromStream(string streamIn)
        {
            // Expects the string produced by WriteToStream. Any worker error is thrown through
            // ErrorHandler.
            int barRes = WorkerImports.WorkerBarcodeReadFromStream(BarcodeId, streamIn);
            if (barRes != 0)
            {
                ErrorHandler.HandleBarcodeError(barRes);
            }
        }


        ///<summary>
        /// The WriteToStream function streams the public and writeable properties of a 
        /// BarcodeXpress instance.
        ///</summary>
        ///<returns>
        /// This function returns a string containing all of the public and writeable 
        /// settings of the BarcodeXpress instance.
        ///</returns>
        [Browsable(true)]
        public string WriteToStream()
        {
            int barRes;
            string newLog = "";
            IntPtr ptrLog;
            barRes = WorkerImports.WorkerBarcodeWriteToStream(BarcodeId, out ptrLog);
            if (barRes != 0)
            {
                ErrorHandler.HandleBarcodeError(barRes);
            }
            // Read as UTF-16, unlike the ANSI strings of DebugLogFile and Performance.
            newLog = Marshal.PtrToStringUni(ptrLog);
            return newLog;
        }


        #endregion Release Methods	
	}
	#endregion

    #region Licensing class

    ///<summary>
    ///Represents an object containing information on the Barcode xPress current license
    ///</summary>
    ///
    ///<remarks>
    /// This object is available as a read-only property as a sub-object of the Barcode
    /// xPress object.
    ///</remarks>
	public class Licensing 
	{
		private IntPtr BarcodeId = IntPtr.Zero;

        ///<summary>
        /// Licensing constructor
        ///</summary>
		public Licensing(IntPtr instanceId)
		{
			// Holds a copy of the handle value taken at construction. It doesn't follow later
			// changes to BarcodeXpress.BarcodeId.
			BarcodeId = instanceId;
		}

        ///<summary>
        /// The UnlockWeb method unlocks web/server licenses
        ///</summary>
        ///<param name="code">string code to unlock web license</param>
        public void UnlockWeb(string code)
        {
            WorkerImports.WorkerUnlockWeb(BarcodeId, code);

        }

        ///<summary>
        /// The UnlockRuntime method unlocks run-time licenses.
        ///</summary>
        ///<param name="code1">first of 4 codes containing the necessary codes to unlock run-time licenses(see complete tutorial for more details) </param>
        ///<param name="code2">second of 4 codes containing the necessary codes to unlock run-time licenses(see complete tutorial for more details) </param>
        ///<param name="code3">third of 4 codes containing the necessary codes to unlock run-time licenses(see complete tutorial for more details) </param>
        ///<param name="code4">fourth of 4 codes containing the necessary codes to unlock run-time licenses(see complete tutorial for more details) </param>
		public void UnlockRuntime(int code1, int code2, int code3, int code4)
		{
			WorkerImports.WorkerUnlockRunTime(BarcodeId, code1, code2, code3, code4);
		}

        ///<summary>
        /// The EvaluationMode property gets or sets the evaluation mode.
        ///</summary>
        public EvaluationChoice EvaluationMode
        {
            get
            {
                EvaluationChoice evalChoice = EvaluationChoice.TrialDialog;
                int outMode = 0;
                int retVal = WorkerImports.WorkerGetEvalMode(BarcodeId, out outMode);
                if (retVal != 0)
                {
                    ErrorHandler.HandleBarcodeError(retVal);
                }
                // Worker values other than 0, 1 and 2 fall back to TrialDialog.
                switch (outMode)
                {
                    case 0:
                        evalChoice = EvaluationChoice.TrialDialog;
                        break;
                    case 1:
                        evalChoice = EvaluationChoice.Timeout;
                        break;
                    case 2:
                        evalChoice = EvaluationChoice.Watermark;
                        break;
                }
                return evalChoice;
            }
            set
            {
                WorkerImports.WorkerSetEvalMode(BarcodeId, value);
            }
        }

        ///<summary>
        /// The LicenseEdition property gets or sets the license you have and indicates 
        /// used to manage the available capabilities.
        ///</summary>
        public LicenseChoice LicenseEdition
        {
            get
            {
                int licenseType = 0;
                int retVal = WorkerImports.WorkerGetLicenseEdition(BarcodeId, out licenseType);
                if (retVal != 0)
                {
                    ErrorHandler.HandleBarcodeError(retVal);
                }
                // As with ErrorLevel, the cast passes through values not defined in LicenseChoice.
                return (LicenseChoice)licenseType;
            }
            set
            {
                WorkerImports.WorkerSetLicenseEdition(BarcodeId, value);
            }
        }
	}
	#endregion
}
