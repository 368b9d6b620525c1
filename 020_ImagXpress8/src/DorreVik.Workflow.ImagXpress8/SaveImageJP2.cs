/*
 * Defines a workflow activity that saves an image in JP2 format, plus the validator that checks
 * it. The constructor seeds the five JP2 options from the inherited SaveOpt object. At run time,
 * DoImagXpressOperation writes the activity's current option values back into SaveOpt, forces the
 * format to Jp2 and then hands control to the base save operation. All options are dependency
 * properties, so the workflow runtime and the designer can store and bind them. The validator adds
 * one rule on top of the base validator's checks: CompressSize must not be negative.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// SaveImageJP2
    /// </summary>
    [ToolboxItemFilterAttribute("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [DescriptionAttribute("Save image as JP2 file.")]
    [ActivityValidator(typeof(SaveImageJP2Validator))]
    public class SaveImageJP2 : ImagXpressSaveBaseActivity
    {
        #region init

        /// <summary>
        /// SaveImageJP2
        /// </summary>
        public SaveImageJP2()
        {
            // Name and Description are set first. Reading the defaults afterwards means each
            // option starts with whatever value SaveOpt.Jp2 holds when the activity is built.
            InitializeComponent();

            // get default settings
            this.CompressSize = SaveOpt.Jp2.CompressSize;
            this.Grayscale = SaveOpt.Jp2.Grayscale;
            this.Order = SaveOpt.Jp2.Order;
            this.TileSize = SaveOpt.Jp2.TileSize;
            this.Type = SaveOpt.Jp2.Type;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "saveImageJP2";
            this.Description = "Saves image to JP2 file.";
        }

        #endregion

        #region dependency properties

        /// <summary>
        /// Each option is registered with SaveImageJP2 as its owner, so the values live in the
        /// activity's dependency-property store and not in fields. Every getter casts the stored
        /// object back to the registered type.
        /// </summary>
        public static readonly DependencyProperty CompressSizeProperty = DependencyProperty.Register("CompressSize", typeof(int), typeof(SaveImageJP2));
        public static readonly DependencyProperty GrayscaleProperty = DependencyProperty.Register("Grayscale", typeof(bool), typeof(SaveImageJP2));
        public static readonly DependencyProperty OrderProperty = DependencyProperty.Register("Order", typeof(DorreVik.WinForms.ImagXpress8.ProgressionOrder), typeof(SaveImageJP2));
        public static readonly DependencyProperty TileSizeProperty = DependencyProperty.Register("TileSize", typeof(System.Drawing.Size), typeof(SaveImageJP2));
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(DorreVik.WinForms.ImagXpress8.Jp2Type), typeof(SaveImageJP2));

        #endregion

        #region properties

        /// <summary>
        /// CompressSize
        /// </summary>
        [Browsable(true),
        DefaultValue(0),
        Description("Sets the desired file size in bytes."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int CompressSize
        {
            get
            {
                // An unboxing cast. It needs the stored value to be an int, and the constructor
                // has already assigned one.
                return (int)base.GetValue(CompressSizeProperty);
            }

            set
            {
                // A negative value is accepted here. It is rejected only later, by
                // SaveImageJP2Validator.
                base.SetValue(CompressSizeProperty, value);
            }
        }

        /// <summary>
        /// Grayscale
        /// </summary>
        [Browsable(true),
        DefaultValue(false),
        Description("Specifies whether the image is saved as grayscale or color."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Grayscale
        {
            get
            {
                return (bool)base.GetValue(GrayscaleProperty);
            }

            set
            {
                base.SetValue(GrayscaleProperty, value);
            }
        }

        /// <summary>
        /// Order
        /// </summary>
        [Browsable(true),
        DefaultValue(ProgressionOrder.LRCP),
        Description("Sets the progression order."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DorreVik.WinForms.ImagXpress8.ProgressionOrder Order
        {
            get
            {
                return (DorreVik.WinForms.ImagXpress8.ProgressionOrder)base.GetValue(OrderProperty);
            }

            set
            {
                base.SetValue(OrderProperty, value);
            }
        }

        /// <summary>
        /// TileSize
        /// </summary>
        [Browsable(true),
        DefaultValue(typeof(Size), "0,0"),
        Description("Sets the tile size."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public System.Drawing.Size TileSize
        {
            get
            {
                // The designer turns the DefaultValue string "0,0" into an empty Size through
                // Size's type converter. That value only decides reset and serialization in the
                // designer. The real starting value comes from the constructor.
                return (System.Drawing.Size)base.GetValue(TileSizeProperty);
            }

            set
            {
                base.SetValue(TileSizeProperty, value);
            }
        }

        /// <summary>
        /// Type
        /// </summary>
        [Browsable(true),
        DefaultValue(Jp2Type.Default),
        Description("Sets the format of the file."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Jp2Type Type
        {
            get
            {
                return (DorreVik.WinForms.ImagXpress8.Jp2Type)base.GetValue(TypeProperty);
            }

            set
            {
                base.SetValue(TypeProperty, value);
            }
        }

        #endregion

        #region operation

        /// <summary>
        /// All five JP2 options are copied into SaveOpt.Jp2 before the base call. If a copy came
        /// after the call, the save would run with stale settings.
        /// </summary>
        protected internal override System.Workflow.ComponentModel.ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // The format is set on every run. This overrides any format that SaveOpt held, so this
            // activity always produces JP2.
            SaveOpt.Format = ImageXFormat.Jp2;
            SaveOpt.Jp2.CompressSize = this.CompressSize;
            SaveOpt.Jp2.Grayscale = this.Grayscale;
            SaveOpt.Jp2.Order = this.Order;
            SaveOpt.Jp2.TileSize = this.TileSize;
            SaveOpt.Jp2.Type = this.Type;
            return base.DoImagXpressOperation(ix);
        }

        #endregion
    }

    internal class SaveImageJP2Validator : ImagXpressSaveBaseActivityValidator
    {
        #region init

        public SaveImageJP2Validator()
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
            // The base validator's errors are collected first, and the JP2 rule only adds to that
            // collection.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            SaveImageJP2 saveImageJP2 = obj as SaveImageJP2;

            // The rule is skipped when obj is not a SaveImageJP2 (the 'as' cast gives null) or
            // when the activity has no parent workflow yet. A standalone activity therefore passes
            // with only the base errors.
            if ((saveImageJP2 != null) && (saveImageJP2.Parent != null))
            {

                // Zero passes; -1 adds an error.
                if (saveImageJP2.CompressSize < 0)
                {
                    // Error number 100, isWarning false, tied to the CompressSize property so the
                    // designer can point at it.
                    validationErrors.Add(new ValidationError("CompressSize must be 0 or greater", 100, false, "CompressSize"));
                }
            }

            return validationErrors;
        }

        #endregion
    }
}
