/*
 * Design-time validator for ScanFix activities that runs only when the activity has a parent. It
 * reports a missing InputImage, and, when Debug is on, an ErrorLevel outside Production to Detail.
 * These errors are added to those from ActivityValidator.
 */
using System.Workflow.ComponentModel.Compiler;

namespace DorreVik.Workflow.ScanFix5
{
	internal class ScanFixInActivityValidator : ActivityValidator
	{
		public ScanFixInActivityValidator()
			: base()
		{
		}

		public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
		{
			ValidationErrorCollection validationErrorCollection = base.Validate(manager, obj);

			ScanFixInActivity activity = obj as ScanFixInActivity;
			if ((activity != null) && (activity.Parent != null))
			{
				// A bound InputImage can still read null at design time, so only an activity with
				// neither a value nor a binding gets the not-set error.
				bool isBindingSet = activity.IsBindingSet(ScanFixInActivity.InputImageProperty);
				if (activity.InputImage == null && !isBindingSet)
				{
					validationErrorCollection.Add(ValidationError.GetNotSetValidationError("InputImage"));
				}

			
				if (activity.Debug == true)
				{
					// ErrorLevel is checked only while Debug is on; with Debug off, any value
					// passes.
					if (((activity.ErrorLevel < DorreVik.WinForms.ScanFix5.ErrorLevel.Production)) || (activity.ErrorLevel > DorreVik.WinForms.ScanFix5.ErrorLevel.Detail))
					{
						validationErrorCollection.Add(new ValidationError("ErrorLevel value must be set to 0 (Production), 1 (Development) or 2 (Detail).", 1, false, "ErrorLevel"));
					}
				}
			}
			
			return validationErrorCollection;
		}
	}
}
