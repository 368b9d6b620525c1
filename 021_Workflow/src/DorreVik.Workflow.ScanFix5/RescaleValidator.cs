using System.Workflow.ComponentModel.Compiler;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Validator class for <see cref="Rescale" />.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	class RescaleValidator : ScanFixInActivityValidator
	{
		
		/// <summary>
		/// RescaleValidator constructor
		/// </summary>
		public RescaleValidator() : base()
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
			Rescale activity = obj as Rescale;
			// A non-Rescale object gets only the base result.
			if (activity != null)
			{

				// The checks apply only to activities placed inside a parent.
				if (activity.Parent != null)
				{
					// do some checks
					if (activity.Horizontal <= 0)
					{
						// The check is strict, so 0.0 is rejected along with negatives. Any
						// positive value, however large, passes.
						valErrs.Add(new ValidationError("Horizontal must be greater than 0.0", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "Horizontal"));
					}

					if (activity.Vertical <= 0)
					{
						// Each axis is reported separately, so both errors can appear together.
						valErrs.Add(new ValidationError("Vertical must be greater than 0.0", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "Vertical"));
					}

				}
			}

			return valErrs;
		}


	}
}
