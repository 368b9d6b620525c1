/*
 * Adds range checks for Binarize's thresholds and LceFactor to the InputImage and ErrorLevel
 * checks of the base validator. Like the base checks, they run only for an activity placed inside
 * a parent.
 */
namespace DorreVik.Workflow.ScanFix5
{
	using System.Workflow.ComponentModel.Compiler;

	internal class BinarizeValidator : ScanFixInActivityValidator
	{
		public BinarizeValidator()
			: base()
		{
		}

		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection validationErrorCollection = base.Validate(manager, obj);

			Binarize activity = obj as Binarize;
			if ((activity != null) && (activity.Parent != null))
			{
				// For example, LowThreshold 50 with HighThreshold 40 fails, and so does
				// HighThreshold 300. The other two properties are checked separately, so one
				// activity can collect several errors.
				if (activity.HighThreshold < activity.LowThreshold || activity.HighThreshold > 255)
				{
				    validationErrorCollection.Add(new ValidationError("HighThreshold must be between {LowThreshold} and 255", 100, false, "HighThreshold"));
				}

				if (0 > activity.LceFactor || 255 < activity.LceFactor)
				{
				    validationErrorCollection.Add(new ValidationError("LceFactor must be between 0 and 255", 100, false, "LceFactor"));
				}

				if (0 > activity.LowThreshold || 255 < activity.LowThreshold)
				{
				    validationErrorCollection.Add(new ValidationError("LowThreshold must be between 0 and 255", 101, false, "LowThreshold"));
				}
			}

			return validationErrorCollection;
		}
	}
}
