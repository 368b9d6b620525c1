/*
 * Rejects a ScanFixLicense activity when any unlock code is zero or when the evaluation mode is
 * neither TrialDialog nor Watermark. It adds one error per failing property after the base
 * ActivityValidator errors.
 */
using System.Workflow.ComponentModel.Compiler;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Validator class for <see cref="ScanFixLicense" />.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	class ScanFixLicenseValidator : ActivityValidator
	{
		public ScanFixLicenseValidator() : base()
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
			// Any other object type gives null and gets only the base errors.
			ScanFixLicense activity = obj as ScanFixLicense;
			if (activity != null)
			{
				// Checks run only for an activity inside a parent. The UnlockCode getters read
				// static fields of ScanFixLicensingSingleton, so they show the last value set
				// through any ScanFixLicense instance.
				if (activity.Parent != null)
				{
					// do some checks
					if (activity.UnlockCode1 == 0)
					{
						valErrs.Add(new ValidationError("UnlockCode1 must be non-zero", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "UnlockCode1"));
					}

					// Each code is checked on its own, so four zero codes give four errors.
					if (activity.UnlockCode2 == 0)
					{
						valErrs.Add(new ValidationError("UnlockCode2 must be non-zero", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "UnlockCode2"));
					}

					if (activity.UnlockCode3 == 0)
					{
						valErrs.Add(new ValidationError("UnlockCode3 must be non-zero", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "UnlockCode3"));
					}

					if (activity.UnlockCode4 == 0)
					{
						valErrs.Add(new ValidationError("UnlockCode4 must be non-zero", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "UnlockCode4"));
					}

					// The ScanFixLicense setter turns every value except TrialDialog into
					// Watermark. So this error can only come from a value written directly to
					// ScanFixLicensingSingleton.EvaluationMode.
					if (activity.EvaluationMode != EvaluationChoice.TrialDialog)
					{
						if (activity.EvaluationMode != EvaluationChoice.Watermark)
						{
							valErrs.Add(new ValidationError("EvaluationMode must be set to TrialDialog (0) or Watermark (2)", ScanFixValErrs.PropertyIsValueOutOfRangeErr, false, "EvaluationMode"));
						}
					}
				}
			}

			return valErrs;
		}
	}
}
