/*
 * Provides a base for activities that load an image from a source. Its results go to OutputImage.
 * The load settings are exposed as dependency properties, seeded in the constructor from a new
 * LoadOptions object so that they start at the library's defaults. Execute enables the license,
 * copies every property value back into that LoadOptions, and calls the virtual LoadImageX, which
 * by default reads the FileName file. It then converts the result to a Bitmap for OutputImage and
 * moves the ImageX tags onto it. Library exceptions are rewrapped the same way as in the
 * input-image base. The same file holds a validator for FileName and ImageOffset, and the shared
 * designer that adds an About verb.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using DorreVik.WinForms.ImagXpress8;
using DorreVik.Workflow.Common;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary> 
    /// Summary description for ImagXpressLoadBaseActivity.
    /// </summary>
    [Description("Base class for LoadImage activities that use LoadOptions structure")]
    [ToolboxBitmap(typeof(ImagXpressLoadBaseActivity),"ImagXpress.ico")]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Prevent)]
    public class ImagXpressLoadBaseActivity : ImagXpressOutActivity
    {
        /// <summary>
        /// NonSerialized keeps this field out of binary serialization, and field initializers do
        /// not run on deserialization, so it can come back null. The LoadOpt getter covers that
        /// case.
        /// </summary>
        [NonSerialized] private LoadOptions loadOpts = new LoadOptions();

        public ImagXpressLoadBaseActivity()
        {
            // InitializeComponent runs first. Then each option property is copied from a fresh
            // LoadOptions, so a new activity shows the library's defaults instead of the zero
            // values of the registered types.
            InitializeComponent();
            // property initial values from underlying LoadOptions
            this.CropRectangle = LoadOpt.CropRectangle;
            this.ImageOffset = LoadOpt.ImageOffset;
            this.MaintainAspectRatio = LoadOpt.MaintainAspectRatio;
            this.PreserveBlack = LoadOpt.PreserveBlack;
            this.Resize = LoadOpt.Resize;
            this.Rotation = LoadOpt.Rotation;
            this.ScaleToGray = LoadOpt.ScaleToGray;
            this.ThumbnailSize = LoadOpt.ThumbnailSize;
        }

        /// <summary>Underlying load options object</summary>
        protected internal LoadOptions LoadOpt
        {
            get
            {
                // Recreated lazily whenever it is null, for example after deserialization or after
                // a caller assigns null. A getter call therefore never returns null.
                if (loadOpts == null) loadOpts = new LoadOptions();
                return loadOpts;
            }
            set
            {
                loadOpts = value;
            }
        }

        #region Dependency Properties
        /// <summary>
        /// A separate registration from the save base's FileName property, which belongs to another
        /// class hierarchy.
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof(string), typeof(ImagXpressLoadBaseActivity));
        public static readonly DependencyProperty CropRectangleProperty = DependencyProperty.Register("CropRectangle", typeof(System.Drawing.Rectangle), typeof(ImagXpressLoadBaseActivity));
        /// <summary>
        /// Negative values pass the property system unchecked. The validator below is what reports
        /// them.
        /// </summary>
        public static readonly DependencyProperty ImageOffsetProperty = DependencyProperty.Register("ImageOffset", typeof(int), typeof(ImagXpressLoadBaseActivity));
        public static readonly DependencyProperty MaintainAspectRatioProperty = DependencyProperty.Register("MaintainAspectRatio", typeof(bool), typeof(ImagXpressLoadBaseActivity));
        public static readonly DependencyProperty PreserveBlackProperty = DependencyProperty.Register("PreserveBlack", typeof(bool), typeof(ImagXpressLoadBaseActivity));
        public static readonly DependencyProperty ResizeProperty = DependencyProperty.Register("Resize", typeof(Size), typeof(ImagXpressLoadBaseActivity));
        public static readonly DependencyProperty RotationProperty = DependencyProperty.Register("Rotation", typeof(RotateAngle), typeof(ImagXpressLoadBaseActivity));
        public static readonly DependencyProperty ScaleToGrayProperty = DependencyProperty.Register("ScaleToGray", typeof(bool), typeof(ImagXpressLoadBaseActivity));
        public static readonly DependencyProperty ThumbnailSizeProperty = DependencyProperty.Register("ThumbnailSize", typeof(ThumbnailSize), typeof(ImagXpressLoadBaseActivity));

        [Description("Name path of image file to load")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("")]
        public string FileName
        {
            get
            {
                return (string)GetValue(FileNameProperty);
            }
            set
            {
                SetValue(FileNameProperty, value);
            }
        }

        [Description("Specifies the dimensions to which the image should be cropped when loaded.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof(System.Drawing.Rectangle), "0,0,0,0")]
        public System.Drawing.Rectangle CropRectangle
        {
            get
            {
                return (Rectangle)GetValue(CropRectangleProperty);
            }
            set
            {
                SetValue(CropRectangleProperty, value);
            }
        }

        [Description("Specifies the offset in the file or memory buffer where ImagXpress will begin reading image data.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        public int ImageOffset
        {
            get
            {
                return (int)GetValue(ImageOffsetProperty);
            }
            set
            {
                SetValue(ImageOffsetProperty, value);
            }
        }

        [Description("Flag to preserve image aspect ratio when loading an image into the ImageX object.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public bool MaintainAspectRatio
        {
            get
            {
                return (bool)GetValue(MaintainAspectRatioProperty);
            }
            set
            {
                SetValue(MaintainAspectRatioProperty, value);
            }
        }

        [Description("Specifies that preserve black should be applied to the image when it is loaded.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public bool PreserveBlack
        {
            get
            {
                return (bool)GetValue(PreserveBlackProperty);
            }
            set
            {
                SetValue(PreserveBlackProperty, value);
            }
        }

        [Description("Specifies the image height and width to which the image should be resized when loading into an ImageX object.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof(Size), "0,0")]
        public Size Resize
        {
            get
            {
                return (Size)GetValue(ResizeProperty);
            }
            set
            {
                SetValue(ResizeProperty, value);
            }
        }

        [Description("Specifies the angle of rotation to apply to the image being loaded into the ImageX object.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(RotateAngle.RA000)]
        public RotateAngle Rotation
        {
            get
            {
                return (RotateAngle)GetValue(RotationProperty);
            }
            set
            {
                SetValue(RotationProperty, value);
            }
        }

        [Description("Specifies whether the image will be scaled to gray when LoadResize is used to load the image.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public bool ScaleToGray
        {
            get
            {
                return (bool)GetValue(ScaleToGrayProperty);
            }
            set
            {
                SetValue(ScaleToGrayProperty, value);
            }
        }

        [Description("Specifies whether the image will be loaded as a thumbnail, and the size of the thumbnail image.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(ThumbnailSize.None)]
        public ThumbnailSize ThumbnailSize
        {
            get
            {
                return (ThumbnailSize)GetValue(ThumbnailSizeProperty);
            }
            set
            {
                SetValue(ThumbnailSizeProperty, value);
            }
        }

        #endregion Dependency Properties

        #region Activity results
        /// <summary>Load the image and set it as OutputImage</summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            try
            {
                ImagXpress imagX = new ImagXpress();
                ImagXpressLicenseSingleton.EnableImagXpressLicense(imagX);
                // copy our current values
                LoadOpt.CropRectangle = CropRectangle;
                // The current property values, including ones changed after construction, are
                // written into LoadOptions just before loading. Overrides of LoadImageX therefore
                // read LoadOpt rather than the properties.
                LoadOpt.ImageOffset = ImageOffset;
                LoadOpt.MaintainAspectRatio = MaintainAspectRatio;
                LoadOpt.PreserveBlack = PreserveBlack;
                LoadOpt.Resize = Resize;
                LoadOpt.Rotation = Rotation;
                LoadOpt.ScaleToGray = ScaleToGray;
                LoadOpt.ThumbnailSize = ThumbnailSize;

                // The default LoadImageX throws ImagXpressException when FileName is empty, and
                // the last handler below rewraps that.
                ImageX ix = LoadImageX();
                // The loaded ImageX becomes a Bitmap in OutputImage. TransferMetadataFromImageX
                // then copies its tags onto that Bitmap, the reverse of what the input base does.
                OutputImage = ix.ToBitmap(true);
                // move metadata from ImageX tags to .NET image asset
                TransferMetadataFromImageX(ix, OutputImage);
            }
            catch(DorreVik.WinForms.ImagXpress8.IcmException icmex)
            {
                // Same rewrap rule as in the input-image base: the exception type is kept, a
                // common message is used, and the original becomes InnerException.
                throw new IcmException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", icmex);
            }
            catch(DorreVik.WinForms.ImagXpress8.ImageXException ixex)
            {
                throw new ImageXException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", ixex);
            }
            catch(DorreVik.WinForms.ImagXpress8.ImageXViewException vex)
            {
                throw new ImageXViewException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", vex);
            }
            catch(DorreVik.WinForms.ImagXpress8.InternetException iex)
            {
                throw new InternetException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", iex);
            }
            catch(DorreVik.WinForms.ImagXpress8.ProcessorException pex)
            {
                throw new ProcessorException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", pex);
            }
            catch(DorreVik.WinForms.ImagXpress8.ImagXpressException nex)
            {
                throw new ImagXpressException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", nex);
            }
            // Reached only when loading, conversion and metadata transfer all succeed.
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>Load the image from the source named in the property values</summary>
        protected internal virtual ImageX LoadImageX()
        {
            // A null or empty name throws instead of returning null, so Execute never gets a null
            // ImageX from this default implementation.
            if (!string.IsNullOrEmpty(this.FileName))
            {
                // LoadOpt was filled from the properties by Execute just before this call, so
                // cropping, resizing, rotation and the other options apply while the file is read.
                return ImageX.FromFile(FileName, LoadOpt);
            }
            else
            {
                throw new ImagXpressException("LoadImage-base FileName property is null or empty.");
            }
        }
        #endregion Activity results

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "ImagXpressLoadBaseActivity";
        }
    } // end class ImagXpressLoadBaseActivity

    // this is the validator for this activity
    internal class ImagXpressLoadBaseActivityValidator : ActivityValidator
    {    
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The checks below add to whatever errors the base validator has already produced.
            ValidationErrorCollection vec = base.Validate(manager, obj);

            ImagXpressLoadBaseActivity alDetails = obj as ImagXpressLoadBaseActivity;

            //we need to check that there is a parent object since in some scenarios
            // e.g. when viewing the file in the XOML view the parent would be null
            if (alDetails != null && alDetails.Parent != null)
            {
                // A binding satisfies the FileName requirement even when the design-time value is
                // empty.
                bool imageBindingSet = alDetails.IsBindingSet(ImagXpressLoadBaseActivity.FileNameProperty);
                String workingFileName = alDetails.FileName;
                if (string.IsNullOrEmpty(workingFileName) && !imageBindingSet)
                {
                    vec.Add(ValidationError.GetNotSetValidationError("FileName"));
                }
                // Checked separately from FileName, so a bound file name still gets its offset
                // validated. For example, -1 fails and 0 passes.
                if (alDetails.ImageOffset < 0)
                {
                    // Error number 100. The false argument makes this an error, not a warning, so
                    // it blocks compilation of the workflow.
                    vec.Add(new ValidationError("ImageOffset must be 0 or greater", 100, false, "ImageOffset"));
                }
            }
            return vec;
        } // end Validate
    } // end class ImagXpressLoadBaseActivityValidator

    // this is the designer for this activity
    [ActivityDesignerTheme(typeof(PegasusActivityDesignerTheme))]
    internal class ImagXpressActivityDesigner : ActivityDesigner
    {
        /// <summary>
        /// Calls base.Initialize first, then adds an enabled and supported About verb to the
        /// designer's verb collection, so it appears on the activity's context menu.
        /// </summary>
        protected override void Initialize(Activity activity)
        {
            base.Initialize(activity);
            ActivityDesignerVerb aboutBoxVerb = new ActivityDesignerVerb(this, DesignerVerbGroup.Misc, "&About ImagXpress 8 Workflow...", new EventHandler(OnAboutBoxVerb));
            aboutBoxVerb.Enabled = true;
            aboutBoxVerb.Supported = true;
            Verbs.Add(aboutBoxVerb);
        }
        private void OnAboutBoxVerb(object sender, EventArgs e)
        {
            DorreVik.WinForms.Common.AboutBox dlg = new DorreVik.WinForms.Common.AboutBox();
            // Shown modally with the designer's parent view as owner, so the designer waits until
            // the box is closed.
            dlg.ShowDialog(base.ParentView);
        }
    } // end class ImagXpressActivityDesigner
} // end namespace DorreVik.Workflow.ImagXpress8
