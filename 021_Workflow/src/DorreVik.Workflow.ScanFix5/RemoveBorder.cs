/*
 * Runs border detection and removal on a scanned image as a workflow activity, and supplies the
 * validator that checks its settings when the workflow is validated. Every option and result is
 * held in a dependency property, so other activities can bind to it. The constructor seeds the
 * option properties from a fresh BorderRemovalOptions. DoScanFixOperation copies the current
 * property values back into that same options object, calls ScanFix.RemoveBorder, and writes the
 * returned measurements into the result properties. The private options field is the only state
 * shared between construction and execution, and RemoveBorderValidator reaches the activity only
 * through the ActivityValidatorAttribute on the class.
 */
namespace DorreVik.Workflow.ScanFix5
{
	using System;
	using System.ComponentModel;
	using System.Workflow.ComponentModel;
	using System.Workflow.ComponentModel.Serialization;
	using System.Workflow.ComponentModel.Compiler;
	using DorreVik.WinForms.ScanFix5;

	#region class RemoveBorderValidator
    /// <summary>
    /// Adds RemoveBorder-specific range checks to the checks the ScanFixInActivityValidator base
    /// already makes, so a workflow with bad literal settings fails validation before it runs.
    /// </summary>
    internal class RemoveBorderValidator : ScanFixInActivityValidator
    {
        #region Constructor
        public RemoveBorderValidator()
        {
            //nothing to do for constructor
        }
        #endregion Constructor

        #region Standard Methods
        /// <summary>
        /// Builds on the base collection and only ever appends to it, so the result may hold both
        /// base errors and several of the errors below. Each failing property adds exactly one
        /// entry, tagged with the property name so the designer can point at it. If obj is not a
        /// RemoveBorder, only the base errors come back.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Keeping the base result first means errors from the shared input checks appear ahead
            // of the option-specific ones.
            ValidationErrorCollection errors = base.Validate(manager, obj);

