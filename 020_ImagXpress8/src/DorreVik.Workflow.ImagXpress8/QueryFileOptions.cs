using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
	/// <summary>
    /// Represents the ImagXpress Workflow Component - QueryFileOptions.
    /// </summary>
    /// <remarks>The QueryFileOptions class represents the Workflow Foundation activity for using ImagXpress and 
    /// passing an image file. This class allows the user to specify common options including CameraRaw, ImageOffset
    /// and PageNumber. It inherits from the QueryFile class containing the common member variables and 
    /// methods relating to the Query operation.</remarks>
    [Description("Query file for image attributes - with options.")]
    [ActivityValidator(typeof(QueryFileOptionsValidator))]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    public class QueryFileOptions : QueryFile
    {
        /// <summary>
        /// Initializes a new instance of QueryFileOptions.
        /// </summary>
        /// <remarks>CameraRaw, ImageOffset, and PageNumber are initialized in this 
        /// function.  All other specified properties are initialized in
        /// InitializeComponent() function.</remarks>
        /// <seealso cref="QueryFile"/>
        public QueryFileOptions()
        {
            // required for Visual Studio design support
            InitializeComponent();
            
            //
            // The below properties, that are specific to this class, were not declared in the
            // Designer (InitializeComponent()), therefore we must set the values below.
            
            CameraRawEnabled = LoadOpt.CameraRawEnabled;
            // Seeds the activity from a fresh LoadOptions, so the designer starts with the
            // library's own defaults. The field initializer has already run, so LoadOpt is not
            // null here.
            ImageOffset = LoadOpt.ImageOffset;
            // Matches the DefaultValue(1) attribute on PageNumber, so an unchanged page is treated
            // as the default by the designer.
            PageNumber = 1;
        }

        /// <summary>
        /// Not serialized: after the workflow is reloaded this is null, and LoadOpt recreates it on
        /// first use.
        /// </summary>
        [NonSerialized]
        private DorreVik.WinForms.ImagXpress8.LoadOptions loadOpts = new
            DorreVik.WinForms.ImagXpress8.LoadOptions();

        protected internal LoadOptions LoadOpt
        {
            get
            {
                // Recreate after deserialization so DoQuery always has an options object to fill.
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
        /// Registered as dependency properties so their values can be bound and kept with the
        /// workflow definition, unlike the NonSerialized LoadOptions.
        /// </summary>
        public static readonly DependencyProperty CameraRawEnabledProperty = DependencyProperty.Register(
        "CameraRawEnabled", typeof(bool), typeof(QueryFileOptions));

        public static readonly DependencyProperty ImageOffsetProperty = DependencyProperty.Register(
            "ImageOffset", typeof(int), typeof(QueryFileOptions));

        public static readonly DependencyProperty PageNumberProperty = DependencyProperty.Register(
            "PageNumber", typeof(int), typeof(QueryFileOptions));

        #endregion

        #region Properties

        /// <summary>
        /// Specifies whether the control will examine the image on loading to determine 
        /// if it is in a Camera RAW file format. 
        /// </summary>
        /// <value>True enables CameraRaw checking, false disables.</value>
        /// <seealso cref="LoadOptions.CameraRawEnabled"/>
        /// <seealso cref="DorreVik.WinForms.ImagXpress8.ImageX.QueryMemory(byte[], int, LoadOptions)"/>
        /// <seealso cref="DorreVik.WinForms.ImagXpress8.ImageX.QueryFile(string, int, LoadOptions)"/>
        [Category("Options"), Description("Specifies whether the control will examine the image on loading to determine if it is in a Camera RAW file format."), DefaultValue(false)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool CameraRawEnabled
        {
            get
            {
                return (bool)GetValue(CameraRawEnabledProperty);
            }
            set
            {
                SetValue(CameraRawEnabledProperty, value);
            }
        }

        /// <summary>
        /// Specifies the offset in the file or memory buffer where ImagXpress will begin 
        /// reading image data.
        /// </summary>
        /// <value>Offset in the file or memory buffer where ImagXpress will begin 
        /// reading image data.</value>
        [Category("Options"), Description("Specifies the offset in the file or memory buffer where ImagXpress will begin reading image data."), DefaultValue(0)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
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

        /// <summary>
        /// Integer that evaluates to the specific page requested for loading.
        /// </summary>
        /// <value>Integer that evaluates to the specific page requested for loading.</value>
        [Category("Options"), Description("Integer that evaluates to the specific page requested for loading in a multi-image file format."), DefaultValue(1)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int PageNumber
        {
            get
            {
                return (int)GetValue(PageNumberProperty);
            }
            set
            {
                SetValue(PageNumberProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// The options are copied from the dependency properties on every query, not only in the
        /// constructor. This is needed because LoadOpt may have been recreated with defaults and
        /// bound values are only known at run time. PageNumber is passed as its own argument rather
        /// than through LoadOpt.
        /// </summary>
        protected internal override ImageXData DoQuery()
        {
            LoadOpt.CameraRawEnabled = CameraRawEnabled;
            LoadOpt.ImageOffset = ImageOffset;

            // FileName is the inherited property. No null or empty check is made here before the
            // query.
            return ImageX.QueryFile(FileName, PageNumber, LoadOpt);
        }

        #region Designer generated code

        ///<summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        ///</summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            #region Activity Initialization

            this.Name = "queryFileOptions";

            this.Description = "Query image file details - with options.";

            #endregion
        }

        #endregion
    }
}
