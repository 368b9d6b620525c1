/*
 * Drives the scanner of one scan instance: naming and loading a driver, showing its settings
 * dialog, saving and loading settings files, and starting or cancelling scans. It also lists the
 * installed drivers with their scanner models. Every call goes to the worker with the handle given
 * to the constructor, and that handle is also passed to the Setting object. A nonzero status from
 * a checked call goes to ErrorHandler, which throws.
 */
using System;
using System.ComponentModel;

namespace DorreVik.WinForms.IsisXpress3
{
	public class Scanner
	{
        #region Properties
		public System.String Name
		{
			get
			{
				System.Int32 errQuery;
				System.String strScanName = "";
				IntPtr ptrString ; 

				errQuery = WorkerImports.WrkrGetScanName(ISISid, out ptrString);
				if (errQuery != 0) 
					ErrorHandler.HandleIsisError (errQuery, ISISid);
			
				strScanName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi (ptrString);  

				return strScanName;
			}
			set
			{
				System.Int32 errQuery;
            
				errQuery = WorkerImports.WrkrPutScanName(ISISid, value);
				if (errQuery != 0) 
					ErrorHandler.HandleIsisError (errQuery, ISISid);
			}
		}

		#endregion

        #region Methods
		public void Select()
		{
			System.Int32 errQuery = WorkerImports.WrkrSetScanName(ISISid);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError(errQuery, ISISid);
		}

		public void LoadDriver()
		{
			System.Int32 errQuery = WorkerImports.WrkrLoadPipe(ISISid);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError(errQuery, ISISid);
		}

		public bool UseCompression
		{
			get
			{
				System.Int32 errQuery;
				bool pbIsisCompression;
            
				errQuery = WorkerImports.WrkrGetUseCompression(ISISid, out pbIsisCompression);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError (errQuery, ISISid);

				return pbIsisCompression;
			}
			set
			{
				System.Int32 errQuery;

				errQuery = WorkerImports.WrkrPutUseCompression(ISISid, value);
				if (errQuery != 0) 
					ErrorHandler.HandleIsisError (errQuery, ISISid);
			}
		}
        
		public void SaveSettings(System.String filename)
		{
			System.Int32 errQuery;

			errQuery = WorkerImports.WrkrSaveSettings(ISISid, filename);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError (errQuery, ISISid);
		}

		public void LoadSettings(System.String filename)
		{
			System.Int32 errQuery;
			errQuery = WorkerImports.WrkrLoadSettings(ISISid, filename);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError (errQuery, ISISid);
		}

		public void Setup()
		{
			//use the defaults
			System.Int32 errQuery = WorkerImports.WrkrSettingsDialog(ISISid, 0, 0);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError (errQuery, ISISid);
		}

		public void Setup(SetupOptions setupOption)
		{
			System.Int32 errQuery = WorkerImports.WrkrSettingsDialog(ISISid, 0, (int)setupOption);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError (errQuery, ISISid);
		}

		/// <summary>
		/// windowHandle is passed as a plain int. The other overloads pass 0 for it, and the
		/// parameterless one also passes 0 as the option.
		/// </summary>
		public void Setup(int windowHandle, SetupOptions setupOption)
		{
			System.Int32 errQuery = WorkerImports.WrkrSettingsDialog(ISISid, windowHandle, (int)setupOption);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError (errQuery, ISISid);
		}
        
        /// <summary>
        /// Reports whether the worker says a scanner is loaded for this instance.
        /// </summary>
        public bool DriverLoaded
		{
			get
			{
				bool pbIsScannerLoaded;
				
				WorkerImports.WrkrGetScannerLoaded(ISISid, out pbIsScannerLoaded);
				return pbIsScannerLoaded;
			}
		}
        
		public void ScanBatch()
		{
			System.Int32 errQuery = WorkerImports.WrkrScanBatch(ISISid);
			if ( errQuery != 0)
				ErrorHandler.HandleIsisError(errQuery, ISISid);
		}

		public void ScanSingle()
		{
			System.Int32 errQuery=WorkerImports.WrkrScanSingle(ISISid);
			if ( errQuery != 0) 
				ErrorHandler.HandleIsisError(errQuery, ISISid);
        
		}

		/// <summary>
		/// Same as Cancel(true).
		/// </summary>
		public void Cancel()
		{
			System.Int32 errQuery = WorkerImports.WrkrCancel (ISISid, true);
			if ( errQuery != 0) 
				ErrorHandler.HandleIsisError(errQuery, ISISid);
		}
        
		public void Cancel(System.Boolean immediate)
		{
			System.Int32 errQuery = WorkerImports.WrkrCancel(ISISid,immediate);
			if ( errQuery != 0) 
				ErrorHandler.HandleIsisError(errQuery, ISISid);
		}


		public void ClearScanAheadPages()
		{
			System.Int32 errQuery;
			System.Int32 numClearedPages;

			errQuery = WorkerImports.WrkrClearScanAheadPages(ISISid, out numClearedPages);
			if ( errQuery != 0) 
				ErrorHandler.HandleIsisError(errQuery, ISISid);
		}

		#endregion

		#region Properties

		[Browsable(false)]
		public Setting Setting
		{
			get { 
				    return lclScannerSetting;
			    }
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Setting is built once here, so every read of the Setting property returns this same
		/// object.
		/// </summary>
		public Scanner(IntPtr instanceId)
		{
			this.ISISid = instanceId;

			//create the property construct, this has a constructor that
			//takes the ISISid
			this.lclScannerSetting = new Setting(ISISid);
		}
		#endregion

		/// <summary>
		/// Enumerates with a first call followed by repeated next calls, adding one entry per step
		/// until the driver-name pointer comes back null. If the first call already returns null,
		/// the list stays empty. Both names are copied on each step before the next call replaces
		/// the pointers.
		/// </summary>
		public void GetDriversAndScannerModels(out DriverAndScannerList driverAndScannerList)
		{
			driverAndScannerList = new DriverAndScannerList();

			System.Int32 errQuery;
			System.IntPtr pDriverNameBuffer, pScannerModelNameBuffer;

			errQuery = WorkerImports.WrkrGetFirstDriverAndScanner(ISISid, out pDriverNameBuffer, out pScannerModelNameBuffer);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError(errQuery, ISISid);

			while(pDriverNameBuffer != IntPtr.Zero)
			{
				string driverName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pDriverNameBuffer); 
				string scannerModel = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pScannerModelNameBuffer); 

				DriverAndScanner driverAndScanner = new DriverAndScanner();
				driverAndScanner.DriverName = driverName;
				driverAndScanner.ScannerModel = scannerModel;

				driverAndScannerList.Add(driverAndScanner);

				errQuery = WorkerImports.WrkrGetNextDriverAndScanner(ISISid, out pDriverNameBuffer, out pScannerModelNameBuffer);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}

		private IntPtr ISISid ;
		private Setting lclScannerSetting;
	}
}
