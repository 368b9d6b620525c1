/*
 * Adds one design-time check to the base activity validation: an ErrorLevel error when debug is on
 * but the error level is not a defined value.
 */
using System;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;

namespace DorreVik.Workflow.BarcodeXpress5
{
	class BarcodeBaseActivityValidator : ActivityValidator
	{
		public BarcodeBaseActivityValidator()
		{	
		}

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // The base results come first, so the errors it finds are kept alongside this check.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            //Check whether current activity is a barcode activity
            BarcodeBaseActivity activity = obj as BarcodeBaseActivity;

            // An activity with no parent gets only the base checks.
            if ((activity != null) && (activity.Parent != null))
            {
                //Debug settings
                if (activity.Debug == true &&
                    !activity.IsBindingSet(BarcodeBaseActivity.DebugProperty) &&
                    !Enum.IsDefined(activity.ErrorLevel.GetType(), activity.ErrorLevel) &&
                    !activity.IsBindingSet(BarcodeBaseActivity.ErrorLevelProperty))
                {
                    // This error is raised only when Debug is true, neither property is bound, and
                    // ErrorLevel is undefined. The false argument marks it as an error rather than
                    // a warning.
                    validationErrors.Add(new ValidationError("ErrorLevel value must be set to 0 (Production), 1 (Development) or 2 (Detail).", 1, false, "ErrorLevel"));
                }

            }
            return validationErrors;
        }
	}
}
