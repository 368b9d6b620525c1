/*
 * A workflow activity that saves an image in TIFF format through ImagXpressSaveBaseActivity. Its
 * options are stored per instance in dependency properties. The constructor seeds them from the
 * current SaveOpt.Tiff and SaveOpt.Jpeg values. DoImagXpressOperation copies them back into
 * SaveOpt, sets the format to Tiff and then hands the ImageX to the base implementation. The four
 * Jpeg properties are written into the SaveOpt.Jpeg group rather than SaveOpt.Tiff, and
 * SaveImageTIFFValidator rejects JBIG2 compression and JPEG luminance or chrominance values
 * outside 0 to 255.
 */
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Windows.Forms;
using workflowdesigner = System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel.Design;
using DorreVik.WinForms.ImagXpress8;
using DorreVik.Workflow;

namespace DorreVik.Workflow.ImagXpress8
{
    [Description("Save image as TIFF file.")]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    
    [ActivityValidator(typeof(SaveImageTIFFValidator))]
    public class SaveImageTIFF : ImagXpressSaveBaseActivity
    {
        #region Constructor
        /// <summary>
        /// SaveImageTIFF Creator
        /// </summary>
        public SaveImageTIFF()
        {
            // Sets Name and Description before the options are seeded from SaveOpt.
            InitializeComponent();

            // Bootstrapping...not sure if we need this with Save Operations
            ByteOrder = SaveOpt.Tiff.ByteOrder;
            // Each option starts from the value SaveOpt already holds, so an unchanged activity
            // writes those same values back at execution. SaveOpt is read here, in the constructor
            // body, so it must already be set up by the base constructor, which runs first.
            ColorSpace = SaveOpt.Tiff.ColorSpace;
            Compression = SaveOpt.Tiff.Compression;
            IFDOffset = SaveOpt.Tiff.IFDOffset;
            MultiPage = SaveOpt.Tiff.MultiPage;
            RowsPerStrip = SaveOpt.Tiff.RowsPerStrip;
            UseIFDOffset = SaveOpt.Tiff.UseIFDOffset;

            //TIFF specific JPEG Settings
            JpegChrominance = SaveOpt.Jpeg.Chrominance;
            // These values are read from SaveOpt.Jpeg, the same group DoImagXpressOperation later
            // writes them back to.
            JpegGrayscale = SaveOpt.Jpeg.Grayscale;
            JpegLuminance = SaveOpt.Jpeg.Luminance;
            JpegSubSampling = SaveOpt.Jpeg.SubSampling;
        }

        /// <summary>
        /// Gives the activity its default name and description, and is skipped when stepping in the
        /// debugger.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "saveImageTIFF";
            Description = "Saves image to TIFF file.";
        }
        #endregion

        #region Properties

        // Properties
        public static readonly DependencyProperty ByteOrderProperty = DependencyProperty.Register("ByteOrder", typeof(ByteOrder), typeof(SaveImageTIFF));

