/*
 * Wraps the ScanFix call that cuts a rectangular area out of the image as a workflow activity.
 * Area, pad color and the padding flag are dependency properties, so they can be set in the
 * designer or bound. At execution the current values are passed straight to ScanFix, and then the
 * base operation runs. GetRectangleValidator requires a non-empty area and a black or white pad
 * color unless those properties are bound.
 */
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Windows.Forms;
using DorreVik.WinForms.ScanFix5;
using System.Diagnostics;


namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Creates new image from rectangular area of input image.
	/// </summary>
	[Description("Creates new image from rectangular area of input image.")]
	[System.Workflow.ComponentModel.Compiler.ActivityValidator(typeof(GetRectangleValidator))]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	public class GetRectangle : ScanFixInOutActivity
	{
		#region Dependency Properties

		/// <summary>
		/// Decides what happens when Area reaches past the image: padding with PadColor, or an
		/// error.
		/// </summary>
		public static readonly DependencyProperty AllowPaddingProperty = DependencyProperty.Register("AllowPadding", typeof(bool), typeof(GetRectangle));

		/// <summary>
		/// Flag indicating whether padding or an error occurs if the 'area' is outside of the image bounds.
		/// </summary>
		[Category("Options")]
		[DefaultValue(true)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Flag indicating whether padding or an error occurs if the 'area' is outside of the image bounds.")]
		public bool AllowPadding
		{
			get { return ((bool)(base.GetValue(GetRectangle.AllowPaddingProperty))); }
			set { base.SetValue(GetRectangle.AllowPaddingProperty, value); }
		}

		/// <summary>
		/// Defaults to an empty rectangle. The validator rejects zero width or height unless a
		/// binding supplies the value.
		/// </summary>
		public static readonly DependencyProperty AreaProperty = DependencyProperty.Register("Area", typeof(System.Drawing.Rectangle), typeof(GetRectangle));

		/// <summary>
		/// The rectangular area which specifies the location to examine for blankness on an image.
		/// </summary>
		[Category("Options")]
		[DefaultValue(typeof(System.Drawing.Rectangle), "0,0,0,0")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The rectangular area which specifies the location to examine for blankness on an image.")]
		public System.Drawing.Rectangle Area
		{
			get { return ((System.Drawing.Rectangle)(base.GetValue(GetRectangle.AreaProperty))); }
			set { base.SetValue(GetRectangle.AreaProperty, value); }
		}

		/// <summary>
		/// Unless bound, the validator accepts only Black or White here.
		/// </summary>
		public static readonly DependencyProperty PadColorProperty = DependencyProperty.Register("PadColor", typeof(System.Drawing.Color), typeof(GetRectangle));

		/// <summary>
		/// The color used for new pixels if necessary. 
		/// </summary>
		[Category("Options")]
		[DefaultValue(typeof(System.Drawing.Color), "White")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The color used for new pixels if necessary. ")]
		public System.Drawing.Color PadColor
		{
			get { return ((System.Drawing.Color)(base.GetValue(GetRectangle.PadColorProperty))); }
			set { base.SetValue(GetRectangle.PadColorProperty, value); }
		}
		#endregion

		public GetRectangle()
		{
			// The defaults below match the DefaultValue attributes, so the designer sees an
			// untouched activity as unchanged. CopyMeta is turned off for this activity.
			InitializeComponent();
			CopyMeta = false;
			Area = new System.Drawing.Rectangle(0, 0, 0, 0);
			PadColor = System.Drawing.Color.White;
			AllowPadding = true;
		}

		#region Overriden
		[EditorBrowsable(EditorBrowsableState.Never)]  // lets only show overrides that developer should actually override
		protected internal override System.Workflow.ComponentModel.ActivityExecutionStatus DoScanFixOperation(DorreVik.WinForms.ScanFix5.ScanFix scanFix)
		{
			// The values are read at execution time, so any bound values are resolved by now. The
			// result image replaces the input before the base operation runs.
			scanFix.GetRectangle(Area, PadColor, AllowPadding);
			return base.DoScanFixOperation(scanFix);
		}
		#endregion

		[DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "getRectangle";
			this.Description = "Creates new image from rectangular area of input image.";
		}
	}
}
