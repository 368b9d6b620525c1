/*
 * Runs the speck removal of a ScanFix control as a workflow activity. The constructor seeds
 * SpeckHeight and SpeckWidth from a new DespeckleOptions. When the activity runs, those two
 * properties are copied back into the options object and Despeckle is called on the control it is
 * given. The returned speck count and modified flag are stored as result properties before the
 * base implementation supplies the execution status. DespeckleValidator limits both sizes to 1–100
 * on top of the base validation.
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
    /// The activity for the Despeckle feature.
    /// </summary>
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [Description("This activity detects and removes specks from an image.")]
    [ActivityValidator(typeof(DespeckleValidator))]
    public class Despeckle : ScanFixInOutActivity
    {
        // Options are the settings for the method.
        [NonSerialized]
        private DorreVik.WinForms.ScanFix5.DespeckleOptions options = new DorreVik.WinForms.ScanFix5.DespeckleOptions();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Despeckle()
        {
            // The two sizes take the options object's defaults as their starting values. The
            // DefaultValue attributes only inform the designer and serializer.
            InitializeComponent();

            //  Assign the backing dependency properties from the
            //  defined options.
            SpeckHeight = options.SpeckHeight;
            SpeckWidth = options.SpeckWidth;

        }

        // Properties.


        public static readonly DependencyProperty SpeckHeightProperty = DependencyProperty.Register("SpeckHeight", typeof(System.Int32), typeof(Despeckle));

        /// <summary>
        /// Property for Options.SpeckHeight.
        /// </summary>
        [Description("The maximum pixel height that an object can have to be considered a speck.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(2)]
        public Int32 SpeckHeight
        {
            // The value is kept in the dependency-property store, so it can be bound in a
            // workflow.
            get
            {
                return ((Int32)(base.GetValue(Despeckle.SpeckHeightProperty)));
            }
            set
            {
                base.SetValue(Despeckle.SpeckHeightProperty, value);
            }
        }


        /// <summary>
        /// The validator's range for the width is 1–100, the same as for SpeckHeight.
        /// </summary>
        public static readonly DependencyProperty SpeckWidthProperty = DependencyProperty.Register("SpeckWidth", typeof(System.Int32), typeof(Despeckle));

        /// <summary>
        /// Property for Options.SpeckWidth.
        /// </summary>
        [Description("The maximum pixel width that an object can have to be considered a speck.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(2)]
        public Int32 SpeckWidth
        {
            get
            {
                return ((Int32)(base.GetValue(Despeckle.SpeckWidthProperty)));
            }
            set
            {
                base.SetValue(Despeckle.SpeckWidthProperty, value);
            }
        }

        #region Workflow Result Properties

        /// <summary>
        /// Property for Result.CountOfSpecksFound
        /// </summary>
        public static readonly DependencyProperty CountOfSpecksFoundProperty = DependencyProperty.Register("CountOfSpecksFound", typeof(System.Int32), typeof(Despeckle));

        /// <summary>
        /// In this class this is written only by DoScanFixOperation, from the count the control
        /// returns.
        /// </summary>
        [Description("The number of inverse text areas found and removed. ")]
        [Category("Results")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        public Int32 CountOfSpecksFound
        {
            get
            {
                return (Int32)base.GetValue(Despeckle.CountOfSpecksFoundProperty);
            }
            set
            {
                base.SetValue(Despeckle.CountOfSpecksFoundProperty, value);
            }
        }

        /// <summary>
        /// Property for Result.ImageWasModified
        /// </summary>
        public static readonly DependencyProperty ImageWasModifiedProperty = DependencyProperty.Register("ImageWasModified", typeof(System.Boolean), typeof(Despeckle));

        /// <summary>
        /// This is taken from the same DespeckleResults object as CountOfSpecksFound.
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
                return (Boolean)base.GetValue(Despeckle.ImageWasModifiedProperty);
            }
            set
            {
                base.SetValue(Despeckle.ImageWasModifiedProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Calls the ScanFix despeckle operation.
        /// </summary>
        /// <param name="scanFix">The ScanFix control instance.</param>
        [
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        protected internal override ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
        {
            // The options field is NonSerialized, so after deserialization it is null and is
            // recreated here.
            if (options == null)
            {
                options = new DorreVik.WinForms.ScanFix5.DespeckleOptions();
            }

            // Both sizes are rewritten on every run, so the options object always matches the
            // current property values for these members.
            options.SpeckHeight = SpeckHeight;
            options.SpeckWidth = SpeckWidth;

            // Speck removal runs on the ScanFix instance passed in by the caller.
            DespeckleResults results = scanFix.Despeckle(options);

            CountOfSpecksFound = results.CountOfSpecksFound;
            ImageWasModified = results.ImageWasModified;

            // The results are already stored when the base implementation's status is returned.
            return base.DoScanFixOperation(scanFix);
        }

        // Initialize Component for Dynamic Updates.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "despeckle";
            this.Description = "This activity detects and removes specks from an image.";
        }
    }

    /// <summary>
    /// Adds inclusive 1–100 range checks on SpeckHeight and SpeckWidth to the base validation.
    /// </summary>
    internal class DespeckleValidator : ScanFixInActivityValidator
    {
        //  Perform workflow validation on the activity properties.
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors;
            validationErrors = base.Validate(manager, obj);
            Despeckle activity = obj as Despeckle;
            // Any object other than a Despeckle, or one with no Parent, gets only the base errors.
            if ((activity != null) && (activity.Parent != null))
            {
                // For example, 0 or 101 adds an error, while 1 and 100 pass. Both size checks can
                // fail together, which gives two errors.
                if (1 > activity.SpeckHeight || 100 < activity.SpeckHeight)
                {
                    ValidationError validationError = new ValidationError("SpeckHeight must be between 1 and 100.", 100);
                    validationError.PropertyName = "SpeckHeight";
                    validationErrors.Add(validationError);
                }
                if (1 > activity.SpeckWidth || 100 < activity.SpeckWidth)
                {
                    ValidationError validationError = new ValidationError("SpeckWidth must be between 1 and 100.", 100);
                    validationError.PropertyName = "SpeckWidth";
                    validationErrors.Add(validationError);
                }
            }

            return validationErrors;
        }
    }
}
