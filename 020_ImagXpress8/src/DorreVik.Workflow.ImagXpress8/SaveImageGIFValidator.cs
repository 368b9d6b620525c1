using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
	/// <summary>
	/// Validation class for the SaveImageGIF activity.
	/// </summary>
    internal class SaveImageGIFValidator : ImagXpressSaveBaseActivityValidator
    {
        /// <summary>
        /// Constructor
        /// </summary>
		public SaveImageGIFValidator()
		{}

        /// <summary>
        /// Validates the current instance of the activity.
        /// </summary>
        /// <param name="manager">The validation manager associated with this validation process.</param>
        /// <param name="obj">The current instance of the activity to validate.</param>
        /// <returns>A ValidationErrorCollection containing all the validation errors for the activity instance.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
        	// The checks inherited from the save base validator supply every error returned here.
        	ValidationErrorCollection validationErrors = base.Validate(manager, obj);
			SaveImageGIF s = obj as SaveImageGIF;
            // No GIF-specific rule is applied, so a GIF activity gets only the inherited save
            // checks.
            if (s != null && s.Parent != null)
            {
            }
            return validationErrors;
		}
		
    }
}
