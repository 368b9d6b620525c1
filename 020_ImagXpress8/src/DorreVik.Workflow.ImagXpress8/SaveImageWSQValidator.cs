/*
 * Design-time validation for SaveImageWSQ that adds range checks for the three WSQ options to the
 * base save validation, each error reported against its own property name.
 */
using System.Workflow.ComponentModel.Compiler;

namespace DorreVik.Workflow.ImagXpress8
{
    internal class SaveImageWSQValidator : ImagXpressSaveBaseActivityValidator
    {
        public SaveImageWSQValidator()
            : base()
        {
        }        

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            SaveImageWSQ saveWSQActivity = obj as SaveImageWSQ;

            if (saveWSQActivity != null)
            {
                // Only activities that have a parent are checked.
                if (saveWSQActivity.Parent != null)
                {
                    if (saveWSQActivity.Black < 0 || saveWSQActivity.Black > 255)
                    {
                        validationErrors.Add(new ValidationError("Black must be between 0 and 255", 100, false, "Black"));
                    }

                    // Both bounds are inclusive: 0.1 and 8.0 pass, while 0.05 or 8.5 adds an
                    // error.
                    if (saveWSQActivity.Quantization < 0.1 || saveWSQActivity.Quantization > 8.0)
                    {
                        validationErrors.Add(new ValidationError("Quantization must be between 0.1 and 8.0", 100, false, "Quantization"));
                    }

                    // Same inclusive 0 to 255 range as Black, checked separately, so both can be
                    // reported at once.
                    if (saveWSQActivity.White < 0 || saveWSQActivity.White > 255)
                    {
                        validationErrors.Add(new ValidationError("White must be between 0 and 255", 100, false, "White"));
                    }
                }
            }

            return validationErrors;
        }
    }
}
