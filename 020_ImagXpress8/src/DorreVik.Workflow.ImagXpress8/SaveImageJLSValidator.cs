using System.Drawing;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
	/// <summary>
	/// Validation class for the SaveImageJLS activity.
	/// </summary>
    internal class SaveImageJLSValidator : ImagXpressSaveBaseActivityValidator
    {
        /// <summary>
        /// Constructor.
        /// </summary>
		public SaveImageJLSValidator()
		{}

        /// <summary>
        /// Validates the current instance of the activity.
        /// </summary>
        /// <param name="manager">The validation manager associated with this validation process.</param>
        /// <param name="obj">The current instance of the activity to validate.</param>
        /// <returns>A ValidationErrorCollection containing all the validation errors for the activity instance.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
			// The inherited save checks run first, and each JLS rule below adds its own error
			// independently.
			ValidationErrorCollection validationErrors = base.Validate(manager, obj);
			SaveImageJLS s = obj as SaveImageJLS;

            // Only a SaveImageJLS with a parent is range-checked. Any other object returns just
            // the base errors.
            if (s != null && s.Parent != null)
            {
                //All of these validations should only be fired if the Activity is used directly
                //and not as a child of something else.
                if (s.Interleave < 0 || s.Interleave > 2)
                {
                    // Inclusive range: 0, 1 and 2 pass, while 3 fails.
                    validationErrors.Add(new ValidationError("Interleave must be between 0 and 2", 100, false, "Interleave"));
                }
                
                // A negative MaxValue is reported here. It also makes the Near bound negative
                // below, so Near fails as well.
                if (s.MaxValue < 0)
                {
                    validationErrors.Add(new ValidationError("MaxValue must be 0 or greater", 100, false, "MaxValue"));
                }

                // The upper bound for Near is MaxValue/2 using integer division, capped at 255.
                // For example, MaxValue 100 gives 50, MaxValue 101 also gives 50, and MaxValue 600
                // gives 255.
                int mval = 255;
                // MaxValue 510 gives 255, which is not less than 255, so the cap of 255 stays and
                // the result is the same.
                if (s.MaxValue / 2 < 255)
                {
                    mval = s.MaxValue / 2;
                }
                // With MaxValue 0 or 1 the bound is 0, so only Near 0 passes.
                if (s.Near < 0 || s.Near > mval)
                {
                    validationErrors.Add(new ValidationError("Near must be between 0 and the lower of 255 or MaxValue/2", 100, false, "Near"));
                }
                
                // Inclusive range: 0 through 16 pass, while 17 fails.
                if (s.Point < 0 || s.Point > 16)
                {
                    validationErrors.Add(new ValidationError("Point must be between 0 and 16", 100, false, "Point"));
                }
            }
            return validationErrors;
		}
		
    }
}
