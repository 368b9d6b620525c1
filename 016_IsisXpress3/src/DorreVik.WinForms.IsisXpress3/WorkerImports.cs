/*
 * Declares the enums used by the scanning API and a static class that binds native entry points
 * exported by one embedded worker library, plus reference-counted loading of that library.
 * LoadWorkerDllFromResource initializes the library through a WorkerLoader, using the resource
 * name and the GUID constant, and only the first successful caller does so. UnloadWorkerDll undoes
 * this when the caller count reaches zero. Every extern returns an int status code, and most take
 * the IntPtr handle that WrkrScanInit hands back. String results come back as IntPtr out
 * parameters, so callers convert them to strings themselves.
 */
using System;
using System.Runtime.InteropServices;
using DorreVik.WinForms.Loader;
using System.Threading;
using System.IO; 


namespace DorreVik.WinForms.IsisXpress3
{
	/// <summary>
	/// Members take the implicit values 0 to 6 in declaration order, so reordering or inserting
	/// members changes any number derived from them.
	/// </summary>
	public enum Source
	{
		Automatic,
		Transparency,
		Flatbed,
		Feeder,
		Duplex,
		BackFront,
		BackOnly
	}
    /// <summary>
    /// Each member is a distinct bit, so values combine with bitwise OR; for example Binary | Area
    /// is 0x0003 and Binary | Return | AreaPreview is 0x000D.
    /// </summary>
    [Flags]
    public enum SetupOptions
    {
        /// <summary>
        /// Normal is zero, so OR-ing it into a combination adds nothing, and a plain Normal value
        /// has no bit set.
        /// </summary>
        Normal = 0x0000,
        Binary = 0x0001,
        Area = 0x0002,
        Return = 0x0004,
        AreaPreview = 0x0008
    }
	/// <summary>
	/// Members number from 0 (XResolution) to 16 (AdvancedTag) in declaration order; inserting a
	/// member shifts every later value.
	/// </summary>
	public enum ScanSettingInfo
	{
		XResolution,
		YResolution,
		PageSize,
		Brightness,
		Contrast,
		XPosition,
		YPosition,
		ImageWidth,
		ImageLength,
		ResUnit,
		Source,
		ScanAhead,
		ScanAheadMaxPages,
		ScanAheadPages,
		SamplesPerPixel,
		BitsPerSample,
		AdvancedTag
	}
	/// <summary>
	/// Implicit values run 0, 1, 2 in declaration order.
	/// </summary>
	public enum ErrorLevelInfo
	{
		Production,
		Development,
		Detailed
	}
	/// <summary>
	/// Range, list, single-value and rational kinds each get an implicit ordinal from 0 (RangeLong)
	/// to 7 (RangeRational).
	/// </summary>
	public enum DataTypeInfo
	{
		RangeLong,
		ListLong,
		ListString,
		String,
		Long,
		Rational,
		ListRational,
		RangeRational
	}
	/// <summary>
	/// Implicit ordinals run from 0 (TiffRaw) to 7 (Dcx); WrkrPutSaveFileType and
	/// WrkrGetSaveFileType exchange a plain int, so any mapping to these members goes through those
	/// numbers.
	/// </summary>
	public enum FileTypeInfo
	{
		TiffRaw,
		TiffPackBits,
		TiffG3,
		TiffG3M,
		TiffG4,
		JpegColor,
		JpegGray,
		Dcx
	}

	/// <summary>
	/// Off is 0 and On is 1, so a cast to int gives the value a boolean-style native setting would
	/// expect.
	/// </summary>
	public enum ScanAhead
	{
		Off,
		On
	}
	/// <summary>
	/// WrkrSetEvalMode takes this enum directly, and an enum marshals as its underlying int, so the
	/// native side receives 0 for TrialDialog and 1 for Timeout.
	/// </summary>
	public enum EvaluationChoice
	{
        TrialDialog,
        Timeout
	}

	/// <summary>
	/// Summary description for WorkerImports.
	/// </summary>
	internal class WorkerImports
	{
		/// <summary>
		/// This value is passed unchanged as the second argument of WorkerLoaderInitialize when the
		/// library is first initialized.
		/// </summary>
		private const string 
			isisGuid = "{177C66AF-E16A-423d-8F9F-D6CC28293AD3}";

