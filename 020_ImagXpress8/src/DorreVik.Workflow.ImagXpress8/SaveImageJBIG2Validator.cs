using System.ComponentModel.Design;
using System.Diagnostics;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// Validation class for the SaveImageJBIG2 activity.
    /// </summary>
    internal class SaveImageJBIG2Validator : ImagXpressSaveBaseActivityValidator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SaveImageJBIG2Validator()
        { }

        /// <summary>
        /// Validates the current instance of the activity.
        /// </summary>
        /// <param name="manager">The validation manager associated with this validation process.</param>
        /// <param name="obj">The current instance of the activity to validate.</param>
        /// <returns>A ValidationErrorCollection containing all the validation errors for the activity instance.</returns>
        public override ValidationErrorCollection Validate(
			ValidationManager manager, 
			object obj
			)
        {
        	// The inherited save-activity errors come first, and the LoosenessCompression check
        	// adds to them.
        	ValidationErrorCollection validationErrors = base.Validate(manager, obj);
			SaveImageJBIG2 s = obj as SaveImageJBIG2;
            // Only a SaveImageJBIG2 with a parent gets the range check. Anything else returns just
            // the base errors.
            if (s != null && s.Parent != null)
            {
                //All of these validations should only be fired if the Activity is used directly
                //and not as a child of something else.
                
                if (( s.LoosenessCompression < 0 ) || (s.LoosenessCompression > 100))
                {
                    // The range is inclusive: 0 and 100 pass, while -1 and 101 fail. The error is
                    // not a warning and points at LoosenessCompression.
                    validationErrors.Add(
                        new ValidationError(
                        "LoosenessCompression must be between 0 and 100", 
                        100, 
                        false, 
                        "LoosenessCompression"
                        )
                        );
                }

            }
            return validationErrors;
		}
		
    }
}
