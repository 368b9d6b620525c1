/*
 * A workflow activity that holds ImagXpress licensing settings: a license edition, four integer
 * unlock codes and an evaluation mode. Every getter reads from ImagXpressLicenseSingleton. Every
 * setter writes that singleton first and then the activity's own dependency property, so any
 * instance returns whatever value was written last through any instance. Constructing an instance
 * runs those setters, which resets the four codes to 0 and the mode to UnlicensedMode in the
 * singleton. Once the activity sits inside a parent, ImagXpressLicenseValidator reports an error
 * for each code that is still 0.
 */
using System.ComponentModel;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Windows.Forms;
using workflowdesigner = System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel.Design;
using System.Resources;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// Summary description for ImagXpressLicense.
    /// </summary>
    [Designer(typeof(ImagXpressActivityDesigner), typeof(IDesigner))]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
    [ToolboxBitmap(typeof(ImagXpressLicense), "ImagXpress.ico")]
    [Description("Set basic licensing codes for ImagXpress.")]
    [ActivityValidator(typeof(ImagXpressLicenseValidator))]
    public class ImagXpressLicense : Activity
    {
        /// <summary>
        /// Class Constructor
        /// </summary>
        public ImagXpressLicense()
        {
            // Runs first, so the activity has its default Name and Description before any license
            // value is written.
            InitializeComponent();

            // These assignments go through the property setters, so they also overwrite the
            // singleton's values, and an instance created later resets codes that were set through
            // an earlier one. The validator rejects 0, so all four codes must be given non-zero
            // values after construction.
            UnlockCode1 = 0;
            UnlockCode2 = 0;
            UnlockCode3 = 0;
            UnlockCode4 = 0;
            // LicenseEdition is not assigned here, so it keeps whatever the singleton already
            // holds.
            EvaluationMode = EvaluationMode.UnlicensedMode;
        }

        /// <summary>
        /// Gives the activity its default name and description. The debugger attribute makes the
        /// debugger step over this method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "imagXpressLicense";
            Description = "Required to set the Northwind Software supplied license data.";
        }

        #region Properties

        // Properties

        public static readonly DependencyProperty LicenseEditionProperty = DependencyProperty.Register("LicenseEdition", typeof(LicenseChoice), typeof(ImagXpressLicense));

        /// <summary>
        /// Designer metadata: the property appears in the property grid under Options, is
        /// serialized with the workflow, and LicenseChoice.Default counts as its unchanged value.
        /// </summary>
        [Description("Indicates the License Edition for the control.")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(LicenseChoice.Default)]
        public LicenseChoice LicenseEdition
        {
            get
            {
                // Reads the singleton rather than the dependency property, so the value returned
                // is the last one set through any instance.
                return ImagXpressLicenseSingleton.LicenseEdition;
            }
            set
            {
                // The singleton is updated first, so every instance sees the new value; the
                // dependency property copy is written too, but no getter here reads it back.
                ImagXpressLicenseSingleton.LicenseEdition = value;
                base.SetValue(LicenseEditionProperty, value);
            }
        }

        public static readonly DependencyProperty UnlockCode1Property = DependencyProperty.Register("UnlockCode1", typeof(int), typeof(ImagXpressLicense));

        [DefaultValue(0)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Unlock code #1 for ImagXpress v8.0")]
        [Category("Options")]
        public int UnlockCode1
        {
            get
            {
                // As with LicenseEdition, the unlock code comes from the singleton, not from this
                // instance's dependency property value.
                return ImagXpressLicenseSingleton.UnlockCode1;
            }
            set
            {
                // Writes both stores. After the constructor sets it to 0, the code fails
                // ImagXpressLicenseValidator until a non-zero value is assigned here.
                ImagXpressLicenseSingleton.UnlockCode1 = value;
                base.SetValue(UnlockCode1Property, value);
            }
        }

        public static readonly DependencyProperty UnlockCode2Property = DependencyProperty.Register("UnlockCode2", typeof(int), typeof(ImagXpressLicense));

        [DefaultValue(0)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Unlock code #2 for ImagXpress v8.0")]
        [Category("Options")]
        public int UnlockCode2
        {
            get
            {
                return ImagXpressLicenseSingleton.UnlockCode2;
            }
            set
            {
                ImagXpressLicenseSingleton.UnlockCode2 = value;
                base.SetValue(UnlockCode2Property, value);
            }
        }

        public static readonly DependencyProperty UnlockCode3Property = DependencyProperty.Register("UnlockCode3", typeof(int), typeof(ImagXpressLicense));

        [DefaultValue(0)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Unlock code #3 for ImagXpress v8.0")]
        [Category("Options")]
        public int UnlockCode3
        {
            get
            {
                return ImagXpressLicenseSingleton.UnlockCode3;
            }
            set
            {
                ImagXpressLicenseSingleton.UnlockCode3 = value;

                base.SetValue(UnlockCode3Property, value);
            }
        }

        public static readonly DependencyProperty UnlockCode4Property = DependencyProperty.Register("UnlockCode4", typeof(int), typeof(ImagXpressLicense));

        [Description("Unlock code #4 for ImagXpress v8.0")]
        [Category("Options")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        public int UnlockCode4
        {
            get
            {
                return ImagXpressLicenseSingleton.UnlockCode4;
            }
            set
            {
                ImagXpressLicenseSingleton.UnlockCode4 = value;
                base.SetValue(UnlockCode4Property, value);
            }
        }

        public static readonly DependencyProperty EvaluationModeProperty = DependencyProperty.Register("EvaluationMode", typeof(EvaluationMode), typeof(ImagXpressLicense));

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(EvaluationMode.UnlicensedMode)]
        [Description("Set how ImagXpress will behave when installed on the development machine in evaluation (non-licensed) mode.")]
        [Category("Options")]
        public EvaluationMode EvaluationMode
        {
            get
            {
                // Same singleton pattern as the unlock codes. The constructor's UnlicensedMode
                // matches the DefaultValue attribute above.
                return ImagXpressLicenseSingleton.EvaluationMode;
            }
            set
            {
                ImagXpressLicenseSingleton.EvaluationMode = value;
                base.SetValue(EvaluationModeProperty, value);
            }
        }
        #endregion
    }
}