        /// <summary>
        /// Every call to LoadWorkerDllFromResource assigns a new loader here, and UnloadWorkerDll
        /// terminates whichever loader is stored at that moment.
        /// </summary>
        private static WorkerLoader workerLoader;
		
		/// <summary>
		/// Counts load calls. It is incremented at the start of every LoadWorkerDllFromResource
		/// call, including calls that later throw. UnloadWorkerDll decrements it only while
		/// workerDllLoaded is true.
		/// </summary>
		private static int _Instance;
		
		/// <summary>
		/// This flag ensures WorkerLoaderInitialize runs only once while the library stays loaded.
		/// It is cleared after the loader is terminated, so a later load initializes again.
		/// </summary>
		private static bool 
			workerDllLoaded;

		/// <summary>
		/// Produces the handle, through dwID, that the remaining externs take as their first
		/// argument. Its workSpace argument has the same IntPtr form as the workspace that
		/// WrkrWorkspaceInit produces.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrScanInit
			(out IntPtr dwID, int dwMode, IntPtr workSpace);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrScanInit2
			(IntPtr dwID, out IntPtr dwPegID);
		
		/// <summary>
		/// With CharSet.Ansi, componentName is marshaled as a null-terminated ANSI string, so
		/// characters outside the current code page do not survive.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrWorkspaceInit
			(out IntPtr workSpace, string componentName);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrWorkspaceDestroy
			(IntPtr workSpace);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrSetRuntime
			(IntPtr dwID, int dwMode);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrScanDestroy
			(IntPtr dwID);

		/// <summary>
		/// A delegate passed to native code is only a function pointer on the native side. The
		/// caller must keep the delegate instance referenced for as long as the library may call
		/// it, or the garbage collector can reclaim it.
		/// </summary>
		internal delegate int NotifyProc(IntPtr dwID, int dwMsg, int dwData);
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrScanSetNotify
			(IntPtr dwID, NotifyProc pfnNP, int dwUser);

