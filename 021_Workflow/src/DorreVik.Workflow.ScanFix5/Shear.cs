/*
 * Wraps the ScanFix shear operation as a workflow activity whose angle and pad color are
 * dependency properties, and checks them at validation time. When the workflow runs,
 * DoScanFixOperation passes both values to ScanFix.Shear and then hands back whatever status the
 * base class returns. ShearValidator starts from the base validator's errors and adds its own
 * checks for activities placed inside a parent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ScanFix5;


namespace DorreVik.Workflow.ScanFix5
{
	[ToolboxItemFilterAttribute("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow), ActivityValidator(typeof(ShearValidator)), Description("Shear the image by the given amount.")]
	public class Shear : ScanFixInOutActivity
	{
		public static readonly DependencyProperty PadColorProperty = DependencyProperty.Register("PadColor", typeof(Color), typeof(Shear));
		public static readonly DependencyProperty ShearAngleProperty = DependencyProperty.Register("ShearAngle", typeof(double), typeof(Shear));

		/// <summary>
		/// These defaults match the DefaultValue attributes below, so the designer treats untouched
		/// values as defaults and does not serialize them.
		/// </summary>
		public Shear()
		{
			this.InitializeComponent();
			this.PadColor = Color.White;
			this.ShearAngle = 0.0;
		}

		[Category("Options"), DefaultValue(typeof(Color), "White"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), Description("The color used for new pixels if necessary. ")]
		public Color PadColor
		{
			get
			{
				return (Color)this.GetValue(Shear.PadColorProperty);
			}
			set
			{
				this.SetValue(Shear.PadColorProperty, value);
			}
		}

		[Category("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(0.0), Browsable(true), Description("The angle to Shear the image (measured in degrees).")]
		public double ShearAngle
		{
			get
			{
				return (double)this.GetValue(Shear.ShearAngleProperty);
			}
			set
			{
				this.SetValue(Shear.ShearAngleProperty, value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
		{
			// The shear is applied first, and the status returned is whatever the base
			// implementation returns.
			scanFix.Shear(this.ShearAngle, this.PadColor);
			return base.DoScanFixOperation(scanFix);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "shear";
			base.Description = "Shear the image by the given amount.";
		}
	}

	internal class ShearValidator : ScanFixInActivityValidator
	{
		public ShearValidator()
		{
		}

		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
		    ValidationErrorCollection validationErrors = base.Validate(manager, obj);
		    Shear activity = obj as Shear;
		    // Checks run only for an activity that has a parent, so a standalone activity
		    // definition is not flagged.
		    if (activity != null && activity.Parent != null) 
		    {
		        // Color equality also compares the known-color state, so a white built from ARGB
		        // values is rejected.
		        if (activity.PadColor != Color.Black && activity.PadColor != Color.White) 
		        {
		            validationErrors.Add(new ValidationError("PadColor must be Black or White", 102, false, "PadColor"));
		        }
		        // Zero is allowed, and only negative angles are errors.
		        if (activity.ShearAngle < 0.0)
		        {
		            validationErrors.Add(new ValidationError("ShearAngle cannot be less than 0.0", 100, false, "ShearAngle"));
		        }
		    }
		    return validationErrors;
		}
	}
}
