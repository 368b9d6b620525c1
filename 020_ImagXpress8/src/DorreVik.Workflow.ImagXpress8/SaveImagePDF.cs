/*
 * Defines a workflow activity that saves an image in PDF format, and a validator that range-checks
 * its numeric settings. Each PDF, JPEG and JBIG2 option is a public property backed by a
 * dependency property, so the workflow designer can show and serialize it. The constructor seeds
 * these properties from SaveOpt. DoImagXpressOperation writes them back into SaveOpt, fixes the
 * format to PDF and passes the ImageX to the base operation, so designer edits reach the save only
 * at execution time. The validator keeps every error from the base validator and appends range
 * errors for the looseness and JPEG quality values.
 */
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
    /// Save image as PDF file.
    /// </summary>
    [Description("Save image as PDF file.")]
    [ActivityValidator(typeof(SaveImagePDFValidator))]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    public class SaveImagePDF 
        : ImagXpressSaveBaseActivity
    {

        /// <summary>
        /// Sets the name and description, then seeds every option property from the current SaveOpt
        /// values, so the activity starts from those settings rather than the defaults of the
        /// registered dependency properties.
        /// </summary>
        public SaveImagePDF()
        {
            InitializeComponent();

            // These four values come from SaveOpt.Pdf and are written back to the same members in
            // DoImagXpressOperation, so each read here needs a matching write there.
            ColorSpace = SaveOpt.Pdf.ColorSpace;
            Compression = SaveOpt.Pdf.Compression;
            MultiPage = SaveOpt.Pdf.MultiPage;
            SwapBlackAndWhite = SaveOpt.Pdf.SwapBlackAndWhite;

            // These are JPEG settings from SaveOpt.Jpeg; chrominance and luminance must later lie
            // in 0..255 to pass SaveImagePDFValidator.
            JpegChrominance = SaveOpt.Jpeg.Chrominance;
            JpegGrayscale = SaveOpt.Jpeg.Grayscale;
            JpegLuminance = SaveOpt.Jpeg.Luminance;
            JpegSubSampling = SaveOpt.Jpeg.SubSampling;

            // These are JBIG2 settings from SaveOpt.Jbig2; Jbig2LoosenessCompression must later
            // lie in 0..100 to pass SaveImagePDFValidator.
            Jbig2EncodeModeCompression = SaveOpt.Jbig2.EncodeModeCompression;
            Jbig2FileOrganization = SaveOpt.Jbig2.FileOrganization;
            Jbig2InvertedRegion = SaveOpt.Jbig2.InvertedRegion;
            Jbig2LoosenessCompression = SaveOpt.Jbig2.LoosenessCompression;

        }


        #region methods
        /// <summary>
        /// Runs at execution time and copies the current property values into SaveOpt just before
        /// the save, so changes made after construction take effect; the base implementation then
        /// saves ix using SaveOpt as filled in here.
        /// </summary>
        protected internal override ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // The format is set to PDF on every run, whatever SaveOpt.Format held before.
            SaveOpt.Format = ImageXFormat.Pdf;
            SaveOpt.Pdf.ColorSpace = ColorSpace;
            SaveOpt.Pdf.Compression = Compression;
            SaveOpt.Pdf.MultiPage = MultiPage;
            SaveOpt.Pdf.SwapBlackAndWhite = SwapBlackAndWhite;
            // The JPEG and JBIG2 options live under SaveOpt.Jpeg and SaveOpt.Jbig2, not
            // SaveOpt.Pdf, so they are copied separately from the PDF options above.
            SaveOpt.Jpeg.Chrominance = JpegChrominance;
            SaveOpt.Jpeg.Grayscale = JpegGrayscale;
            SaveOpt.Jpeg.Luminance = JpegLuminance;
            SaveOpt.Jpeg.SubSampling = JpegSubSampling;
            SaveOpt.Jbig2.EncodeModeCompression = Jbig2EncodeModeCompression;
            SaveOpt.Jbig2.FileOrganization = Jbig2FileOrganization;
            SaveOpt.Jbig2.InvertedRegion = Jbig2InvertedRegion;
            SaveOpt.Jbig2.LoosenessCompression = Jbig2LoosenessCompression;
            // The status from the base operation is returned unchanged.
            return base.DoImagXpressOperation(ix);
        }

        /// <summary>
        /// Gives the activity its default name and description; it is called only from the
        /// constructor, and DebuggerNonUserCode makes the debugger step over it.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "saveImagePDF";
            Description = "Saves image to PDF file.";
        }
        #endregion
        #region properties

        /// <summary>
        /// Sets the color space of the image being saved.
        /// </summary>
        [Description("Sets the color space of the image being saved.")]
        [DefaultValue(ColorSpace.Default)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ColorSpace ColorSpace
        {
            // Reads the value stored through ColorSpaceProperty and casts it back to the enum; the
            // setter writes through the same field, and the getter and setter must name the same
            // DependencyProperty or the two will disagree.
            get
            {
                return (ColorSpace )GetValue(ColorSpaceProperty);
            }
            set
            {
                SetValue(ColorSpaceProperty, value);
            }
        }
        /// <summary>
        /// Sets the compression type employed for saving a PDF file.
        /// </summary>
        [Description("Sets the compression type employed for saving a PDF file.")]
        [DefaultValue(Compression.Default)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Compression Compression
        {
            get
            {
                return (Compression)GetValue(CompressionProperty);
            }
            set
            {
                SetValue(CompressionProperty, value);
            }
        }

        /// <summary>
        /// Specifies the encoding mode to use when creating the JBIG2 file.
        /// </summary>
        [Description("Specifies the encoding mode to use when creating the JBIG2 file.")]
        [DefaultValue(Jbig2EncodeModeCompression.Generic)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Jbig2EncodeModeCompression Jbig2EncodeModeCompression
        {
            get
            {
                return (Jbig2EncodeModeCompression)GetValue(Jbig2EncodeModeCompressionProperty);
            }
            set
            {
                SetValue(Jbig2EncodeModeCompressionProperty, value);
            }
        }


        /// <summary>
        /// Specifies the file organization of the JBIG2 bitstream.
        /// </summary>
        [Description("Specifies the file organization of the JBIG2 bitstream.")]
        [DefaultValue(Jbig2FileOrganization.Standard)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Jbig2FileOrganization Jbig2FileOrganization
        {
            get
            {
                return (Jbig2FileOrganization)GetValue(Jbig2FileOrganizationProperty);
            }
            set
            {
                SetValue(Jbig2FileOrganizationProperty, value);
            }
        }

        /// <summary>
        /// Specifies whether the bits should be inverted prior to symbol analysis.
        /// </summary>
        [Description("Specifies whether the bits should be inverted prior to symbol analysis.")]
        [DefaultValue(false)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Jbig2InvertedRegion
        {
            get
            {
                return (bool)GetValue(Jbig2InvertedRegionProperty);
            }
            set
            {
                SetValue(Jbig2InvertedRegionProperty, value);
            }
        }
        
        
        /// <summary>
        /// Specifies how loose to be when matching symbols and compressing text using either of the lossy text region encode modes.
        /// </summary>
        [Description("Specifies how loose to be when matching symbols and compressing text using either of the lossy text region encode modes.")]
        [DefaultValue(0)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Jbig2LoosenessCompression
        {
            // The setter accepts any int; the 0..100 range is enforced only when
            // SaveImagePDFValidator runs, not on assignment.
            get
            {
                return (int)GetValue(Jbig2LoosenessCompressionProperty);
            }
            set
            {
                SetValue(Jbig2LoosenessCompressionProperty, value);
            }
        }
        /// <summary>
        /// Sets the JpegChrominance quality setting for saving TIFF-JPEG files.
        /// </summary>
        [Description("Sets the JpegChrominance quality setting for saving TIFF-JPEG files.")]
        [DefaultValue(10)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int JpegChrominance
        {
            // The setter does not clamp; SaveImagePDFValidator reports any value outside 0..255 as
            // an error.
            get
            {
                return (int)GetValue(JpegChrominanceProperty);
            }
            set
            {
                SetValue(JpegChrominanceProperty, value);
            }
        }

        /// <summary>
        /// Sets whether image is being saved as a gray scale file.
        /// </summary>
        [Description("Sets whether image is being saved as a gray scale file.")]
        [DefaultValue(false)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool JpegGrayscale
        {
            get
            {
                return (bool)GetValue(JpegGrayscaleProperty);
            }
            set
            {
                SetValue(JpegGrayscaleProperty, value);
            }
        }

        /// <summary>
        /// Sets the JpegLuminance quality.
        /// </summary>
        [Description("Sets the JpegLuminance quality.")]
        [DefaultValue(10)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int JpegLuminance
        {
            // Like JpegChrominance, this is checked against 0..255 only by the validator.
            get
            {
                return (int)GetValue(JpegLuminanceProperty);
            }
            set
            {
                SetValue(JpegLuminanceProperty, value);
            }
        }

        /// <summary>
        /// Specifies the JpegSubSampling type.
        /// </summary>
        [Description("Specifies the JpegSubSampling type.")]
        [DefaultValue(SubSampling.SS411)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public SubSampling JpegSubSampling
        {
            get
            {
                return (SubSampling)GetValue(JpegSubSamplingProperty);
            }
            set
            {
                SetValue(JpegSubSamplingProperty, value);
            }
        }

        /// <summary>
        /// Specifies whether the image is being saved to a multi-page file.
        /// </summary>
        [Description("Specifies whether the image is being saved to a multi-page file.")]
        [DefaultValue(false)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool MultiPage
        {
            get
            {
                return (bool)GetValue(MultiPageProperty);
            }
            set
            {
                SetValue(MultiPageProperty, value);
            }
        }

        /// <summary>
        /// Sets a pixel value of zero to black or white.
        /// </summary>
        [Description("Sets a pixel value of zero to black or white.")]
        [DefaultValue(false)]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool SwapBlackAndWhite
        {
            get
            {
                return (bool)GetValue(SwapBlackAndWhiteProperty);
            }
            set
            {
                SetValue(SwapBlackAndWhiteProperty, value);
            }
        }
        #endregion




        /// <summary>
        /// Each field is registered with the same name and type as its public property and with
        /// SaveImagePDF as owner; the property wrappers above read and write only through these
        /// fields.
        /// </summary>
        public static readonly DependencyProperty ColorSpaceProperty
            = DependencyProperty.Register("ColorSpace", typeof(ColorSpace), typeof(SaveImagePDF));

        public static readonly DependencyProperty CompressionProperty
            = DependencyProperty.Register("Compression", typeof(Compression), typeof(SaveImagePDF));

        public static readonly DependencyProperty Jbig2EncodeModeCompressionProperty
            = DependencyProperty.Register("Jbig2EncodeModeCompression", typeof(Jbig2EncodeModeCompression), typeof(SaveImagePDF));

        public static readonly DependencyProperty Jbig2FileOrganizationProperty
            = DependencyProperty.Register("Jbig2FileOrganization", typeof(Jbig2FileOrganization), typeof(SaveImagePDF));
        
        public static readonly DependencyProperty Jbig2InvertedRegionProperty
            = DependencyProperty.Register("Jbig2InvertedRegion", typeof(bool), typeof(SaveImagePDF));

        public static readonly DependencyProperty Jbig2LoosenessCompressionProperty
            = DependencyProperty.Register("Jbig2LoosenessCompression", typeof(int), typeof(SaveImagePDF));

        public static readonly DependencyProperty JpegChrominanceProperty
            = DependencyProperty.Register("JpegChrominance", typeof(int), typeof(SaveImagePDF));

        public static readonly DependencyProperty JpegGrayscaleProperty
            = DependencyProperty.Register("JpegGrayscale", typeof(bool), typeof(SaveImagePDF));

        public static readonly DependencyProperty JpegLuminanceProperty
            = DependencyProperty.Register("JpegLuminance", typeof(int), typeof(SaveImagePDF));
        
        public static readonly DependencyProperty JpegSubSamplingProperty
            = DependencyProperty.Register("JpegSubSampling", typeof(SubSampling), typeof(SaveImagePDF));
        
        public static readonly DependencyProperty MultiPageProperty
            = DependencyProperty.Register("MultiPage", typeof(bool), typeof(SaveImagePDF));

        public static readonly DependencyProperty SwapBlackAndWhiteProperty
            = DependencyProperty.Register("SwapBlackAndWhite", typeof(bool), typeof(SaveImagePDF));
    }

    /// <summary>
    /// Adds checks specific to SaveImagePDF on top of those in ImagXpressSaveBaseActivityValidator;
    /// the ActivityValidator attribute on the class attaches it.
    /// </summary>
    class SaveImagePDFValidator: ImagXpressSaveBaseActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Starts from the base errors, so every error the base validator found is kept and the
            // checks below only append to it.
            ValidationErrorCollection ret = base.Validate(manager, obj);
            // The as cast yields null for any object of another type, and the range checks are
            // then skipped.
            SaveImagePDF save = obj as SaveImagePDF;

            // The range checks run only for an activity that has a parent; an activity without one
            // gets only the base errors.
            if (save != null && save.Parent != null)
            {
                // Both bounds are inclusive: 0 and 100 pass, while -1 or 101 adds an error.
                if(save.Jbig2LoosenessCompression<0 || save.Jbig2LoosenessCompression>100){
                    // Each error uses number 100, passes false so it counts as an error rather
                    // than a warning, and names the property it concerns.
                    ret.Add(new ValidationError("Jbig2LoosenessCompression must be between 0 and 100", 100,false,"Jbig2LoosenessCompression"));
                }

                // Chrominance and luminance are checked independently; for example, chrominance
                // 300 with luminance -5 adds two errors.
                if(save.JpegChrominance<0 || save.JpegChrominance>255){
                    ret.Add(new ValidationError("JpegChrominance must be between 0 and 255", 100,false,"JpegChrominance"));
                }
                
                if(save.JpegLuminance<0 || save.JpegLuminance>255){
                    ret.Add(new ValidationError("JpegLuminance must be between 0 and 255", 100,false,"JpegLuminance"));
                }

                
            }
            // The collection is empty when neither the base validator nor these checks found a
            // problem.
            return ret;
        }
    }

}
