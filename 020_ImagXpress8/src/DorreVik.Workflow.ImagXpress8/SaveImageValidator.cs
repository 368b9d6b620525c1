/*
 * Design-time validation for SaveImage: on top of the ImagXpressInActivityValidator checks, it
 * reports FileName as not set when the name is null or empty and has no binding.
 */
using System.Workflow.ComponentModel.Compiler;

namespace DorreVik.Workflow.ImagXpress8
{
    internal class SaveImageValidator : ImagXpressInActivityValidator
    {
        public SaveImageValidator()
            : base()
        {
        }

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            SaveImage saveActivity = obj as SaveImage;

            if (saveActivity != null)
            {
                if (saveActivity.Parent != null)
                {
                    // A binding counts as set, because the file name then comes from the bound
                    // source when the workflow runs; an empty literal without a binding is an
                    // error.
                    bool isBinding = (saveActivity).IsBindingSet(ImagXpressSaveBaseActivity.FileNameProperty);

                    string propertyValue = saveActivity.FileName;
                    if (string.IsNullOrEmpty(propertyValue) && (!isBinding))
                    {
                        // Adds the standard workflow error for a required property that has not
                        // been set, naming FileName.
                        validationErrors.Add(ValidationError.GetNotSetValidationError("FileName"));

                    }                    
                }
            }

            return validationErrors;
        }
    }
}
