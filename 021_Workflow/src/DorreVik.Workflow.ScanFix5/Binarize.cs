/*
 * Binarizes the input image through the ScanFix engine as a workflow activity. Its four dependency
 * properties start from the defaults of a fresh BinarizeOptions, and they can be set or bound in
 * the designer. BinarizeValidator range-checks them. At run time the inherited Execute loads the
 * image and calls DoScanFixOperation, which copies the properties into the options object and runs
 * the engine's Binarize. Execute then reads the result back as OutputImage.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	[ActivityValidator(typeof(BinarizeValidator))]
	[Description("Operates on 1-bit, 8-bit and 24-bit input image creating an enhanced 1-bit output image of the same dimensions, using the settings provided by the caller.")]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	public class Binarize : ScanFixInOutActivity
	{
		/// <summary>
		/// This field is not serialized, so an activity restored from a serialized workflow can
		/// hold null here. DoScanFixOperation recreates it in that case.
		/// </summary>
		[NonSerialized]
		private DorreVik.WinForms.ScanFix5.BinarizeOptions options = new BinarizeOptions();

		#region SETTING PROPERTY VALUE DEFAULTS

		public Binarize()
		{
			// InitializeComponent sets the name and description first. The assignments that follow
			// seed each property from a fresh BinarizeOptions, so a new activity starts with the
			// engine's own defaults.
			InitializeComponent();

			// initialize with the default values
			this.HighThreshold = this.options.HighThreshold;
			this.LceFactor = this.options.LceFactor;
			this.LowThreshold = this.options.LowThreshold;
			this.PreBlurType = this.options.PreBlurType;
		}

		#endregion

		#region PROPERTY DECLARATIONS

		/// <summary>
		/// BinarizeValidator requires this to lie between LowThreshold and 255.
		/// </summary>
		public static readonly DependencyProperty HighThresholdProperty =
			DependencyProperty.Register("HighThreshold", typeof(int), typeof(Binarize));
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
		[Description("HighThreshold")]
		[Category("Options")]
		[Browsable(true)]
		public int HighThreshold
		{
			get { return (int)GetValue(Binarize.HighThresholdProperty); }
			set { SetValue(Binarize.HighThresholdProperty, value); }
		}

		/// <summary>
		/// BinarizeValidator rejects values outside 0 to 255.
		/// </summary>
		public static readonly DependencyProperty LceFactorProperty =
			DependencyProperty.Register("LceFactor", typeof(int), typeof(Binarize));
		[Browsable(true)]
		[Category("Options")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
		[Description("Controls the sensitivity of local contrast enhancement to faint features.")]
		public int LceFactor
		{
			get { return (int)GetValue(Binarize.LceFactorProperty); }
			set { SetValue(Binarize.LceFactorProperty, value); }
		}

		/// <summary>
		/// BinarizeValidator requires this to be within 0 to 255 and no greater than HighThreshold.
		/// </summary>
		public static readonly DependencyProperty LowThresholdProperty =
			DependencyProperty.Register("LowThreshold", typeof(int), typeof(Binarize));
		[Category("Options")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(0)]
		[Browsable(true)]
		[Description("Gets and sets the value which controls the background sensitivity.")]
		public int LowThreshold
		{
			get { return (int)GetValue(Binarize.LowThresholdProperty); }
			set { SetValue(Binarize.LowThresholdProperty, value); }
		}

		public static readonly DependencyProperty PreBlurTypeProperty =
			DependencyProperty.Register("PreBlurType", typeof(BinarizeBlur), typeof(Binarize));
		[Browsable(true)]
		[Category("Options")]
		[Description("Gets and sets the value which controls the type of blur to apply to the image.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(BinarizeBlur.None)]
		public BinarizeBlur PreBlurType
		{
			get { return (BinarizeBlur)GetValue(Binarize.PreBlurTypeProperty); }
			set { SetValue(Binarize.PreBlurTypeProperty, value); }
		}

		#endregion

		#region SCANFIXOPERATION ABSTRACT

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected internal override System.Workflow.ComponentModel.ActivityExecutionStatus DoScanFixOperation(DorreVik.WinForms.ScanFix5.ScanFix scanFix)
		{
			// Covers the deserialized case, where the field initializer never ran.
			if (this.options == null)
			{
				this.options = new DorreVik.WinForms.ScanFix5.BinarizeOptions();
			}

			// The values are copied at execution time rather than in the constructor, so values
			// changed later or supplied by bindings reach the engine.
			this.options.HighThreshold = this.HighThreshold;
			this.options.LceFactor = this.LceFactor;
			this.options.LowThreshold = this.LowThreshold;
			this.options.PreBlurType = this.PreBlurType;

			// The engine works on the image that Execute already loaded. The base call only
			// returns Closed, and Execute then collects the result with ToImage.
			scanFix.Binarize(this.options);
			return base.DoScanFixOperation(scanFix);
		}

		#endregion

		private void InitializeComponent()
		{
			this.Name = "binarize";
			this.Description = "Operates on 1-bit, 8-bit and 24-bit input image creating an enhanced 1-bit output image of the same dimensions, using the settings provided by the caller.";
		}
	}
}
