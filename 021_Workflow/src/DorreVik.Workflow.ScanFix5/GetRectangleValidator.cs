/*
 * Extends the base validator's checks for GetRectangle placed in a workflow. It rejects a
 * zero-width or zero-height Area and any PadColor other than Black or White, but skips each check
 * when that property is bound.
 */
using System.Drawing;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Windows.Forms;

namespace DorreVik.Workflow.ScanFix5
{
	internal class GetRectangleValidator : ScanFixInActivityValidator
	{
		public GetRectangleValidator()
		{
		}

		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection validationErrors = base.Validate(manager, obj);
			GetRectangle activity = obj as GetRectangle;

			if (activity != null)
			{
				// An activity without a parent gets only the base validator's errors.
				if (activity.Parent != null)
				{
					// A bound Area is only known at run time, so its size can't be checked here.
					bool areaSet = activity.IsBindingSet(GetRectangle.AreaProperty);
					System.Drawing.Rectangle area = activity.Area;
					if (!areaSet)
					{
						// Only exactly zero is reported; the width and height are checked
						// separately, so an empty default adds two errors.
						if (activity.Area.Width == 0)
						{
							validationErrors.Add(new ValidationError("Area's Width must be greater than 0", 100, false, "Area"));
						}
						if (activity.Area.Height == 0)
						{
							validationErrors.Add(new ValidationError("Area's Height must be greater than 0", 100, false, "Area"));
						}
					}

					bool padColorSet = activity.IsBindingSet(GetRectangle.PadColorProperty);
					System.Drawing.Color area2 = activity.PadColor;
					// The color is compared against the named Black and White values. When the
					// property is bound, the check is skipped.
					if (!padColorSet && ((activity.PadColor != Color.Black) && (activity.PadColor != Color.White)))
					{
						validationErrors.Add(new ValidationError("PadColor must be Black or White", 100, false, "PadColor"));
					}
				}
			}

			return validationErrors;
		}
	}
}
