/*
 * Exposes the ScanFix character-smoothing operation as a workflow activity with a single integer
 * Amount. At run time DoScanFixOperation passes Amount to ScanFix.SmoothObjects and returns the
 * base class's status. SmoothObjectsValidator adds a check on Amount to the errors from the base
 * validator.
 */
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	[ToolboxItemFilterAttribute("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow), ActivityValidator(typeof(SmoothObjectsValidator)), Description("This activity smoothes the edges of characters.")]
	public class SmoothObjects : ScanFixInOutActivity
	{
		public static readonly DependencyProperty AmountProperty = DependencyProperty.Register("Amount", typeof(int), typeof(SmoothObjects));

		public SmoothObjects()
		{
			this.InitializeComponent();
			// Three matches the DefaultValue attribute, so an unchanged Amount is left out of
			// serialized markup.
			this.Amount = 3;
		}

		[Category("Options"), DefaultValue(3), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), Description("The size limit of pits and bumps to smooth in the image.")]
		public int Amount
		{
			get
			{
				return (int)this.GetValue(SmoothObjects.AmountProperty);
			}
			set
			{
				this.SetValue(SmoothObjects.AmountProperty, value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override ActivityExecutionStatus DoScanFixOperation(ScanFix scanFix)
		{
			// Amount is passed as set, and the non-negative rule lives in SmoothObjectsValidator.
			scanFix.SmoothObjects(this.Amount);
			return base.DoScanFixOperation(scanFix);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "smoothObjects";
			base.Description = "This activity smoothes the edges of characters.";
		}
	}

	internal class SmoothObjectsValidator : ScanFixInActivityValidator
	{
		public SmoothObjectsValidator()
		{
		}

		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection validationErrors = base.Validate(manager, obj);
			SmoothObjects activity = obj as SmoothObjects;
			// All three conditions must hold, so an object that is not SmoothObjects or an
			// activity without a parent adds nothing. Zero passes because only values below 0 are
			// errors.
			if (activity != null && activity.Parent != null && activity.Amount < 0)
			{
				validationErrors.Add(new ValidationError("Amount cannot be less than 0", 100, false, "Amount"));
			}
			return validationErrors;
		}
	}
}
