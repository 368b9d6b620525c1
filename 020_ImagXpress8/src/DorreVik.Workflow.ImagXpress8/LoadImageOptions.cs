using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel;

using DorreVik.Workflow.Common;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// Class LoadImageOptions is a DependencyObject class that performs the LoadImageOptions functionality in the ImagXpress 8 control.
    /// </summary> 
    [ActivityValidator(typeof(LoadImageOptionsValidator))]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [Description("Load image file using specified options.")]
    public class LoadImageOptions : ImagXpressLoadBaseActivity
    {
        #region Data

        /// <summary>
        /// PageNumberProperty property
        /// </summary>
        public static readonly DependencyProperty PageNumberProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PageNumber", typeof(System.Int32), typeof(LoadImageOptions));

        /// <summary>
        /// CameraRawEnabledProperty property
        /// </summary>
        public static readonly DependencyProperty CameraRawEnabledProperty = System.Workflow.ComponentModel.DependencyProperty.Register("CameraRawEnabled", typeof(System.Boolean), typeof(LoadImageOptions));

        /// <summary>
        /// JpegCositedProperty property
        /// </summary>
        public static readonly DependencyProperty JpegCositedProperty = System.Workflow.ComponentModel.DependencyProperty.Register("JpegCosited", typeof(System.Boolean), typeof(LoadImageOptions));

        /// <summary>
        /// JpegEnhancedProperty property
        /// </summary>
        public static readonly DependencyProperty JpegEnhancedProperty = System.Workflow.ComponentModel.DependencyProperty.Register("JpegEnhanced", typeof(System.Boolean), typeof(LoadImageOptions));

        /// <summary>
        /// SwapBlackAndWhiteProperty property.
        /// </summary>
        public static readonly DependencyProperty SwapBlackAndWhiteProperty = System.Workflow.ComponentModel.DependencyProperty.Register("SwapBlackAndWhite", typeof(System.Boolean), typeof(LoadImageOptions));

        /// <summary>
        /// LoadAlphaChannelProperty property
        /// </summary>
        public static readonly DependencyProperty LoadAlphaChannelProperty = System.Workflow.ComponentModel.DependencyProperty.Register("LoadAlphaChannel", typeof(System.Boolean), typeof(LoadImageOptions));
        #endregion

        #region Constructors
        /// <summary>
        /// public constructor
        /// </summary>
        public LoadImageOptions()
        {
            // Runs before the seeding below. It sets only Name and Description, which the seeding
            // does not touch.
            InitializeComponent();

            // Pages are counted from 1. This matches DefaultValue(1) and the lower bound that the
            // validator enforces.
            this.PageNumber = 1;
            // Each option starts from the value already in LoadOpt, so LoadOpt must exist once the
            // base constructor has returned. The black and white swap is read from the JBIG2
            // settings only.
            this.CameraRawEnabled = this.LoadOpt.CameraRawEnabled;
            this.SwapBlackAndWhite = this.LoadOpt.Jbig2.SwapBlackAndWhite;
            this.JpegCosited = this.LoadOpt.Jpeg.Cosited;
            this.JpegEnhanced = this.LoadOpt.Jpeg.Enhanced;
            this.LoadAlphaChannel = this.LoadOpt.LoadAlphaChannel;
        }
        #endregion

        #region Activity Properties
        /// <summary>
        /// Specifies the page to load from the currently open image or file
        /// </summary>
        [Description("Integer that evaluates to the specific page requested for loading in a multi-image file format.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(1)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int PageNumber
        {
            get
            {
                // The value is read through the dependency property, so it can also come from an
                // ActivityBind.
                return ((int)(base.GetValue(LoadImageOptions.PageNumberProperty)));
            }
            set
            {
                base.SetValue(LoadImageOptions.PageNumberProperty, value);
            }
        }

        /// <summary>
        /// Specifies whether the control will examine the image on loading to determine
        /// if it is in a Camera RAW file format.
        /// </summary>
        [Description("Specifies whether the control will examine the image on loading to determine if it is in a Camera RAW file format.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool CameraRawEnabled
        {
            get
            {
                return ((bool)(base.GetValue(LoadImageOptions.CameraRawEnabledProperty)));
            }
            set
            {
                base.SetValue(LoadImageOptions.CameraRawEnabledProperty, value);
            }
        }

        /// <summary>
        /// Specifies whether the image was compressed with cosited subsampling. 
        /// </summary>
        [Description("Specifies whether the image was compressed with cosited subsampling.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool JpegCosited
        {
            get
            {
                return ((bool)(base.GetValue(LoadImageOptions.JpegCositedProperty)));
            }
            set
            {
                base.SetValue(LoadImageOptions.JpegCositedProperty, value);
            }
        }

        /// <summary>
        /// Sets the JPEG enhanced decompression flag indicating whether to use Pegasus enhanced decoding
        /// </summary>
        [Description("Sets the JPEG enhanced decompression flag indicating whether to use Pegasus enhanced decoding.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool JpegEnhanced
        {
            get
            {
                return ((bool)(base.GetValue(LoadImageOptions.JpegEnhancedProperty)));
            }
            set
            {
                base.SetValue(LoadImageOptions.JpegEnhancedProperty, value);
            }
        }

        /// <summary>
        /// Specifies if the values for black and white use industry defaults or not.
        /// </summary>
        [Description("Specifies if the values for black and white use industry defaults or not.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool SwapBlackAndWhite
        {
            get
            {
                return ((bool)(base.GetValue(LoadImageOptions.SwapBlackAndWhiteProperty)));
            }
            set
            {
                base.SetValue(LoadImageOptions.SwapBlackAndWhiteProperty, value);
            }
        }

        /// <summary>
        /// Specifies whether alpha channel data will be loaded.
        /// </summary>
        [Description("Specifies whether alpha channel data will be loaded.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool LoadAlphaChannel
        {
            get
            {
                return ((bool)(base.GetValue(LoadImageOptions.LoadAlphaChannelProperty)));
            }
            set
            {
                base.SetValue(LoadImageOptions.LoadAlphaChannelProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Copies the activity's options into LoadOpt on every call, then loads the requested page.
        /// A null or empty FileName throws ImagXpressException before LoadOpt is changed.
        /// </summary>
        protected internal override ImageX LoadImageX()
        {
            //check for FileName property first - if is empty then do not call FromFile()
            if (string.IsNullOrEmpty(FileName))
            {
                throw new ImagXpressException("LoadImageOptions FileName property is null or empty.");
            }

            // The options are copied here and not only in the constructor because designer edits
            // and bindings can change the properties after the constructor ran. LoadOpt keeps
            // these values after the call returns.
            LoadOpt.CameraRawEnabled = this.CameraRawEnabled;
            LoadOpt.LoadAlphaChannel = this.LoadAlphaChannel;
            LoadOpt.Jpeg.Cosited = this.JpegCosited;
            LoadOpt.Jpeg.Enhanced = this.JpegEnhanced;
            // One flag feeds both the PDF and the JBIG2 settings.
            LoadOpt.Pdf.SwapBlackAndWhite = SwapBlackAndWhite;
            LoadOpt.Jbig2.SwapBlackAndWhite = SwapBlackAndWhite;

            // PageNumber is passed on unchecked. The lower bound of 1 applies only at design time,
            // and nothing compares PageNumber with the file's page count.
            return DorreVik.WinForms.ImagXpress8.ImageX.FromFile(FileName, this.PageNumber, LoadOpt);
        }

        #region Designer generated code 
        /// <summary>
        /// This method is required for Visual Studio support.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "loadImageOptions";
            this.Description = "Loads image from file using options.";
        }
        #endregion
    }

    /// <summary>
    /// Performs validation on the property values set in the designer for the LoadImageOptions activity.  
    /// This class is used internally by the Workflow Foundation.
    /// </summary>
    internal class LoadImageOptionsValidator : ImagXpressLoadBaseActivityValidator
    {
        public LoadImageOptionsValidator()
        { 
        }

        /// <summary>
        /// Keeps the base validator's errors and adds a check of PageNumber. An obj that is not a
        /// LoadImageOptions, or one with no Parent such as a toolbox item, gets only the base
        /// errors.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // make sure it's a LoadImageOptions
            LoadImageOptions loadImageOptions = obj as LoadImageOptions;

            // don't validate if in the toolbox
            if (loadImageOptions is LoadImageOptions && loadImageOptions.Parent != null)
            {
                if (loadImageOptions.PageNumber < 1)
                {
                    // Error number 100 is raised as an error rather than a warning. It is tied to
                    // PageNumber so the designer can point at that property.
                    validationErrors.Add(new ValidationError("PageNumber must be 1 or greater", 100, false, "PageNumber"));
                }
            }
            return validationErrors;
        }
    }
}