            RemoveBorder removeBorderActivity = obj as RemoveBorder;
            // The option checks run only when the cast succeeds and the activity sits inside a
            // parent. An activity with no parent gets only the base checks.
            if (removeBorderActivity != null && removeBorderActivity.Parent != null)
            {
                // Both bounds are inclusive: -1000 and 1000 pass, while -1001 or 1001 add an
                // error. Negative values are allowed here, unlike the other numeric options.
                if(removeBorderActivity.AmountToExpandPage < - 1000 || removeBorderActivity.AmountToExpandPage > 1000)
                {
                    errors.Add(new ValidationError("AmountToExpandPage must be between -1000 and 1000", 100, false, "AmountToExpandPage"));
                }

                // Inclusive range 0 to 100, so 0 and 100 are both accepted and 101 is reported.
                if (removeBorderActivity.BorderSpeckSize < 0 || removeBorderActivity.BorderSpeckSize > 100)
                {
                    errors.Add(new ValidationError("BorderSpeckSize must be between 0 and 100", 100, false, "BorderSpeckSize"));
                }

                // Rejects a negative maximum height. The message quotes Int32.MaxValue as the
                // upper end of the allowed range.
                if (removeBorderActivity.MaximumPageHeight < 0 || removeBorderActivity.MaximumPageHeight > System.Int32.MaxValue)
                {
                    errors.Add(new ValidationError("MaximumPageHeight must be between 0 and " + System.Int32.MaxValue, 100, false, "MaximumPageHeight"));
                }

                // Same rule as the height check: a negative maximum width is reported under the
                // MaximumPageWidth property.
                if (removeBorderActivity.MaximumPageWidth < 0 || removeBorderActivity.MaximumPageWidth > System.Int32.MaxValue)
                {
                    errors.Add(new ValidationError("MaximumPageWidth must be between 0 and " + System.Int32.MaxValue, 100, false, "MaximumPageWidth"));
                }
    
                // Limits the threshold to 0 to 100, the same scale as the Confidence result it is
                // later compared against by the engine through the options object.
                if (removeBorderActivity.MinimumConfidence < 0 || removeBorderActivity.MinimumConfidence > 100)
                {
                    errors.Add(new ValidationError("MinimumConfidence must be between 0 and 100", 100, false, "MinimumConfidence"));
                }

                // A negative minimum height is reported. Nothing here compares the minimum with
                // MaximumPageHeight, so a minimum above the maximum passes.
                if (removeBorderActivity.MinimumPageHeight < 0 || removeBorderActivity.MinimumPageHeight > System.Int32.MaxValue)
                {
                    errors.Add(new ValidationError("MinimumPageHeight must be between 0 and " + System.Int32.MaxValue, 100, false, "MinimumPageHeight"));
                }

                // Same check for the minimum width, again without comparing it to
                // MaximumPageWidth.
                if (removeBorderActivity.MinimumPageWidth < 0 || removeBorderActivity.MinimumPageWidth > System.Int32.MaxValue)
                {
                    errors.Add(new ValidationError("MinimumPageWidth must be between 0 and " + System.Int32.MaxValue, 100, false, "MinimumPageWidth"));
                }

                // When PadColor is bound to another activity, its real value is only known at run
                // time, so the color rule below applies only to a literal value.
                bool padColorIsSet = removeBorderActivity.IsBindingSet(RemoveBorder.PadColorProperty);
                // System.Drawing.Color equality also compares whether a color is a named color. A
                // white built with Color.FromArgb(255, 255, 255) therefore does not equal
                // Color.White and would be reported here.
                if (!padColorIsSet && removeBorderActivity.PadColor != System.Drawing.Color.Black && removeBorderActivity.PadColor != System.Drawing.Color.White)
                {
                    // Error number 102 sets this color error apart from the range errors, which
                    // all use 100. Passing false marks it as an error rather than a warning.
                    errors.Add(new ValidationError("PadColor must be Black or White", 102, false, "PadColor"));
                }

                // Inclusive range 0 to 100, the same as BorderSpeckSize.
                if (removeBorderActivity.PageSpeckSize < 0 || removeBorderActivity.PageSpeckSize > 100)
                {
                    errors.Add(new ValidationError("PageSpeckSize must be between 0 and 100", 100, false, "PageSpeckSize"));
                }

                // The lower bound is 1, not 0 as for the other percentage-like options, so a
                // Quality of 0 is reported.
                if (removeBorderActivity.Quality < 1 || removeBorderActivity.Quality > 100)
                {
                    errors.Add(new ValidationError("Quality must be between 1 and 100", 100, false, "Quality"));
                }
            }

