/*
 * Defines a workflow activity that saves an image as lossless JPEG (LJP), along with a validator
 * that adds no rules of its own. Its only option, Type, starts from SaveOpt.Ljp.Type. At run time
 * it is written back there, the format is forced to Ljp, and the base save operation does the
 * rest.
 */
using System;
using System.Drawing.Imaging;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// SaveImageLJP
    /// </summary>
    [ToolboxItemFilterAttribute("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [DescriptionAttribute("Save image as LJP file.")]
    [ActivityValidator(typeof(SaveImageLJPValidator))]
    public class SaveImageLJP : ImagXpressSaveBaseActivity
    {
        #region init

        /// <summary>
        /// SaveImageLJP
        /// </summary>
        public SaveImageLJP()
        {
            // Sets Name and Description before the default Type is read from SaveOpt.
            InitializeComponent();

            // get default settings
            this.Type = SaveOpt.Ljp.Type;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "saveImageLJP";
            this.Description = "Saves image to LJP file.";
        }

        #endregion

        #region dependency properties

        /// <summary>
        /// Registered with SaveImageLJP as owner. The getter casts the stored value back to
        /// LjpType.
        /// </summary>
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(DorreVik.WinForms.ImagXpress8.LjpType), typeof(SaveImageLJP));

        #endregion

        #region properties

        /// <summary>
        /// Type
        /// </summary>
        [Browsable(true),
        DefaultValue(LjpType.ISO),
        Description("Sets the type of compression for lossless JPEG."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public LjpType Type
        {
            get
            {
                return (DorreVik.WinForms.ImagXpress8.LjpType)base.GetValue(TypeProperty);
            }

            set
            {
                base.SetValue(TypeProperty, value);
            }
        }

        #endregion

        #region operation

        /// <summary>
        /// Format and Type are set before the base call, so that call sees them. The format is
        /// always Ljp, whatever SaveOpt held before.
        /// </summary>
        protected internal override System.Workflow.ComponentModel.ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            SaveOpt.Format = ImageXFormat.Ljp;
            SaveOpt.Ljp.Type = this.Type;
            return base.DoImagXpressOperation(ix);
        }

        #endregion
    }

    internal class SaveImageLJPValidator : ImagXpressSaveBaseActivityValidator
    {
        #region init

        public SaveImageLJPValidator()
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
            // Has no checks of its own. The result is exactly the base validator's collection,
            // which is returned as is.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            return validationErrors;
        }

        #endregion
    }
}
