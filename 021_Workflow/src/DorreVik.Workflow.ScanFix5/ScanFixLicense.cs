using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Windows.Forms.Design;
using SFX = DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Set ScanFix 5 licensing.
	/// This project uses a centralized ScanFix licensing class that calls the Unlock methods exposed in the DorreVik ScanFix class.
	/// </summary>
	[ToolboxBitmap(typeof(ScanFixLicense), "ScanFix5.ico")]
	[ToolboxItemFilterAttribute("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[Description("Set ScanFix 5 licensing.")]
	[ActivityValidator(typeof(ScanFixLicenseValidator))]
	[Designer(typeof(ScanFixActivityDesigner), typeof(IDesigner))]
	public class ScanFixLicense : Activity
	{
		#region Constructors
		/// <summary>
		/// ScanFixLicense constructor
		/// </summary>
		public ScanFixLicense()
		{
			// InitializeComponent runs before the setters below, which write through to the shared
			// singleton.
			InitializeComponent();

			// Every setter writes ScanFixLicensingSingleton, so constructing any ScanFixLicense
			// resets the shared codes to 0 for every reader of the singleton.
			UnlockCode1 = 0;
			UnlockCode2 = 0;
			UnlockCode3 = 0;
			UnlockCode4 = 0;
			// This goes through the EvaluationMode setter, which stores only TrialDialog or
			// Watermark.
			EvaluationMode = EvaluationChoice.Watermark;
			// LicenseEdition is also shared, so a new instance resets it to Default for all
			// readers.
			LicenseEdition = LicenseChoice.Default;
		}
		#endregion

		#region Properties

		#region LicenseEdition DependencyProperty
		/// <summary>LicenseEdition Dependency Property</summary>
		public readonly static DependencyProperty LicenseEditionProperty = DependencyProperty.Register("LicenseEdition", typeof(DorreVik.Workflow.ScanFix5.LicenseChoice), typeof(ScanFixLicense));

		/// <summary>
		/// Gets or sets the flag to indicate which version of ScanFix 5 to use for applications being developed. Development (default) allows changes while designing application; Runtime flag displays licensing dialog box.
		/// </summary>
		[DefaultValue(LicenseChoice.Default)]
		[Category("Options")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Indicates the License Edition for the control.")]
		public LicenseChoice LicenseEdition
		{
			// The getter reads the singleton, not this activity's dependency property. It returns
			// whatever any ScanFixLicense set last.
			get { return DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.LicenseEdition; }
			set 
			{ 
				// The singleton is written before SetValue, so both hold the same value once the
				// setter returns.
				DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.LicenseEdition = value;
				base.SetValue(ScanFixLicense.LicenseEditionProperty, value); }
		}
		#endregion

		#region UnlockCode1 DependencyProperty
		/// <summary>UnlockCode1 Dependency Property</summary>
		public readonly static DependencyProperty UnlockCode1Property = DependencyProperty.Register("UnlockCode1", typeof(System.Int32), typeof(ScanFixLicense));

		/// <summary>
		/// Gets or sets the value that enables the installed edition of ScanFix for a SiteServer environment (set to 0 for Workstation environment).
		/// </summary>
		[DefaultValue(0)]
		[Browsable(true)]
		[Category("Options")]
		[Description("Unlock code #1 for ScanFix 5.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int UnlockCode1
		{
			// The value comes from the shared singleton. Two ScanFixLicense activities therefore
			// always report the same codes.
			get { return DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.UnlockCode1; }
			set 
			{ 
				// This writes the shared value first, then this activity's dependency property,
				// the same pattern as the other unlock codes.
				DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.UnlockCode1 = value;
				base.SetValue(ScanFixLicense.UnlockCode1Property, value); }
		}
		#endregion

		#region UnlockCode2 DependencyProperty
		/// <summary>UnlockCode2 Dependency Property</summary>
		public readonly static DependencyProperty UnlockCode2Property = DependencyProperty.Register("UnlockCode2", typeof(System.Int32), typeof(ScanFixLicense));

		/// <summary>
		/// Gets or sets the value that enables edition in distributed deployment.
		/// </summary>
		[Browsable(true)]
		[Category("Options")]
		[Description("Unlock code #2 for ScanFix 5.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
		public int UnlockCode2
		{
			get { return DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.UnlockCode2; }
			set 
			{ 
				DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.UnlockCode2 = value;
				base.SetValue(ScanFixLicense.UnlockCode2Property, value); }
		}
		#endregion

		#region UnlockCode3 DependencyProperty
		/// <summary>UnlockCode3 Dependency Property</summary>
		public readonly static DependencyProperty UnlockCode3Property = DependencyProperty.Register("UnlockCode3", typeof(System.Int32), typeof(ScanFixLicense));

		/// <summary>
		/// Gets or sets the value that enables edition with imaging media kit.
		/// </summary>
		[Category("Options")]
		[Description("Unlock code #3 for ScanFix 5.")]
		[DefaultValue(0)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int UnlockCode3
		{
			get { return DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.UnlockCode3; }
			set 
			{ 
				DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.UnlockCode3 = value;
				base.SetValue(ScanFixLicense.UnlockCode3Property, value); }
		}
		#endregion

		#region UnlockCode4 DependencyProperty
		/// <summary>UnlockCode4 Dependency Property</summary>
		public readonly static DependencyProperty UnlockCode4Property = DependencyProperty.Register("UnlockCode4", typeof(System.Int32), typeof(ScanFixLicense));

		/// <summary>
		/// Gets or sets the value that enables the installed edition of ScanFix for a web server environment (set to 0 for desktop environment).
		/// </summary>
		[Category("Options")]
		[Browsable(true)]
		[Description("Unlock code #4 for ScanFix 5.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
		public int UnlockCode4
		{
			get { return DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.UnlockCode4; }
			set 
			{ 
				DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.UnlockCode4 = value;
				base.SetValue(ScanFixLicense.UnlockCode4Property, value); }
		}
		#endregion

		#region EvaluationMode DependencyProperty
		/// <summary>EvaluationMode Dependency Property</summary>
		public readonly static DependencyProperty EvaluationModeProperty = DependencyProperty.Register("EvaluationMode", typeof(DorreVik.Workflow.ScanFix5.EvaluationChoice), typeof(ScanFixLicense));

		/// <summary>
		/// Gets or sets the flag that sets ScanFix behavior in evaluation mode.
		/// </summary>
		[Description("Set how ImagXpress will behave when installed on the development machine in evaluation (non-licensed) mode.")]
		[DefaultValue(DorreVik.Workflow.ScanFix5.EvaluationChoice.Watermark)]
		[Category("Options")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public EvaluationChoice EvaluationMode
		{
			get { return DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.EvaluationMode; }
			set 
			{
				// Any value other than TrialDialog is coerced to Watermark. An unrecognised enum
				// value therefore never reaches the singleton or the dependency property.
				if (value != DorreVik.Workflow.ScanFix5.EvaluationChoice.TrialDialog)
				{
					value = DorreVik.Workflow.ScanFix5.EvaluationChoice.Watermark;
				}
				// The coerced value, not the caller's, is stored in both places.
				DorreVik.Workflow.ScanFix5.ScanFixLicensingSingleton.EvaluationMode = value;
				base.SetValue(ScanFixLicense.EvaluationModeProperty, value);  
			}
		}
		#endregion

		#endregion
		#region Activity Designer generated code
		/// <summary>
		/// Method contains activity intialization
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "scanFixLicense";
			base.Description = "Required to set the DorreVik supplied license data.";
		}
		#endregion
	}
}
