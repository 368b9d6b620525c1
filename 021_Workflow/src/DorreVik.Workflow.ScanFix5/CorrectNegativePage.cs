/*
 * Runs the negative-page detection and correction of a ScanFix control as a workflow activity. A
 * NegativeCorrectionOptions instance created with the activity supplies the starting values for
 * ApplyCorrection, MinimumConfidence and Quality. When the activity runs, those three properties
 * are pushed back into the options object and CorrectNegativePage is called on the control it is
 * given. The confidence, the normal-image flag and the modified flag it returns become result
 * properties, and the base class then supplies the execution status. CorrectNegativePageValidator
 * range-checks MinimumConfidence and Quality on top of the base validation.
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
    /// The activity for the Correct Negative Page feature.
    /// </summary>
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [Description("This activity determines if the image is black on white (normal) or white on b" +
        "lack (negative), and optionally negate the image if it is, in fact, a negative.")]
    [ActivityValidator(typeof(CorrectNegativePageValidator))]
    public class CorrectNegativePage : ScanFixInOutActivity
    {
        // Options are the settings for the method.
        [NonSerialized]
        private NegativeCorrectionOptions options = new NegativeCorrectionOptions();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CorrectNegativePage()
        {
            // The starting values come from a new NegativeCorrectionOptions, not from the
            // DefaultValue attributes. Those attributes only guide the designer and serializer and
            // do not set anything.
            InitializeComponent();

            //  Assign the backing dependency properties from the
            //  defined options.
            ApplyCorrection = options.ApplyCorrection;
            MinimumConfidence = options.MinimumConfidence;
            Quality = options.Quality;
        }

        // Properties.


        public static readonly DependencyProperty ApplyCorrectionProperty = DependencyProperty.Register("ApplyCorrection", typeof(System.Boolean), typeof(CorrectNegativePage));

        /// <summary>
        /// Property for Options.ApplyCorrection.
        /// </summary>
        [Description("A flag to indicate whether negative images should be automatically corrected. ")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public Boolean ApplyCorrection
        {
            // Like the other option properties, this reads from and writes to the activity's
            // dependency-property store, so the flag can be bound in a workflow.
            get
            {
                return ((Boolean)(base.GetValue(CorrectNegativePage.ApplyCorrectionProperty)));
            }
            set
            {
                base.SetValue(CorrectNegativePage.ApplyCorrectionProperty, value);
            }
        }


        /// <summary>
        /// The validator accepts 0–100 inclusive for this value.
        /// </summary>
        public static readonly DependencyProperty MinimumConfidenceProperty = DependencyProperty.Register("MinimumConfidence", typeof(System.Int32), typeof(CorrectNegativePage));

        /// <summary>
        /// Property for Options.MinimumConfidence.
        /// </summary>
        [Description("The minimum detection confidence required before correction will proceed. ")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(50)]
        public Int32 MinimumConfidence
        {
            get
            {
                return ((Int32)(base.GetValue(CorrectNegativePage.MinimumConfidenceProperty)));
            }
            set
            {
                base.SetValue(CorrectNegativePage.MinimumConfidenceProperty, value);
            }
        }


        /// <summary>
        /// The validator's lower bound for Quality is 1, so 0 is rejected here even though
        /// MinimumConfidence accepts 0.
        /// </summary>
        public static readonly DependencyProperty QualityProperty = DependencyProperty.Register("Quality", typeof(System.Int32), typeof(CorrectNegativePage));

        /// <summary>
        /// Property for Options.Quality.
        /// </summary>
        [Description("A value that indicates the amount of effort to expend analyzing the image to" +
            " determine if it is a negative. ")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(80)]
        public Int32 Quality
        {
            get
            {
                return ((Int32)(base.GetValue(CorrectNegativePage.QualityProperty)));
            }
            set
            {
                base.SetValue(CorrectNegativePage.QualityProperty, value);
            }
        }

        #region Workflow Result Properties

        /// <summary>
        /// Property for Result.Confidence
        /// </summary>
        public static readonly DependencyProperty ConfidenceProperty = DependencyProperty.Register("Confidence", typeof(System.Int32), typeof(CorrectNegativePage));

        /// <summary>
        /// In this class this is written only by DoScanFixOperation, from the Confidence the
        /// control reports. The validator does not check it.
        /// </summary>
        [Description("The confidence of the negative detection process.")]
        [Category("Results")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        public Int32 Confidence
        {
            get
            {
                return (Int32)base.GetValue(CorrectNegativePage.ConfidenceProperty);
            }
            set
            {
                base.SetValue(CorrectNegativePage.ConfidenceProperty, value);
            }
        }

        /// <summary>
        /// Property for Result.ImageIsNormal
        /// </summary>
        public static readonly DependencyProperty ImageIsNormalProperty = DependencyProperty.Register("ImageIsNormal", typeof(System.Boolean), typeof(CorrectNegativePage));

        /// <summary>
        /// This is kept apart from ImageWasModified, so a workflow can read the detection outcome
        /// separately from whether the image was changed.
        /// </summary>
        [Description("A flag that indicates whether the image was determined to be a negative or not" +
            ". ")]
        [Category("Results")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public Boolean ImageIsNormal
        {
            get
            {
                return (Boolean)base.GetValue(CorrectNegativePage.ImageIsNormalProperty);
            }
            set
            {
                base.SetValue(CorrectNegativePage.ImageIsNormalProperty, value);
            }
        }

        /// <summary>
        /// Property for Result.ImageWasModified
        /// </summary>
        public static readonly DependencyProperty ImageWasModifiedProperty = DependencyProperty.Register("ImageWasModified", typeof(System.Boolean), typeof(CorrectNegativePage));

        /// <summary>
        /// This is set from the same result object as Confidence and ImageIsNormal, so all three
        /// describe one call.
        /// </summary>
        [Description("A flag that indicates whether the image was corrected if a negative was detec" +
            "ted. ")]
        [Category("Results")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public Boolean ImageWasModified
        {
            get
            {
                return (Boolean)base.GetValue(CorrectNegativePage.ImageWasModifiedProperty);
            }
            set
            {
                base.SetValue(CorrectNegativePage.ImageWasModifiedProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Calls the ScanFix correct negative operation.
        /// </summary>
        /// <param name="scanFix">The ScanFix control instance.</param>
        [
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        protected internal override ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
        {
            // The field is NonSerialized, so after deserialization it is null. It is rebuilt here
            // before the settings are copied in.
            if (options == null)
            {
                options = new DorreVik.WinForms.ScanFix5.NegativeCorrectionOptions();
            }

            // All three settings are overwritten from the properties on every run. Values held by
            // the options object from construction or from a previous run do not carry over for
            // these members.
            options.ApplyCorrection = ApplyCorrection;
            options.MinimumConfidence = MinimumConfidence;
            options.Quality = Quality;

            // The detection, and any correction, runs on the ScanFix instance passed in; the
            // activity keeps no reference to it.
            NegativeCorrectionResults result = scanFix.CorrectNegativePage(options);
            // The results are copied before the base call, so they are in place by the time the
            // base status is returned.
            Confidence = result.Confidence;
            ImageIsNormal = result.ImageIsNormal;
            ImageWasModified = result.ImageWasModified;

            // The execution status comes from the base implementation.
            return base.DoScanFixOperation(scanFix);
        }

        // Initialize Component for Dynamic Updates.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "correctNegativePage";
            this.Description = "This function determines if the image is black on white (normal) or white on " +
                "black (negative), and optionally negate the image if it is, in fact, a negative.";
        }
    }

    /// <summary>
    /// Adds inclusive range checks on MinimumConfidence and Quality to the base validation.
    /// ApplyCorrection is a Boolean and needs no check.
    /// </summary>
    internal class CorrectNegativePageValidator : ScanFixInActivityValidator
    {
        //  Perform workflow validation on the activity properties.
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors;
            // The base errors are collected first, and each failed range check below appends one
            // error, so both properties can fail in a single pass.
            validationErrors = base.Validate(manager, obj);
            CorrectNegativePage activity = obj as CorrectNegativePage;
            // A non-matching object, or an activity with no Parent, gets only the base errors.
            if ((activity != null) && (activity.Parent != null))
            {
                // MinimumConfidence passes from 0 through 100. For example, -5 or 101 adds an
                // error tagged with this property's name.
                if (0 > activity.MinimumConfidence || 100 < activity.MinimumConfidence)
                {
                    ValidationError validationError = new ValidationError("MinimumConfidence must be between 0 and 100", 100);
                    validationError.PropertyName = "MinimumConfidence";
                    validationErrors.Add(validationError);
                }
                // Quality must be 1–100. A value of 0 fails here, although 0 is a legal
                // MinimumConfidence.
                if (1 > activity.Quality || 100 < activity.Quality)
                {
                    ValidationError validationError = new ValidationError("Quality must be between 1 and 100", 100);
                    validationError.PropertyName = "Quality";
                    validationErrors.Add(validationError);
                }
            }

            // The collection may hold the base errors plus up to two more from this method.
            return validationErrors;
        }
    }
}
