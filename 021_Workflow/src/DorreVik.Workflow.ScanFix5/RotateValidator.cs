using System.Drawing;
using System.Workflow.ComponentModel.Compiler;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Validator class for <see cref="Rotate" />.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	class RotateValidator : ScanFixInActivityValidator
	{
		
		/// <summary>
		/// RotateValidator constructor
		/// </summary>
		public RotateValidator() : base()
		{ }

		/// <summary>
		/// Overridden <see cref="ActivityValidator.Validate" />.
		/// </summary>
		/// <param name="manager"><see cref="ValidationManager" /></param>
		/// <param name="obj"><see cref="Activity" /></param>
		/// <returns></returns>
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			// Base validation runs first, so its errors lead the collection.
			ValidationErrorCollection valErrs = base.Validate(manager, obj);
			Rotate activity = obj as Rotate;
			if (activity != null)
			{
				// The checks apply only to activities placed inside a parent.
				if (activity.Parent != null)
				{
					// do some checks
					if (! ((activity.PadColor == Color.Black) || (activity.PadColor == Color.White)))
					{
						// Color's == operator compares known-colour identity, not just ARGB. A
						// white built with Color.FromArgb(255, 255, 255) is not equal to
						// Color.White and also lands here.
						valErrs.Add(new ValidationError("PadColor must be Black or White", ScanFixValErrs.PropertyIsValueErr, false, "PadColor"));
					}

					// Only negative angles are rejected. Zero and any positive angle pass.
					if (activity.RotateAngle < 0)
					{
						valErrs.Add(new ValidationError("RotateAngle cannot be less than 0.0", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "RotateAngle"));
					}

				}
			}

			return valErrs;
		}
	}
}
