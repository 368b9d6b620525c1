/*
 * Reads image attributes from a file as a workflow activity and exposes them as result properties.
 * Execute rejects a null or empty FileName, passes a new ImagXpress instance to
 * ImagXpressLicenseSingleton, then calls DoQuery and copies ten members of the returned ImageXData
 * into the Results dependency properties, which later activities can read or bind to. DoQuery is
 * the single point where the data is obtained, so a derived class can change that source while
 * Execute keeps the licensing step, the copying and the exception wrapping. Listed library
 * exceptions are rethrown wrapped, with the original as InnerException.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

using DorreVik.Workflow.Common;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// Class QueryFile is a DependencyObject class that performs the QueryFile functionality in the ImagXpress 8 control.
    /// </summary> 
    [ActivityValidator(typeof(QueryFileValidator))]
    [ToolboxBitmap(typeof(QueryFile), "ImagXpress.ico")]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [Designer(typeof(ImagXpressActivityDesigner), typeof(IDesigner))] 
    [Description("Query file for image attributes.")]
    public class QueryFile : Activity
    {
        #region Data
        /// <summary>
        /// FileNameProperty dependency property
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("FileName", typeof(System.String), typeof(QueryFile));

        /// <summary>
        /// BitsPerPixelProperty dependency property
        /// </summary>
        public static readonly DependencyProperty BitsPerPixelProperty = System.Workflow.ComponentModel.DependencyProperty.Register("BitsPerPixel", typeof(System.Int32), typeof(QueryFile));

        /// <summary>
        /// ColorSpaceProperty dependency property
        /// </summary>
        public static readonly DependencyProperty ColorSpaceProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ColorSpace", typeof(DorreVik.WinForms.ImagXpress8.ColorSpace), typeof(QueryFile));

        /// <summary>
        /// CompressionProperty dependency property
        /// </summary>
        public static readonly DependencyProperty CompressionProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Compression", typeof(DorreVik.WinForms.ImagXpress8.Compression), typeof(QueryFile));

        /// <summary>
        /// FormatProperty dependency property
        /// </summary>
        public static readonly DependencyProperty FormatProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Format", typeof(DorreVik.WinForms.ImagXpress8.ImageXFormat), typeof(QueryFile));

        /// <summary>
        /// HeightProperty dependency property
        /// </summary>
        public static readonly DependencyProperty HeightProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Height", typeof(System.Int32), typeof(QueryFile));

        /// <summary>
        /// ProgressiveProperty dependency property
        /// </summary>
        public static readonly DependencyProperty ProgressiveProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Progressive", typeof(System.Boolean), typeof(QueryFile));

        /// <summary>
        /// ResolutionProperty dependency property
        /// </summary>
        public static readonly DependencyProperty ResolutionProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Resolution", typeof(DorreVik.WinForms.ImagXpress8.Resolution), typeof(QueryFile));

        /// <summary>
        /// SizeProperty dependency property
        /// </summary>
        public static readonly DependencyProperty SizeProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Size", typeof(System.Int32), typeof(QueryFile));

        /// <summary>
        /// StrideProperty dependency property
        /// </summary>
        public static readonly DependencyProperty StrideProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Stride", typeof(System.Int32), typeof(QueryFile));

        /// <summary>
        /// WidthProperty dependency property
        /// </summary>
        public static readonly DependencyProperty WidthProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Width", typeof(System.Int32), typeof(QueryFile));
        #endregion

        #region Constructors
        /// <summary>
        /// public constructor
        /// </summary>
        public QueryFile()
        {
            // Applies the default Name and Description that every new instance starts with.
            InitializeComponent();
        }
        #endregion

        #region Activity Properties
        /// <summary>
        /// Specifies the path of the image file to query
        /// </summary>
        [Description("String value that evaluates to a valid Windows file path.")]
        [Category("Options")]
        [Browsable(true)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string FileName
        {
            get
            {
                // FileName is the only input; all the Results properties below are written by
                // Execute from the query.
                return ((string)(base.GetValue(QueryFile.FileNameProperty)));
            }
            set
            {
                // Stored in the dependency property, so the value is serialized with the workflow
                // unless it equals the declared null default.
                base.SetValue(QueryFile.FileNameProperty, value);
            }
        }       
        #endregion

        /// <summary>
        /// Completes synchronously: the query result is copied into the dependency properties
        /// before the activity reports Closed.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //check for FileName property first - if is empty then do not call QueryFile()
            if (string.IsNullOrEmpty(FileName))
            {
                // Raised outside the try block, so it is not caught and rewrapped by the
                // ImagXpressException handler below.
                throw new ImagXpressException("FileName property is null or empty");
            }

            try
            {
                DorreVik.WinForms.ImagXpress8.ImagXpress imgXpress = new DorreVik.WinForms.ImagXpress8.ImagXpress();
                // Licensing comes first; DoQuery, and any override of it, runs only after the new
                // instance has been passed to the license helper.
                ImagXpressLicenseSingleton.EnableImagXpressLicense(imgXpress);

                // All ten result properties are filled from this one ImageXData; if DoQuery
                // throws, none of them is changed and their earlier values stay.
                ImageXData qResult = this.DoQuery();
                this.BitsPerPixel = qResult.BitsPerPixel;
                this.ColorSpace = qResult.ColorSpace;
                this.Compression = qResult.Compression;
                this.Format = qResult.Format;
                this.Height = qResult.Height;
                this.Progressive = qResult.Progressive;
                this.Resolution = qResult.Resolution;
                this.Size = qResult.Size;
                this.Stride = qResult.Stride;
                // Each assignment copies one ImageXData member into its matching dependency
                // property, so the order among them does not change the result.
                this.Width = qResult.Width;
            }
            catch (DorreVik.WinForms.ImagXpress8.IcmException icmEx)
            {
                // Each handler maps one library exception type to the same-named exception
                // resolved here, with a fixed message and the original kept as InnerException;
                // exception types not listed propagate unchanged.
                throw new IcmException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", icmEx);
            }
            catch (DorreVik.WinForms.ImagXpress8.ImageXException iEx)
            {
                throw new ImageXException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", iEx);
            }
            catch (DorreVik.WinForms.ImagXpress8.ImageXViewException iVEx)
            {
                throw new ImageXViewException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", iVEx);
            }
            catch (DorreVik.WinForms.ImagXpress8.InternetException iNEx)
            {
                throw new InternetException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", iNEx);
            }
            catch (DorreVik.WinForms.ImagXpress8.ProcessorException pEx)
            {
                throw new ProcessorException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", pEx);
            }
            catch (DorreVik.WinForms.ImagXpress8.ImagXpressException eEx)
            {
                // This general handler comes last, so when a thrown type matches several handlers,
                // the more specific ones above get the first match.
                throw new ImagXpressException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", eEx);
            }
            // Closed marks completion; the Results properties now hold the queried values for the
            // activities that follow.
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Performs the query method call - made virtual so Web activities can override.
        /// </summary>
        protected internal virtual ImageXData DoQuery()
        {
            // Calls the static ImageX.QueryFile with the path as given and no page number,
            // returning the result for Execute to copy out. An override must return an ImageXData
            // instance, because Execute reads its members without a null check; a null would raise
            // a NullReferenceException, which no handler above wraps.
            return DorreVik.WinForms.ImagXpress8.ImageX.QueryFile(this.FileName);
        }

        #region Results Properties
        /// <summary>
        /// Indicates the number of bits required to represent of color of each pixel in the file.
        /// </summary>
        [Description("The number of bits per pixel.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int BitsPerPixel
        {
            get
            {
                // Bits per pixel of the queried file; for example a file at 24 bits per pixel
                // needs 3 bytes per pixel (24 / 8).
                return ((int)(base.GetValue(QueryFile.BitsPerPixelProperty)));
            }
            set
            {
                base.SetValue(QueryFile.BitsPerPixelProperty, value);
            }
        }
        /// <summary>
        /// Indicates the color space of the data in the specified image.
        /// </summary>
        [Description("The color space of the current image.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(default(DorreVik.WinForms.ImagXpress8.ColorSpace))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DorreVik.WinForms.ImagXpress8.ColorSpace ColorSpace
        {
            get
            {
                // The stored object is cast back to the library's ColorSpace enum; the
                // DefaultValue attribute uses default(ColorSpace), the enum's zero value, so the
                // designer treats that value as the default.
                return ((DorreVik.WinForms.ImagXpress8.ColorSpace)(base.GetValue(QueryFile.ColorSpaceProperty)));
            }
            set
            {
                base.SetValue(QueryFile.ColorSpaceProperty, value);
            }
        }
        /// <summary>
        /// Indicates the compression set for the file.
        /// </summary>
        [Description("The compression employed for the current image.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(default(DorreVik.WinForms.ImagXpress8.Compression))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DorreVik.WinForms.ImagXpress8.Compression Compression
        {
            get
            {
                // Same pattern as ColorSpace: cast from the stored object, with the enum's zero
                // value declared as the designer default.
                return ((DorreVik.WinForms.ImagXpress8.Compression)(base.GetValue(QueryFile.CompressionProperty)));
            }
            set
            {
                base.SetValue(QueryFile.CompressionProperty, value);
            }
        }
        /// <summary>
        /// Indicates the file format of the current image.
        /// </summary>
        [Description("The file format for the image file.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(default(DorreVik.WinForms.ImagXpress8.ImageXFormat))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DorreVik.WinForms.ImagXpress8.ImageXFormat Format
        {
            get
            {
                // Cast back to the library's ImageXFormat enum; its zero value is the declared
                // designer default.
                return ((DorreVik.WinForms.ImagXpress8.ImageXFormat)(base.GetValue(QueryFile.FormatProperty)));
            }
            set
            {
                base.SetValue(QueryFile.FormatProperty, value);
            }
        }
        /// <summary>
        /// Indicates the height of the current image.
        /// </summary>
        [Description("The height of the current image.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Height
        {
            get
            {
                // DefaultValue(0) only tells the designer which value need not be serialized;
                // Execute overwrites this property with the queried height.
                return ((int)(base.GetValue(QueryFile.HeightProperty)));
            }
            set
            {
                base.SetValue(QueryFile.HeightProperty, value);
            }
        }

        /// <summary>
        /// Indicates whether the image was saved in progressive mode.
        /// </summary>
        [Description("Indicator that determines if the current image is a progressive scan image.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Progressive
        {
            get
            {
                // True when the query reports a progressive scan image, for example a progressive
                // JPEG; false is the declared designer default.
                return ((bool)(base.GetValue(QueryFile.ProgressiveProperty)));
            }
            set
            {
                base.SetValue(QueryFile.ProgressiveProperty, value);
            }
        }
        /// <summary>
        /// Indicates the resolution of the current image.
        /// </summary>
        [Description("The resolution for the current image.")]
        [Category("Results")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DorreVik.WinForms.ImagXpress8.Resolution Resolution
        {
            get
            {
                // The only result property with no DefaultValue attribute, so the designer has no
                // default to compare it with; the stored object is cast back to the library's
                // Resolution type.
                return ((DorreVik.WinForms.ImagXpress8.Resolution)(base.GetValue(QueryFile.ResolutionProperty)));
            }
            set
            {
                base.SetValue(QueryFile.ResolutionProperty, value);
            }
        }

        /// <summary>
        /// Indicates the size in bytes of the current image.
        /// </summary>
        [Description("The size of the current image.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Size
        {
            get
            {
                // Size in bytes, per the summary; because it is stored as int, values above
                // 2147483647 cannot be represented.
                return ((int)(base.GetValue(QueryFile.SizeProperty)));
            }
            set
            {
                base.SetValue(QueryFile.SizeProperty, value);
            }
        }
        /// <summary>
        /// Indicates the number of bytes needed to advance from the beginning of one row in the image to the beginning of the next row.
        /// </summary>
        [Description("The number of bytes needed to advance from the beginning of one row in an image to the beginning of the next row.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Stride
        {
            get
            {
                // Row stride in bytes: row n starts n × Stride bytes after row 0, so with Stride
                // 1200, row 3 begins at byte 3600.
                return ((int)(base.GetValue(QueryFile.StrideProperty)));
            }
            set
            {
                base.SetValue(QueryFile.StrideProperty, value);
            }
        }
        /// <summary>
        /// Indicates the width of the current image.
        /// </summary>
        [Description("The width of the current image.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Width
        {
            get
            {
                // Width as returned by the query; like the other results it reflects the file only
                // after Execute has completed.
                return ((int)(base.GetValue(QueryFile.WidthProperty)));
            }
            set
            {
                base.SetValue(QueryFile.WidthProperty, value);
            }
        }
        #endregion

        #region Designer generated code 
        /// <summary>
        /// This method is required for Visual Studio support.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "queryFile";
            this.Description = "Query image file details.";
        }
        #endregion
    }
}
