/*
 * Wraps the library's blank-rectangle detection as a workflow activity. The area to examine and
 * the gap, border and object-size options are dependency properties, and each run reports
 * Confidence and IsBlank. The constructor copies starting values from a fresh
 * BlankRectangleDetectOptions. DoScanFixOperation pushes the current property values back into
 * that object, calls DetectBlankRectangle on the supplied ScanFix, stores the two results and
 * returns the base class's status. DetectBlankRectangleValidator supplies the design-time range
 * checks.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[Description("This activity examines a rectangle on an image and determines if the amount of data there is low enough for the rectangle to be considered blank.")]
	[ActivityValidator(typeof(DetectBlankRectangleValidator))]
	public class DetectBlankRectangle : ScanFixInOutActivity 
    {
        /// <summary>
        /// Options object reused across runs and refilled before each call. Because it is
        /// NonSerialized, it is not kept with the activity and can be null in a restored instance,
        /// which DoScanFixOperation checks for.
        /// </summary>
        [NonSerialized]
        BlankRectangleDetectOptions options = new BlankRectangleDetectOptions();

        /// <summary>
        /// Area is registered with type Rectangle, so it can be typed in the designer or bound to a
        /// Rectangle that another activity provides.
        /// </summary>
        public static readonly DependencyProperty AreaProperty = 
            DependencyProperty.Register("Area", typeof(System.Drawing.Rectangle), typeof(DetectBlankRectangle));
        
        public static readonly DependencyProperty GapFillProperty =
            DependencyProperty.Register("GapFill", typeof(System.Int32), typeof(DetectBlankRectangle));

        public static readonly DependencyProperty IgnoreBorderProperty = 
            DependencyProperty.Register("IgnoreBorder", typeof(System.Boolean), typeof(DetectBlankRectangle));

        public static readonly DependencyProperty MinimumObjectDimensionProperty =
            DependencyProperty.Register("MinimumObjectDimension", typeof(System.Int32), typeof(DetectBlankRectangle));
        
        /// <summary>
        /// Result properties, overwritten on every execution.
        /// </summary>
        public static readonly DependencyProperty ConfidenceProperty =
            DependencyProperty.Register("Confidence", typeof(System.Int32), typeof(DetectBlankRectangle));

        public static readonly DependencyProperty IsBlankProperty =
            DependencyProperty.Register("IsBlank", typeof(System.Boolean), typeof(DetectBlankRectangle));

        public DetectBlankRectangle()
			: base()
		{
            // Seeds Area and the other options from the library's defaults, after
            // InitializeComponent has set the name and description.
            InitializeComponent();

            Area = options.Area;
            GapFill = options.GapFill;
            IgnoreBorder = options.IgnoreBorder;
            MinimumObjectDimension = options.MinimumObjectDimension;
		}

		/// <summary>
		/// The designer default is the empty rectangle at 0,0, parsed from the string by
		/// Rectangle's type converter. It counts as unchanged only if the Area that the constructor
		/// copies equals it.
		/// </summary>
		[Browsable(true),
		DefaultValue(typeof(Rectangle), "0,0,0,0"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Category("Options"),
		Description("The rectangular area which specifies the location to examine for blankness on an image.")]
        public Rectangle Area
        {
            get
            {
                return (Rectangle)GetValue(AreaProperty);
            }
            set
            {
                SetValue(AreaProperty, value);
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

        /// <summary>
        /// Executes one detection. Every option is copied from the properties on each call, so
        /// bound or edited values are current. The library's result fills Confidence and IsBlank,
        /// and the base implementation's status is returned.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
        {
            // Restores the options object if serialization left it null.
            if (options == null)
            {
                options = new BlankRectangleDetectOptions();
            }
            options.Area = Area;
            options.GapFill = GapFill;
            options.IgnoreBorder = IgnoreBorder;
            options.MinimumObjectDimension = MinimumObjectDimension;

            // Results are stored before the base call, so they hold this run's values by the time
            // control returns to the workflow.
            BlankRectangleDetectResults result = scanFix.DetectBlankRectangle(options);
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
        /// Sets the default Name and designer Description for a new instance; only the constructor
        /// calls it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "detectBlankRectangle";
            this.Description = "Examines a rectangle on an image and determines if the amount of data there is low enough for the rectangle to be considered blank.";
        }
	}
}
