/*
 * Reports how many pages an image file holds, as a workflow activity plus its validator. At design
 * time NumPagesValidator requires a FileName, or a binding for it, once the activity has a parent.
 * At run time Execute rejects a null or empty FileName, passes a new ImagXpress instance to
 * ImagXpressLicenseSingleton, asks ImageX.NumPages for the count and stores it in PageCount, where
 * later activities can read or bind to it. Listed ImagXpress library exceptions come back wrapped
 * with a fixed message and the original as InnerException.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

using DorreVik.Workflow.Common;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// Class NumPages is a DependencyObject class that performs the NumPages functionality in the ImagXpress 8 control.
    /// </summary> 
    [Designer(typeof(ImagXpressActivityDesigner), typeof(IDesigner))] 
    [ToolboxBitmap(typeof(NumPages), "ImagXpress.ico")]
    [ActivityValidator(typeof(NumPagesValidator))]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [Description("Query file for number of images.")]
    public class NumPages : Activity
    {
        #region Data
        /// <summary>
        /// FileNameProperty property
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("FileName", typeof(System.String), typeof(NumPages));

        /// <summary>
        /// PageCountProperty property
        /// </summary>
        public static readonly DependencyProperty PageCountProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PageCount", typeof(System.Int32), typeof(NumPages));
        #endregion

        #region Constructors
        /// <summary>
        /// public constructor
        /// </summary>
        public NumPages()
        {
            // Sets the default Name and Description that every new instance starts with.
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
                // Reads through the dependency property, so when FileName is bound the workflow
                // runtime resolves the bound value here rather than a literal string.
                return ((string)(base.GetValue(NumPages.FileNameProperty)));
            }
            set
            {
                base.SetValue(NumPages.FileNameProperty, value);
            }
        }       
        #endregion

        /// <summary>
        /// Runs synchronously: the page count is fetched and stored inside this call, and the
        /// activity closes before returning, with no event or callback to wait for.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //check for FileName property first - if is empty then do not call NumPages()
            if (string.IsNullOrEmpty(FileName))
            {
                // Thrown before the try block, so this error reaches the caller as is instead of
                // being rewrapped by the ImagXpressException handler below.
                throw new ImagXpressException("FileName property is null or empty");
            }

            try
            {
                DorreVik.WinForms.ImagXpress8.ImagXpress imgXpress = new DorreVik.WinForms.ImagXpress8.ImagXpress();
                // The new ImagXpress instance goes to the licensing helper before the page count
                // is requested; keep this order if the query call is moved.
                ImagXpressLicenseSingleton.EnableImagXpressLicense(imgXpress);

                // PageCount is assigned only when NumPages returns; if it throws, the property
                // keeps whatever value it held before.
                PageCount = DorreVik.WinForms.ImagXpress8.ImageX.NumPages(this.FileName);

            }
            catch (DorreVik.WinForms.ImagXpress8.IcmException icmEx)
            {
                // Each handler turns one ImagXpress library exception into the same-named
                // exception resolved in this scope, with a fixed message and the original kept as
                // InnerException; exception types not listed pass through unwrapped.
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
                throw new ImagXpressException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", eEx);
            }
            // Closed tells the workflow runtime the activity has finished, and PageCount now holds
            // the count for activities that follow.
            return ActivityExecutionStatus.Closed;
        }

        #region Results Properties
        /// <summary>
        /// Returns the number of image pages in a multi-page file.
        /// </summary>
        [Description("Returns the number of image pages in a multiple page PDF, TIFF or DCX file starting at 1.")]
        [Category("Results")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int PageCount
        {
            get
            {
                // Result property: Execute writes it, so other activities bound to it see the page
                // count only after this activity has closed.
                return ((int)(base.GetValue(NumPages.PageCountProperty)));
            }
            set
            {
                base.SetValue(NumPages.PageCountProperty, value);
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
            this.Name = "numPages";
            this.Description = "Return number of pages in an image file.";
        }
        #endregion
    }

    /// <summary>
    /// Performs validation on the property values set in the designer for the NumPages activity.  
    /// This class is used internally by the Workflow Foundation.
    /// </summary>
    internal class NumPagesValidator : ActivityValidator
    {
        public NumPagesValidator()
        { 
        }

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Starts from the base validator's errors so the FileName check adds to them rather
            // than replacing them.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // make sure it's an NumPagesActivity
            NumPages numPagesActivity = obj as NumPages;

            // don't validate if in the toolbox
            if (numPagesActivity is NumPages && numPagesActivity.Parent != null)
            {
                // A binding on FileName supplies the path at run time, so a missing literal value
                // is acceptable when one is set.
                bool exists = numPagesActivity.IsBindingSet(NumPages.FileNameProperty);
                string fileName = numPagesActivity.FileName;

                // Null and empty both count as unset here; for example FileName "" with no binding
                // yields the not-set error, while the same value with a binding passes.
                if (string.IsNullOrEmpty(fileName) && !exists)
                {
                    validationErrors.Add(ValidationError.GetNotSetValidationError("FileName"));
                }
            }
            return validationErrors;
        }
    }
}
