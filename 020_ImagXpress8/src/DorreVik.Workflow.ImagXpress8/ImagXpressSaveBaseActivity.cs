/*
 * Provides a base for activities that write their input image to a file. It builds on the
 * input-image activity, whose Execute has already wrapped InputImage in an ImageX and copied its
 * metadata into tags before calling DoImagXpressOperation. This class overrides that hook to save
 * the ImageX to FileName using SaveOpt, a SaveOptions object that derived classes can configure,
 * and then returns the base status. Its validator extends the InputImage validator and also
 * requires FileName to have a value or a binding.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing.Design;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary> 
    /// Summary description for ImagXpressSaveBaseActivity.
    /// </summary>
    [ActivityValidator(typeof(ImagXpressSaveBaseActivityValidator))]
    [Designer(typeof(ImagXpressActivityDesigner), typeof(IDesigner))]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Prevent)]
    [Description("Base class for saving image using SaveOptions structure")]
    public class ImagXpressSaveBaseActivity : ImagXpressInActivity
    {
        /// <summary>
        /// Not binary-serialized, so it can be null after deserialization. The SaveOpt getter
        /// recreates it in that case.
        /// </summary>
        [NonSerialized] private SaveOptions saveOpts = new SaveOptions();

        public ImagXpressSaveBaseActivity()
        {
            InitializeComponent();
        }

        #region object model properties
        /// <summary>Underlying save options for ImageX</summary>
        protected internal SaveOptions SaveOpt
        {
            get
            {
                // Lazily recreated when null, so SaveOpt never returns null and derived classes
                // can set options on it without checking.
                if (saveOpts == null) saveOpts = new SaveOptions();
                return saveOpts;
            }
            set
            {
                saveOpts = value;
            }
        }

        #endregion object model properties

        #region Dependency Properties
        /// <summary>
        /// A separate registration from the load base's FileName property, which belongs to another
        /// class hierarchy.
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof(string), typeof(ImagXpressSaveBaseActivity));

        [Description("String value that evaluates to a valid Windows file path.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue((string)null)]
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

        #endregion Dependency Properties

        #region Activity results
        /// <summary>Override for the ImageX manipulation activity</summary>
        protected internal override ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // When FileName is null or empty, the save is skipped with no error at run time. Only
            // the validator flags an unbound empty name at design time.
            if (!string.IsNullOrEmpty(FileName))
            {
                // Runs inside Execute's using block, so the ImageX is still alive here and carries
                // the tags copied from InputImage.
                ix.Save(FileName, SaveOpt);
            }
            // Calling the base keeps the status rule in one place. The base returns Closed.
            return base.DoImagXpressOperation(ix);
        } // end DoImagXpressOperation
        #endregion Activity results

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "ImagXpressSaveBaseActivity";
        }
    } // end class ImagXpressSaveBaseActivity

    // the validator for this activity
    internal class ImagXpressSaveBaseActivityValidator : ImagXpressInActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The base adds the InputImage not-set error first, so one save activity can report
            // both InputImage and FileName.
            ValidationErrorCollection vec = base.Validate(manager, obj);

            ImagXpressSaveBaseActivity alDetails = obj as ImagXpressSaveBaseActivity;

            //we need to check that there is a parent object since in some scenarios
            // e.g. when viewing the file in the XOML view the parent would be null
            if (alDetails != null && alDetails.Parent != null)
            {
                // A binding counts as set even when the design-time FileName is empty, because the
                // path is supplied when the workflow runs.
                bool imageBindingSet = alDetails.IsBindingSet(ImagXpressSaveBaseActivity.FileNameProperty);
                String workingFileName = alDetails.FileName;
                if (string.IsNullOrEmpty(workingFileName) && !imageBindingSet)
                {
                    vec.Add(ValidationError.GetNotSetValidationError("FileName"));
                }
            }
            return vec;
        } // end Validate
    } // end class ImagXpressSaveBaseActivityValidator
} // end namespace DorreVik.Workflow.ImagXpress8
