/*
 * Defines a workflow activity whose AddOnLicense property passes an add-on license string to
 * ImagXpressLicenseSingleton as soon as it is assigned. The value is also stored as a dependency
 * property, so it can be given as a literal or bound to another value. The class declares no
 * Execute override; its only work is in the setter. A validator attached through the
 * ActivityValidator attribute reports the property as not set when the activity sits inside a
 * parent and has neither a non-empty value nor a binding.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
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
    /// Summary description for ImagXpressAddOnLicense.
    /// </summary>
    [ActivityValidator(typeof(ImagXpressAddOnLicenseValidator))]
    [ToolboxBitmap(typeof(ImagXpressAddOnLicense),"ImagXpress.ico")]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [Description("Set add-on licensing string for ImagXpress")]
    [Designer(typeof(ImagXpressActivityDesigner), typeof(IDesigner))]
    public class ImagXpressAddOnLicense : Activity
    {
        public ImagXpressAddOnLicense()
        {
            InitializeComponent();
        }

        #region Dependency Properties
        /// <summary>
        /// Registered against this type so the workflow runtime can keep either a literal string or
        /// a binding for AddOnLicense.
        /// </summary>
        public static readonly DependencyProperty AddOnLicenseProperty = DependencyProperty.Register("AddOnLicense", typeof(string), typeof(ImagXpressAddOnLicense));

        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("")]
        [Description("Add-On license string")]
        public string AddOnLicense
        {
            get
            {
                return (string)GetValue(AddOnLicenseProperty);
            }
            set
            {
                // The license call comes before SetValue, so if it throws, the new value is never
                // stored and the old one stays.
                ImagXpressLicenseSingleton.AddOnLicense(value);
                SetValue(AddOnLicenseProperty, value);
            }
        }
        #endregion Dependency Properties

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "ixAddOnLicense";
            this.Description = "License ImagXpress with add-on format license string.";
        }
    } // end class ImagXpressAddOnLicense

    // the validator for this activity
    internal class ImagXpressAddOnLicenseValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection vec = base.Validate(manager, obj);

            // The as-cast yields null for any other object type, and the check below then skips
            // all property checks.
            ImagXpressAddOnLicense alDetails = obj as ImagXpressAddOnLicense;

            //we need to check that there is a parent object since in some scenarios
            // e.g. when viewing the file in the XOML view the parent would be null
            if (alDetails != null && alDetails.Parent != null)
            {
                // A binding counts as set even when the literal string is empty, because the real
                // license text is supplied when the workflow runs.
                bool imageBindingSet = alDetails.IsBindingSet(ImagXpressAddOnLicense.AddOnLicenseProperty);
                String workingAddOnLicense = alDetails.AddOnLicense;
                if (string.IsNullOrEmpty(workingAddOnLicense) && !imageBindingSet)
                {
                    // Adds the standard not-set error for the named property. Errors collected by
                    // base.Validate stay in the same collection.
                    vec.Add(ValidationError.GetNotSetValidationError("AddOnLicense"));
                }
            }
            return vec;
        } // end Validate
    } // end class ImagXpressAddOnLicenseValidator
} // end namespace DorreVik.Workflow.ImagXpress8