            // The collection is returned even when no check failed. An empty collection means the
            // activity is valid.
            return errors;
        }
        #endregion Standard Methods
    }
	#endregion class RemoveBorderValidator


    #region class RemoveBorder
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [System.Workflow.ComponentModel.Compiler.ActivityValidatorAttribute(typeof(RemoveBorderValidator))]
    [System.ComponentModel.Description(@"This activity will locate border pixels and will replace them with the specified pad color and/or remove the pixels from the image.")]
    public partial class RemoveBorder : ScanFixInOutActivity
    {
        #region class data

        /// <summary>
        /// Reused on every execution to carry settings into ScanFix. Because it is marked
        /// NonSerialized, it is not restored with the activity and can be null after
        /// deserialization. DoScanFixOperation recreates it in that case.
        /// </summary>
        [NonSerialized]
        private BorderRemovalOptions options = new BorderRemovalOptions();
        #endregion class data
        #region Constructor
    /// <summary>
    /// The DefaultValue attributes on the properties only tell the designer when a value may be
    /// omitted from the serialized workflow. The actual starting values come from the copies below,
    /// so both sets of defaults need to agree for untouched options to be left out.
    /// </summary>
    public RemoveBorder()
    {
        // Sets Name and Description before the defaults are copied, so the activity is fully named
        // when its properties are first assigned.
        InitializeComponent();
            //copy defaults from options
            //to properties
            this.AmountToExpandPage = options.AmountToExpandPage;
            this.BorderSpeckSize = options.BorderSpeckSize;
            this.CropBorder = options.CropBorder;
            this.DeskewBorder = options.DeskewBorder;
            this.MaximumPageHeight = options.MaximumPageHeight;
            this.MaximumPageWidth = options.MaximumPageWidth;
            this.MinimumConfidence = options.MinimumConfidence;
            this.MinimumPageHeight = options.MinimumPageHeight;
            this.MinimumPageWidth = options.MinimumPageWidth;
            // The default pad color comes from BorderRemovalOptions. The validator accepts only
            // Black or White unless the property is bound.
            this.PadColor = options.PadColor;
            this.PageSpeckSize = options.PageSpeckSize;
            this.Quality = options.Quality;
            this.ReplaceBorder = options.ReplaceBorder;
    }
    #endregion Constructor

        #region Update Methods
        /// <summary>
        /// Written by DoScanFixOperation from the engine's results. Like the other Results
        /// properties, it holds the values of the most recent run and can be bound to by later
        /// activities.
        /// </summary>
        [System.ComponentModel.Description(@"A flag that indicates whether the image was modified to remove border.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Results")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(false)]
        public bool ImageWasModified
        {
            // returns the value of the property
            get { return ((System.Boolean)(base.GetValue(ImageWasModifiedProperty))); }
            // sets the property value
            set { base.SetValue(ImageWasModifiedProperty, value); }
        }

        /// <summary>
        /// PageX, PageY, PageWidth and PageHeight together describe the detected page rectangle.
        /// For example, X 40, Y 25, width 2400 and height 3300 means the page spans columns 40 to
        /// 2439 and rows 25 to 3324.
        /// </summary>
        [System.ComponentModel.Description(@"The width of the detected page.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Results")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(0)]
        public int PageWidth
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(PageWidthProperty))); }
            // sets the property value
            set { base.SetValue(PageWidthProperty, value); }
        }

        /// <summary>
        /// Filled from results.PageHeight after each run, alongside PageWidth.
        /// </summary>
        [System.ComponentModel.Description(@"The height of the detected page.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Results")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(0)]
        public int PageHeight
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(PageHeightProperty))); }
            // sets the property value
            set { base.SetValue(PageHeightProperty, value); }
        }

        /// <summary>
        /// Horizontal offset of the detected page, copied from results.PageX.
        /// </summary>
        [System.ComponentModel.Description(@"The X coordinate of the top-left corner of the detected page.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Results")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(0)]
        public int PageX
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(PageXProperty))); }
            // sets the property value
            set { base.SetValue(PageXProperty, value); }
        }

        /// <summary>
        /// Vertical offset of the detected page, copied from results.PageY.
        /// </summary>
        [System.ComponentModel.Description(@"The Y coordinate of the top-left corner of the detected page.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Results")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(0)]
        public int PageY
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(PageYProperty))); }
            // sets the property value
            set { base.SetValue(PageYProperty, value); }
        }

        /// <summary>
        /// Copied unchanged from the engine result and reported in degrees. DeskewBorder decides
        /// whether the engine applies this angle.
        /// </summary>
        [System.ComponentModel.Description(@"The angle needed to correct the skew of the horizontal portion of the border (in degrees counter-clockwise.)")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Results")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(0.0)]
        public double DetectedHorizontalAngle
        {
            // returns the value of the property
            get { return ((double)(base.GetValue(DetectedHorizontalAngleProperty))); }
            // sets the property value
            set { base.SetValue(DetectedHorizontalAngleProperty, value); }
        }

        /// <summary>
        /// Companion to DetectedHorizontalAngle, taken from results.DetectedVerticalAngle on the
        /// same run.
        /// </summary>
        [System.ComponentModel.Description(@"The angle needed to correct the skew of the vertical portion of the border (in degrees counter-clockwise.)")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Results")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(0.0)]
        public double DetectedVerticalAngle
        {
            // returns the value of the property
            get { return ((double)(base.GetValue(DetectedVerticalAngleProperty))); }
            // sets the property value
            set { base.SetValue(DetectedVerticalAngleProperty, value); }
        }

        /// <summary>
        /// Reported by the engine on each run. The MinimumConfidence option is the threshold the
        /// engine uses for this same measure.
        /// </summary>
        [System.ComponentModel.Description(@"The confidence of the border detection process.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Results")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(0)]
        public int Confidence
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(ConfidenceProperty))); }
            // sets the property value
            set { base.SetValue(ConfidenceProperty, value); }
        }

        /// <summary>
        /// Copied into options.AmountToExpandPage at execution. The validator accepts -1000 to 1000
        /// inclusive.
        /// </summary>
        [System.ComponentModel.Description(@"The number of pixels to expand each of the four page edges.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Options")]
        public int AmountToExpandPage
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(AmountToExpandPageProperty))); }
            // sets the property value
            set { base.SetValue(AmountToExpandPageProperty, value); }
        }

        /// <summary>
        /// Validated to 0 to 100. It is kept separate from PageSpeckSize so border and page areas
        /// can use different limits.
        /// </summary>
        [System.ComponentModel.Description(@"The maximum width or height (in pixels) of specks present in the border of the image.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(3)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Options")]
        public int BorderSpeckSize
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(BorderSpeckSizeProperty))); }
            // sets the property value
            set { base.SetValue(BorderSpeckSizeProperty, value); }
        }

        /// <summary>
        /// CropBorder and ReplaceBorder are independent flags. Both are passed to the engine, so
        /// both actions can be requested together.
        /// </summary>
        [System.ComponentModel.Description(@"Flag that indicates whether the detected border pixels should be removed from the image.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Options")]
        public bool CropBorder
        {
            // returns the value of the property
            get { return ((bool)(base.GetValue(CropBorderProperty))); }
            // sets the property value
            set { base.SetValue(CropBorderProperty, value); }
        }

        /// <summary>
        /// Passed through as options.DeskewBorder. The angles actually detected come back in the
        /// two angle result properties.
        /// </summary>
        [System.ComponentModel.Description(@"Flag that indicates whether the image should be deskewed based on the angle of the detected border.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(true)]
        public bool DeskewBorder
        {
            // returns the value of the property
            get { return ((bool)(base.GetValue(DeskewBorderProperty))); }
            // sets the property value
            set { base.SetValue(DeskewBorderProperty, value); }
        }

        /// <summary>
        /// Validated only to be non-negative. It is not checked against MinimumPageHeight.
        /// </summary>
        [System.ComponentModel.Description(@"Value that indicates the maximum expected page height, in pixels.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(0)]
        public int MaximumPageHeight
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(MaximumPageHeightProperty))); }
            // sets the property value
            set { base.SetValue(MaximumPageHeightProperty, value); }
        }

        /// <summary>
        /// Validated only to be non-negative and passed through as options.MaximumPageWidth.
        /// </summary>
        [System.ComponentModel.Description(@"Value that indicates the maximum expected page width, in pixels.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Options")]
        public int MaximumPageWidth
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(MaximumPageWidthProperty))); }
            // sets the property value
            set { base.SetValue(MaximumPageWidthProperty, value); }
        }

        /// <summary>
        /// Validated to 0 to 100 and copied into options.MinimumConfidence before the engine is
        /// called.
        /// </summary>
        [System.ComponentModel.Description(@"Value that indicates the minimum detection confidence required before correction will proceed.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(50)]
        public int MinimumConfidence
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(MinimumConfidenceProperty))); }
            // sets the property value
            set { base.SetValue(MinimumConfidenceProperty, value); }
        }

        /// <summary>
        /// Validated only to be non-negative and passed through as options.MinimumPageHeight.
        /// </summary>
        [System.ComponentModel.Description(@"Value that indicates the minimum expected page height, in pixels.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(0)]
        public int MinimumPageHeight
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(MinimumPageHeightProperty))); }
            // sets the property value
            set { base.SetValue(MinimumPageHeightProperty, value); }
        }

        /// <summary>
        /// Validated only to be non-negative and passed through as options.MinimumPageWidth.
        /// </summary>
        [System.ComponentModel.Description(@"Value that indicates the minimum expected page width, in pixels.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(0)]
        public int MinimumPageWidth
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(MinimumPageWidthProperty))); }
            // sets the property value
            set { base.SetValue(MinimumPageWidthProperty, value); }
        }

        /// <summary>
        /// The DefaultValue attribute names White. The validator restricts a literal value to Black
        /// or White, while a bound value is not checked there.
        /// </summary>
        [System.ComponentModel.Description(@"The color to use for pixels that are added to the image.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.Color), "White")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Options")]
        public System.Drawing.Color PadColor
        {
            // returns the value of the property
            get { return ((System.Drawing.Color)(base.GetValue(PadColorProperty))); }
            // sets the property value
            set { base.SetValue(PadColorProperty, value); }
        }

        /// <summary>
        /// Validated to 0 to 100. It applies to the page interior, whereas BorderSpeckSize applies
        /// to the border.
        /// </summary>
        [System.ComponentModel.Description(@"The maximum width or height (in pixels) of specks present in the interior (page) portion of the image.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(2)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Options")]
        public int PageSpeckSize
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(PageSpeckSizeProperty))); }
            // sets the property value
            set { base.SetValue(PageSpeckSizeProperty, value); }
        }

        /// <summary>
        /// The only option whose lower bound is 1. The validator rejects 0 and anything above 100.
        /// </summary>
        [System.ComponentModel.Description(@"Value that indicates the amount of effort to expend analyzing the image to locate the border.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(80)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Options")]
        public int Quality
        {
            // returns the value of the property
            get { return ((int)(base.GetValue(QualityProperty))); }
            // sets the property value
            set { base.SetValue(QualityProperty, value); }
        }

        /// <summary>
        /// Passed through as options.ReplaceBorder. It works together with PadColor, which supplies
        /// the replacement color.
        /// </summary>
        [System.ComponentModel.Description(@"Flag that indicates whether the detected border pixels should be replaced with the PadColor.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Options")]
        public bool ReplaceBorder
        {
            // returns the value of the property
            get { return ((bool)(base.GetValue(ReplaceBorderProperty))); }
            // sets the property value
            set { base.SetValue(ReplaceBorderProperty, value); }
        }
        #endregion Update Methods

        #region Standard methods

        /// <summary>
        /// Hidden from IntelliSense because it is called by the ScanFix activity base, not by
        /// workflow authors. Settings always flow properties, then options, then engine, then
        /// result properties, all on every execution.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
        {
            //Ensure options object is available
            if(options == null)
            {
                // The options field can be null here after deserialization, because it is
                // NonSerialized. Recreating it ensures the copies below never dereference null.
                options = new BorderRemovalOptions();
            }
            //copy values from properties
            //to options
            options.AmountToExpandPage = this.AmountToExpandPage;
            // Copying every option on every run, instead of only in the constructor, means bound
            // values and changes made after construction reach the engine.
            options.BorderSpeckSize = this.BorderSpeckSize;
            options.CropBorder = this.CropBorder;
            options.DeskewBorder  = this.DeskewBorder;
            options.MaximumPageHeight = this.MaximumPageHeight;
            options.MaximumPageWidth = this.MaximumPageWidth;
            options.MinimumConfidence = this.MinimumConfidence;
            options.MinimumPageHeight = this.MinimumPageHeight;
            options.MinimumPageWidth = this.MinimumPageWidth;
            options.PadColor = this.PadColor;
            options.PageSpeckSize = this.PageSpeckSize;
            options.Quality = this.Quality;
            options.ReplaceBorder = this.ReplaceBorder;
            //remove border
            BorderRemovalResults results = scanFix.RemoveBorder(options);
            //set result properties
            this.Confidence = results.Confidence;
            // The result properties are overwritten on each execution, so they always reflect the
            // latest call to RemoveBorder.
            this.DetectedHorizontalAngle = results.DetectedHorizontalAngle;
            this.DetectedVerticalAngle = results.DetectedVerticalAngle;
            this.ImageWasModified = results.ImageWasModified;
            this.PageHeight = results.PageHeight;
            this.PageWidth = results.PageWidth;
            this.PageX = results.PageX;
            this.PageY = results.PageY;
            
            // Results are stored before the base method runs, so anything the base does already
            // sees them. Its status is returned unchanged as this activity's outcome.
            return base.DoScanFixOperation(scanFix);
        }


        #endregion Standard methods
    }
    #endregion class RemoveBorder
}
