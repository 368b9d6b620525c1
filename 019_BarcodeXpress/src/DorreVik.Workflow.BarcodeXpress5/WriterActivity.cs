using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

namespace DorreVik.Workflow.BarcodeXpress5
{
	using WinForms = DorreVik.WinForms.BarcodeXpress5;

	#region WriterActivity

	/// <summary>
	/// base of the barcode writer activities: the barcode to write and the image it is written to
	/// </summary>
	[Designer(typeof(Common.PegasusActivityDesigner), typeof(IDesigner))]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Prevent)]
	[ToolboxBitmap(typeof(WriterActivity), "barcode_5_32bit_16.ico")]
	public class WriterActivity : BarcodeBaseActivity
	{
		/// <summary>
		/// DefaultValue attributes only tell the designer which value counts as unchanged; they set
		/// nothing. These assignments give a new activity the values those attributes name (true,
		/// 10, 10, 3). Change both together, or a new activity gets serialized as changed.
		/// </summary>
		public WriterActivity()
		{
			InitializeComponent();
			this.AutoSize = true;
			this.HorizontalWhiteSpace = 10;
			this.VerticalWhiteSpace = 10;
			this.MinimumBarWidth = 3;
		}

		#region properties

		/// <summary>
		/// AdjustBarWidth -- type bool
		/// </summary>
		public static readonly DependencyProperty AdjustBarWidthProperty = DependencyProperty.Register(
			"AdjustBarWidth", typeof(bool), typeof(WriterActivity));

		/// <summary>
		/// Its description says it only has effect with AutoSize off.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Make the bars as wide as Width and Height allow (AutoSize off)")]
		[DefaultValue(false)]
		[Category("Options")]
		[Browsable(true)]
		public bool AdjustBarWidth
		{
			get { return (bool)this.GetValue(AdjustBarWidthProperty); }
			set { this.SetValue(AdjustBarWidthProperty, value); }
		}

		/// <summary>
		/// AutoSize -- type bool
		/// </summary>
		public static readonly DependencyProperty AutoSizeProperty = DependencyProperty.Register(
			"AutoSize", typeof(bool), typeof(WriterActivity));

		/// <summary>
		/// With this on, Width and Height describe no image size. The description says the image is
		/// sized to the barcode.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Size the image to the barcode instead of Width and Height")]
		[DefaultValue(true)]
		[Category("Options")]
		[Browsable(true)]
		public bool AutoSize
		{
			get { return (bool)this.GetValue(AutoSizeProperty); }
			set { this.SetValue(AutoSizeProperty, value); }
		}

		/// <summary>
		/// UseBarcodeData -- type bool
		/// </summary>
		public static readonly DependencyProperty UseBarcodeDataProperty = DependencyProperty.Register(
			"UseBarcodeData", typeof(bool), typeof(WriterActivity));

		/// <summary>
		/// Decides which of BarcodeValue and BarcodeData a writer uses. The other is ignored, and
		/// the validator does not check it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Write BarcodeData instead of BarcodeValue")]
		[DefaultValue(false)]
		[Category("Options")]
		[Browsable(true)]
		public bool UseBarcodeData
		{
			get { return (bool)this.GetValue(UseBarcodeDataProperty); }
			set { this.SetValue(UseBarcodeDataProperty, value); }
		}

		/// <summary>
		/// BarcodeValue -- type string
		/// </summary>
		public static readonly DependencyProperty BarcodeValueProperty = DependencyProperty.Register(
			"BarcodeValue", typeof(string), typeof(WriterActivity));

		/// <summary>
		/// No DefaultValue, so the designer always treats a set value as changed. Null and empty
		/// count as unset in validation unless the property is bound.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The text to write as a barcode")]
		[Category("Options")]
		[Browsable(true)]
		public string BarcodeValue
		{
			get { return (string)this.GetValue(BarcodeValueProperty); }
			set { this.SetValue(BarcodeValueProperty, value); }
		}

		/// <summary>
		/// BarcodeData -- type byte[]
		/// </summary>
		public static readonly DependencyProperty BarcodeDataProperty = DependencyProperty.Register(
			"BarcodeData", typeof(byte[]), typeof(WriterActivity));

		/// <summary>
		/// Validation treats null and a zero-length array alike as unset when UseBarcodeData is on.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The data to write as a barcode when UseBarcodeData is set")]
		[Category("Options")]
		[Browsable(true)]
		public byte[] BarcodeData
		{
			get { return (byte[])this.GetValue(BarcodeDataProperty); }
			set { this.SetValue(BarcodeDataProperty, value); }
		}

		/// <summary>
		/// Width -- type int
		/// </summary>
		public static readonly DependencyProperty WidthProperty = DependencyProperty.Register(
			"Width", typeof(int), typeof(WriterActivity));

		/// <summary>
		/// 0 is the default. Its description says it only applies with AutoSize off.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Width of the image in pixels when AutoSize is off")]
		[DefaultValue(0)]
		[Category("Options")]
		[Browsable(true)]
		public int Width
		{
			get { return (int)this.GetValue(WidthProperty); }
			set { this.SetValue(WidthProperty, value); }
		}

		/// <summary>
		/// Height -- type int
		/// </summary>
		public static readonly DependencyProperty HeightProperty = DependencyProperty.Register(
			"Height", typeof(int), typeof(WriterActivity));

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Height of the image in pixels when AutoSize is off")]
		[DefaultValue(0)]
		[Category("Options")]
		[Browsable(true)]
		public int Height
		{
			get { return (int)this.GetValue(HeightProperty); }
			set { this.SetValue(HeightProperty, value); }
		}

		/// <summary>
		/// HorizontalWhiteSpace -- type int
		/// </summary>
		public static readonly DependencyProperty HorizontalWhiteSpaceProperty = DependencyProperty.Register(
			"HorizontalWhiteSpace", typeof(int), typeof(WriterActivity));

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("White space left and right of the barcode in pixels")]
		[DefaultValue(10)]
		[Category("Options")]
		[Browsable(true)]
		public int HorizontalWhiteSpace
		{
			get { return (int)this.GetValue(HorizontalWhiteSpaceProperty); }
			set { this.SetValue(HorizontalWhiteSpaceProperty, value); }
		}

		/// <summary>
		/// VerticalWhiteSpace -- type int
		/// </summary>
		public static readonly DependencyProperty VerticalWhiteSpaceProperty = DependencyProperty.Register(
			"VerticalWhiteSpace", typeof(int), typeof(WriterActivity));

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("White space above and below the barcode in pixels")]
		[DefaultValue(10)]
		[Category("Options")]
		[Browsable(true)]
		public int VerticalWhiteSpace
		{
			get { return (int)this.GetValue(VerticalWhiteSpaceProperty); }
			set { this.SetValue(VerticalWhiteSpaceProperty, value); }
		}

		/// <summary>
		/// MinimumBarWidth -- type int
		/// </summary>
		public static readonly DependencyProperty MinimumBarWidthProperty = DependencyProperty.Register(
			"MinimumBarWidth", typeof(int), typeof(WriterActivity));

		/// <summary>
		/// A writer may pass this one value to more than one component setting. The DataMatrix
		/// writer uses it for both bar width and bar height.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Smallest bar width in pixels")]
		[DefaultValue(3)]
		[Category("Options")]
		[Browsable(true)]
		public int MinimumBarWidth
		{
			get { return (int)this.GetValue(MinimumBarWidthProperty); }
			set { this.SetValue(MinimumBarWidthProperty, value); }
		}

		/// <summary>
		/// OutputImage -- type Image
		/// </summary>
		public static readonly DependencyProperty OutputImageProperty = DependencyProperty.Register(
			"OutputImage", typeof(Image), typeof(WriterActivity));

		/// <summary>
		/// Filled in by DoBarcodeWriter. A value set before execution is replaced when a derived
		/// writer creates its bitmap.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The barcode image created")]
		[Category("Images")]
		[Browsable(true)]
		public Image OutputImage
		{
			get { return (Image)this.GetValue(OutputImageProperty); }
			set { this.SetValue(OutputImageProperty, value); }
		}

		/// <summary>
		/// BarWidth -- type int
		/// </summary>
		public static readonly DependencyProperty BarWidthProperty = DependencyProperty.Register(
			"BarWidth", typeof(int), typeof(WriterActivity));

		/// <summary>
		/// This property and the two after it are outputs. A derived writer overwrites them from
		/// the component after the barcode is created.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The bar width in pixels of the barcode created")]
		[DefaultValue(0)]
		[Category("Output")]
		[Browsable(true)]
		public int BarWidth
		{
			get { return (int)this.GetValue(BarWidthProperty); }
			set { this.SetValue(BarWidthProperty, value); }
		}

		/// <summary>
		/// RequiredWidth -- type int
		/// </summary>
		public static readonly DependencyProperty RequiredWidthProperty = DependencyProperty.Register(
			"RequiredWidth", typeof(int), typeof(WriterActivity));

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The width in pixels the barcode created requires")]
		[DefaultValue(0)]
		[Category("Output")]
		[Browsable(true)]
		public int RequiredWidth
		{
			get { return (int)this.GetValue(RequiredWidthProperty); }
			set { this.SetValue(RequiredWidthProperty, value); }
		}

		/// <summary>
		/// RequiredHeight -- type int
		/// </summary>
		public static readonly DependencyProperty RequiredHeightProperty = DependencyProperty.Register(
			"RequiredHeight", typeof(int), typeof(WriterActivity));

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The height in pixels the barcode created requires")]
		[DefaultValue(0)]
		[Category("Output")]
		[Browsable(true)]
		public int RequiredHeight
		{
			get { return (int)this.GetValue(RequiredHeightProperty); }
			set { this.SetValue(RequiredHeightProperty, value); }
		}

		#endregion //properties

		/// <summary>
		/// A new component is made for each execution and disposed when the block ends. Nothing
		/// from one run's component carries into the next.
		/// </summary>
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			using (WinForms.BarcodeXpress barcode = new WinForms.BarcodeXpress())
			{
				// Shared setup runs first, so DoBarcodeWriter always receives a component that
				// BasicControlSetup has already handled.
				BasicControlSetup(barcode);
				DoBarcodeWriter(barcode);
			}
			// Completes synchronously. An exception from setup or writing leaves Execute before
			// this line, so the activity never reports Closed after a failed write.
			return ActivityExecutionStatus.Closed;
		}

		/// <summary>
		/// derived classes create their own barcode writer and write to the in/out image
		/// </summary>
		/// <param name="barcode">The initialized barcode object to be written</param>
		internal virtual void DoBarcodeWriter(WinForms.BarcodeXpress barcode)
		{
		}

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "writerActivity";
		}
	}

	#endregion //WriterActivity

	#region Activity Validator

	/// <summary>
	/// reports a DataMatrix writer without the value or data it is to write
	/// </summary>
	class WriterDataMatrixBarcodeValidator : BarcodeBaseActivityValidator
	{
		/// <summary>
		/// Checks only the input the writer will use: BarcodeValue when UseBarcodeData is off,
		/// BarcodeData when on. A bound property passes because its value is only known at run
		/// time.
		/// </summary>
		public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
		{
			ValidationErrorCollection errors = base.Validate(manager, obj);
			WriterDataMatrixBarcode writer = obj as WriterDataMatrixBarcode;
			// Only a writer placed in a workflow is checked. A parentless one reports no errors.
			if ((writer != null) && (writer.Parent != null))
			{
				if (!writer.UseBarcodeData && String.IsNullOrEmpty(writer.BarcodeValue)
					&& !writer.IsBindingSet(WriterActivity.BarcodeValueProperty))
				{
					errors.Add(ValidationError.GetNotSetValidationError("BarcodeValue"));
				}
				if (writer.UseBarcodeData && (writer.BarcodeData == null || writer.BarcodeData.Length == 0)
					&& !writer.IsBindingSet(WriterActivity.BarcodeDataProperty))
				{
					errors.Add(ValidationError.GetNotSetValidationError("BarcodeData"));
				}
			}
			return errors;
		}
	}

	#endregion
}