        /// <summary>
        /// Every option below uses the same pattern: the value lives in this instance's dependency
        /// property store, so two SaveImageTIFF activities keep separate settings, unlike
        /// ImagXpressLicense, whose values live in a singleton.
        /// </summary>
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(ByteOrder.MSBFirst)]
        [Description("Sets the byte order to use when saving the image to a TIFF file.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ByteOrder ByteOrder
        {
            get
            {
                // GetValue returns object, so the stored value is unboxed to the ByteOrder enum.
                return ((ByteOrder)(base.GetValue(SaveImageTIFF.ByteOrderProperty)));
            }
            set
            {
                base.SetValue(SaveImageTIFF.ByteOrderProperty, value);
            }
        }



        public static readonly DependencyProperty ColorSpaceProperty = DependencyProperty.Register("ColorSpace", typeof(ColorSpace), typeof(SaveImageTIFF));

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(DorreVik.WinForms.ImagXpress8.ColorSpace.Unknown)]
        [Category("Options")]
        [Description("Sets the color space of the image being saved.")]
        public ColorSpace ColorSpace
        {
            get
            {
                return ((ColorSpace)(base.GetValue(SaveImageTIFF.ColorSpaceProperty)));
            }
            set
            {
                base.SetValue(SaveImageTIFF.ColorSpaceProperty, value);
            }
        }



        public static readonly DependencyProperty CompressionProperty = DependencyProperty.Register("Compression", typeof(Compression), typeof(SaveImageTIFF));

        [Description("Sets the compression type employed for saving a TIFF file.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(Compression.Uncompressed)]
        [Category("Options")]
        [Browsable(true)]
        public Compression Compression
        {
            get
            {
                // Any Compression value can be stored. The validator rejects Jbig2, and every
                // other value is copied to SaveOpt.Tiff.Compression unchanged.
                return ((Compression)(base.GetValue(SaveImageTIFF.CompressionProperty)));
            }
            set
            {
                base.SetValue(SaveImageTIFF.CompressionProperty, value);
            }
        }

        public static readonly DependencyProperty IFDOffsetProperty = DependencyProperty.Register("IFDOffset", typeof(int), typeof(SaveImageTIFF));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        [Category("Options")]
        [Browsable(true)]
        [Description("Location to append the next tiff page when fast saving of multi-page tiff files is invoked.")]
        public int IFDOffset
        {
            get
            {
                // No range check is applied to this int here or in SaveImageTIFFValidator; per its
                // description, it works together with UseIFDOffset.
                return ((int)(base.GetValue(SaveImageTIFF.IFDOffsetProperty)));
            }
            set
            {
                base.SetValue(SaveImageTIFF.IFDOffsetProperty, value);
            }
        }

        public static readonly DependencyProperty JpegChrominanceProperty = DependencyProperty.Register("JpegChrominance", typeof(int), typeof(SaveImageTIFF));

        /// <summary>
        /// The attribute default is 10, but the constructor seeds the value from
        /// SaveOpt.Jpeg.Chrominance. The validator accepts 0 through 255 inclusive, so 255 passes
        /// and -1 or 256 is an error.
        /// </summary>
        [DefaultValue(10)]
        [Description("Sets the JpegChrominance quality setting for saving TIFF-JPEG files.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int JpegChrominance
        {
            get
            {
                return ((int)(base.GetValue(SaveImageTIFF.JpegChrominanceProperty)));
            }
            set
            {
                base.SetValue(SaveImageTIFF.JpegChrominanceProperty, value);
            }
        }

        public static readonly DependencyProperty JpegGrayscaleProperty = DependencyProperty.Register("JpegGrayscale", typeof(bool), typeof(SaveImageTIFF));

        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Options")]
        [Description("Sets whether image is being saved as a gray scale file.")]
        public bool JpegGrayscale
        {
            get
            {
                return ((bool)(base.GetValue(SaveImageTIFF.JpegGrayscaleProperty)));
            }
            set
            {
                base.SetValue(SaveImageTIFF.JpegGrayscaleProperty, value);
            }
        }

        public static readonly DependencyProperty JpegLuminanceProperty = DependencyProperty.Register("JpegLuminance", typeof(int), typeof(SaveImageTIFF));

        /// <summary>
        /// Checked against the same 0 to 255 range as JpegChrominance.
        /// </summary>
        [Category("Options")]
        [Description("Sets the JpegLuminance quality.")]
        [DefaultValue(10)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int JpegLuminance
        {
            get
            {
                return ((int)(base.GetValue(SaveImageTIFF.JpegLuminanceProperty)));
            }
            set
            {
                base.SetValue(SaveImageTIFF.JpegLuminanceProperty, value);
            }
        }

        public static readonly DependencyProperty JpegSubSamplingProperty = DependencyProperty.Register("JpegSubSampling", typeof(SubSampling), typeof(SaveImageTIFF));

        /// <summary>
        /// Any SubSampling value is accepted; the validator does not check it.
        /// </summary>
        [DefaultValue(SubSampling.Ratio422)]
        [Description("Specifies the JpegSubSampling type.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public SubSampling JpegSubSampling
        {
            get
            {
                return ((SubSampling)(base.GetValue(SaveImageTIFF.JpegSubSamplingProperty)));
            }
            set
            {
                base.SetValue(SaveImageTIFF.JpegSubSamplingProperty, value);
            }
        }


        public static readonly DependencyProperty MultiPageProperty = DependencyProperty.Register("MultiPage", typeof(bool), typeof(SaveImageTIFF));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Specifies whether the image is being saved to a multi-page file.")]
        [DefaultValue(false)]
        [Browsable(true)]
        [Category("Options")]
        public bool MultiPage
        {
            get
            {
                return ((bool)(base.GetValue(SaveImageTIFF.MultiPageProperty)));
            }
            set
            {
                base.SetValue(SaveImageTIFF.MultiPageProperty, value);
            }
        }



        /// <summary>
        /// The validator does not range-check this value; 0 is the attribute default.
        /// </summary>
        public static readonly DependencyProperty RowsPerStripProperty = DependencyProperty.Register("RowsPerStrip", typeof(int), typeof(SaveImageTIFF));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        [Category("Options")]
        [Browsable(true)]
        [Description("Sets the number of rows to save in each strip of a TIFF file.")]
        public int RowsPerStrip
        {
            get
            {
                return ((int)(base.GetValue(SaveImageTIFF.RowsPerStripProperty)));
            }
            set
            {
                base.SetValue(SaveImageTIFF.RowsPerStripProperty, value);
            }
        }



        /// <summary>
        /// Paired with IFDOffset. Both are copied to SaveOpt.Tiff independently, and nothing checks
        /// that one is set when the other is.
        /// </summary>
        public static readonly DependencyProperty UseIFDOffsetProperty = DependencyProperty.Register("UseIFDOffset", typeof(bool), typeof(SaveImageTIFF));

        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Enables or disables fast multi-page tiff writes.")]
        [Category("Options")]
        [Browsable(true)]
        public bool UseIFDOffset
        {
            get
            {
                return ((bool)(base.GetValue(SaveImageTIFF.UseIFDOffsetProperty)));
            }
            set
            {
                base.SetValue(SaveImageTIFF.UseIFDOffsetProperty, value);
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Runs when the activity executes: it copies this instance's properties into SaveOpt and
        /// then delegates to the base implementation with ix.
        /// </summary>
        protected internal override ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // The format and all options are set before the base call, so SaveOpt is fully
            // prepared when the base implementation runs.
            SaveOpt.Format = ImageXFormat.Tiff;

            SaveOpt.Tiff.ByteOrder = ByteOrder;
            SaveOpt.Tiff.ColorSpace = ColorSpace;
            SaveOpt.Tiff.Compression = Compression;
            SaveOpt.Tiff.IFDOffset = IFDOffset;
            SaveOpt.Tiff.MultiPage = MultiPage;
            SaveOpt.Tiff.RowsPerStrip = RowsPerStrip;
            SaveOpt.Tiff.UseIFDOffset = UseIFDOffset;

            // The JPEG settings go into SaveOpt.Jpeg, mirroring where the constructor read them
            // from.
            SaveOpt.Jpeg.Chrominance = JpegChrominance;
            SaveOpt.Jpeg.Grayscale = JpegGrayscale;
            SaveOpt.Jpeg.Luminance = JpegLuminance;
            SaveOpt.Jpeg.SubSampling = JpegSubSampling;

            // The execution status the base returns is passed straight back to the workflow
            // runtime.
            return base.DoImagXpressOperation(ix);
        }
        #endregion
    }
}
