using System;
using System.Drawing;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;

using DorreVik.Workflow.Common;
using DorreVik.WinForms.BarcodeXpress5;

namespace DorreVik.Workflow.BarcodeXpress5
{
	/// <summary>
	/// component used in a workflow to request evaluation or licensed mode when workflow is started.
	/// </summary>
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[Designer(typeof(PegasusActivityDesigner), typeof(IDesigner))]
	[ToolboxBitmap(typeof(BarcodeXpressLicense), "barcode_5_32bit_16.ico")]
	[ActivityValidator(typeof(BarcodeXpressLicenseValidator))]
	public class BarcodeXpressLicense : 
		System.Workflow.ComponentModel.Activity
	{				
		#region "Constructor."

		/// <summary>
		/// initializes a new instance of the <see cref="BarcodeXpressLicense"/> class.
		///</summary>
		public BarcodeXpressLicense()
		{
			// InitializeComponent only sets Name and Description, so running it first leaves the
			// default values assigned below untouched.
			this.InitializeComponent();

			// These assignments go through the property setters, which write to
			// BarcodeXpressLicenseSingleton. Creating any instance therefore resets the shared
			// unlock codes to 0, the evaluation mode to Watermark and the edition to Default.
			this.UnlockCode1 = 0;
            this.UnlockCode2 = 0;
            this.UnlockCode3 = 0;
            this.UnlockCode4 = 0;
			// Keep these values equal to the DefaultValue attributes on the properties so the
			// designer treats an untouched property as its default.
			this.EvaluationMode = EvaluationChoice.Watermark;
            this.LicenseEdition = LicenseChoice.Default;
		}
		#endregion

		#region "Properties."		
		/// <summary>
		/// Identifies the <see cref="BarcodeXpressLicense.UnlockCode1"/> dependency property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty UnlockCode1Property = 
			System.Workflow.ComponentModel.DependencyProperty.Register("UnlockCode1", 
			typeof(System.Int32), typeof(BarcodeXpressLicense));
	
		/// <summary>
		/// An unlock code is used to put the Barcode Xpress component into licensed mode so 
		/// that watermarking is no longer a mode of operation.
		/// </summary>
		/// <value>int</value>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("Barcode Xpress unlock code #1.")]
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.Browsable(true)]
		[DefaultValue(0)]		
		public int UnlockCode1
		{
			get
			{
                // The getter reads the shared singleton, not this activity's dependency property.
                // Every instance therefore reports the most recent value written by any instance.
                return BarcodeXpressLicenseSingleton.UnlockCode1;
			}
			set
			{
                // Both stores are written. The singleton is what the getter and other readers see,
                // and SetValue also keeps the value on this activity.
                BarcodeXpressLicenseSingleton.UnlockCode1 = value;
                this.SetValue(UnlockCode1Property, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="BarcodeXpressLicense.UnlockCode2"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty UnlockCode2Property = 
			System.Workflow.ComponentModel.DependencyProperty.Register("UnlockCode2", 
			typeof(System.Int32), typeof(BarcodeXpressLicense));
	
		/// <summary>
		/// An unlock code is used to put the Barcode Xpress component into licensed mode so 
		/// that watermarking is no longer a mode of operation.
		/// </summary>
		/// <value>int</value>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
        [System.ComponentModel.Description("Barcode Xpress unlock code #2.")]
        [System.ComponentModel.Category("Options")]
		[System.ComponentModel.Browsable(true)]
		public int UnlockCode2
		{
			get
			{
                // As with UnlockCode1, this reads the shared value, so the last writer among all
                // instances wins.
                return BarcodeXpressLicenseSingleton.UnlockCode2;
			}
			set
			{
                // Updates the shared value first, then this activity's own copy. The copy stops
                // matching once another instance changes the singleton.
                BarcodeXpressLicenseSingleton.UnlockCode2 = value;
                this.SetValue(UnlockCode2Property, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="BarcodeXpressLicense.UnlockCode3"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty UnlockCode3Property = 
			System.Workflow.ComponentModel.DependencyProperty.Register("UnlockCode3", 
			typeof(System.Int32), typeof(BarcodeXpressLicense));
	
		/// <summary>
		/// An unlock code is used to put the Barcode Xpress component into licensed mode so 
		/// that watermarking is no longer a mode of operation.
		/// </summary>
		/// <value>int</value>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
        [System.ComponentModel.Description("Barcode Xpress unlock code #3.")]
        [System.ComponentModel.Category("Options")]
		[System.ComponentModel.Browsable(true)]	
		public int UnlockCode3
		{
			get
			{
                // Shared value; another instance's setter changes what this returns.
                return BarcodeXpressLicenseSingleton.UnlockCode3;
			}
			set
			{
                BarcodeXpressLicenseSingleton.UnlockCode3 = value;
                this.SetValue(UnlockCode3Property, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="BarcodeXpressLicense.UnlockCode4"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty UnlockCode4Property = 
			System.Workflow.ComponentModel.DependencyProperty.Register("UnlockCode4", 
			typeof(System.Int32), typeof(BarcodeXpressLicense));
	
		/// <summary>
		/// An unlock code is used to put the Barcode Xpress component into licensed mode so 
		/// that watermarking is no longer a mode of operation.
		/// </summary>
		/// <value>int</value>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
        [System.ComponentModel.Description("Barcode Xpress unlock code #4.")]
        [System.ComponentModel.Category("Options")]
		[System.ComponentModel.Browsable(true)]	
		public int UnlockCode4
		{
			get
			{
                // Shared value; another instance's setter changes what this returns.
                return BarcodeXpressLicenseSingleton.UnlockCode4;
			}
			set
			{
                BarcodeXpressLicenseSingleton.UnlockCode4 = value;
                this.SetValue(UnlockCode4Property, value);
			}
		}
		/// <summary>
		/// Identifies the <see cref="BarcodeXpressLicense.EvaluationMode"/> dependency 
		/// property.
		/// </summary>
		public static readonly DependencyProperty EvaluationModeProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EvaluationMode", 
			typeof(EvaluationChoice), typeof(BarcodeXpressLicense));
	
		/// <summary>
		/// Indicates the way in which this component is limited in evaluation mode.
		/// </summary>
		/// <value>EvaluationChoice</value>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		[DefaultValue(EvaluationChoice.Watermark)]
        [System.ComponentModel.Description("Indicates the way in which this component is limited in evaluation mode.")]
        [System.ComponentModel.Category("Options")]
		[System.ComponentModel.Browsable(true)]	
		public EvaluationChoice EvaluationMode
		{
			get
			{
                // The evaluation mode is also held in the singleton, so it is one setting for
                // every instance rather than one per activity.
                return BarcodeXpressLicenseSingleton.EvaluationMode;
			}
			set
			{
                BarcodeXpressLicenseSingleton.EvaluationMode = value;
                this.SetValue(EvaluationModeProperty, value);
			}
		}
		/// <summary>
		/// Identifies the <see cref="BarcodeXpressLicense.LicenseEdition"/> dependency 
		/// property.
		/// </summary>
		public static readonly DependencyProperty LicenseEditionProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("LicenseEdition", 
			typeof(LicenseChoice), typeof(BarcodeXpressLicense));
	
		/// <summary>
		/// Indicates the License Edition for the component..
		/// </summary>
		/// <value>LicenseChoice</value>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		[DefaultValue(LicenseChoice.Default)]
        [System.ComponentModel.Description("Indicates the License Edition for the component..")]
        [System.ComponentModel.Category("Options")]
		[System.ComponentModel.Browsable(true)]	
		public LicenseChoice LicenseEdition
		{
			get
			{
                // The edition is held in the singleton as well; the last instance to set it
                // determines what all instances return.
                return BarcodeXpressLicenseSingleton.LicenseEdition;
			}
			set
			{
                BarcodeXpressLicenseSingleton.LicenseEdition = value;
                this.SetValue(LicenseEditionProperty, value);
			}
		}		
		#endregion
	
		#region "Component Designer generated code."
        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over this designer-maintained method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
		private void InitializeComponent()
		{
			this.Name = "barcodeXpressLicense";
            this.Description = "Required to set the DorreVik supplied license data.";
		}
		#endregion
	}
}
