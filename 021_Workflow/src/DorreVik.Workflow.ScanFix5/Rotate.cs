using System;
using System.ComponentModel;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using SFX = DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Rotate image by the given angle.
	/// </summary>
	/// <remarks>
	/// This activity rotates the image about its center by the number of degrees specified in <see cref="RotateAngle" />. Any area of the image that becomes empty after the rotation is filled with the color specified in <see cref="PadColor" />. If the image is rotated 90 or 270 degrees and its size is not square then rather than rotating the image the size of the image is created by taking the width and height and swapping them. This is much faster than actually rotating the image. It needs to be done because images cannot be resized. Note that all of the image information is retained in this process because rotating the image by 90 or 270 degrees results in axis swapping (the height and width of the image are exchanged).
	/// </remarks>
	/// <example>
	/// <para>1) Rotate the image 90 degrees</para>
	/// <code lang="XML">
	/// <![CDATA[
	/// <scanFixAct:rotate x:Name="rotate1" 
	///         PadColor="White"
	///         RotateAngle="90.0" />
	/// ]]>
	/// </code>
	/// </example>
	[ToolboxItemFilterAttribute("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[Description("Rotate image by the given angle.")]
	[ActivityValidator(typeof(RotateValidator))]
	public class Rotate : ScanFixInOutActivity
	{
		#region Constructors
		/// <summary>
		/// Rotate constructor
		/// </summary>
		public Rotate()
		{
			// Name and Description are set first, then the defaults below go through the
			// dependency property setters.
			InitializeComponent();

			// White matches DefaultValue "White". White and Black are the only colours
			// RotateValidator accepts.
			PadColor = Color.White;
			// The int 0 is stored as 0.0 through the double property, which keeps the getter cast
			// valid.
			RotateAngle = 0;
		}
		#endregion

		#region Properties

		#region PadColor DependencyProperty
		/// <summary>PadColor Dependency Property</summary>
		public readonly static DependencyProperty PadColorProperty = DependencyProperty.Register("PadColor", typeof(System.Drawing.Color), typeof(Rotate));

		/// <summary>
		/// Gets or sets the color to use for new pixels if necessary, when image is rotated by odd number of degrees. Valid values are Color.Black or Color.White.
		/// </summary>
		[Description("The color used for new pixels if necessary. ")]
		[Category("Options")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(typeof(System.Drawing.Color), "White")]
		public Color PadColor
		{
			// The cast assumes a Color is stored. The constructor always stores one before any
			// read.
			get { return (System.Drawing.Color)base.GetValue(Rotate.PadColorProperty); }
			set { base.SetValue(Rotate.PadColorProperty, value); }
		}
		#endregion

		#region RotateAngle DependencyProperty
		/// <summary>RotateAngle Dependency Property</summary>
		public readonly static DependencyProperty RotateAngleProperty = DependencyProperty.Register("RotateAngle", typeof(System.Double), typeof(Rotate));

		/// <summary>
		/// Gets or sets the RotateAngle value, the angle to rotate the image.
		/// </summary>
		[DefaultValue(0.0)]
		[Category("Options")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The angle to rotate the image (measured in degrees).")]
		public Double RotateAngle
		{
			// The angle is in degrees. The validator sets no upper bound, so 450 passes as well as
			// 90.
			get { return (double)base.GetValue(Rotate.RotateAngleProperty); }
			set { base.SetValue(Rotate.RotateAngleProperty, value); }
		}
		#endregion

		#endregion
		/// <summary>
		/// Override to perform rotate operation, specified properties are used
		/// in the <see cref="DorreVik.WinForms.ScanFix5.ScanFix.Rotate(double,System.Drawing.Color)" /> call.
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
		/// Either ActivityExecutionStatus.Closed or ActivityExecutionStatus.Canceled. Initial
		/// implementation always returns ActivityExecutionStatus.Closed.
		/// </returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override ActivityExecutionStatus DoScanFixOperation(SFX.ScanFix scanFix)
		{
			// The angle and colour are passed exactly as set. RotateValidator limits PadColor to
			// Black or White and rejects negative angles, but only when the activity has a parent.
			scanFix.Rotate(RotateAngle, PadColor);

			// The returned status comes from the base call.
			return base.DoScanFixOperation(scanFix);
		}

		#region Activity Designer generated code
		/// <summary>
		/// Method contains activity intialization
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "rotate";
			base.Description = "Rotate image by the given angle.";
		}
		#endregion
	}
}
