/*
 * Declares the native entry points of a worker DLL that is embedded in this assembly as a
 * resource, and loads and unloads that DLL. LoadWorkerDllFromResource hands the DLL name, a GUID
 * and the resource name to a WorkerLoader, and UnloadWorkerDll terminates that loader. Both
 * methods read and write one static flag under a lock on the type, so a repeated load skips
 * initialization and an unload without a load does nothing. Most imports take an instance id as
 * dwID, return an int status, and pass results back through out or ref parameters. WrkrScanInit
 * hands out that id.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Windows.Forms;

using DorreVik.WinForms.Loader;

namespace DorreVik.WinForms.IsisXpress2
{
    internal class WorkerImports
	{	
		/// <summary>
		/// Only read or changed inside the type lock. It stays false if initialization throws, so a
		/// later load call tries again.
		/// </summary>
		private static bool workerDllLoaded = false;
		/// <summary>
		/// Passed unchanged to WorkerLoaderInitialize together with the DLL and resource names.
		/// Nothing else in this class reads it.
		/// </summary>
		private const string isisGuid = "{DD8C5280-C1BF-468a-AC93-25F124F5447A}";

        /// <summary>
        /// Holds the loader from the latest LoadWorkerDllFromResource call. UnloadWorkerDll calls
        /// WorkerLoaderTerminate on that same instance.
        /// </summary>
        private static DorreVik.WinForms.Loader.WorkerLoader workerLoader;

		/// <summary>
		/// Passed to WrkrScanSetNotify so native code can call back with an id, a message code and
		/// data. Native code holds only a function pointer, so the caller must keep the delegate
		/// referenced for as long as callbacks may arrive, or the garbage collector may free it.
		/// </summary>
		internal delegate int NotifyProc(int dwID, int dwMsg, int dwData);
		/// <summary>
		/// Callback type for SetDesignRun. It receives an instance id and returns a bool to the
		/// native side.
		/// </summary>
		internal delegate bool DesignRunProc(int dwID);

		/// <summary>
		/// Creates a native instance and returns its id as an IntPtr. Every other call here takes
		/// that id as a plain int.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrScanInit(out IntPtr dwID, int dwMode);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrScanInit2(int dwID, out IntPtr dwPegID);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrSetRuntime(int dwID, int dwMode);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrScanDestroy(int dwID);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrScanSetNotify(int dwID, NotifyProc pfnNP, int dwUser);

		// Globals
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetDebug(int dwID, out Boolean pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutDebug(int dwID, Boolean newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetErrorLevel(int dwID, out int pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutErrorLevel(int dwID, int newVal);		
		
		// Saving
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanName(int dwID, ref string pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutScanName(int dwID, string newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrSetScanName(int dwID);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrLoadPipe(int dwID);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetUseCompression(int dwID, out bool pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutUseCompression(int dwID, Boolean newVal);

		// Controls
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrSaveSettings(int dwID, string szFileName);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrLoadSettings(int dwID, string szFileName);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]
		internal static extern int WrkrSettingsDialog(int dwID, int WindowHandle, int SetupOptions);

		// Scanning		
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScannerLoaded(int dwID, out bool pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrScanBatch(int dwID);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrScanSingle(int dwID);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrCancel(int dwID, Boolean newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrClearScanAheadPages(int dwID, out int pVal);

		// Save to Disk
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanFileName(int dwID, ref string pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutScanFileName(int dwID, string newVal);				
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetSaveFileType(int dwID, out int pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutSaveFileType(int dwID, int newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanFileDir(int dwID, ref string pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutScanFileDir(int dwID, string newVal);			
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanFileRoot(int dwID, ref string pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutScanFileRoot(int dwID, string newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanFileSchema(int dwID, ref string pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutScanFileSchema(int dwID, string newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetCreateFile(int dwID, out Boolean pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutCreateFile(int dwID, Boolean newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetUseSchema(int dwID, out Boolean pVal);		
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutUseSchema(int dwID, Boolean newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanMultiPage(int dwID, out Boolean pVal);		
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutScanMultiPage(int dwID, Boolean newVal);

		// Save to memory
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetCreateDib(int dwID, out bool pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutCreateDib( int dwID, bool newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGethDib( int dwID, out int pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetFlipDib(int dwID, out Boolean pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutFlipDib(int dwID, Boolean newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetIWidth(int dwID, out int pVal);		
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetIHeight(int dwID, out int pVal);


		// Settings - Get/Put
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanSetting(int dwID,	out int pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutScanSetting(int dwID,	int newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanChoiceType(int dwID, out int pVal);		
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetSettingSupported(int dwID, out Boolean pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanSettingAscii(int dwID,	ref string pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutScanSettingAscii(int dwID,	string newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanSettingLong(int dwID,	out int pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutScanSettingLong(int dwID,	int newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanChoiceMin(int dwID,	out int pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanChoiceMax(int dwID,	out int pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanNumChoices(int dwID,	out int pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrSetListIndex(int dwID,	int newVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanChoiceAscii(int dwID,	ref string pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanChoiceLong(int dwID,	out int pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetAdvanced(int dwID,	out int pVal);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutAdvanced(int dwID,	int newVal);

		// Settings - Rational
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetRational(	int dwID, out int pNumerator, out int pDenominator);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrPutRational(int dwID, int Numerator, int Denominator);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetRationalStep(int dwID, out int pNumerator, out int pDenominator);			
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetRangeMinimumRational(int dwID, out int pNumerator, out int pDenominator);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetRangeMaximumRational(int dwID, out int pNumerator, out int pDenominator);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanChoiceRational(int dwID, out int pNumerator, out int pDenominator);

		// Defaults
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanSettingLongDefault(int dwID, out int pVal, int index);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanSettingAsciiDefault(int dwID,	ref string pVal);	
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetRationalDefault(int dwID, out int pNumerator, out int pDenominator, int index);

		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]				
		internal static extern int WrkrGetScanErrorString(int dwID,	ref string pVal);

		/// <summary>
		/// EntryPoint binds the managed name SetDesignRun to the export DesignRun. ExactSpelling
		/// stops the runtime from also trying names with an A or W suffix.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll", EntryPoint="DesignRun", ExactSpelling=true)]
		internal static extern int SetDesignRun(int dwID, DesignRunProc pfnDR, int dwUser);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]
		internal static extern bool WrkrIntegratorKey(int dwID, int pw0, int pw1, int pw2, int pw3);
		/// <summary>
		/// Takes no instance id, so this call is not tied to a scan instance.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll", EntryPoint="SetLicensedURL", ExactSpelling=true)]
		internal static extern int WrkrSetLicensedURL(string LicensedURL);

		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]
		internal static extern int WrkrGetEvalMode(int dwID);
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll")]
		internal static extern int WrkrSetEvalMode(int dwID, EvaluationChoice mode);
		/// <summary>
		/// Mapped to the UnlockControl export. Like WrkrSetLicensedURL, it takes no instance id.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress2.2.0.20.0.dll", EntryPoint="UnlockControl", ExactSpelling=true)]
		internal static extern int WrkrUnlockControl(int pw0,int pw1,int pw2,int pw3);


		/// <summary>
		/// Returns the same file name that every DllImport attribute here uses, and the loader
		/// receives it as the DLL name.
		/// </summary>
		static string GetWorkerDllName()
		{
			return "DorreVik.Common.ISISXpress2.2.0.20.0.dll";
		}
			
		/// <summary>
		/// The embedded resource name is the assembly's namespace prefix followed by the DLL file
		/// name.
		/// </summary>
		static string GetWorkerDllResourceName()
		{
			return "DorreVik.WinForms.IsisXpress2.DorreVik.Common.ISISXpress2.2.0.20.0.dll";
		}				

		internal static void LoadWorkerDllFromResource()
		{
			// Locks on the type object, so loads and unloads from different threads run one at a
			// time and see a consistent workerDllLoaded.
			lock(typeof(WorkerImports))
			{
				// A new loader is created on every call, even when the DLL is already loaded.
				workerLoader = new DorreVik.WinForms.Loader.WorkerLoader();

				try
				{
                    if (!workerDllLoaded)
					{
						// If this throws, the next line does not run and the flag stays false.
						workerLoader.WorkerLoaderInitialize(GetWorkerDllName(), isisGuid, GetWorkerDllResourceName());

						workerDllLoaded = true;
					}
				}
				catch(WorkerLoaderException e)
				{
					// Picks which error to report. If the extracted file exists, the failure
					// happened after extraction and is turned into an IsisDriverException.
					// Otherwise the loader's own exception is rethrown.
					if(System.IO.File.Exists(workerLoader.GetExtractionNameAndPath()))
					{
						throw new IsisDriverException("Could not initialize ISIS, are all of the correct files on this PC?");
					}
					else
					{
						// Rethrows the caught WorkerLoaderException object, so callers see the
						// loader's original message.
						throw e;
					}
				}
				catch(Exception ex)
				{
					// Any other exception is thrown again, so the lock is released and the caller
					// receives it.
					throw ex;
				}				
			}
		}


		internal static void UnloadWorkerDll()
		{
			lock(typeof(WorkerImports))
			{
				// Terminates only after a successful load. Clearing the flag afterwards lets a
				// later LoadWorkerDllFromResource call initialize again.
				if(workerDllLoaded)
				{
					workerLoader.WorkerLoaderTerminate();
					workerDllLoaded = false;
				}
			}
		}
	}
}
