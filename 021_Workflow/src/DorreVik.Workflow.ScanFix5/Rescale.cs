using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using SFX = DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// This activity allows the image to be rescaled with the vertical and horizontal axis rescaled independently from each other.
	/// </summary>
	/// <remarks>
	/// Use this activity to rescale an image. This can be used to either increase or decrease the size of the image. The horizontal and vertical axes can be rescaled independently of each other. <see cref="Horizontal" /> specifies the magnification to apply to the horizontal axis. The value must be a positive value, with values between 0 and 1 indicating a reduction, values between 1 and 2 indicating enlargement and no change made to the horizontal size if the magnitude is equal to 1. <see cref="Vertical" /> has the same value ranges and values and behaves identically to <see cref="Horizontal" /> except that it rescales the vertical axis of the image rather than the horizontal.
	/// </remarks>
	/// <example>
	/// <para>1) Enlarge the image by adding 25% to each axis</para>
	/// <code lang="XML">
	/// <![CDATA[
	/// <scanFixAct:rescale x:Name="rescale1" 
	///         Horizontal="1.25"
	///         Vertical="1.25" />
	/// ]]>
	/// </code>
	/// </example>
	[ToolboxItemFilterAttribute("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[Description("This activity allows the image to be rescaled with the vertical and horizontal axis rescaled independently from each other.")]
	[ActivityValidator(typeof(RescaleValidator))]
	public class Rescale : ScanFixInOutActivity
	{
		#region Constructors
		/// <summary>
		/// Rescale constructor
		/// </summary>
		public Rescale()
		{
			// InitializeComponent sets Name and Description before the defaults below are written
			// through the dependency property setters.
			InitializeComponent();

			// The int literal 1 is converted to 1.0 by the property type, so a double is stored
			// and the getter cast succeeds. It also matches DefaultValue(1.0), so the designer
			// treats an untouched value as the default and does not serialize it.
			Horizontal = 1;
			Vertical = 1;
		}
		#endregion

		#region Properties

		#region Horizontal DependencyProperty
		/// <summary>Horizontal Dependency Property</summary>
		public readonly static DependencyProperty HorizontalProperty = DependencyProperty.Register("Horizontal", typeof(System.Double), typeof(Rescale));

		/// <summary>
		/// Gets or sets the horizontal magnification to apply to the image. (Default is 1.)
		/// </summary>
		[DefaultValue(1.0)]
		[Description("The horizontal magnification to apply to the image")]
		[Category("Options")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Double Horizontal
		{
			// The cast assumes a double is stored. The registration uses typeof(Double), and the
			// constructor always sets a value before any read.
			get { return (double)base.GetValue(Rescale.HorizontalProperty); }
			set { base.SetValue(Rescale.HorizontalProperty, value); }
		}
		#endregion

		#region Vertical DependencyProperty
		/// <summary>Vertical Dependency Property</summary>
		public readonly static DependencyProperty VerticalProperty = DependencyProperty.Register("Vertical", typeof(System.Double), typeof(Rescale));

		/// <summary>
		/// Gets or sets the vertical magnification to apply to the image. (Default is 1.)
		/// </summary>
		[Category("Options")]
		[Description("The vertical magnification to apply to the image.")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(1.0)]
		public Double Vertical
		{
			// Like Horizontal, this relies on the constructor having stored a double. Vertical
			// scales the other axis independently.
			get { return (double)base.GetValue(Rescale.VerticalProperty); }
			set { base.SetValue(Rescale.VerticalProperty, value); }
		}
		#endregion

		#endregion
		/// <summary>
		/// Override to perform rescale operation, specified properties are used in the <see cref="DorreVik.WinForms.ScanFix5.ScanFix.Rescale(double, double)" /> call.
		/// This method is called in the <see cref="DorreVik.Workflow.ScanFix5.ScanFixInOutActivity.Execute" /> method.
		/// </summary>
		/// <param name="scanFix" type="DorreVik.WinForms.ScanFix5.ScanFix">
		///    <para>
		///       Instance of <see cref="DorreVik.WinForms.ScanFix5.ScanFix" />. 
		///    </para>
		/// </param>
		/// <remarks>
		///   If applicable, ScanFix ErrorLevelException in method.
		/// </remarks>
		/// <returns>
		/// Either ActivityExecutionStatus.Closed or ActivityExecutionStatus.Canceled. Initial implementation always returns ActivityExecutionStatus.Closed.
		/// </returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override ActivityExecutionStatus DoScanFixOperation(SFX.ScanFix scanFix)
		{
			// The values are passed as set, with no check here. RescaleValidator rejects zero or
			// negative values, but only for parented activities. By the remarks above, 1.25 on
			// both axes adds 25%, so a 1000 x 800 image becomes about 1250 x 1000.
			scanFix.Rescale(Horizontal, Vertical);

			// The returned status comes from the base call. The summary says this is Closed.
			return base.DoScanFixOperation(scanFix);
		}

		#region Activity Designer generated code
		/// <summary>
		/// Method contains activity intialization
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "rescale";
			base.Description = "This activity allows the image to be rescaled with the vertical and horizontal axis rescaled independently from each other.";
		}
		#endregion
	}
}
