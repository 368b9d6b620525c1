/*
 * Runs the skew detection and correction of a ScanFix control as a workflow activity. A
 * DeskewOptions instance created with the activity seeds four option properties:
 * MinimumConfidence, MaximumAcceptableAngle, PadColor and Quality. When the activity runs,
 * DoScanFixOperation writes those properties back into the options object, calls Deskew on the
 * control it is given, and stores the returned confidence, angle and modified flag as result
 * properties. It then returns the base implementation's status. DeskewValidator adds four checks
 * to the base validation, each with its own error number, and can report several failures at once.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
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
    /// The activity for the Deskew feature.
    /// </summary>
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [Description("This activity automatically detects and corrects page skew, or slant, resulti" +
        "ng from a scanning misalignment.")]
    [ActivityValidator(typeof(DeskewValidator))]
    public class Deskew : ScanFixInOutActivity
    {
        // Options are the settings for the method.
        [NonSerialized]
        private DeskewOptions options = new DeskewOptions();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Deskew()
        {
            // After the name and description are set, the options object's defaults become the
            // activity's starting values. The DefaultValue attributes below do not assign
            // anything; they only mark the designer's unchanged state.
            InitializeComponent();
            //  Assign the backing dependency properties from the
            //  defined options.
            MinimumConfidence = options.MinimumConfidence;
            // MaximumAcceptableAngle is a Double and PadColor a System.Drawing.Color, so not every
            // option of this activity is an integer as in the other ScanFix activities.
            MaximumAcceptableAngle = options.MaximumAcceptableAngle;
            PadColor = options.PadColor;
            Quality = options.Quality;
        }

        // Properties.


        public static readonly DependencyProperty MinimumConfidenceProperty = DependencyProperty.Register("MinimumConfidence", typeof(System.Int32), typeof(Deskew));

        /// <summary>
        /// Property for Options.MinimumConfidence.
        /// </summary>
        [Description("The minimum detection confidence required before correction will proceed. ")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(60)]
        public Int32 MinimumConfidence
        {
            // The value is kept in the dependency-property store, so it can be bound in a workflow
            // like every other option here.
            get
            {
                return ((Int32)(base.GetValue(Deskew.MinimumConfidenceProperty)));
            }
            set
            {
                base.SetValue(Deskew.MinimumConfidenceProperty, value);
            }
        }


        /// <summary>
        /// The property is registered as Double, and the getter unboxes a Double. Because of this
        /// the validator compares against 0.0 and 2.0.
        /// </summary>
        public static readonly DependencyProperty MaximumAcceptableAngleProperty = DependencyProperty.Register("MaximumAcceptableAngle", typeof(System.Double), typeof(Deskew));

        /// <summary>
        /// Property for Options.MaximumAcceptableAngle.
        /// </summary>
        [Description("The maximum skew angle accepted for automatic correction. ")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(2.0)]
        public Double MaximumAcceptableAngle
        {
            get
            {
                return ((Double)(base.GetValue(Deskew.MaximumAcceptableAngleProperty)));
            }
            set
            {
                base.SetValue(Deskew.MaximumAcceptableAngleProperty, value);
            }
        }


        /// <summary>
        /// The designer default is written as the string "White" with the Color type, so it is
        /// turned into a Color through the type's converter. The validator accepts only Black or
        /// White for this property.
        /// </summary>
        public static readonly DependencyProperty PadColorProperty = DependencyProperty.Register("PadColor", typeof(System.Drawing.Color), typeof(Deskew));

        /// <summary>
        /// Property for Options.PadColor.
        /// </summary>
        [Description("The color of the padding areas in the corrected image. ")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof(System.Drawing.Color), "White")]
        public Color PadColor
        {
            get
            {
                return ((System.Drawing.Color)(base.GetValue(Deskew.PadColorProperty)));
            }
            set
            {
                base.SetValue(Deskew.PadColorProperty, value);
            }
        }


        /// <summary>
        /// The validator's range for Quality is 1–100, one higher at the bottom than
        /// MinimumConfidence's 0–100.
        /// </summary>
        public static readonly DependencyProperty QualityProperty = DependencyProperty.Register("Quality", typeof(System.Int32), typeof(Deskew));

        /// <summary>
        /// Property for Options.Quality.
        /// </summary>
        [Description("A value that indicates the amount of effort to expend analyzing the image to " +
            "determine if correction is needed. ")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(80)]
        public Int32 Quality
        {
            get
            {
                return ((Int32)(base.GetValue(Deskew.QualityProperty)));
            }
            set
            {
                base.SetValue(Deskew.QualityProperty, value);
            }
        }

        #region Workflow Result Properties

        /// <summary>
        /// Property for Result.Confidence
        /// </summary>
        public static readonly DependencyProperty ConfidenceProperty = DependencyProperty.Register("Confidence", typeof(System.Int32), typeof(Deskew));

        /// <summary>
        /// In this class Confidence is set only by DoScanFixOperation, from the value the control
        /// returns.
        /// </summary>
        [Description("The confidence of the Deskew detection process.")]
        [Category("Results")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        public Int32 Confidence
        {
            get
            {
                return (Int32)base.GetValue(Deskew.ConfidenceProperty);
            }
            set
            {
                base.SetValue(Deskew.ConfidenceProperty, value);
            }
        }

        /// <summary>
        /// Property for Result.Angle
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(System.Double), typeof(Deskew));

        /// <summary>
        /// Like Confidence, this is filled only after the control has run, from result.Angle.
        /// </summary>
        [Description("The angle, calculated between 0.00 and 360.00 degrees, detected and corrected" +
            " in the Deskew remediation. ")]
        [Category("Results")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0.0)]
        public Double Angle
        {
            get
            {
                return (Double)base.GetValue(Deskew.AngleProperty);
            }
            set
            {
                base.SetValue(Deskew.AngleProperty, value);
            }
        }

        /// <summary>
        /// Property for Result.ImageWasModified
        /// </summary>
        public static readonly DependencyProperty ImageWasModifiedProperty = DependencyProperty.Register("ImageWasModified", typeof(System.Boolean), typeof(Deskew));

        /// <summary>
        /// The three result properties are copied from one DeskewResults object, so they always
        /// describe the same call.
        /// </summary>
        [Description("A flag that indicates whether the image was corrected if the difference betwe" +
            "en the angle property of the options and the calculated skew angle is greater." +
            " ")]
        [Category("Results")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public Boolean ImageWasModified
        {
            get
            {
                return (Boolean)base.GetValue(Deskew.ImageWasModifiedProperty);
            }
            set
            {
                base.SetValue(Deskew.ImageWasModifiedProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Calls the ScanFix Deskew operation.
        /// </summary>
        /// <param name="scanFix">The ScanFix control instance.</param>
        [
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        protected internal override ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
        {
            // The options field is NonSerialized, so an activity restored from serialization
            // reaches this point with null. A new DeskewOptions is created then.
            if (options == null)
            {
                options = new DeskewOptions();
            }

            // Each run overwrites all four settings from the properties, so edits made through the
            // properties between runs always take effect.
            options.MinimumConfidence = MinimumConfidence;
            options.MaximumAcceptableAngle = MaximumAcceptableAngle;
            options.PadColor = PadColor;
            options.Quality = Quality;

            // The control passed in by the caller does the detection and any rotation; this class
            // only moves values into and out of it.
            DeskewResults result = scanFix.Deskew(options);

            // The results are stored before the base call, so they are set when the base status is
            // returned.
            Confidence = result.Confidence;
            Angle = result.Angle;
            ImageWasModified = result.ImageWasModified;

            // The execution status comes from the base implementation, not from this override.
            return base.DoScanFixOperation(scanFix);
        }

        // Initialize Component for Dynamic Updates.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "deskew";
            this.Description = @"This activity automatically detects and corrects page skew, or slant, resulting from a scanning misalignment.";
        }

    }

    /// <summary>
    /// Extends the base validation for Deskew with one check for each option. Each check uses its
    /// own error number, 100 to 103, and tags the error with the property name.
    /// </summary>
    internal class DeskewValidator : ScanFixInActivityValidator
    {
        //  Perform workflow validation on the activity properties.
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors;
            // The base errors come first, and the checks below only append to them.
            validationErrors = base.Validate(manager, obj);
            Deskew activity = obj as Deskew;
            // For an object that is not a Deskew, or a Deskew with no Parent, only the base errors
            // are returned.
            if ((activity != null) && (activity.Parent != null))
            {
                // Inclusive 0–100: 100 passes, while 101 adds error 100.
                if (0 > activity.MinimumConfidence || 100 < activity.MinimumConfidence)
                {
                    ValidationError validationError = new ValidationError("MinimumConfidence must be between 0 and 100", 100);
                    validationError.PropertyName = "MinimumConfidence";
                    validationErrors.Add(validationError);
                }
                // Inclusive 0.0–2.0 degrees: 2.0 passes, while 2.5 or -0.1 adds error 101.
                if (0.0 > activity.MaximumAcceptableAngle || 2.0 < activity.MaximumAcceptableAngle)
                {
                    ValidationError validationError = new ValidationError("MaximumAcceptableAngle must be between 0.0 and 2.0", 101);
                    validationError.PropertyName = "MaximumAcceptableAngle";
                    validationErrors.Add(validationError);
                }
                // The Color operators compare the color's name state as well as its ARGB value. So
                // a white built with Color.FromArgb(255, 255, 255) does not equal Color.White and
                // is rejected here, just like any other color.
                if (activity.PadColor != System.Drawing.Color.Black && activity.PadColor != System.Drawing.Color.White)
                {
                    ValidationError validationError = new ValidationError("PadColor must be Black or White", 102);
                    validationError.PropertyName = "PadColor";
                    validationErrors.Add(validationError);
                }
                // Inclusive 1–100: 0 adds error 103.
                if (1 > activity.Quality || 100 < activity.Quality)
                {
                    ValidationError validationError = new ValidationError("Quality must be between 1 and 100", 103);
                    validationError.PropertyName = "Quality";
                    validationErrors.Add(validationError);
                }
            }

            // The collection holds the base errors plus up to four from these checks.
            return validationErrors;
        }
    }
}
