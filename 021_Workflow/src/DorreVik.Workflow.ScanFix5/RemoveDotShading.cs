/*
 * Wraps the ScanFix dot-shading removal call as a workflow activity. The tuning values live in
 * dependency properties that the constructor seeds from a new DotShadingRemovalOptions. At run
 * time, DoScanFixOperation copies the properties into that options object and calls
 * scanFix.RemoveDotShading. It then writes the count of areas found and the modified flag into the
 * result properties before deferring to the base class. RemoveDotShadingValidator checks the
 * option ranges before the workflow runs.
 */
namespace DorreVik.Workflow.ScanFix5
    {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using DorreVik.WinForms.ScanFix5;

    /// <summary>
    /// The ActivityValidator attribute makes the designer and workflow compiler apply
    /// RemoveDotShadingValidator to each instance. The toolbox filter allows the activity in the
    /// activity toolbox.
    /// </summary>
    [System.ComponentModel.Description("This activity will remove dot shading areas from an image, including actual black-on-white shading.")]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[ActivityValidator(typeof(RemoveDotShadingValidator))]
    public class RemoveDotShading : ScanFixInOutActivity
        {
        #region Designer generated code
        /// <summary>
        /// Each registration name must match its CLR property so that designer binding and
        /// serialization resolve to the same value.
        /// </summary>
        public static readonly DependencyProperty DensityAdjustmentProperty = DependencyProperty.Register("DensityAdjustment", typeof(int), typeof(RemoveDotShading));
        public static readonly DependencyProperty HorizontalSizeAdjustmentProperty = DependencyProperty.Register("HorizontalSizeAdjustment", typeof(int), typeof(RemoveDotShading));
        public static readonly DependencyProperty MaximumDotSizeProperty = DependencyProperty.Register("MaximumDotSize", typeof(int), typeof(RemoveDotShading));
        public static readonly DependencyProperty MinimumAreaHeightProperty = DependencyProperty.Register("MinimumAreaHeight", typeof(int), typeof(RemoveDotShading));
        public static readonly DependencyProperty MinimumAreaWidthProperty = DependencyProperty.Register("MinimumAreaWidth", typeof(int), typeof(RemoveDotShading));
        public static readonly DependencyProperty VerticalSizeAdjustmentProperty = DependencyProperty.Register("VerticalSizeAdjustment", typeof(int), typeof(RemoveDotShading));
        /// <summary>
        /// Output slots: DoScanFixOperation writes them after the ScanFix call, and the constructor
        /// leaves them unset.
        /// </summary>
        public static readonly DependencyProperty CountOfAreasFoundProperty = DependencyProperty.Register("CountOfAreasFound", typeof(int), typeof(RemoveDotShading));
        public static readonly DependencyProperty ImageWasModifiedProperty = DependencyProperty.Register("ImageWasModified", typeof(bool), typeof(RemoveDotShading));

        /// <summary>
        /// Gives a new activity its default name and description. The constructor calls this before
        /// it copies the options.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
            {
            this.Name = "removeDotShading";
            this.Description = "This activity will remove dot shading areas from an image, including actual black-on-white shading.";
            }
        #endregion
		/// <summary>
		/// This options object is not serialized with the activity, so it can be null after
		/// loading; DoScanFixOperation rebuilds it in that case.
		/// </summary>
		[System.NonSerialized]
		private DotShadingRemovalOptions options = new DotShadingRemovalOptions();
		/// <summary>
		/// Copies all six tuning values from a fresh DotShadingRemovalOptions into the properties,
		/// so the initial values come from that options type and not from the DefaultValue
		/// attributes.
		/// </summary>
		public RemoveDotShading()
			{
			InitializeComponent();
			// Prefetch the parameter objects.
			this.DensityAdjustment = this.options.DensityAdjustment;
			this.HorizontalSizeAdjustment = this.options.HorizontalSizeAdjustment;
			this.MaximumDotSize = this.options.MaximumDotSize;
			this.MinimumAreaHeight = this.options.MinimumAreaHeight;
			this.MinimumAreaWidth = this.options.MinimumAreaWidth;
			this.VerticalSizeAdjustment = this.options.VerticalSizeAdjustment;
			}

        /// <summary>
        /// The validator accepts -50 through 50. For example, 60 adds error 100 naming this
        /// property.
        /// </summary>
        [Description("Value used to adjust the expected density of dot shading areas.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int DensityAdjustment
        {
            get
            {
                return (int)base.GetValue(RemoveDotShading.DensityAdjustmentProperty);
            }
            set
            {
                base.SetValue(RemoveDotShading.DensityAdjustmentProperty, value);
            }
        }

        /// <summary>
        /// The validator limits this to -2 through 2, a much narrower range than
        /// VerticalSizeAdjustment has.
        /// </summary>
        [Description("Value used to fine-tune the width of dots that should be removed.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalSizeAdjustment
        {
            get
            {
                return (int)base.GetValue(RemoveDotShading.HorizontalSizeAdjustmentProperty);
            }
            set
            {
                base.SetValue(RemoveDotShading.HorizontalSizeAdjustmentProperty, value);
            }
        }

        /// <summary>
        /// The validator allows 0 through 20000.
        /// </summary>
        [Description("The width of the smallest dot-shaded area that the ScanFix toolkit will process.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(300)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int MinimumAreaWidth
            {
            get
                {
                return (int)base.GetValue(RemoveDotShading.MinimumAreaWidthProperty);
                }
            set
                {
                base.SetValue(RemoveDotShading.MinimumAreaWidthProperty, value);
                }
            }

        [Description("The height of the smallest dot-shaded area that the ScanFix toolkit will process.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(50)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int MinimumAreaHeight
            {
            get
                {
                return (int)base.GetValue(RemoveDotShading.MinimumAreaHeightProperty);
                }
            set
                {
                base.SetValue(RemoveDotShading.MinimumAreaHeightProperty, value);
                }
            }

        /// <summary>
        /// The validator allows 0 through 20, so a value of 0 passes validation.
        /// </summary>
        [Description("The maximum width and height (in pixels) of individual dots to be removed.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(5)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int MaximumDotSize
        {
            get
            {
                return (int)base.GetValue(RemoveDotShading.MaximumDotSizeProperty);
            }
            set
            {
                base.SetValue(RemoveDotShading.MaximumDotSizeProperty, value);
            }
        }

        [Description("A value used to fine-tune the height of dots that should be removed.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalSizeAdjustment
        {
            get
            {
                return (int)base.GetValue(RemoveDotShading.VerticalSizeAdjustmentProperty);
            }
            set
            {
                base.SetValue(RemoveDotShading.VerticalSizeAdjustmentProperty, value);
            }
        }

        /// <summary>
        /// Runs one dot-shading removal pass. Property values are read at the moment it runs, so
        /// bound values that changed since construction are used.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override ActivityExecutionStatus DoScanFixOperation(
            ScanFix scanFix)
        {
            // Recreates the options object after deserialization has left the NonSerialized field
            // null; without it the copies below would throw.
            if (null == this.options)
                {
                this.options = new DotShadingRemovalOptions();
                }
            // Get the properties.
            this.options.DensityAdjustment = this.DensityAdjustment;
            this.options.HorizontalSizeAdjustment = this.HorizontalSizeAdjustment;
            this.options.MaximumDotSize = this.MaximumDotSize;
            this.options.MinimumAreaHeight = this.MinimumAreaHeight;
            this.options.MinimumAreaWidth = this.MinimumAreaWidth;
            this.options.VerticalSizeAdjustment = this.VerticalSizeAdjustment;

            // Call into ScanFix.
            DotShadingRemovalResults results = scanFix.RemoveDotShading(this.options);

            // Get the output properties.
            this.CountOfAreasFound = results.CountOfAreasFound;
            // Both results are stored before the base call, so the base class and the activities
            // that follow see the values from this run.
            this.ImageWasModified = results.ImageWasModified;
            // The base implementation's status is returned as this activity's status.
            return base.DoScanFixOperation(scanFix);
        }

        /// <summary>
        /// Copied from DotShadingRemovalResults.CountOfAreasFound each time the activity runs.
        /// </summary>
        [Description("The count of the DotShading meeting the given criteria that were found on the image.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int CountOfAreasFound
        {
            get
            {
                return (int)base.GetValue(RemoveDotShading.CountOfAreasFoundProperty);
            }
            set
            {
                base.SetValue(RemoveDotShading.CountOfAreasFoundProperty, value);
            }
        }

        /// <summary>
        /// Copied from DotShadingRemovalResults.ImageWasModified each time the activity runs. It
        /// keeps its earlier value until then.
        /// </summary>
        [Description("A flag that indicates whether the image was modified to remove DotShading.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ImageWasModified
        {
            get
            {
                return (bool)base.GetValue(RemoveDotShading.ImageWasModifiedProperty);
            }
            set
            {
                base.SetValue(RemoveDotShading.ImageWasModifiedProperty, value);
            }
        }
        }
    }
