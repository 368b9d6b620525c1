using System;
using System.Text;
using System.Reflection;
using System.IO;

namespace DorreVik.WinForms.ThumbnailXpress1
{
	/// <summary>
	/// This class supplies the licensing functions used to unlock the control.
	/// </summary>
	public class Licensing
	{
		/// <summary>
		/// Buffer capacity in characters for every serial-number query in this class. The same
		/// value is passed as the length limit, so the native side knows how much room it has.
		/// </summary>
		internal const int SN_MAX_SIZE = 256;
		int WorkerId = 0;

		object objWinFormsPDFXpress = null;


		/// <summary>
		/// Each instance is bound to one worker id. Every instance call passes it, so licenses set
		/// here apply to that worker only.
		/// </summary>
		internal Licensing(int instanceId)
		{
			WorkerId = instanceId;
		}

		/// <summary>
		/// This method unlocks the control.
		/// </summary>
		/// <param name="Code1">
		/// System supplied value determined and emailed at the time of sale or obtained from the 
		/// website super secure member section.  Requires the "password" or corresponding 
		/// customer_id used at the time of purchase or Rev Activation.
		/// </param>
		/// <param name="Code2">
		/// System supplied value determined and emailed at the time of sale or obtained from the 
		/// website super secure member section.  Requires the "password" or corresponding 
		/// customer_id used at the time of purchase or Rev Activation.
		/// </param>
		/// <param name="Code3">
		/// System supplied value determined and emailed at the time of sale or obtained from the 
		/// website super secure member section.  Requires the "password" or corresponding 
		/// customer_id used at the time of purchase or Rev Activation.
		/// </param>
		/// <param name="Code4">
		/// System supplied value determined and emailed at the time of sale or obtained from the 
		/// website super secure member section.  Requires the "password" or corresponding 
		/// customer_id used at the time of purchase or Rev Activation.
		/// </param>
		/// <returns>boolen</returns>
		/// <remarks>True success False failure</remarks>
		public static bool UnlockControl(int code1, int code2, int code3, int code4)
		{
			// The worker DLL is loaded from the embedded resource first. This static method has no
			// instance and may be the first call that reaches the worker imports.
			WorkerImports.LoadWorkerDllFromResource();
			int retInt = WorkerImports.UnlockControl(code1, code2, code3, code4);
			// Here a zero return from the worker means success. The instance unlock methods below
			// treat any nonzero return as success instead.
			return (retInt == 0 ? true : false);
		}

		/// <summary>
		/// This method unlocks the control for use on the web.
		/// </summary>
		/// <param name="webUnlockKey">
		/// System supplied value determined and emailed at the time of sale or obtained from the 
		/// website super secure member section.  Requires the "password" or corresponding 
		/// customer_id used at the time of purchase or Rev Activation.
		/// Pass "WEB" to evaluate in a browser.
		/// </param>
		/// <returns>boolen</returns>
		/// <remarks>True success False failure</remarks>
		public bool UnlockWeb(string webUnlockKey)
		{
			int retInt = WorkerImports.TN_SetWebLicense(WorkerId, webUnlockKey);
			return (retInt != 0 ? true : false);
		}

		/// <summary>
		/// This method unlocks the control for use on a client system.
		/// </summary>
		/// <param name="runtimeUnlockKey">
		/// System supplied value determined at runtime that is emailed at the time of sale or 
		/// obtained from the website super secure member section.  Requires the 
		/// "password" or corresponding customer_id.
		/// </param>
		/// <returns>boolen</returns>
		/// <remarks>True success False failure</remarks>
		public bool UnlockRuntime(int code1, int code2, int code3, int code4)
		{
			int retInt = WorkerImports.TN_SetRuntimeLicense(WorkerId, code1, code2, code3, code4);
			return (retInt != 0 ? true : false);
		}

		/// <summary>
		/// This determines what action to take when the components license used in design mode 
		/// has timed out. Default: UnlockMode.TrialVersionMode.
		/// </summary>
		/// <value>DorreVik.WinForms.ThumbnailXpress1.EvaluationMode</value>
		/// <exception cref="DorreVik.WinForms.ThumbnailXpress1.ThumbnailXpressException">Setting an unsupported enumeration value.</exception>
		/// <remarks>An enumeration value.</remarks>
		public EvaluationMode EvaluationMode
		{
			get
			{
				int licenseType= 0;
				EvaluationMode unlockMode = EvaluationMode.TrialDialog;

				// The return value of this call is not checked. licenseType starts at 0, so
				// anything that leaves it untouched reads as TrialDialog.
				WorkerImports.TN_GetEvalMode(WorkerId, out licenseType);
				try
				{
					// Codes other than 0 and 1 fall through and leave the TrialDialog default.
					switch(licenseType)
					{						
						case 0:	//	0=Trial
							unlockMode = EvaluationMode.TrialDialog;
							break;
				
						case 1:	//	1=Timeout 
							unlockMode = EvaluationMode.Timeout;
							break;
					}
			
					return unlockMode;
				}
				catch (Exception ex)
				{
					ex = ex;

					//	invalid enumeration value
					throw ErrorHandler.HandleLibraryError(16002, "Invalid evaluation mode value.");
				}
			}
			set
			{
				// The enum goes to the worker as its integer value, with no range check on this
				// side.
				WorkerImports.TN_SetEvalMode(WorkerId, (int)value);
			}
		}

