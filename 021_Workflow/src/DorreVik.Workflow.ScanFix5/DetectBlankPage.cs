/*
 * Wraps the image library's blank-page detection as a workflow activity. Margin, gap-fill, border
 * and object-size options are dependency properties that can be set in the designer or bound, and
 * each run reports Confidence and IsBlank back as properties. The constructor seeds every option
 * property from a fresh BlankPageDetectOptions, so a new activity starts with the library's own
 * defaults. At run time DoScanFixOperation copies the current property values into that options
 * object, calls DetectBlankPage on the supplied ScanFix, stores the two results and then returns
 * the base class's status. DetectBlankPageValidator checks the option ranges during workflow
 * validation.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// The toolbox filter lets the activity appear in the workflow designer's toolbox. The
	/// validator attribute ties DetectBlankPageValidator to this type, so its range checks run
	/// whenever the workflow is validated.
	/// </summary>
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[Description("This activity will examine an image and determine if the amount of data there is low enough for the page to be considered blank.")]
	[ActivityValidator(typeof(DetectBlankPageValidator))]
	public class DetectBlankPage : ScanFixInOutActivity 
	{
        /// <summary>
        /// Options object handed to the library on every execution and refilled each time. It is
        /// marked NonSerialized, so it is not stored with the activity; an instance restored
        /// without running the constructor can therefore find it null, which DoScanFixOperation
        /// handles by creating a new one.
        /// </summary>
        [NonSerialized]
        BlankPageDetectOptions options = new BlankPageDetectOptions();

        /// <summary>
        /// Each option and result is a registered dependency property rather than a plain field.
        /// Its value lives in the activity's property store, where it can be set in the designer or
        /// bound to another activity's property; the accessors below only forward to GetValue and
        /// SetValue.
        /// </summary>
        public static readonly DependencyProperty BottomMarginProperty = 
            DependencyProperty.Register("BottomMargin", typeof(System.Int32), typeof(DetectBlankPage));

        public static readonly DependencyProperty GapFillProperty = 
            DependencyProperty.Register("GapFill", typeof(System.Int32), typeof(DetectBlankPage));

        public static readonly DependencyProperty IgnoreBorderProperty = 
            DependencyProperty.Register("IgnoreBorder", typeof(System.Boolean), typeof(DetectBlankPage));

        public static readonly DependencyProperty LeftMarginProperty = 
            DependencyProperty.Register("LeftMargin", typeof(System.Int32), typeof(DetectBlankPage));

        public static readonly DependencyProperty MinimumObjectDimensionProperty = 
            DependencyProperty.Register("MinimumObjectDimension", typeof(System.Int32), typeof(DetectBlankPage));

        public static readonly DependencyProperty RightMarginProperty = 
            DependencyProperty.Register("RightMargin", typeof(System.Int32), typeof(DetectBlankPage));

        public static readonly DependencyProperty TopMarginProperty = 
            DependencyProperty.Register("TopMargin", typeof(System.Int32), typeof(DetectBlankPage));

        /// <summary>
        /// Result properties, written by DoScanFixOperation after detection so that activities
        /// running later, or bindings that read them, see this run's outcome.
        /// </summary>
        public static readonly DependencyProperty ConfidenceProperty =
            DependencyProperty.Register("Confidence", typeof(System.Int32), typeof(DetectBlankPage));

        public static readonly DependencyProperty IsBlankProperty =
            DependencyProperty.Register("IsBlank", typeof(System.Boolean), typeof(DetectBlankPage));

		public DetectBlankPage()
			: base()
		{
            // Name and Description are set first. The option properties are then copied from the
            // freshly built options object, so later designer edits override these starting
            // values.
            InitializeComponent();

            BottomMargin = options.BottomMargin;
            GapFill = options.GapFill;
            IgnoreBorder = options.IgnoreBorder;
            LeftMargin = options.LeftMargin;
            MinimumObjectDimension = options.MinimumObjectDimension;
            RightMargin = options.RightMargin;
            TopMargin = options.TopMargin;
		}

		/// <summary>
		/// The DefaultValue attributes on these properties tell the property grid and serializer
		/// which value counts as unchanged. They are declared separately from the values the
		/// constructor copies out of BlankPageDetectOptions, so a change to one should be matched
		/// in the other.
		/// </summary>
		[Browsable(true),
		DefaultValue(0),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Category("Options"),
		Description("The number of rows of pixels to ignore on the bottom edge of the image.")]
        public int BottomMargin
        {
            get
            {
                return (int)GetValue(BottomMarginProperty);
            }
            set
            {
                SetValue(BottomMarginProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(5),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Options"),
        Description("The maximum spacing between black objects that should be considered connected.")]
        public int GapFill
        {
            get
            {
                return (int)GetValue(GapFillProperty);
            }
            set
            {
                SetValue(GapFillProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Options"),
        Description("A flag that tells the operation to do a quick search for overscan in the border, and will adjust the detection area to move it inside the detected overscanned border.")]
        public bool IgnoreBorder
        {
            get
            {
                return (bool)GetValue(IgnoreBorderProperty);
            }
            set
            {
                SetValue(IgnoreBorderProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(0),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Options"),
        Description("The number of rows in pixels to ignore on the left edge of the image.")]
        public int LeftMargin
        {
            get
            {
                return (int)GetValue(LeftMarginProperty);
            }
            set
            {
                SetValue(LeftMarginProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(10),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Options"),
        Description("The minimum width or height of a black object that should be considered non-blank.")]
        public int MinimumObjectDimension
        {
            get
            {
                return (int)GetValue(MinimumObjectDimensionProperty);
            }
            set
            {
                SetValue(MinimumObjectDimensionProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(0),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Options"),
        Description("The number of rows of pixels to ignore on the right edge of the image.")]
        public int RightMargin
        {
            get
            {
                return (int)GetValue(RightMarginProperty);
            }
            set
            {
                SetValue(RightMarginProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(0),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Options"),
        Description("The number of pixels to ignore on the top edge of the image.")]
        public int TopMargin
        {
            get
            {
                return (int)GetValue(TopMarginProperty);
            }
            set
            {
                SetValue(TopMarginProperty, value);
            }
        }

        /// <summary>
        /// Runs the detection for one image. Every property value is copied into options on each
        /// call, so bindings or edits made since the last run take effect. The library result is
        /// then stored in Confidence and IsBlank, and the base implementation's status is returned
        /// unchanged. The EditorBrowsable attribute hides the method from IntelliSense.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
        {
            // Recreates the options object when the NonSerialized field was not restored.
            if (options == null)
            {
                options = new BlankPageDetectOptions();
            }
            options.BottomMargin = BottomMargin;
            options.GapFill = GapFill;
            options.IgnoreBorder = IgnoreBorder;
            options.LeftMargin = LeftMargin;
            options.MinimumObjectDimension = MinimumObjectDimension;
            options.RightMargin = RightMargin;
            options.TopMargin = TopMargin;

            // Confidence and IsBlank are assigned before the base call, so they already hold this
            // run's values whatever the base does next.
            BlankPageDetectResults result = scanFix.DetectBlankPage(options);
            Confidence = result.Confidence;
            IsBlank = result.IsBlank;
            
            return base.DoScanFixOperation(scanFix);
        }

        [Browsable(true),
        DefaultValue(0),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Results"),
        Description("Confidence of the blank page detection process.")]
        public int Confidence
        {
            get
            {
                return (int)GetValue(ConfidenceProperty);
            }
            set
            {
                SetValue(ConfidenceProperty, value);
            }
        }

        [Browsable(true),
        DefaultValue(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Results"),
        Description("Flag that indicates whether the page was determined to be blank.")]
        public bool IsBlank
        {
            get
            {
                return (bool)GetValue(IsBlankProperty);
            }
            set
            {
                SetValue(IsBlankProperty, value);
            }
        }

        /// <summary>
        /// Sets the activity's default Name and the Description shown in the designer; only the
        /// constructor calls it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "detectBlankPage";
            this.Description = "This activity will examine an image and determine if the amount of data there is low enough for the page to be considered blank.";
        }
	}
}
