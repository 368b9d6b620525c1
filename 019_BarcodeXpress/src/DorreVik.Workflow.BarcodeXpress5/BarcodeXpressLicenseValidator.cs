using System.Workflow.ComponentModel.Compiler;

namespace DorreVik.Workflow.BarcodeXpress5
{
	/// <summary>
	/// Reports the unlock codes of a <see cref="BarcodeXpressLicense"/> activity that are not set.
	/// </summary>
	internal class BarcodeXpressLicenseValidator : ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection validationErrors = base.Validate(manager, obj);

			BarcodeXpressLicense license = obj as BarcodeXpressLicense;

			// Only an activity placed in a workflow is checked. A parentless one reports no
			// errors.
			if ((license != null) && (license.Parent != null))
			{
				// Each zero code is reported separately as error 100, an error and not a warning,
				// against its own property. A user fixing one code still sees the others.
				if (license.UnlockCode1 == 0)
				{
					validationErrors.Add(new ValidationError("UnlockCode1 must be non-zero", 100, false, "UnlockCode1"));
				}

				if (license.UnlockCode2 == 0)
				{
					validationErrors.Add(new ValidationError("UnlockCode2 must be non-zero", 100, false, "UnlockCode2"));
				}

				if (license.UnlockCode3 == 0)
				{
					validationErrors.Add(new ValidationError("UnlockCode3 must be non-zero", 100, false, "UnlockCode3"));
				}

				if (license.UnlockCode4 == 0)
				{
					validationErrors.Add(new ValidationError("UnlockCode4 must be non-zero", 100, false, "UnlockCode4"));
				}
			}

			return validationErrors;
		}
	}
}