		/// <summary>
		/// UnmanagedType.Bool marshals as a 4-byte Win32 BOOL, where any nonzero value reads as
		/// true; this holds for every bool parameter in this class that carries the same attribute.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetDebug
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]out bool pVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutDebug
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]bool newVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetErrorLevel
			(IntPtr dwID, out int pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutErrorLevel
			(IntPtr dwID, int newVal);
		
		/// <summary>
		/// The name arrives as a raw pointer rather than a string, so this signature does not free
		/// the native buffer.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanName
			(IntPtr dwID, out IntPtr pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutScanName
			(IntPtr dwID, string newVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrSetScanName
			(IntPtr dwID);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrLoadPipe
			(IntPtr dwID);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetUseCompression
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]out bool pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutUseCompression
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]bool newVal);

		/// <summary>
		/// The file name is sent as an ANSI string; the int result is the only success indicator.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrSaveSettings
			(IntPtr dwID, string szFileName);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrLoadSettings
			(IntPtr dwID, string szFileName);

		/// <summary>
		/// WindowHandle and SetupOptions are both Int32, so a window handle and a SetupOptions
		/// combination must be cast to int before the call.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrSettingsDialog
			(IntPtr dwID, Int32 WindowHandle, Int32 SetupOptions);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScannerLoaded
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrScanBatch
			(IntPtr dwID);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrScanSingle
			(IntPtr dwID);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrCancel
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]bool newVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrClearScanAheadPages
			(IntPtr dwID, out int pVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanFileName
			(IntPtr dwID, out IntPtr pVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutScanFileName
			(IntPtr dwID, string newVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetSaveFileType
			(IntPtr dwID, out int pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutSaveFileType
			(IntPtr dwID, int newVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanFileDir
			(IntPtr dwID, out IntPtr pVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutScanFileDir
			(IntPtr dwID, string newVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanFileRoot
			(IntPtr dwID, out IntPtr pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutScanFileRoot
			(IntPtr dwID, string newVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanFileSchema
			(IntPtr dwID, out IntPtr pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutScanFileSchema
			(IntPtr dwID, string newVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetCreateFile
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]out bool pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutCreateFile
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]bool newVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetUseSchema
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]out bool pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutUseSchema
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]bool newVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanMultiPage
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]out bool pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutScanMultiPage
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]bool newVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetCreateDib
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutCreateDib
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]bool newVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGethDib
			(IntPtr dwID, out IntPtr pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetFlipDib
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutFlipDib
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)]bool newVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetIWidth
			(IntPtr dwID, out int pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetIHeight
			(IntPtr dwID, out int pVal);
		
		/// <summary>
		/// The scan-setting externs share dwID and exchange plain ints. Which setting a later Get
		/// or Put call addresses is held on the native side, not in any argument of those calls.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanSetting
			(IntPtr dwID, out int pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutScanSetting
			(IntPtr dwID, int newVal);

		/// <summary>
		/// The choice-type, minimum, maximum, count and list-index calls each return one int
		/// through an out parameter, or take one int.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanChoiceType
			(IntPtr dwID, out int pVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetSettingSupported
			(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanSettingAscii
			(IntPtr dwID, out IntPtr pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutScanSettingAscii
			(IntPtr dwID, string newVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanSettingLong
			(IntPtr dwID, out int pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutScanSettingLong
			(IntPtr dwID, int newVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanChoiceMin
			(IntPtr dwID, out int pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanChoiceMax
			(IntPtr dwID, out int pVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanNumChoices
			(IntPtr dwID, out int pVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrSetListIndex
			(IntPtr dwID, int newVal);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanChoiceAscii
			(IntPtr dwID, out IntPtr pVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanChoiceLong
			(IntPtr dwID, out int pVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetAdvanced(IntPtr dwID, out int pVal);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrPutAdvanced(IntPtr dwID, int newVal);

        /// <summary>
        /// Rational values travel as separate numerator and denominator ints; for example, 300 is
        /// sent as 300 and 1, and one half as 1 and 2.
        /// </summary>
        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGetRational(IntPtr dwID, out int pNumerator, out int pDenominator);

        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrPutRational(IntPtr dwID, int Numerator, int Denominator);

        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGetRationalStep(IntPtr dwID, out int pNumerator, out int pDenominator);

        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGetRangeMinimumRational(IntPtr dwID, out int pNumerator, out int pDenominator);

        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGetRangeMaximumRational(IntPtr dwID, out int pNumerator, out int pDenominator);

        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGetScanChoiceRational(IntPtr dwID, out int pNumerator, out int pDenominator);

        /// <summary>
        /// Unlike the plain Get calls, this one and WrkrGetRationalDefault take an extra index
        /// argument after the out parameters.
        /// </summary>
        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGetScanSettingLongDefault(IntPtr dwID, out int pVal, int index);

        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGetScanSettingAsciiDefault(IntPtr dwID, out IntPtr pVal);

        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGetRationalDefault(IntPtr dwID, out int pNumerator, out int pDenominator, int index);
        
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetScanErrorString
			(IntPtr dwID, out IntPtr pVal);

		/// <summary>
		/// Like NotifyProc, this delegate becomes a native callback, so its instance must stay
		/// referenced while the library may call it.
		/// </summary>
		internal delegate bool DesignRunProc(IntPtr dwID);

		/// <summary>
		/// EntryPoint binds the native export named DesignRun even though the managed name differs.
		/// ExactSpelling stops the runtime from also searching for A- or W-suffixed variants.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", EntryPoint="DesignRun", ExactSpelling=true)]
		internal static extern int SetDesignRun
			(IntPtr dwID, DesignRunProc pfnDR, int dwUser);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrIntegratorKey
			(IntPtr dwID, int pw0, int pw1, int pw2, int pw3);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetEvalMode
			(IntPtr dwID);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrSetEvalMode
			(IntPtr dwID, EvaluationChoice mode);
		
		/// <summary>
		/// The first call starts an enumeration and later calls go through
		/// WrkrGetNextDriverAndScanner. Each call returns two string pointers, which the caller
		/// must convert.
		/// </summary>
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetFirstDriverAndScanner
			(IntPtr dwID, out IntPtr driverPtr, out IntPtr scannerModelPtr);
		
		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrGetNextDriverAndScanner
			(IntPtr dwID, out IntPtr driverPtr, out IntPtr scannerModelPtr);

        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGetHBitmap(IntPtr dwID, out IntPtr hBitmap);

        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGethDibXResolutionPels(IntPtr dwId, out int xResolution);
        
        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGethDibYResolutionPels(IntPtr dwId, out int yResolution);

        [DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
        internal static extern int WrkrGethDibBitDepth(IntPtr dwId, out int bitDepth);

        /// <summary>
        /// These two use CharSet.Unicode, so the log file name passed to WrkrSetDebugLogFile is
        /// marshaled as UTF-16, unlike the ANSI strings in the other calls.
        /// </summary>
        [DllImportAttribute("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet = CharSet.Unicode)]
        internal static extern int WrkrGetDebugLogFile(IntPtr dwId, out IntPtr debugLogPtr);

        [DllImportAttribute("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet = CharSet.Unicode)]
        internal static extern int WrkrSetDebugLogFile(IntPtr dwId, string debugLogFile);

		[DllImport("DorreVik.Common.ISISXpress3.3.0.7.0.ssm", CharSet=CharSet.Ansi)]
		internal static extern int WrkrUnlockWeb
			(IntPtr dwID, string webUnLock);

		/// <summary>
		/// This string must stay identical to the library name in every DllImport attribute above,
		/// since it is the name given to the loader.
		/// </summary>
		private static string GetWorkerDllName()
		{
			return "DorreVik.Common.ISISXpress3.3.0.7.0.ssm";
		}
		
		/// <summary>
		/// An embedded resource's manifest name is the default namespace followed by the file name,
		/// so the namespace prefix here must match the project for the lookup to succeed.
		/// </summary>
		private static string GetWorkerDllResourceName()
		{
			return  "DorreVik.WinForms.IsisXpress3.DorreVik.Common.ISISXpress3.3.0.7.0.ssm";
		}
		
		/// <summary>
		/// Trace: the first caller raises _Instance to 1 and initializes the library. A second
		/// caller raises it to 2 and skips initialization because workerDllLoaded is already true.
		/// </summary>
		internal static void LoadWorkerDllFromResource()
		{
			// Locking on the type object serializes this method with UnloadWorkerDll, so the
			// counter, the flag and the loader field change together.
			lock (typeof(WorkerImports))
			{
				Interlocked.Increment(ref _Instance);
		
				workerLoader = new WorkerLoader();
			
				try
				{
					// Only the first successful call reaches WorkerLoaderInitialize; if it throws,
					// the flag stays false and the next call tries again.
					if (workerDllLoaded == false)
					{
						workerLoader.WorkerLoaderInitialize(
							GetWorkerDllName(), isisGuid, 
							GetWorkerDllResourceName());
						
						workerDllLoaded = true;
					}
				}
				catch(WorkerLoaderException e)
				{
					// If the extracted file exists at the loader's extraction path but
					// initialization still failed, the error is reported as an IsisDriverException
					// that asks whether the required files are present. Otherwise the loader's own
					// exception propagates.
					if(File.Exists(workerLoader.GetExtractionNameAndPath()))
					{
						throw new IsisDriverException(
							"Could not initialize ISIS, are all of the " +
							"correct files on this PC?");
					}
					else
					{
						throw e;
					}
				}
				catch(Exception e)
				{
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Continuing the trace, the first unload drops _Instance from 2 to 1 and leaves the
		/// library loaded. The second drops it to 0, terminates the loader and clears
		/// workerDllLoaded.
		/// </summary>
		internal static void UnloadWorkerDll()
		{
			lock (typeof(WorkerImports))
			{
				if (workerDllLoaded == true)
				{
					// The decrement happens only inside the loaded check, so once the flag is
					// false, extra unload calls leave the counter unchanged and terminate nothing.
					if (Interlocked.Decrement(ref _Instance) == 0)
					{					
						workerLoader.WorkerLoaderTerminate();

						workerDllLoaded = false;
					}
				}
			}
		}
	}
}
