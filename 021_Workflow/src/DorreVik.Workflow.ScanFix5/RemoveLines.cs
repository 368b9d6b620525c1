/*
 * Wraps the ScanFix line-removal call as a workflow activity. Five dependency properties hold the
 * detection and repair settings, and the constructor seeds them from a new LineRemovalOptions.
 * DoScanFixOperation copies them back into that object and calls scanFix.RemoveLines. It publishes
 * the returned line count and modified flag as result properties, then returns the base class's
 * status. RemoveLinesValidator is attached to check the settings.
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

    [System.ComponentModel.Description("This activity detects and removes lines from the current image.")]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[ActivityValidator(typeof(RemoveLinesValidator))]
    public class RemoveLines : ScanFixInOutActivity
        {
        #region Designer generated code
        /// <summary>
        /// Each registration name must match the CLR property that wraps it, or binding and
        /// serialization would address the wrong value.
        /// </summary>
        public static readonly DependencyProperty MaximumCharacterRepairSizeProperty = DependencyProperty.Register("MaximumCharacterRepairSize", typeof(int), typeof(RemoveLines));
        public static readonly DependencyProperty MaximumGapProperty = DependencyProperty.Register("MaximumGap", typeof(int), typeof(RemoveLines));
        public static readonly DependencyProperty MaximumThicknessProperty = DependencyProperty.Register("MaximumThickness", typeof(int), typeof(RemoveLines));
        /// <summary>
        /// This option is the only double in the activity. Its getter unboxes to double, so the
        /// stored value must be a double and not an int.
        /// </summary>
        public static readonly DependencyProperty MinimumAspectRatioProperty = DependencyProperty.Register("MinimumAspectRatio", typeof(double), typeof(RemoveLines));
        public static readonly DependencyProperty MinimumLengthProperty = DependencyProperty.Register("MinimumLength", typeof(int), typeof(RemoveLines));
        /// <summary>
        /// Output slots, written only after the ScanFix call in DoScanFixOperation and not in the
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty CountOfLinesFoundProperty = DependencyProperty.Register("CountOfLinesFound", typeof(int), typeof(RemoveLines));
        public static readonly DependencyProperty ImageWasModifiedProperty = DependencyProperty.Register("ImageWasModified", typeof(bool), typeof(RemoveLines));

        [DebuggerNonUserCode]
        private void InitializeComponent()
            {
            this.Name = "removeLines";
            this.Description = "This activity detects and removes lines from the current image.";
            }
        #endregion
		/// <summary>
		/// This options object is reused for each call. It is not serialized, so DoScanFixOperation
		/// recreates it when it is null after loading.
		/// </summary>
		[System.NonSerialized]
		private  LineRemovalOptions options = new LineRemovalOptions();

		/// <summary>
		/// Calls InitializeComponent first to set the name and description. It then copies the five
		/// settings from a new LineRemovalOptions, so initial values come from that type rather
		/// than from the DefaultValue attributes.
		/// </summary>
		public RemoveLines()
			{
			InitializeComponent();
			// Pull out the current parameter values.
			this.MaximumCharacterRepairSize = this.options.MaximumCharacterRepairSize;
			this.MaximumGap = this.options.MaximumGap;
			this.MaximumThickness = this.options.MaximumThickness;
			this.MinimumAspectRatio = this.options.MinimumAspectRatio;
			this.MinimumLength = this.options.MinimumLength;
			}

        /// <summary>
        /// Passed unchanged to LineRemovalOptions.MaximumCharacterRepairSize.
        /// </summary>
        [Description("Will reconstruct intersected characters within the given size after performing line removal.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(20)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int MaximumCharacterRepairSize
        {
            get
            {
                return (int)base.GetValue(RemoveLines.MaximumCharacterRepairSizeProperty);
            }
            set
            {
                base.SetValue(RemoveLines.MaximumCharacterRepairSizeProperty, value);
            }
        }

        [Description("The maximum allowed gap in a line for the line to still be considered one object.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(1)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int MaximumGap
        {
            get
            {
                return (int)base.GetValue(RemoveLines.MaximumGapProperty);
            }
            set
            {
                base.SetValue(RemoveLines.MaximumGapProperty, value);
            }
        }

        [Description("The maximum thickness, in pixels, a line can have to meet the removal criteria.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(20)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int MaximumThickness
        {
            get
            {
                return (int)base.GetValue(RemoveLines.MaximumThicknessProperty);
            }
            set
            {
                base.SetValue(RemoveLines.MaximumThicknessProperty, value);
            }
        }

        /// <summary>
        /// The default is written as 10d so that the attribute holds a double. An int 10 would not
        /// compare equal to a boxed double value, and the property grid would then never treat the
        /// value as the default.
        /// </summary>
        [Description("The ratio of the line length to the line width (i.e., length / width).")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(10d)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public double MinimumAspectRatio
        {
            get
            {
                return (double)base.GetValue(RemoveLines.MinimumAspectRatioProperty);
            }
            set
            {
                base.SetValue(RemoveLines.MinimumAspectRatioProperty, value);
            }
        }

        [Description("The minimum length, in pixels, a line can be to meet the removal criteria.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(50)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int MinimumLength
        {
            get
            {
                return (int)base.GetValue(RemoveLines.MinimumLengthProperty);
            }
            set
            {
                base.SetValue(RemoveLines.MinimumLengthProperty, value);
            }
        }

        /// <summary>
        /// Runs one line-removal pass using the property values current at execution time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override ActivityExecutionStatus DoScanFixOperation(
            ScanFix scanFix)
        {
            // Recreates the options after deserialization has left the NonSerialized field null.
            // The copies below would throw without it.
            if (null == this.options)
                {
                this.options = new LineRemovalOptions();
                }
            // Get the properties.
            this.options.MaximumCharacterRepairSize = this.MaximumCharacterRepairSize;
            this.options.MaximumGap = this.MaximumGap;
            this.options.MaximumThickness = this.MaximumThickness;
            this.options.MinimumAspectRatio = this.MinimumAspectRatio;
            this.options.MinimumLength = this.MinimumLength;

            // Call into ScanFix.
            LineRemovalResults results = scanFix.RemoveLines(this.options);

            // Set the output properties.
            this.CountOfLinesFound = results.CountOfLinesFound;
            // The results are assigned before the base call, so the base class and the activities
            // that follow read this run's values.
            this.ImageWasModified = results.ImageWasModified;
            // The base implementation's status is returned as this activity's status.
            return base.DoScanFixOperation(scanFix);
        }

        /// <summary>
        /// Taken from LineRemovalResults.CountOfLinesFound on each execution.
        /// </summary>
        [Description("The count of the Lines meeting the given criteria that were found on the image.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int CountOfLinesFound
        {
            get
            {
                return (int)base.GetValue(RemoveLines.CountOfLinesFoundProperty);
            }
            set
            {
                base.SetValue(RemoveLines.CountOfLinesFoundProperty, value);
            }
        }

        /// <summary>
        /// Taken from LineRemovalResults.ImageWasModified on each execution. It keeps its earlier
        /// value until the activity runs.
        /// </summary>
        [Description("A flag that indicates whether the image was modified to remove Lines.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ImageWasModified
        {
            get
            {
                return (bool)base.GetValue(RemoveLines.ImageWasModifiedProperty);
            }
            set
            {
                base.SetValue(RemoveLines.ImageWasModifiedProperty, value);
            }
        }
        }
    }
