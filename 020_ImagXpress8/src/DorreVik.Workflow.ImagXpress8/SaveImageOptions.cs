/*
 * Defines a workflow activity that saves an image in whichever ImageXFormat its Format property
 * names, plus a validator that rejects an unset format. The constructor takes the starting Format
 * from SaveOpt.Format. At run time, DoImagXpressOperation writes only that format into SaveOpt
 * before calling the base save. Any per-format settings are used as SaveOpt already holds them.
 * The validator reports ImageXFormat.Unknown as an error once the activity has a parent.
 */
using System.Drawing.Imaging;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// SaveImageOptions
    /// </summary>
    [ToolboxItemFilterAttribute("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [DescriptionAttribute("Save image file using specified options.")]
    [ActivityValidator(typeof(SaveImageOptionsValidator))]
    public class SaveImageOptions : ImagXpressSaveBaseActivity
    {
        #region init

        /// <summary>
        /// SaveImageOptions
        /// </summary>
        public SaveImageOptions()
        {
            // Sets Name and Description before the starting Format is read from SaveOpt.
            InitializeComponent();

            // get default settings
            this.Format = SaveOpt.Format;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "saveImageOptions";
            this.Description = "Saves image to file using specified options.";
        }

        #endregion

        #region dependency properties

        /// <summary>
        /// The only dependency property. Its owner type is SaveImageOptions.
        /// </summary>
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(DorreVik.WinForms.ImagXpress8.ImageXFormat), typeof(SaveImageOptions));

        #endregion

        #region properties
        
        /// <summary>
        /// Format
        /// </summary>
        [Browsable(true),
        DefaultValue(ImageXFormat.Unknown),
        Description("Specifies the format of the saved file."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ImageXFormat Format
        {
            get
            {
                return (DorreVik.WinForms.ImagXpress8.ImageXFormat)base.GetValue(FormatProperty);
            }

            set
            {
                base.SetValue(FormatProperty, value);
            }
        }

        #endregion

        #region operation

        protected internal override System.Workflow.ComponentModel.ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // Only the format is assigned. Options such as SaveOpt.Jpeg or SaveOpt.Jp2 keep
            // whatever values they already have when the base save runs.
            SaveOpt.Format = this.Format;
            return base.DoImagXpressOperation(ix);
        }

        #endregion
    }

    internal class SaveImageOptionsValidator : ImagXpressSaveBaseActivityValidator
    {
        #region init

        public SaveImageOptionsValidator()
        {
        }

        #endregion

        #region validator

        /// <param name="manager">The validation manager that is being used in validation.</param>
        /// <param name="obj">Specifies the activity to validate.</param>
        /// <returns>
        /// 	<see cref="T:System.Workflow.ComponentModel.Compiler.ValidationErrorCollection"></see>
        ///  that contains the validation errors encountered when the method was called.
        /// </returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            SaveImageOptions saveImageOptions = obj as SaveImageOptions;

            // All three conditions must hold. A null cast, a missing parent or any format other
            // than Unknown leaves only the base errors.
            if ((saveImageOptions != null) && (saveImageOptions.Parent != null) && (saveImageOptions.Format == ImageXFormat.Unknown))
            {
                // Error number 100, not a warning, tied to the Format property.
                validationErrors.Add(new ValidationError("Format must be set to specific file format.", 100, false, "Format"));
            }

            return validationErrors;
        }

        #endregion
    }
}