		/// <summary>
		/// This method returns the serial number of the control, if the control has not been licensed, the words "none" or "purchased" will be returned to indicate such.
		/// </summary>
		/// <value>System.String</value>
		/// <exception cref="DorreVik.WinForms.ThumbnailXpress1.ThumbnailXpressException">Error retrieving serial number.</exception>
		/// <remarks>A string value containing the unlocked version serial number.</remarks>
		public string SerialNumber
		{
			get
			{
				int retInt= 0;

				//	variables to hold the needed information
				StringBuilder pszSerialNum = new StringBuilder(SN_MAX_SIZE);

				retInt = WorkerImports.TN_GetErrorString(WorkerId, pszSerialNum, SN_MAX_SIZE);

				// Keeps this instance reachable until the native call has returned, so it cannot
				// be collected while WorkerId is still in use.
				GC.KeepAlive(this);

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError("Get SerialNumber failed.");
				}

				// The text is whatever the worker wrote. Per the summary, that may be "none" or
				// "purchased" rather than a serial number.
				return pszSerialNum.ToString();
			}
		}


		/// <summary>
		/// This method unlocks the ImagXpress Control for use on a client system.
		/// </summary>
		/// <param name="code1">
		/// System supplied value determined at runtime that is emailed at the time of sale or 
		/// obtained from the website super secure member section.  Requires the 
		/// "password" or corresponding customer_id.
		/// </param>
		/// <param name="code2">
		/// System supplied value determined at runtime that is emailed at the time of sale or 
		/// obtained from the website super secure member section.  Requires the 
		/// "password" or corresponding customer_id.
		/// </param>
		/// <param name="code3">
		/// System supplied value determined at runtime that is emailed at the time of sale or 
		/// obtained from the website super secure member section.  Requires the 
		/// "password" or corresponding customer_id.
		/// </param>
		/// <param name="code4">
		/// System supplied value determined at runtime that is emailed at the time of sale or 
		/// obtained from the website super secure member section.  Requires the 
		/// "password" or corresponding customer_id.
		/// </param>
		/// <returns>boolen</returns>
		/// <remarks>True success False failure</remarks>
		public bool UnlockIXRuntime(int code1, int code2, int code3, int code4)
		{
			int retInt = WorkerImports.TN_SetIXLicenseCodes(WorkerId, code1, code2, code3, code4);
			return (retInt != 0 ? true : false);
		}


