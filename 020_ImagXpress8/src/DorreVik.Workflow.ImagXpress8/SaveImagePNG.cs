/*
 * Defines a workflow activity that saves an image as PNG, with three options for the workflow
 * designer: interlacing, transparency colour and transparency match, each backed by a dependency
 * property. The constructor seeds these properties from SaveOpt.Png. DoImagXpressOperation sets
 * the PNG format, copies the values back into SaveOpt.Png and then hands the save to the base
 * activity. The validator adds no checks of its own to the base ones.
 */
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// Save image as PNG file.
    /// </summary>
    [Description("Save image as PNG file.")]
    [ActivityValidator(typeof(SaveImagePNGValidator))]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    public class SaveImagePNG 
        : ImagXpressSaveBaseActivity
    {

        /// <summary>
        /// Seeds each property from SaveOpt.Png, so the activity starts with those values rather
        /// than the defaults of the registered dependency properties.
        /// </summary>
        public SaveImagePNG()
        {
            InitializeComponent();

            Interlaced = SaveOpt.Png.Interlaced;
            TransparencyColor = SaveOpt.Png.TransparencyColor;
            TransparencyMatch = SaveOpt.Png.TransparencyMatch;
        }



        #region methods
        /// <summary>
        /// Runs at execution time, so the values set in the designer are the ones written into
        /// SaveOpt before the base save runs with ix.
        /// </summary>
        protected internal override ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // The format is reset to PNG on every run, overriding whatever SaveOpt.Format held.
            SaveOpt.Format = ImageXFormat.Png;
            SaveOpt.Png.Interlaced = Interlaced;
            SaveOpt.Png.TransparencyColor = TransparencyColor;
            // These are copied to the same SaveOpt.Png members the constructor read from, keeping
            // construction and execution symmetric.
            SaveOpt.Png.TransparencyMatch= TransparencyMatch;
            return base.DoImagXpressOperation(ix);
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "saveImagePNG";
            Description = "Saves image to PNG file.";
        }
        #endregion
        #region properties

        /// <summary>
        /// Sets whether image will be saved in the interlaced or non-interlaced format.
        /// </summary>
        [Description("Sets whether image will be saved in the interlaced or non-interlaced format.")]
        [DefaultValue(false)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Interlaced
        {
            get
            {
                return (bool )GetValue(InterlacedProperty);
            }
            set
            {
                SetValue(InterlacedProperty, value);
            }
        }
        /// <summary>
        /// Sets the color to be used to represent transparency in the stored image.
        /// </summary>
        [Description("Sets the color to be used to represent transparency in the stored image.")]
        [DefaultValue(typeof(Color), "Turquoise")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TransparencyColor
        {
            // The value is a System.Drawing.Color; the DefaultValue attribute names it by the
            // string Turquoise, which is converted to a Color through the Color type.
            get
            {
                return (Color)GetValue(TransparencyColorProperty);
            }
            set
            {
                SetValue(TransparencyColorProperty, value);
            }
        }


        /// <summary>
        /// Sets the type of TransparencyMatch to employ.
        /// </summary>
        [Description("Sets the type of TransparencyMatch to employ.")]
        [DefaultValue(TransparencyMatch.Exact)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public TransparencyMatch TransparencyMatch
        {
            get
            {
                return (TransparencyMatch)GetValue(TransparencyMatchProperty);
            }
            set
            {
                SetValue(TransparencyMatchProperty, value);
            }
        }

        #endregion





        /// <summary>
        /// Each field is registered with its public property's name and type and with SaveImagePNG
        /// as owner; the property wrappers read and write only through these fields.
        /// </summary>
        public static readonly DependencyProperty InterlacedProperty
            = DependencyProperty.Register("Interlaced", typeof(bool), typeof(SaveImagePNG));
        public static readonly DependencyProperty TransparencyColorProperty
            = DependencyProperty.Register("TransparencyColor", typeof(Color), typeof(SaveImagePNG));
        public static readonly DependencyProperty TransparencyMatchProperty
            = DependencyProperty.Register("TransparencyMatch", typeof(TransparencyMatch), typeof(SaveImagePNG));
    }

    /// <summary>
    /// Returns the base validator's errors unchanged; it makes no PNG-specific checks.
    /// </summary>
    class SaveImagePNGValidator : ImagXpressSaveBaseActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection ret = base.Validate(manager, obj);
            return ret;
        }
    }
}
