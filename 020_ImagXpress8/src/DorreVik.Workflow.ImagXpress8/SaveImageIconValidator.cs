using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
	/// <summary>
	/// Validation class for the SaveImageIcon activity.
	/// </summary>
    internal class SaveImageIconValidator : ImagXpressSaveBaseActivityValidator
    {
        /// <summary>
        /// Constructor
        /// </summary>
		public SaveImageIconValidator()
		{}

        /// <summary>
        /// Validates the current instance of the activity.
        /// </summary>
        /// <param name="manager">The validation manager associated with this validation process.</param>
        /// <param name="obj">The current instance of the activity to validate.</param>
        /// <returns>A ValidationErrorCollection containing all the validation errors for the activity instance.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
        	// All errors come from the inherited save checks.
        	ValidationErrorCollection validationErrors = base.Validate(manager, obj);
			
            SaveImageIcon s = obj as SaveImageIcon;
            // No Icon-specific rule is applied, so MultiPage is never checked by this validator.
            if (s != null && s.Parent != null)
            {
            }

            return validationErrors;
		}
		
    }
}
