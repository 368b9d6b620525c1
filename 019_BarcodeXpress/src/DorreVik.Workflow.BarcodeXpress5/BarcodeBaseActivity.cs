/*
 * A workflow activity base class that holds three debug settings as dependency properties, so each
 * can be set in the designer or bound to other values. BasicControlSetup pushes those settings
 * onto a barcode control, enables the control's license and then copies the control's log file
 * name back, so the activity and the control agree afterwards. RethrowBarcodeWinformsException
 * maps an exception raised by the control to the activity-side exception of the same kind, keeping
 * its number and message and nesting the original. Compensation completes at once with a Closed
 * status.
 */
using System;
using System.Security;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Workflow;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using DorreVik.Workflow.Common;
using BarX = DorreVik.WinForms.BarcodeXpress5;

namespace DorreVik.Workflow.BarcodeXpress5
{
    /// <summary>
    /// The designer attribute gives the activity the themed designer from the Common namespace. The
    /// validator attribute attaches BarcodeBaseActivityValidator. The Prevent filter keeps the
    /// activity out of toolboxes whose designer asks for the ActivitySet filter.
    /// </summary>
    [Designer(typeof(PegasusActivityDesigner), typeof(IDesigner))]
    [ActivityValidator(typeof(BarcodeBaseActivityValidator))]
    [ToolboxBitmap(typeof(BarcodeBaseActivity), "barcode_5_32bit_16.ico")]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Prevent)]
    public class BarcodeBaseActivity : Activity, ICompensatableActivity
    {
        #region Constructor

        /// <summary>
        /// InitializeComponent runs first so the name is set before the defaults. The two
        /// assignments store the same values the DefaultValue attributes declare, so the designer
        /// treats them as unchanged.
        /// </summary>
        public BarcodeBaseActivity()
        {
            InitializeComponent();
            this.Debug = false;
            this.ErrorLevel = BarX.ErrorLevelInfo.Prod;
        }
        #endregion

        #region Activity Properties

        /// <summary>
        /// Enables/disables debug for the activity. Required dependency property.
        /// </summary>        
        public static readonly DependencyProperty DebugProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Debug", typeof(System.Boolean), typeof(BarcodeBaseActivity));
        /// <summary>
        /// The property has no field of its own: get and set go through DebugProperty, which is
        /// what allows a workflow to bind it instead of giving a constant.
        /// </summary>
        [DefaultValue(false)]
        [Description("Enable or disable debug logging for this operation.")]
        [Category("Debugging")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Debug
        {
            get
            {
                // GetValue returns object, so the cast unboxes it; the property is registered as
                // Boolean.
                return ((bool)(base.GetValue(BarcodeBaseActivity.DebugProperty)));
            }
            set
            {
                base.SetValue(BarcodeBaseActivity.DebugProperty, value);
            }
        }

        /// <summary>
        /// Error Level Information is used to set the error level while performing debugging
        /// for this operation. Required dependency property.
        /// </summary>        
        public static readonly DependencyProperty ErrorLevelProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ErrorLevel", typeof(DorreVik.WinForms.BarcodeXpress5.ErrorLevelInfo), typeof(BarcodeBaseActivity));
        /// <summary>
        /// Uses the same dependency property pattern as Debug. BasicControlSetup passes the value
        /// straight to the control, and the validator checks that it is a defined enum member.
        /// </summary>
        [DefaultValue(BarX.ErrorLevelInfo.Prod)]
        [Category("Debugging")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Set error level information for debug logging. 0=Production, " + 
            "1=Development and 2=Detailed")]
        public DorreVik.WinForms.BarcodeXpress5.ErrorLevelInfo ErrorLevel
        {
            get
            {
                return ((DorreVik.WinForms.BarcodeXpress5.ErrorLevelInfo)(base.GetValue(BarcodeBaseActivity.ErrorLevelProperty)));
            }
            set
            {
                base.SetValue(BarcodeBaseActivity.ErrorLevelProperty, value);
            }
        }

        /// <summary>
        /// BasicControlSetup both reads and overwrites this value. After setup it holds the
        /// control's log file name rather than what was entered.
        /// </summary>
        public static readonly DependencyProperty DebugLogFileProperty = System.Workflow.ComponentModel.DependencyProperty.Register("DebugLogFile", typeof(System.String), typeof(BarcodeBaseActivity));
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Debug log file name.")]
        [Category("Debugging")]
        public string DebugLogFile
        {
            get
            {
                return ((string)(base.GetValue(BarcodeBaseActivity.DebugLogFileProperty)));
            }
            set
            {
                base.SetValue(BarcodeBaseActivity.DebugLogFileProperty, value);
            }
        }

        #endregion

        #region ICompensatableActivity Members

        /// <summary>
        /// The runtime calls this when compensation runs; the context is not used, and the work is
        /// handed to the static Compensate.
        /// </summary>
        ActivityExecutionStatus ICompensatableActivity.Compensate(ActivityExecutionContext context)
        {
            return Compensate();
        }

        /// <summary>
        /// This method is static and takes no arguments, so it can use no instance state. Returning
        /// Closed tells the runtime that compensation is already finished, with nothing undone.
        /// </summary>
        protected static ActivityExecutionStatus Compensate()
        {
            return ActivityExecutionStatus.Closed;
        }

        #endregion

        /// <summary>
        /// Order matters here: the settings go in first, then the license is enabled, and last the
        /// activity's DebugLogFile is replaced by the control's value.
        /// </summary>
        internal virtual void BasicControlSetup(BarX.BarcodeXpress barcode)
        {
            // A null control is skipped silently, and the activity's DebugLogFile stays as it was
            // because the copy-back is skipped too.
            if (barcode == null) return;

            // A null, empty or whitespace-only name is not passed on, so the control keeps its own
            // log file. For example, with "  " Trim gives length 0 and nothing is copied, and the
            // closing step then writes the control's existing name into DebugLogFile.
            if ((this.DebugLogFile != null) && this.DebugLogFile.Trim().Length > 0)
            {
                barcode.DebugLogFile = this.DebugLogFile;
            }
            
            // ErrorLevel and Debug are copied even when Debug is false, so afterwards the
            // control's values match the activity's.
            barcode.ErrorLevel = this.ErrorLevel;
            barcode.Debug = this.Debug;

            // Enable the control license
            BarcodeXpressLicenseSingleton.EnableLicense(barcode);
            // synchronize local and resulting barcodeXpress debuglogfile values
            this.DebugLogFile = barcode.DebugLogFile;                
        }

        /// <summary>
        /// Wraps an exception of the barcode control in the matching activity exception.
        /// </summary>
        /// <param name="exception">The exception raised by the barcode control.</param>
        /// <param name="parameterName">The name of the parameter involved, if any.</param>
        /// <returns>The matching activity exception, or the original exception if it is not a barcode exception.</returns>
        internal static Exception RethrowBarcodeWinformsException(Exception exception, string parameterName)
        {
            //Get the barcode exception
            BarX.BarcodeException BarcodeWinformsException = exception as BarX.BarcodeException;
        
            // Anything that is not a control barcode exception is returned as it is, framework
            // exceptions included. A null argument also comes back as null.
            if(BarcodeWinformsException == null)
            {
                return exception;
            }

            // The checks run from top to bottom and the first match wins, so if one control
            // exception type derives from another, the earlier test decides. Each wrapper keeps
            // the control's Number and Message and holds the control exception as its inner
            // exception.
            if(BarcodeWinformsException is BarX.OutOfMemoryException ) 
            {
                return new OutOfMemoryException(BarcodeWinformsException.Number, BarcodeWinformsException.Message,
                    BarcodeWinformsException);
            }

            // Only this branch and the out-of-range branch below pass parameterName on; the other
            // wrappers drop it.
            if(BarcodeWinformsException is BarX.InvalidParameterException ) 
            {
                return new InvalidParameterException(BarcodeWinformsException.Number, BarcodeWinformsException.Message,
                    parameterName, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.ParameterOutOfRangeException ) 
            {
                return new ParameterOutOfRangeException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, parameterName, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.InvalidBitmapException ) 
            {
                return new InvalidBitmapException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.UnableReadBitmapException ) 
            {
                return new UnableReadBitmapException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.UnsupportBarcodeTypeException ) 
            {
                // The control's UnsupportBarcodeTypeException maps to
                // UnsupportedBarcodeTypeException on the activity side.
                return new UnsupportedBarcodeTypeException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }
            
            if(BarcodeWinformsException is BarX.InvalidIndexException ) 
            {
                throw new InvalidIndexException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }
            
            if(BarcodeWinformsException is BarX.InvalidBarcodeValueException ) 
            {
                return new InvalidBarcodeValueException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.InsufficientWidthException ) 
            {
                return new InsufficientWidthException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.InsufficientHeightException ) 
            {
                return new InsufficientHeightException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.UnableCreateUPCEException ) 
            {
                return new UnableCreateUPCEException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }
            
            if(BarcodeWinformsException is BarX.InvalidLicenseException ) 
            {
                return new InvalidLicenseException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }
            
            if(BarcodeWinformsException is BarX.TimeoutErrorException ) 
            {
                return new TimeoutErrorException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }
            
            if(BarcodeWinformsException is BarX.ImageNotAvailableException ) 
            {
                return new ImageNotAvailableException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }
            
            if(BarcodeWinformsException is BarX.InternalErrorException ) 
            {
                return new InternalErrorException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.InvalidAreaException ) 
            {
                throw new InvalidAreaException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.PDF417EncodingException ) 
            {
                return new PDF417EncodingException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.RowCountException ) 
            {
                return new RowCountException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.ColumnCountException ) 
            {
                throw new ColumnCountException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }
            
            if(BarcodeWinformsException is BarX.LargeDataSizeException ) 
            {
                return new LargeDataSizeException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.InvalidErrorCorrectionLevelException ) 
            {
                return new InvalidErrorCorrectionLevelException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            if(BarcodeWinformsException is BarX.ErrorCorrectionLevelTooHighException ) 
            {
                return new ErrorCorrectionLevelTooHighException(BarcodeWinformsException.Number,
                    BarcodeWinformsException.Message, BarcodeWinformsException);
            }

            // This is the fallback: a control barcode exception of any type not tested above still
            // becomes the general activity BarcodeException, with its number, message and inner
            // exception.
            return new BarcodeException(BarcodeWinformsException.Number, BarcodeWinformsException.Message,
                BarcodeWinformsException);
        }


        #region Designer generated code

        /// <summary> 
        /// This method is required for Visual Designer support - 
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "barcodeBaseActivity";
        }

        #endregion
    }
}
