/*
 * Reads barcodes from an image as a Windows Workflow activity, using the BarcodeXpress5 reader
 * control, and checks its settings at design time. Designer-set dependency properties hold the
 * options. Execute creates a reader control for each run, copies the options onto it, calls two
 * virtual hooks that subclasses can use to change the barcode types and any setting, then analyzes
 * the bitmap and stores the decoded results. The validator classes report missing or out-of-range
 * values, but skip any property that is bound, because its value is only known at run time.
 */
namespace DorreVik.Workflow.BarcodeXpress5 {
    using System;
    using System.ComponentModel.Design;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using DorreVik.Workflow.Common;
    
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Prevent)]
    [ActivityValidator(typeof(ReaderActivityValidator))]
    [Designer(typeof(PegasusActivityDesigner), typeof(IDesigner))]
    [ToolboxBitmap(typeof(ReaderActivity), "barcode_5_32bit_16.ico")]
    public class ReaderActivity: BarcodeBaseActivity {
		
		#region Constructor

		/// <summary>
		/// Calls InitializeComponent first so Name is set before the option defaults are assigned.
		/// These assignments are the real starting values; the DefaultValue attributes only tell
		/// the designer which values need not be serialized. InputImage and Results are left unset,
		/// so ResultCount reads 0 until Execute has run.
		/// </summary>
		public ReaderActivity() {
			InitializeComponent();
            Debug = false;
			ErrorLevel = WinForms.BarcodeXpress5.ErrorLevelInfo.ErrorATransient;
			// A zero-size rectangle means the whole image is searched, as the Area description
			// states.
			Area = new Rectangle(0, 0, 0, 0);
			AppendCheckSum = false;
			MaximumBarcodes = 100;		
			ScanDistance = 5;
			ReturnPossibleBarcodes = false;
			Orientation = WinForms.BarcodeXpress5.OrientationInfo.HorizontalTopToBottom;
			InkColor = WinForms.BarcodeXpress5.InkColorInfo.PrintedDarkColor;
		}

		#endregion
		
		#region Dependency Property definitions
        [Description("The source image for the processing operation.")] 
        [Browsable(true), 
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
         DefaultValue(null),
         Category("Images")]
		public Image InputImage {
			get {
				return (Image)this.GetValue(ReaderActivity.InputImageProperty);
			}
			set {
				this.SetValue(ReaderActivity.InputImageProperty, value);
			}
		}
		
		/// <summary>
		/// The registered name must match the CLR property name so that workflow binding and
		/// serialization find the same property.
		/// </summary>
		public static readonly DependencyProperty InputImageProperty = DependencyProperty.Register("InputImage", typeof(Image), typeof(ReaderActivity));
		
		[ 
         Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		 DefaultValue(false),
         Category("Options"),
		 Description("Append checksum to result string")]
		public bool AppendCheckSum {
			get {
				return (bool)this.GetValue(ReaderActivity.AppendCheckSumProperty);
			}
			set {
				this.SetValue(ReaderActivity.AppendCheckSumProperty, value);
			}
		}
		
		public static readonly DependencyProperty AppendCheckSumProperty = DependencyProperty.Register("AppendCheckSum", typeof(bool), typeof(ReaderActivity));
		
		[
		 Description("Barcode search area in the image, (0,0,0,0) - search entire image"),
         Browsable(true),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
         Category("Options")]
		public Rectangle Area {
			get {
				return (Rectangle)this.GetValue(ReaderActivity.AreaProperty);
			}
			set {
				this.SetValue(ReaderActivity.AreaProperty, value);
			}
		}
		
		public static readonly DependencyProperty AreaProperty = DependencyProperty.Register("Area", typeof(Rectangle), typeof(ReaderActivity));
		
		[
         DefaultValue(false),
         Description("Include control charaters in the barcode result"),
         Category("Options"),
		 Browsable(true),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IncludeControlCharacters {
			get {
				return (bool)this.GetValue(ReaderActivity.IncludeControlCharactersProperty);
			}
			set {
				this.SetValue(ReaderActivity.IncludeControlCharactersProperty, value);
			}
		}
		
		public static readonly DependencyProperty IncludeControlCharactersProperty = DependencyProperty.Register("IncludeControlCharacters", typeof(bool), typeof(ReaderActivity));

        [
		DefaultValue(false),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Description("Return regions that are possible barcodes, but not decoded"),
		Category("Options")]
		public bool ReturnPossibleBarcodes {
			get {
				return (bool)this.GetValue(ReaderActivity.ReturnPossibleBarcodesProperty);
			}
			set {
				this.SetValue(ReaderActivity.ReturnPossibleBarcodesProperty, value);
			}
		}
		
		public static readonly DependencyProperty ReturnPossibleBarcodesProperty = DependencyProperty.Register("ReturnPossibleBarcodes", typeof(bool), typeof(ReaderActivity));

		[
		 Description("Maximum number of barcodes to find"),
		 Browsable(true),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		 DefaultValue(100),
		 Category("Options")]
		public int MaximumBarcodes {
			get {
				return (int)this.GetValue(ReaderActivity.MaximumBarcodesProperty);
			}
			set {
				this.SetValue(ReaderActivity.MaximumBarcodesProperty, value);
			}
		}
		
		public static readonly DependencyProperty MaximumBarcodesProperty = DependencyProperty.Register("MaximumBarcodes", typeof(int), typeof(ReaderActivity));
		
		[
		 DefaultValue(5),
		 Category("Options"),
		 Browsable(true),
		 Description("Distance between scans while searching for 1D barcodes"),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int ScanDistance {
			get {
				return (int)this.GetValue(ReaderActivity.ScanDistanceProperty);
			}
			set {
				this.SetValue(ReaderActivity.ScanDistanceProperty, value);
			}
		}
		
		public static readonly DependencyProperty ScanDistanceProperty = DependencyProperty.Register("ScanDistance", typeof(int), typeof(ReaderActivity));
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Browsable(true),
		DefaultValue(WinForms.BarcodeXpress5.InkColorInfo.PrintedDarkColor),
		Description("Set the ink color for the barcode reading"),
		Category("Options")
		]
		public WinForms.BarcodeXpress5.InkColorInfo InkColor {
			get {
				return (WinForms.BarcodeXpress5.InkColorInfo)this.GetValue(ReaderActivity.InkColorProperty);
			}
			set {
				this.SetValue(ReaderActivity.InkColorProperty, value);
			}
		}
		
		public static readonly DependencyProperty InkColorProperty = DependencyProperty.Register("InkColor", typeof(WinForms.BarcodeXpress5.InkColorInfo), typeof(ReaderActivity));
		[
		Description("Set the orientation direction for 1D scanning"),
		Category("Options"),
		DefaultValue(WinForms.BarcodeXpress5.OrientationInfo.HorizontalTopToBottom),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public WinForms.BarcodeXpress5.OrientationInfo Orientation {
			get {
				return (WinForms.BarcodeXpress5.OrientationInfo)this.GetValue(ReaderActivity.OrientationProperty);
			}
			set {
				this.SetValue(ReaderActivity.OrientationProperty, value);
			}
		}
		
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(WinForms.BarcodeXpress5.OrientationInfo), typeof(ReaderActivity));
		
		[
		 Browsable(true),
		 Category("Output"),
		 Description("A Collection of barcode results"),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ResultCollection Results {
			get {
				return (ResultCollection)this.GetValue(ReaderActivity.ResultsProperty);
			}
			set {
				this.SetValue(ReaderActivity.ResultsProperty, value);
			}
		}
		
		public static readonly DependencyProperty ResultsProperty = DependencyProperty.Register("Results", typeof(ResultCollection), typeof(ReaderActivity));
		
		[
		Browsable(true),
		Category("Output"),
		DefaultValue(0),
		Description("Number of barcodes in the result"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int ResultCount {
			// Derived from Results, not stored. A null collection gives 0, and three decoded
			// barcodes give 3. There is no setter, so the getter never reads or writes
			// ResultCountProperty.
			get {
				if (this.Results == null) {
					return 0;
				}
				return this.Results.Count;
			}
		}
        public static readonly DependencyProperty ResultCountProperty = DependencyProperty.Register("ResultCount", typeof(int), typeof(ReaderActivity));
		
		#endregion		   		
			

        #region Execute method

		/// <summary>
		/// Runs synchronously and always returns Closed, so the workflow moves on as soon as
		/// analysis ends or an exception escapes. The using block disposes the reader control on
		/// both paths.
		/// </summary>
		protected override System.Workflow.ComponentModel.ActivityExecutionStatus Execute(System.Workflow.ComponentModel.ActivityExecutionContext executionContext) {
			 System.Workflow.ComponentModel.ActivityExecutionStatus status = System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
			  
			using(WinForms.BarcodeXpress5.BarcodeXpress barcode = new WinForms.BarcodeXpress5.BarcodeXpress()) {

                BasicControlSetup(barcode);
				
				WinForms.BarcodeXpress5.Result[] results;
                // The input must be a Bitmap at run time. Any other Image type makes this cast
                // throw InvalidCastException, and because the cast is outside the try blocks, that
                // exception is not passed through RethrowBarcodeWinformsException.
                Bitmap bitmap = (Bitmap)this.InputImage;
				
				// Each reader setting is assigned in its own try block. If the control rejects a
				// value, the property name is passed to RethrowBarcodeWinformsException and
				// whatever it returns is thrown, so the error identifies the setting that failed.
				try {
					barcode.reader.Area = this.Area;
				} catch(Exception exc) {
					throw RethrowBarcodeWinformsException(exc, "Area");
				}
				try {
					// The type list comes from a virtual hook. The base version asks for Unknown
					// only, and subclasses can restrict the search to specific symbologies.
					barcode.reader.BarcodeTypes = ExecutionSetBarcodeTypes();  
				} catch(Exception exc) {
					throw RethrowBarcodeWinformsException(exc, "BarcodeTypes");
				}
				try {
					barcode.reader.AppendCheckSum = this.AppendCheckSum;
				} catch(Exception exc) {
					throw RethrowBarcodeWinformsException(exc, "AppendCheckSum");
				}
				try {
					// This decode mode is fixed and not taken from any activity property.
					// ExecutionOverrideParameters runs later and can replace it.
					barcode.reader.AustralianPostCustomDecodeMode = WinForms.BarcodeXpress5.AustralianPostCustomDecodeType.AustralianPostCustom2;
				} catch(Exception exc) {
					throw RethrowBarcodeWinformsException(exc, "AustralianPostCustomDecodeMode");
				}
				try {
					barcode.reader.IncludeControlCharacters = this.IncludeControlCharacters;
				} catch(Exception exc) {
					throw RethrowBarcodeWinformsException(exc, "IncludeControlCharacters");
				}
				try {
					barcode.reader.MaximumBarcodes = this.MaximumBarcodes;
				} catch(Exception exc) {
					throw RethrowBarcodeWinformsException(exc, "MaximumBarcodes");
				}
				try {
					barcode.reader.ScanDistance = this.ScanDistance;
				} catch(Exception exc) {
					throw RethrowBarcodeWinformsException(exc, "ScanDistance");
				}
				try {
					barcode.reader.ReturnPossibleBarcodes = this.ReturnPossibleBarcodes;
				} catch(Exception exc) {
					throw RethrowBarcodeWinformsException(exc, "ReturnPossibleBarcodes");
				}
				try {
					barcode.reader.InkColor = this.InkColor;
				} catch(Exception exc) {
					throw RethrowBarcodeWinformsException(exc, "InkColor");
				}
				try {
					barcode.reader.Orientation = this.Orientation;
				} catch(Exception exc) {
					throw RethrowBarcodeWinformsException(exc, "Orientation");
				}

				// Runs after every setting above and before Analyze, so any value a subclass
				// assigns here overrides the activity properties for this run.
				this.ExecutionOverrideParameters(barcode);
				
				try {
					// The returned array is copied into a new ResultCollection, and Results is
					// replaced only if both Analyze and the copy succeed. On failure the previous
					// Results stays in place, and a null property name is passed because no single
					// setting is at fault.
					results = barcode.reader.Analyze(bitmap);
                    ResultCollection resultCol = new ResultCollection();
					foreach(WinForms.BarcodeXpress5.Result result in results) {
                         resultCol.Add(result);
					}
                    this.Results = resultCol;
					
				} catch(Exception exc) {
					throw RethrowBarcodeWinformsException(exc, null);
				}
			}
			
            return status;
		}
		
		/// <summary>
		/// Returns a one-element array holding Unknown. Execute assigns it to the reader's
		/// BarcodeTypes.
		/// </summary>
		internal virtual WinForms.BarcodeXpress5.BarcodeType[] ExecutionSetBarcodeTypes() {
			WinForms.BarcodeXpress5.BarcodeType[] types = new WinForms.BarcodeXpress5.BarcodeType[1];
			types[0] = WinForms.BarcodeXpress5.BarcodeType.Unknown;
			return types;
		}
		
		/// <summary>
		/// Empty by default. Subclasses override it to adjust the control just before analysis.
		/// </summary>
		internal virtual void ExecutionOverrideParameters(WinForms.BarcodeXpress5.BarcodeXpress barcode) {
		}
		
		#endregion

		#region Designer generated code

		/// <summary>
		/// Gives the activity its default name, readerActivity. The constructor calls this before
		/// setting the options.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent() {
			this.Name = "readerActivity";
		}

		#endregion
	}
	
	#region Activity Validator
	
	/// <summary>
	/// Adds reader-specific checks to the base barcode validation. All three errors share number
	/// 9002, and the false argument marks each one as an error rather than a warning.
	/// </summary>
	class ReaderActivityValidator: BarcodeBaseActivityValidator {

		public ReaderActivityValidator() : 
		base() {
		}
		
		public override ValidationErrorCollection Validate(ValidationManager manager, Object obj) {
			
			// The base checks run first, so their errors are kept and the reader errors are
			// appended to the same collection.
			ValidationErrorCollection errors = base.Validate(manager, obj);
			ReaderActivity act = obj as ReaderActivity;
			// Only activities placed inside a parent are checked, so a standalone activity
			// instance passes with the base errors only.
			if((act != null) && (act.Parent != null)) {
				
				// A bound InputImage is resolved when the workflow runs, so a null design-time
				// value is reported only when no binding exists.
				bool isBound = act.IsBindingSet(ReaderActivity.InputImageProperty);
				if(act.InputImage == null && isBound == false) {
					errors.Add(ValidationError.GetNotSetValidationError("InputImage"));
				}
				// At least one barcode must be requested. For example, 0 or -5 is reported, while
				// the default of 100 passes.
				if(act.MaximumBarcodes <= 0 && !act.IsBindingSet(ReaderActivity.MaximumBarcodesProperty)) {
					errors.Add(new ValidationError("Maximum barcodes must be >= 1.", 9002, false, "MaximumBarcodes"));
				}
				// The allowed range is 1 to 10 inclusive. The default of 5 passes, while 0 and 11
				// are both reported.
				if((act.ScanDistance <= 0 || act.ScanDistance > 10) && !act.IsBindingSet(ReaderActivity.ScanDistanceProperty)) {
					errors.Add(new ValidationError("ScanDistance must be >= 1 and <= 10", 9002, false, "ScanDistance"));				
				}
			}
			return errors;
		}
	}
	
	/// <summary>
	/// Validates ReaderAustralianPostBarcode activities. The reader checks run through the base
	/// call before the CustomDecode check below.
	/// </summary>
	class ReaderAustralianPostBarcodeValidator: ReaderActivityValidator {
		
		public ReaderAustralianPostBarcodeValidator() : 
		base() {
		}
		
		public override ValidationErrorCollection Validate(ValidationManager manager, Object obj) {
			
			ValidationErrorCollection errors = base.Validate(manager, obj);
			ReaderAustralianPostBarcode postal = obj as ReaderAustralianPostBarcode;
			if((postal != null) && (postal.Parent != null)) {
				// Enum.IsDefined catches integer values cast to the enum type that match none of
				// its named members. An unbound value like that is reported against CustomDecode.
				if(!Enum.IsDefined(postal.CustomDecode.GetType(), postal.CustomDecode)) {
					if(!postal.IsBindingSet(ReaderAustralianPostBarcode.CustomDecodeProperty)) {
					    errors.Add(new ValidationError("The CustomDecode enum is invalid", 9002, false, "CustomDecode"));
					}
				}
			}
			return errors;
		}
	}
	#endregion
}
