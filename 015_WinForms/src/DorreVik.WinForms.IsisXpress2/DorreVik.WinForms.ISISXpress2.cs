/*
 * Wraps a native scanner worker in two classes that share one integer instance id. Scanner selects
 * and loads a driver, saves or loads settings files, shows setup dialogs and runs scans; its
 * Setting property returns a Setting built with the same id in the constructor. Members pass the
 * id to a WorkerImports call, and most send a non-zero return code, with that id, to
 * ErrorHandler.HandleIsisError. Setting caches nothing, so every read or write is a fresh native
 * call. The indexed list readers depend on call order: they first store ListIndex, then run a
 * parameterless read that passes no index.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace DorreVik.WinForms.IsisXpress2{
    /// <summary>
    /// All operations address the native instance through ISISid, and the Setting object made in
    /// the constructor carries the same id, so both act on one native instance.
    /// </summary>
    public class Scanner {
        /// <summary>
        /// Assigned only in the constructor, so Setting returns the same object for the whole life
        /// of this Scanner.
        /// </summary>
        private Setting lclScannerSetting;
        /// <summary>
        /// Native instance id sent as the first argument of every worker call; it is only assigned
        /// in the constructor.
        /// </summary>
        int ISISid = 0;

        /// <summary>
        /// The id is not validated: zero, negative or unknown values go straight to the native
        /// calls, and any failure surfaces only through their return codes.
        /// </summary>
        public Scanner(int instanceId) {
            ISISid = instanceId;
            lclScannerSetting = new Setting(ISISid);

        } // end constructor
        public string Name {
            get {
                int retVal;
                string lclScannerName = "";
                // The native side fills lclScannerName through ref; on a non-zero code the handler
                // runs first, and if it returns, whatever the local then holds is returned anyway.
                retVal = WorkerImports.WrkrGetScanName(ISISid, ref lclScannerName);
                if (retVal != 0 ) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                return lclScannerName;
            }
            set {
                int retVal;
                // The value is passed unchecked, null included; only a non-zero return code leads
                // to error handling.
                retVal =  WorkerImports.WrkrPutScanName(ISISid, value);
                if (retVal != 0 )  {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
            }
        } // Name - rw
        public void Select() {
            int retVal;
            // Only the id is passed, not a name, so any scanner choice comes from state the native
            // instance keeps for this id.
            retVal =  WorkerImports.WrkrSetScanName(ISISid);
            if (retVal != 0 )  {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // Select
        public void LoadDriver() {
            int retVal;
            // DriverLoaded reads back a separate native flag; this method only reports failure
            // through the error handler and returns nothing.
            retVal =  WorkerImports.WrkrLoadPipe(ISISid);
            if (retVal != 0 )  {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // LoadDriver
        public bool UseCompression {
            get {
                int retVal;
                bool lclCompression;
                // The out parameter is always assigned by the call, so the getter returns what the
                // native side wrote even when the handler runs and returns.
                retVal =  WorkerImports.WrkrGetUseCompression(ISISid, out lclCompression);
                if (retVal != 0)  {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                return lclCompression;
            }
            set {
                int retVal;
                retVal =  WorkerImports.WrkrPutUseCompression(ISISid, value);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
            }
        } // UseCompression - rw
        public void SaveSettings(string filename) {
            int retVal;
            // The filename goes to the native call as given; no path or existence check happens
            // here.
            retVal =  WorkerImports.WrkrSaveSettings(ISISid, filename);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // SaveSettings
        public void LoadSettings(string filename) {
            int retVal;
            // As with SaveSettings, the filename is passed unchecked, and failures are known only
            // from the return code.
            retVal =  WorkerImports.WrkrLoadSettings(ISISid, filename);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // LoadSettings
        public void Setup() {
            int retVal;
            // Passes 0 for both the window handle and the option flags; the two overloads below
            // differ only in those arguments.
            retVal =  WorkerImports.WrkrSettingsDialog(ISISid, 0, 0);
            if (retVal != 0)  {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // Setup
        public void Setup(SetupOptions setupOption) {
            int retVal;
            // The enum is cast to int, so combined or undefined SetupOptions values reach the
            // native call unchanged.
            retVal =  WorkerImports.WrkrSettingsDialog(ISISid, 0, (int)setupOption);
            if (retVal != 0)  {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // Setup
        public void Setup(int windowHandle, SetupOptions setupOption) {
            int retVal;
            // The window handle is an int here and is forwarded as given, together with the cast
            // option value.
            retVal = WorkerImports.WrkrSettingsDialog(ISISid, windowHandle, (int)setupOption);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // Setup

        public bool DriverLoaded {
            get {
                bool lclDriverLoaded;
                // Unlike the other native calls in this file, the return code is discarded, so a
                // failure never reaches the error handler and the getter returns whatever the out
                // parameter holds.
                WorkerImports.WrkrGetScannerLoaded(ISISid, out lclDriverLoaded);
                return lclDriverLoaded;
            }
        } // DriverLoaded
        public void ScanBatch() {
            int retVal;
            // Runs a batch scan for this id; errors come back only as the return code, which goes
            // to the handler.
            retVal =  WorkerImports.WrkrScanBatch(ISISid);
            if (retVal != 0)  {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // ScanBatch
        public void ScanSingle() {
            int retVal;
            // Single-page counterpart of ScanBatch, with the same return-code handling.
            retVal =  WorkerImports.WrkrScanSingle(ISISid);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // ScanSingle
        public void Cancel() {
            int retVal;
            // The parameterless form passes true for the immediate argument, so Cancel() behaves
            // like Cancel(true).
            retVal =  WorkerImports.WrkrCancel(ISISid, true);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // Cancel
        public void Cancel(bool immediate) {
            int retVal;
            retVal =  WorkerImports.WrkrCancel(ISISid, immediate);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // Cancel
        public void ClearScanAheadPages() {
            int retVal, lclPagesRemaining;
            // The remaining-page count comes back in lclPagesRemaining but is discarded; callers
            // learn only success or failure.
            retVal =  WorkerImports.WrkrClearScanAheadPages(ISISid, out lclPagesRemaining);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
        } // ClearScanAheadPages
        /// <summary>
        /// Hidden from the design-time property grid; the getter returns the Setting object bound
        /// to this scanner's id.
        /// </summary>
        [Browsable(false)]
        public Setting Setting {
            get {
                return lclScannerSetting;
            }
        } // Setting - ro
    } // Scanner

    /// <summary>
    /// Holds only the id; each property and method makes a fresh native call, so values read here
    /// can change between two accesses.
    /// </summary>
    public class Setting {

        int ISISid = 0;

        public Setting(int instanceId) {
            ISISid = instanceId;
        } // constructor

        public ScanSettingInfo ScanSetting {
            get {
                int retVal, scanSetting;
                retVal =  WorkerImports.WrkrGetScanSetting(ISISid, out scanSetting);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                // The native int is cast straight to ScanSettingInfo, so a code with no matching
                // enum member comes back as an undefined enum value instead of failing.
                return (ScanSettingInfo)scanSetting;
            }
            set {
                int retVal = WorkerImports.WrkrPutScanSetting(ISISid, (int)value);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
            }
        } // ScanSetting  - rw
        public int Advanced {
            get {
                int retVal, lclAdvanced;
                // Returned as a raw int with no enum mapping; the setter below forwards any int
                // unchecked.
                retVal =  WorkerImports.WrkrGetAdvanced(ISISid, out lclAdvanced);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                return lclAdvanced;
            }
            set {
                int retVal;
                retVal =  WorkerImports.WrkrPutAdvanced(ISISid, value);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
            }
        } // Advanced  - rw
        public DataTypeInfo DataType {
            get {
                int retVal, lclDataType;
                retVal =  WorkerImports.WrkrGetScanChoiceType(ISISid, out lclDataType);
                if (retVal != 0)  {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                // Read-only, with the same unchecked cast as ScanSetting, here to DataTypeInfo.
                return (DataTypeInfo)lclDataType;
            }
        } // DataType - ro
        public bool Supported {
            get {
                int retVal;
                bool lclSupported;
                // Read-only flag from the native side; a failing call still returns the out value
                // if the handler returns.
                retVal =  WorkerImports.WrkrGetSettingSupported(ISISid, out lclSupported);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                return lclSupported;
            }
        } // Supported - ro
        public string StringValue {
            get {
                int retVal;
                string lclValue = "";
                // Filled through ref like Scanner.Name; the setter below sends the string
                // unchecked, null included.
                retVal = WorkerImports.WrkrGetScanSettingAscii(ISISid, ref lclValue);
                if (retVal != 0) {
                   ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                return lclValue;
            }
            set {
                int retVal = WorkerImports.WrkrPutScanSettingAscii(ISISid, value);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
            }
        } // StringValue - rw
        public int LongValue {
            get {
                int retVal;
                int lclLongValue;
                // Both directions carry a 32-bit int; nothing checks the value against
                // RangeMinimumLong or RangeMaximumLong.
                retVal =  WorkerImports.WrkrGetScanSettingLong(ISISid, out lclLongValue);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                return lclLongValue;
            }
            set {
                
                int retVal =  WorkerImports.WrkrPutScanSettingLong(ISISid, value);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
            }
        } // LongValue - rw
        public RationalType RationalValue {
            get {
                int retVal;
                int nume, deno;
                // The 0/0 start value never survives, because both out parameters are always
                // assigned and copied over it; a native 300/1 comes back as Numerator 300,
                // Denominator 1.
                RationalType lclValue = new RationalType(0,0);
                    
                retVal =  WorkerImports.WrkrGetRational(ISISid, out nume, out deno);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                lclValue.Numerator = nume;
                lclValue.Denominator = deno;
                return lclValue;
            }
            set {
                // Each part is cast to int before the call; a zero denominator is passed through
                // unchecked.
                int retVal =  WorkerImports.WrkrPutRational(ISISid, (int)value.Numerator, (int)value.Denominator);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
            }
        } // RationalValue - rw
        public RationalType RationalStep() {
            int retVal, nume, deno;
            RationalType lclValue = new RationalType(0,0);
                    

            // Same pattern as the RationalValue getter: both parts come from out parameters and
            // replace the 0/0 start.
            retVal =  WorkerImports.WrkrGetRationalStep(ISISid, out nume, out deno);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
            lclValue.Numerator = nume;
            lclValue.Denominator = deno;

            return lclValue;
        }// RationalStep       
        public int LongDefault(int index) {
            int retVal;
            int lclLongDefault = 0;
            // The index is the last native argument, after the out value, and is not
            // range-checked; LongDefault() below is LongDefault(0).
            retVal = WorkerImports.WrkrGetScanSettingLongDefault(ISISid, out lclLongDefault, index);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }      
            return lclLongDefault;
        }  // LongDefault(int index)
        public int LongDefault() {
            return LongDefault(0);
        } // LongDefault()

        public string StringDefault() {          
            int retVal;
            string lclStrDefault = "";
            
            // Unlike the long and rational defaults, there is no index overload here; the result
            // is filled through ref.
            retVal =  WorkerImports.WrkrGetScanSettingAsciiDefault(ISISid, ref lclStrDefault);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }

            return lclStrDefault;
        }// StringDefault()
        public RationalType RationalDefault(int index) {
            int retVal, nume, deno;
            RationalType lclValue = new RationalType(0,0);
                    
            // The index is forwarded unchecked; RationalDefault() below asks for index 0.
            retVal =  WorkerImports.WrkrGetRationalDefault(ISISid, out nume, out deno, index);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
            lclValue.Numerator = nume;
            lclValue.Denominator = deno;

            return lclValue;

        }// RationalDefault(int index)
        public RationalType RationalDefault() {
            return RationalDefault(0);
        }// RationalDefault()
        public int RangeMinimumLong {
            get {
                int retVal;
                int lclMin;
                // The minimum and maximum come from separate native calls, so nothing here checks
                // that the minimum is not above the maximum.
                retVal = WorkerImports.WrkrGetScanChoiceMin(ISISid, out lclMin);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                return lclMin;
            }
        } // RangeMinimumLong - ro
        public int RangeMaximumLong {
            get {
                int retVal;
                int lclMax;
                retVal = WorkerImports.WrkrGetScanChoiceMax(ISISid, out lclMax);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                return lclMax;
            }
        } // RangeMaximumLong - ro
        public RationalType RangeMinimumRational(){
            int retVal, nume, deno;
            RationalType lclValue = new RationalType(0,0);

            // Rational bounds are methods, not properties, but follow the same out-parameter
            // pattern as RationalValue.
            retVal =  WorkerImports.WrkrGetRangeMinimumRational(ISISid, out nume, out deno);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
            lclValue.Numerator = nume;
            lclValue.Denominator = deno;
            return lclValue;
        }// RangeMinimumRational()
        public RationalType RangeMaximumRational(){
            int retVal, nume, deno;
            RationalType lclValue = new RationalType(0,0);
                    
            // Paired with RangeMinimumRational; the two bounds are read independently, so they can
            // come from different native states.
            retVal =  WorkerImports.WrkrGetRangeMaximumRational(ISISid, out nume, out deno);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
            lclValue.Numerator = nume;
            lclValue.Denominator = deno;
            return lclValue;
        }// RangeMaximumRational()
        public int ListCount {
            get {
                int retVal;
                int lclCount;
                // Number of choices reported natively; no List member here checks an index against
                // this count.
                retVal =  WorkerImports.WrkrGetScanNumChoices(ISISid, out lclCount);
                if (retVal != 0)  {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
                return lclCount;
            }
        } // ListCount - ro
        public int ListIndex {
            get {
                // Write-only in effect: the getter never asks the native side, it reports code
                // 10005 through the handler and, if that returns, yields -1.
                ErrorHandler.HandleIsisError(10005, ISISid);
                return -1;
            }
            set {
                int retVal;
                // The index is kept on the native side for this id; the indexed List overloads set
                // it here and then call their parameterless forms, which pass no index.
                retVal = WorkerImports.WrkrSetListIndex(ISISid, value);
                if (retVal != 0) {
                    ErrorHandler.HandleIsisError(retVal, ISISid);
                }
            }
        }   // ListIndex - wo
 

        public string ListString() {
            int retVal;
            string lclStrVal = "";
            // No index is passed, so this reads the choice at whatever index the native side
            // currently holds for this id.
            retVal =  WorkerImports.WrkrGetScanChoiceAscii(ISISid, ref lclStrVal);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
            return lclStrVal;
        }   // ListString()
        public string ListString(int index) {
            // Two native calls in order, set index then read; if the first fails and the handler
            // returns, the read still runs.
            ListIndex = index;
            return ListString();
        }   // ListString(int)
        public int ListLong() {
            int retVal;
            int lclLongVal;
            // Integer counterpart of ListString(), reading the choice at the current native index.
            retVal =  WorkerImports.WrkrGetScanChoiceLong(ISISid, out lclLongVal);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
            return lclLongVal;
        }   // ListLong()
        public int ListLong(int index) {
            // Same two-step order as ListString(int): the index is stored before the read.
            ListIndex = index;
            return ListLong();
        }   // ListLong(int)
        public RationalType ListRational(){
            int retVal, nume, deno;
            RationalType lclValue = new RationalType(0,0);
                
            // Both parts come from out parameters and replace the 0/0 start; assigning Denominator
            // before Numerator does not change the result.
            retVal =  WorkerImports.WrkrGetScanChoiceRational(ISISid, out nume, out deno);
            if (retVal != 0) {
                ErrorHandler.HandleIsisError(retVal, ISISid);
            }
            lclValue.Denominator = deno;
            lclValue.Numerator = nume;
            return lclValue;
        } // ListRational()
        public RationalType ListRational(int index) {
            // Same two-step order as the other indexed readers, so calling this changes ListIndex.
            ListIndex = index;
            return ListRational();
        } // ListRational(int)
    }   // Setting  
} // namespace DorreVik.WinForms.IsisXpress2