		/// <summary>
		/// This method unlocks the addon runtime.  Currently this is only valid for ThumbnailXpress 
		/// where it adds PNG capabilities.
		/// </summary>
		/// <param name="addOnLicense">
		/// System supplied value determined at runtime that is emailed at the time of sale or 
		/// obtained from the website super secure member section.  Requires the 
		/// "password" or corresponding customer_id.
		/// </param>
		/// <returns>boolen</returns>
		/// <remarks>True success False failure</remarks>
		public bool UnlockIXAddOn(string addOnLicense)
		{
			int retInt = WorkerImports.TN_SetIXAddonLicense(WorkerId, addOnLicense);
			return (retInt != 0 ? true : false);
		}

		
		/// <summary>
		/// This member sets or gets the current ImagXpress edition being used. The default is the edition that is licensed on the machine at runtime.  
		/// This allows for features of the different editions of ImagXpress to be set.
		/// </summary>
		/// <value>DorreVik.WinForms.ThumbnailXpress1.IXLicenseEdition</value>
		/// <exception cref="DorreVik.WinForms.ThumbnailXpress1.ThumbnailXpressException">There was an error getting or setting the ImagXpress edition.</exception>
		/// <remarks>A DorreVik.WinForms.ThumbnailXpress1.IXLicenseEdition enumeration.</remarks>
		public IXLicenseEdition IXLicenseEdition
		{
			get
			{
				int ret			= 0;
				int nLicenseCode= 0;


				ret = WorkerImports.TN_GetIXEdition(WorkerId, out nLicenseCode);

				GC.KeepAlive(this);

				if (0 == ret)
				{
					throw ErrorHandler.HandleLibraryError("Get IXLicenseEdition failed.");
				}

				try
				{
					// A C# cast from int to an enum does not check the value. An edition code with
					// no matching member comes back as a plain numeric enum value.
					return (IXLicenseEdition)nLicenseCode;
				}
				catch (Exception ex)
				{
					ex = ex;

					//	invalid enumeration value
					throw ErrorHandler.HandleLibraryError(16002, "Invalid ImagXpress license edition value.");
				}
			}
			set
			{
				int ret			= 0;
				int nLicenseCode= 0;


				nLicenseCode = (int) value;
				ret = WorkerImports.TN_SetIXEdition(WorkerId, nLicenseCode);

				GC.KeepAlive(this);

				if (0 == ret)
				{
					throw ErrorHandler.HandleLibraryError("Set IXLicenseEdition failed.");
				}
			}
		}

		
		/// <summary>
		/// This method returns the serial number of the dependant ImagXpress control, if ImagXpress 
		/// has not been licensed, the words "none" or "purchased" will be returned to 
		/// indicate such.
		/// </summary>
		/// <value>System.String</value>
		/// <exception cref="DorreVik.WinForms.ThumbnailXpress1.ThumbnailXpressException">There was an error getting the serial number of ImagXpress.</exception>
		/// <remarks>A string value containing the unlocked version serial number.</remarks>
		public string IXSerialNumber
		{
			get
			{
				int retInt= 0;

				//	variables to hold the needed information
				StringBuilder pszSerialNum = new StringBuilder(SN_MAX_SIZE);

				retInt = WorkerImports.TN_GetIXErrorStringDetail(WorkerId, pszSerialNum, SN_MAX_SIZE);

				GC.KeepAlive(this);

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError("Get IXSerialNumber failed.");
				}

				return pszSerialNum.ToString();
			}
		}

		/// <summary>
		/// This method allows for direct access to PdfXpress.
		/// </summary>
		public void AccessPdfXpress() 
		{
            // Passing null loads PdfXpress and links it to this worker without unlocking it.
            FindAndLoadPdfXpress(null);
		}

		
		internal void FindAndLoadPdfXpress(object[] UnlockControlParams) 
		{
			// Loading happens at most once per instance. Later calls return at once, so unlock
			// codes passed after the first successful load never reach PdfXpress.
			if (null == objWinFormsPDFXpress) 
			{
				//	look for the WinForms.PdfXpress1 assembly
				Assembly oWinFormsPdfXpressAssembly;
				try 
				{
					oWinFormsPdfXpressAssembly = Assembly.LoadWithPartialName("DorreVik.WinForms.PdfXpress1, Culture=\"\", PublicKeyToken=80d669b8b606a2da");

					//	FIND and INVOKE PdfXpress.Licensing.UnlockControl static method - to optionally unlock via constructor param
					if (null != UnlockControlParams) 
					{
						MethodInfo WinFormsPdfXpressAssemblyUnlockControlMethodInfo = null;
						// The first type named Licensing in any namespace of that assembly is
						// used.
						foreach (Type t in oWinFormsPdfXpressAssembly.GetTypes()) 
						{
							if ("Licensing" == t.Name) 
							{
								WinFormsPdfXpressAssemblyUnlockControlMethodInfo = t.GetMethod("UnlockControl");
								break;
							}
						}
						if (null == WinFormsPdfXpressAssemblyUnlockControlMethodInfo) 
						{
							throw ErrorHandler.HandleLibraryError("Error, cannot find 'UnlockControl' function in DorreVik.WinForms.PdfXpress1");
						}
						// A null target makes this a static call. The boxed codes must match
						// UnlockControl's parameters or Invoke throws, and the general catch below
						// wraps that exception.
						WinFormsPdfXpressAssemblyUnlockControlMethodInfo.Invoke(null, UnlockControlParams);
					}

					//	CreateInstance
					objWinFormsPDFXpress = oWinFormsPdfXpressAssembly.CreateInstance("DorreVik.WinForms.PdfXpress1.PdfXpress");
				}
				catch (FileNotFoundException) 
				{
					throw ErrorHandler.HandleLibraryError("Error, cannot find DorreVik.WinForms.PdfXpress1.dll");
				}
				catch (Exception ex) 
				{
					StringBuilder sb = new StringBuilder(1024);
					sb.Append("Error, exception occurred attempting to find, load, or instantiate DorreVik.WinForms.PdfXpress1.PdfXpress. Description = ");
					sb.Append(ex.ToString());
					throw ErrorHandler.HandleLibraryError(sb.ToString());
				}

				//	FIND and RETRIEVE the Worker reference to PDFXpress
				object objPdfXpressWorker;
				StringBuilder sbPdfXpressWorker = new StringBuilder(260);

				bool boolFoundPdfXpressWorkerProperty = false;
				try 
				{
					foreach (PropertyInfo pi in objWinFormsPDFXpress.GetType().GetProperties()) 
					{
						if ("Worker" == pi.Name) 
						{
							objPdfXpressWorker = pi.GetValue(objWinFormsPDFXpress, null);
							// The Worker property's string form is what gets passed to the native
							// side as the PdfXpress worker location.
							sbPdfXpressWorker.Append(objPdfXpressWorker.ToString());
							boolFoundPdfXpressWorkerProperty = true;
							break;
						}
					}
				}
				catch (Exception ex) 
				{
					// The field is cleared on every failure after creation. The next call then
					// retries the whole load instead of keeping an instance that was never linked.
					objWinFormsPDFXpress = null;

					StringBuilder sb = new StringBuilder(1024);
					sb.Append("Error, exception occurred attempting to find or retrieve a value from the PDFXpress 'Worker' property in DorreVik.WinForms.PdfXpress1.PdfXpress. Description = ");
					sb.Append(ex.ToString());
					throw ErrorHandler.HandleLibraryError(sb.ToString());
				}

				if (!boolFoundPdfXpressWorkerProperty) 
				{
					objWinFormsPDFXpress = null;
					throw ErrorHandler.HandleLibraryError("Error, cannot find PDFXpress 'Worker' property in DorreVik.WinForms.PdfXpress1.PdfXpress");
				}

				//	Pass the PDFXpress WORKER path off to ThumbnailXpress, so that ThumbnailXpress
				//	knows where to find PdfXpress.
				ErrorInfo ei = new ErrorInfo();
				// When ret is 0, ei carries the native error detail used for the thrown error.
				int ret = WorkerImports.TN_SetPDFWorkerDLL(WorkerId, sbPdfXpressWorker.ToString(), ei);

				GC.KeepAlive(this);

				if (0 == ret)
				{
					objWinFormsPDFXpress = null;
					throw ErrorHandler.HandleLibraryError(ei);
				}
			}
		}


		/// <summary>
		/// Unlock the PdfXpress runtime.  Calling this method will launch the PdfXpress control, if present, 
		/// in order to unlock it before attempting to unlock the ThumbnailXpress runtime.
		/// </summary>
		/// <param name="code1">
		/// System supplied value determined at runtime that is emailed at the time of sale or 
		/// obtained from the website super secure member section.  Requires the 
		/// "password" or corresponding customer_id.
		/// </param>
		/// <param name="code2">
		/// System supplied value determined at runtime that is emailed at the time of sale or 
		/// obtained from the website super secure member section.  Requires the 
		/// "password" or corresponding customer_id.
		/// </param>
		/// <param name="code3">
		/// System supplied value determined at runtime that is emailed at the time of sale or 
		/// obtained from the website super secure member section.  Requires the 
		/// "password" or corresponding customer_id.
		/// </param>
		/// <param name="code4">
		/// System supplied value determined at runtime that is emailed at the time of sale or 
		/// obtained from the website super secure member section.  Requires the 
		/// "password" or corresponding customer_id.
		/// </param>
		/// <returns>boolen</returns>
		/// <remarks>True success False failure</remarks>
		public bool UnlockPdfXpressRuntime(int code1, int code2, int code3, int code4)
		{
			// The codes are boxed in UnlockControl's parameter order, so reflection can invoke
			// that method with them.
			object[] dynamicParams = new object[4];
			dynamicParams[0] = code1;
			dynamicParams[1] = code2;
			dynamicParams[2] = code3;
			dynamicParams[3] = code4;
            // PdfXpress is unlocked first, and only then are the same codes handed to this worker.
            // If PdfXpress was already loaded, this first step does nothing.
            FindAndLoadPdfXpress(dynamicParams);

			int retInt = WorkerImports.TN_SetPDFLicenseCodes(WorkerId, code1, code2, code3, code4);

			return (retInt != 0 ? true : false);
		}

		/// <summary>
		/// This method returns the serial number of the PdfXpress control, if the control has not been licensed, the words "none" or "purchased" will be returned to indicate such.
		/// </summary>
		/// <value>System.String</value>
		/// <exception cref="DorreVik.WinForms.ThumbnailXpress1.ThumbnailXpressException">Error retrieving serial number.</exception>
		/// <remarks>A string value containing the unlocked version serial number.</remarks>
		public string PdfXpressSerialNumber
		{
			get
			{
				int retInt= 0;

				//	variables to hold the needed information
				StringBuilder pszSerialNum = new StringBuilder(SN_MAX_SIZE);

				retInt = WorkerImports.TN_GetPDFXErrorString(WorkerId, pszSerialNum, SN_MAX_SIZE);

				GC.KeepAlive(this);

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError("Get PDFXSerialNumber failed.");
				}

				return pszSerialNum.ToString();
			}
		}
	}
}
