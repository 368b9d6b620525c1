/*
 * Runs the inverse-text correction of a ScanFix control as a workflow activity, with option and
 * result values that the designer can see, plus a validator for the options. The constructor
 * creates an InverseTextOptions and copies its three settings into the activity's option
 * properties, so the control library's own defaults become the starting values. At run time
 * DoScanFixOperation copies those properties back into the options object and calls
 * CorrectInverseText on the control it is given. It then stores the area count and the modified
 * flag as result properties and returns the status that the base implementation produces.
 * CorrectInverseTextValidator adds range checks on the options to the base validation.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;

using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
    /// <summary>
    /// The activity for the Correct Inverse Text feature.
    /// </summary>
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [Description("This activity detects and removes (reverses) inverse (white on black) text.")]
    [ActivityValidator(typeof(CorrectInverseTextValidator))]
    public class CorrectInverseText : ScanFixInOutActivity
    {
        // Options are the settings for the method.
        [NonSerialized]
        private InverseTextOptions options = new InverseTextOptions();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CorrectInverseText()
        {
            // InitializeComponent sets the designer name and description first. After that, each
            // option property takes its starting value from the options object. The DefaultValue
            // attributes on the properties assign nothing; they only tell the designer and
            // serializer which value counts as unchanged.
            InitializeComponent();

            //  Assign the backing dependency properties from the
            //  defined options.
            MinimumAreaHeight = options.MinimumAreaHeight;
            MinimumAreaWidth = options.MinimumAreaWidth;
            // The activity property MinimumBlackOnEdges is filled from the options member
            // MinimumBlankOnEdges. DoScanFixOperation uses the same pairing in the other
            // direction.
            MinimumBlackOnEdges = options.MinimumBlankOnEdges;
        }

        // Properties.


        public static readonly DependencyProperty MinimumAreaHeightProperty = DependencyProperty.Register("MinimumAreaHeight", typeof(System.Int32), typeof(CorrectInverseText));

        /// <summary>
        /// Property for Options.MinimumAreaHeight.
        /// </summary>
        [Description("The minimum height, in pixels, of the smallest expected zone of inverse text. ")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(50)]
        public Int32 MinimumAreaHeight
        {
            // The value lives in the activity's dependency-property store through GetValue and
            // SetValue, not in a field, so it can take part in workflow binding and serialization.
            get
            {
                return ((Int32)(base.GetValue(CorrectInverseText.MinimumAreaHeightProperty)));
            }
            set
            {
                base.SetValue(CorrectInverseText.MinimumAreaHeightProperty, value);
            }
        }


        /// <summary>
        /// This uses the same pattern as MinimumAreaHeightProperty: a static registration keyed by
        /// name and owner type, with the CLR property below wrapping GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty MinimumAreaWidthProperty = DependencyProperty.Register("MinimumAreaWidth", typeof(System.Int32), typeof(CorrectInverseText));

        /// <summary>
        /// Property for Options.MinimumAreaWidth.
        /// </summary>
        [Description("The minimum width, in pixels, of the smallest expected zone of inverse text. ")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(300)]
        public Int32 MinimumAreaWidth
        {
            get
            {
                return ((Int32)(base.GetValue(CorrectInverseText.MinimumAreaWidthProperty)));
            }
            set
            {
                base.SetValue(CorrectInverseText.MinimumAreaWidthProperty, value);
            }
        }


        /// <summary>
        /// The validator limits this value to 0–100, much narrower than the 0–20000 allowed for the
        /// two area sizes.
        /// </summary>
        public static readonly DependencyProperty MinimumBlackOnEdgesProperty = DependencyProperty.Register("MinimumBlackOnEdges", typeof(System.Int32), typeof(CorrectInverseText));

        /// <summary>
        /// Property for Options.MinimumBlackOnEdges.
        /// </summary>
        [Description("The minimum horizontal length of the shortest run of black pixels along the left" +
            " or right edge of an inverse zone. ")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(10)]
        public Int32 MinimumBlackOnEdges
        {
            get
            {
                return ((Int32)(base.GetValue(CorrectInverseText.MinimumBlackOnEdgesProperty)));
            }
            set
            {
                base.SetValue(CorrectInverseText.MinimumBlackOnEdgesProperty, value);
            }
        }

        #region Workflow Result Properties

        /// <summary>
        /// Property for Result.CountOfAreasFound
        /// </summary>
        public static readonly DependencyProperty CountOfAreasFoundProperty = DependencyProperty.Register("CountOfAreasFound", typeof(System.Int32), typeof(CorrectInverseText));

        /// <summary>
        /// The constructor does not seed the result properties. In this class they are written only
        /// by DoScanFixOperation, after the control returns its results.
        /// </summary>
        [Description("The number of inverse text areas found and removed. ")]
        [Category("Results")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        public Int32 CountOfAreasFound
        {
            get
            {
                return (Int32)base.GetValue(CorrectInverseText.CountOfAreasFoundProperty);
            }
            set
            {
                base.SetValue(CorrectInverseText.CountOfAreasFoundProperty, value);
            }
        }

        /// <summary>
        /// Property for Result.ImageWasModified
        /// </summary>
        public static readonly DependencyProperty ImageWasModifiedProperty = DependencyProperty.Register("ImageWasModified", typeof(System.Boolean), typeof(CorrectInverseText));

        /// <summary>
        /// This is copied from the control's result together with CountOfAreasFound, so both values
        /// describe the same run.
        /// </summary>
        [Description("A flag that indicates whether the image was corrected if a negative was detected. ")]
        [Category("Results")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public Boolean ImageWasModified
        {
            get
            {
                return (Boolean)base.GetValue(CorrectInverseText.ImageWasModifiedProperty);
            }
            set
            {
                base.SetValue(CorrectInverseText.ImageWasModifiedProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Calls the ScanFix correct inverse text operation.
        /// </summary>
        /// <param name="scanFix">The ScanFix control instance.</param>
        [
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        protected internal override ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
        {
            // The options field is NonSerialized, so an activity restored by serialization holds
            // null here. A fresh InverseTextOptions is then created before use.
            if (options == null)
            {
                options = new DorreVik.WinForms.ScanFix5.InverseTextOptions();
            }

            //  Assign the options from the backing
            //  dependency properties.
            options.MinimumAreaHeight = MinimumAreaHeight;
            options.MinimumAreaWidth = MinimumAreaWidth;
            // Each run overwrites all three settings from the properties, so nothing set on the
            // options object at construction or in an earlier run is carried over for these
            // members.
            options.MinimumBlankOnEdges = MinimumBlackOnEdges;

            // The correction runs on the ScanFix instance passed in by the caller; this class
            // keeps no reference to it.
            InverseTextResults result = scanFix.CorrectInverseText(options);

            // The results are stored on the activity before the base call, so they are already set
            // when the base status is returned.
            CountOfAreasFound = result.CountOfAreasFound;
            ImageWasModified = result.ImageWasModified;

            // The execution status reported to the workflow comes from the base implementation,
            // not from this override.
            return base.DoScanFixOperation(scanFix);
        }

        // Initialize Component for Dynamic Updates.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "correctInverseText";
            this.Description = "This feature detects and removes (reverses) inverse (white on black) text.";
        }
    }

    /// <summary>
    /// Extends the base validation for CorrectInverseText with inclusive range checks on its three
    /// options. Each failure is tagged with its property name so the designer can attach the error
    /// to that property.
    /// </summary>
    internal class CorrectInverseTextValidator : ScanFixInActivityValidator
    {
        //  Perform workflow validation on the activity properties.
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors;
            // The base errors come first, and the checks below append to the same collection, so
            // several errors can be reported together.
            validationErrors = base.Validate(manager, obj);
            CorrectInverseText activity = obj as CorrectInverseText;
            // For any object other than a CorrectInverseText, or an activity with no Parent, the
            // range checks are skipped and only the base errors are returned.
            if ((activity != null) && (activity.Parent != null))
            {
                // The bounds are inclusive: 0 and 20000 pass, while -1 or 20001 adds an error.
                if (0 > activity.MinimumAreaHeight || 20000 < activity.MinimumAreaHeight)
                {
                    ValidationError validationError = new ValidationError("MinimumAreaHeight must be between 0 and 20000", 100);
                    validationError.PropertyName = "MinimumAreaHeight";
                    validationErrors.Add(validationError);
                }
                if (0 > activity.MinimumAreaWidth || 20000 < activity.MinimumAreaWidth)
                {
                    ValidationError validationError = new ValidationError("MinimumAreaWidth must be between 0 and 20000", 100);
                    validationError.PropertyName = "MinimumAreaWidth";
                    validationErrors.Add(validationError);
                }
                // Here the range is 0–100, so a value of 101 adds an error, though it would be
                // valid for either area size.
                if (0 > activity.MinimumBlackOnEdges || 100 < activity.MinimumBlackOnEdges)
                {
                    ValidationError validationError = new ValidationError("MinimumBlackOnEdges must be between 0 and 100", 100);
                    validationError.PropertyName = "MinimumBlackOnEdges";
                    validationErrors.Add(validationError);
                }
            }

            return validationErrors;
        }
    }
}
