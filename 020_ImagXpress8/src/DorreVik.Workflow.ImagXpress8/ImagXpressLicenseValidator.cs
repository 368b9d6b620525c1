/*
 * Design-time validation for ImagXpressLicense: after the base activity checks, it adds one error
 * for each unlock code equal to 0, so up to four errors can be reported together.
 */
using System.Workflow.ComponentModel.Compiler;

using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    internal class ImagXpressLicenseValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            ImagXpressLicense il = obj as ImagXpressLicense;

            if (il != null)
            {
                // Only activities placed inside a parent are checked, so a standalone instance
                // with all-zero codes, as the constructor leaves it, produces no error.
                if (il.Parent != null)
                {
                    if (il.UnlockCode1 == 0)
                    {
                        // Error number 100, with isWarning false so it counts as an error; the
                        // property name lets the designer point at UnlockCode1.
                        validationErrors.Add(new ValidationError("UnlockCode1 must be non-zero", 100, false, "UnlockCode1"));
                    }

                    if (il.UnlockCode2 == 0)
                    {
                        validationErrors.Add(new ValidationError("UnlockCode2 must be non-zero", 100, false, "UnlockCode2"));
                    }

                    if (il.UnlockCode3 == 0)
                    {
                        validationErrors.Add(new ValidationError("UnlockCode3 must be non-zero", 100, false, "UnlockCode3"));
                    }

                    if (il.UnlockCode4 == 0)
                    {
                        validationErrors.Add(new ValidationError("UnlockCode4 must be non-zero", 100, false, "UnlockCode4"));
                    }                 
                }
            }

            return validationErrors;
        }
    }
}
