/*
 * Wraps the ScanFix comb-removal call as a workflow activity that can be configured in the
 * designer. Each option lives in a dependency property on the activity. The constructor seeds
 * those properties from a new CombRemovalOptions instance. When the activity runs,
 * DoScanFixOperation copies the properties back into that options object and passes it to
 * scanFix.RemoveCombs. It then stores the returned count and modified flag in the two result
 * properties before handing control to the base class. RemoveCombsValidator checks the option
 * ranges before the workflow runs.
 */
namespace DorreVik.Workflow.ScanFix5
    {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using DorreVik.WinForms.ScanFix5;

    /// <summary>
    /// The ActivityValidator attribute ties RemoveCombsValidator to this type, so the workflow
    /// designer and compiler run those range checks on every RemoveCombs instance.
    /// ToolboxItemFilter lets the activity appear in the activity toolbox.
    /// </summary>
    [System.ComponentModel.Description("Detects and removes combs from the current image.")]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[ActivityValidator(typeof(RemoveCombsValidator))]
    public class RemoveCombs : ScanFixInOutActivity
        {
        #region Designer generated code
        /// <summary>
        /// Option values are kept in the activity's dependency property store rather than in plain
        /// fields. This lets the workflow designer bind and serialize them. Each name passed to
        /// Register must match the CLR property that reads and writes it.
        /// </summary>
        public static readonly DependencyProperty AreaProperty = DependencyProperty.Register("Area", typeof(Rectangle), typeof(RemoveCombs));
        public static readonly DependencyProperty CombHeightProperty = DependencyProperty.Register("CombHeight", typeof(int), typeof(RemoveCombs));
        public static readonly DependencyProperty CombSpacingProperty = DependencyProperty.Register("CombSpacing", typeof(int), typeof(RemoveCombs));
        public static readonly DependencyProperty HorizontalLineThicknessProperty = DependencyProperty.Register("HorizontalLineThickness", typeof(int), typeof(RemoveCombs));
        public static readonly DependencyProperty MinimumCombLengthProperty = DependencyProperty.Register("MinimumCombLength", typeof(int), typeof(RemoveCombs));
        public static readonly DependencyProperty MinimumConfidenceProperty = DependencyProperty.Register("MinimumConfidence", typeof(int), typeof(RemoveCombs));
        public static readonly DependencyProperty VerticalLineThicknessProperty = DependencyProperty.Register("VerticalLineThickness", typeof(int), typeof(RemoveCombs));
        /// <summary>
        /// These two hold outputs rather than inputs. The constructor never sets them;
        /// DoScanFixOperation writes them after each ScanFix call so that later activities can read
        /// or bind to them.
        /// </summary>
        public static readonly DependencyProperty CountOfCombsFoundProperty = DependencyProperty.Register("CountOfCombsFound", typeof(int), typeof(RemoveCombs));
        public static readonly DependencyProperty ImageWasModifiedProperty = DependencyProperty.Register("ImageWasModified", typeof(bool), typeof(RemoveCombs));

        /// <summary>
        /// Sets the activity's default name and description. The constructor calls this before
        /// copying any option values.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
            {
            this.Name = "removeCombs";
            this.Description = "Detects and removes combs from the current image.";
            }
        #endregion

		/// <summary>
		/// Reused as the argument object for every ScanFix call. Because it is marked
		/// NonSerialized, it is not stored with the activity, so DoScanFixOperation creates a new
		/// one whenever it finds the field null.
		/// </summary>
		[System.NonSerialized]
		private  CombRemovalOptions options = new CombRemovalOptions();

		/// <summary>
		/// Copies every option from a fresh CombRemovalOptions into the matching dependency
		/// property, so a new activity starts with the option object's own values. Those values may
		/// differ from the DefaultValue attributes below.
		/// </summary>
		public RemoveCombs()
			{
			InitializeComponent();
			// Prefetch the parameter object.
			this.Area = this.options.Area;
			this.CombHeight = this.options.CombHeight;
			this.CombSpacing = this.options.CombSpacing;
			this.HorizontalLineThickness = this.options.HorizontalLineThickness;
			this.MinimumCombLength = this.options.MinimumCombLength;
			this.MinimumConfidence = this.options.MinimumConfidence;
			this.VerticalLineThickness = this.options.VerticalLineThickness;
			}

        /// <summary>
        /// The DefaultValue string is turned into a Rectangle by that type's converter. A property
        /// grid shows any other value as changed from the default.
        /// </summary>
        [Description("The area of the image where the comb removal process will search.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(typeof(Rectangle), "0,0,0,0")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Rectangle Area
        {
            // Reads the value from the dependency property store and unboxes it to Rectangle. The
            // constructor sets this property, so a value is present before it is read.
            get
            {
                return (Rectangle)base.GetValue(RemoveCombs.AreaProperty);
            }
            set
            {
                base.SetValue(RemoveCombs.AreaProperty, value);
            }
        }

        /// <summary>
        /// The validator rejects values below 4 or above 1000. For example, a height of 3 adds
        /// error 100 naming this property.
        /// </summary>
        [Description("The typical height (in pixels) of a comb mark (measured from the top of the horizontal base line to the top of the mark).")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(20)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int CombHeight
        {
            get
            {
                return (int)base.GetValue(RemoveCombs.CombHeightProperty);
            }
            set
            {
                base.SetValue(RemoveCombs.CombHeightProperty, value);
            }
        }

        [Description("The typical distance (in pixels) between comb marks.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(25)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int CombSpacing
        {
            get
            {
                return (int)base.GetValue(RemoveCombs.CombSpacingProperty);
            }
            set
            {
                base.SetValue(RemoveCombs.CombSpacingProperty, value);
            }
        }

        [Description("The typical thickness (in pixels) of the horizontal lines that comprise the comb.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(4)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalLineThickness
        {
            get
            {
                return (int)base.GetValue(RemoveCombs.HorizontalLineThicknessProperty);
            }
            set
            {
                base.SetValue(RemoveCombs.HorizontalLineThicknessProperty, value);
            }
        }

        [Description("The minimum distance (in pixels) from the leftmost comb mark to the rightmost comb mark.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(50)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int MinimumCombLength
        {
            get
            {
                return (int)base.GetValue(RemoveCombs.MinimumCombLengthProperty);
            }
            set
            {
                base.SetValue(RemoveCombs.MinimumCombLengthProperty, value);
            }
        }

        [Description("The confidence of an individual comb before it will be removed.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(50)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int MinimumConfidence
        {
            get
            {
                return (int)base.GetValue(RemoveCombs.MinimumConfidenceProperty);
            }
            set
            {
                base.SetValue(RemoveCombs.MinimumConfidenceProperty, value);
            }
        }

        [Description("The typical thickness (in pixels) of the vertical lines that comprise the comb.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(4)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalLineThickness
        {
            get
            {
                return (int)base.GetValue(RemoveCombs.VerticalLineThicknessProperty);
            }
            set
            {
                base.SetValue(RemoveCombs.VerticalLineThicknessProperty, value);
            }
        }

        /// <summary>
        /// Runs one comb-removal pass on the given ScanFix instance. It copies the current property
        /// values into the options object first, so the call uses any value bound or changed after
        /// the constructor ran.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override ActivityExecutionStatus DoScanFixOperation(
            ScanFix scanFix)
        {
            // The field is null after the activity has been deserialized, because NonSerialized
            // fields are skipped and field initializers do not run again. Without this check the
            // assignments below would throw.
            if (null == this.options)
                {
                this.options = new CombRemovalOptions();
                }
            // Get the properties.
            this.options.Area = this.Area;
            this.options.CombHeight = this.CombHeight;
            this.options.CombSpacing = this.CombSpacing;
            this.options.HorizontalLineThickness = this.HorizontalLineThickness;
            this.options.MinimumCombLength = this.MinimumCombLength;
            this.options.MinimumConfidence = this.MinimumConfidence;
            this.options.VerticalLineThickness = this.VerticalLineThickness;

            // Call the method.
            CombRemovalResults results = scanFix.RemoveCombs(this.options);

            // Get the output properties.
            this.CountOfCombsFound = results.CountOfCombsFound;
            // Both outputs are stored before the base call, so whatever the base class does next
            // already sees this run's results.
            this.ImageWasModified = results.ImageWasModified;
            // The status returned by the base implementation becomes the status of this activity.
            return base.DoScanFixOperation(scanFix);
            }

        /// <summary>
        /// Filled from CombRemovalResults.CountOfCombsFound on each run. The Results category
        /// groups it apart from the options in the property grid.
        /// </summary>
        [Description("The count of the combs meeting the given criteria that were found on the image.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int CountOfCombsFound
        {
            get
            {
                return (int)base.GetValue(RemoveCombs.CountOfCombsFoundProperty);
            }
            set
            {
                base.SetValue(RemoveCombs.CountOfCombsFoundProperty, value);
            }
        }

        /// <summary>
        /// Filled from CombRemovalResults.ImageWasModified on each run. It stays at its earlier
        /// value until the activity executes.
        /// </summary>
        [Description("A flag that indicates whether the image was modified to remove combs.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ImageWasModified
        {
            get
            {
                return (bool)base.GetValue(RemoveCombs.ImageWasModifiedProperty);
            }
            set
            {
                base.SetValue(RemoveCombs.ImageWasModifiedProperty, value);
            }
        }
        }
    }
