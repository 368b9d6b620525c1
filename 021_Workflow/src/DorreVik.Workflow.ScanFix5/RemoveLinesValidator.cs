/*
 * Checks a RemoveLines activity's numeric settings during workflow validation. It adds one error
 * for each property that fails, after any errors from the base validator. Nothing is thrown, so
 * the designer shows every failing property at once.
 */
using System.Workflow.ComponentModel.Compiler;
using SFX = DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Validator class for <see cref="RemoveLines" />.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	class RemoveLinesValidator : ScanFixInActivityValidator
	{
		
		/// <summary>
		/// RemoveLinesValidator constructor
		/// </summary>
		public RemoveLinesValidator() : base()
		{ }

		/// <summary>
		/// Overridden <see cref="ActivityValidator.Validate" />.
		/// </summary>
		/// <param name="manager"><see cref="ValidationManager" /></param>
		/// <param name="obj"><see cref="Activity" /></param>
		/// <returns></returns>
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection valErrs = base.Validate(manager, obj);
			// The as cast gives null for any other object type, and then only the base errors are
			// returned.
			RemoveLines activity = obj as RemoveLines;
			if (activity != null)
			{
				// Only an activity that sits inside a parent is checked. A root activity gets only
				// the base errors.
				if (activity.Parent != null)
				{
					// do some checks
					if (activity.MaximumCharacterRepairSize < 0)
					{
						// Zero passes this check and the MaximumGap check below. Only negative
						// values are rejected.
						valErrs.Add(new ValidationError("MaximumCharacterRepairSize must be greater than 0", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "MaximumCharacterRepairSize"));
					}

					if (activity.MaximumGap < 0)
					{
						valErrs.Add(new ValidationError("MaximumGap must be greater than 0", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "MaximumGap"));
					}

					// MaximumThickness and MinimumLength must be at least 1. For example, 0 fails
					// and 1 passes.
					if (activity.MaximumThickness < 1)
					{
						valErrs.Add(new ValidationError("MaximumThickness must be greater than 1", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "MaximumThickness"));
					}

					// Both ends are inclusive: 1.0 and 1000.0 pass, while 0.5 or 1000.5 fail. This
					// check uses the outside-range error code instead of the out-of-range code.
					if (1.0 > activity.MinimumAspectRatio || 1000.0 < activity.MinimumAspectRatio)
					{
						valErrs.Add(new ValidationError("MinimumAspectRatio must be between 1.0 and 1000.0", ScanFixValErrs.PropertyIsValueOutsideRangeErr, false, "MinimumAspectRatio"));
					}

					if (activity.MinimumLength < 1)
					{
						valErrs.Add(new ValidationError("MinimumLength must be greater than 1", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "MinimumLength"));
					}

				}
			}

			// Base errors come first, then these errors in property order. An empty collection
			// means the activity is valid.
			return valErrs;
		}
	}
}
