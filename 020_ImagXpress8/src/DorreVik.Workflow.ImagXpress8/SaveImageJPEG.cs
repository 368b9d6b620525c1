/*
 * Defines a workflow activity that saves an image as JPEG, or in the related Exif or Pic formats,
 * plus its validator. The constructor seeds seven options from SaveOpt.Jpeg and sets Format to
 * JpegFormat.Jpeg. When the activity runs, DoImagXpressOperation maps Format to an ImageXFormat,
 * copies the seven options into SaveOpt.Jpeg and then calls the base save. The validator keeps
 * Chrominance and Luminance within 0–255 and reports each one that breaks the range as a separate
 * error.
 */
using System.Drawing.Imaging;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// SaveImageJPEG
    /// </summary>
    [DescriptionAttribute("Save image as JPEG file.")]
    [ToolboxItemFilterAttribute("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [ActivityValidator(typeof(SaveImageJPEGValidator))]
    public class SaveImageJPEG : ImagXpressSaveBaseActivity
    {
        #region init

        /// <summary>
        /// SaveImageJPEG
        /// </summary>
        public SaveImageJPEG()
        {
            // Runs before the defaults are copied, so Name and Description are fixed first.
            InitializeComponent();

            // get default settings
            this.Chrominance = SaveOpt.Jpeg.Chrominance;
            this.ColorSpace = SaveOpt.Jpeg.ColorSpace;
            this.Cosited = SaveOpt.Jpeg.Cosited;
            this.Grayscale = SaveOpt.Jpeg.Grayscale;
            this.Luminance = SaveOpt.Jpeg.Luminance;
            this.Progressive = SaveOpt.Jpeg.Progressive;
            this.SubSampling = SaveOpt.Jpeg.SubSampling;
            // Unlike the other options, Format is not read from SaveOpt. It always starts as Jpeg,
            // which matches its DefaultValue attribute.
            this.Format = JpegFormat.Jpeg;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "saveImageJPEG";
            this.Description = "Saves image to JPEG file.";
        }

        #endregion

        #region dependency properties

        /// <summary>
        /// The eight options are registered with SaveImageJPEG as owner. Grayscale here is a
        /// separate registration from the one with the same name in SaveImageJP2.
        /// </summary>
        public static readonly DependencyProperty ChrominanceProperty = DependencyProperty.Register("Chrominance", typeof(int), typeof(SaveImageJPEG));
        public static readonly DependencyProperty ColorSpaceProperty = DependencyProperty.Register("ColorSpace", typeof(DorreVik.WinForms.ImagXpress8.ColorSpace), typeof(SaveImageJPEG));
        public static readonly DependencyProperty CositedProperty = DependencyProperty.Register("Cosited", typeof(bool), typeof(SaveImageJPEG));
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(JpegFormat), typeof(SaveImageJPEG));
        public static readonly DependencyProperty GrayscaleProperty = DependencyProperty.Register("Grayscale", typeof(bool), typeof(SaveImageJPEG));
        public static readonly DependencyProperty LuminanceProperty = DependencyProperty.Register("Luminance", typeof(int), typeof(SaveImageJPEG));
        public static readonly DependencyProperty ProgressiveProperty = DependencyProperty.Register("Progressive", typeof(bool), typeof(SaveImageJPEG));
        public static readonly DependencyProperty SubSamplingProperty = DependencyProperty.Register("SubSampling", typeof(DorreVik.WinForms.ImagXpress8.SubSampling), typeof(SaveImageJPEG));

        #endregion

        #region properties
        
        /// <summary>
        /// Chrominance
        /// </summary>
        [Browsable(true),
        DefaultValue(10),
        Description("Sets the chrominance quality setting for saving JPEG, TIFF-JPEG, and ePIC files."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Chrominance
        {
            // Any int can be stored here. The 0–255 limit is enforced only by
            // SaveImageJPEGValidator.
            get
            {
                return (int)base.GetValue(ChrominanceProperty);
            }

            set
            {
                base.SetValue(ChrominanceProperty, value);
            }
        }

        /// <summary>
        /// ColorSpace
        /// </summary>
        [Browsable(true),
        DefaultValue(ColorSpace.YCbCrRec709),
        Description("Sets the color space of the image being saved."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ColorSpace ColorSpace
        {
            get
            {
                return (DorreVik.WinForms.ImagXpress8.ColorSpace)base.GetValue(ColorSpaceProperty);
            }

            set
            {
                base.SetValue(ColorSpaceProperty, value);
            }
        }

        /// <summary>
        /// Cosited
        /// </summary>
        [Browsable(true),
        DefaultValue(false),
        Description("Specifies whether the image should be compressed with cosited subsampling when saving."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Cosited
        {
            get
            {
                return (bool)base.GetValue(CositedProperty);
            }

            set
            {
                base.SetValue(CositedProperty, value);
            }
        }

        /// <summary>
        /// Format
        /// </summary>
        [Browsable(true),
        DefaultValue(JpegFormat.Jpeg),
        Description("Specifies the JPEG file format"),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public JpegFormat Format
        {
            // Format picks which ImageXFormat DoImagXpressOperation writes. It is not copied into
            // SaveOpt.Jpeg.
            get
            {
                return (JpegFormat)base.GetValue(FormatProperty);
            }

            set
            {
                base.SetValue(FormatProperty, value);
            }
        }

        /// <summary>
        /// Grayscale
        /// </summary>
        [Browsable(true),
        DefaultValue(false),
        Description("Sets whether image is being saved as a gray scale file."),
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
        /// Luminance
        /// </summary>
        [Browsable(true),
        DefaultValue(10),
        Description("Sets the luminance quality."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Luminance
        {
            // Like Chrominance, this accepts any int. The validator holds it to 0–255.
            get
            {
                return (int)base.GetValue(LuminanceProperty);
            }

            set
            {
                base.SetValue(LuminanceProperty, value);
            }
        }

        /// <summary>
        /// Progressive
        /// </summary>
        [Browsable(true),
        DefaultValue(false),
        Description("Sets whether an image file will be saved in standard or progressive format."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Progressive
        {
            get
            {
                return (bool)base.GetValue(ProgressiveProperty);
            }

            set
            {
                base.SetValue(ProgressiveProperty, value);
            }
        }

        /// <summary>
        /// SubSampling
        /// </summary>
        [Browsable(true),
        DefaultValue(SubSampling.Subsampling_422),
        Description("Specifies the subsampling type."),
        Category("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public SubSampling SubSampling
        {
            get
            {
                return (DorreVik.WinForms.ImagXpress8.SubSampling)base.GetValue(SubSamplingProperty);
            }

            set
            {
                base.SetValue(SubSamplingProperty, value);
            }
        }

        #endregion

        #region operation

        protected internal override System.Workflow.ComponentModel.ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // Only Exif and Pic change the output format; everything else saves as plain JPEG. For
            // example, Format = Exif gives SaveOpt.Format = ImageXFormat.Exif, while Jpeg or an
            // undefined value gives ImageXFormat.Jpeg.
            switch(this.Format)
            {
                case JpegFormat.Exif:
                    SaveOpt.Format = ImageXFormat.Exif;
                    break;

                case JpegFormat.Jpeg:
                // The default label shares this branch, so any value outside the three named
                // members falls back to Jpeg and never throws.
                default:
                    SaveOpt.Format = ImageXFormat.Jpeg;
                    break;

                case JpegFormat.Pic:
                    SaveOpt.Format = ImageXFormat.Pic;
                    break;
            }
            // The options are copied after the format is chosen and before the base call. The save
            // therefore runs with these values and not with whatever SaveOpt.Jpeg held before.
            SaveOpt.Jpeg.Chrominance = this.Chrominance;
            SaveOpt.Jpeg.ColorSpace = this.ColorSpace;
            SaveOpt.Jpeg.Cosited = this.Cosited;
            SaveOpt.Jpeg.Grayscale = this.Grayscale;
            SaveOpt.Jpeg.Luminance = this.Luminance;
            SaveOpt.Jpeg.Progressive = this.Progressive;
            SaveOpt.Jpeg.SubSampling = this.SubSampling;
            // The returned ActivityExecutionStatus comes unchanged from the base save operation.
            return base.DoImagXpressOperation(ix);
        }

        #endregion
    }

    internal class SaveImageJPEGValidator : ImagXpressSaveBaseActivityValidator
    {
        #region init

        public SaveImageJPEGValidator()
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
            // The base validator's results come first. The range checks below only add to them.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            SaveImageJPEG saveImageJPEG = obj as SaveImageJPEG;

            // A null cast result or a missing parent skips both range checks, and only the base
            // errors are returned.
            if ((saveImageJPEG != null) && (saveImageJPEG.Parent != null))
            {
                // Both ends are inclusive. 0 and 255 pass, while -1 or 256 adds an error.
                if (saveImageJPEG.Chrominance < 0 || saveImageJPEG.Chrominance > 255)
                {
                    validationErrors.Add(new ValidationError("Chrominance must be between 0 and 255", 100, false, "Chrominance"));
                }

                // This check is independent of the one above. If both values are out of range, the
                // collection gains two errors, each tied to its own property name.
                if (saveImageJPEG.Luminance < 0 || saveImageJPEG.Luminance > 255)
                {
                    validationErrors.Add(new ValidationError("Luminance must be between 0 and 255", 100, false, "Luminance"));
                }
            }

            return validationErrors;
        }

        #endregion
    }
}
