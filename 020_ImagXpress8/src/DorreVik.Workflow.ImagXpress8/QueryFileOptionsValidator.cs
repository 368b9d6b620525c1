using System.ComponentModel.Design;
using System.Diagnostics;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
	/// <summary>
	/// Validation class for the QueryFileOptions activity.
	/// </summary>
    internal class QueryFileOptionsValidator : QueryFileValidator
    {
        /// <summary>
        /// Constructor.
        /// </summary>
		public QueryFileOptionsValidator()
		{}

        /// <summary>
        /// Validates the current instance of the activity.
        /// </summary>
        /// <param name="manager">The validation manager associated with this validation process.</param>
        /// <param name="obj">The current instance of the activity to validate.</param>
        /// <returns>A ValidationErrorCollection containing all the validation errors for the activity instance.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
        	// The inherited QueryFile checks run first, so the returned collection holds both the
        	// FileName error and any option errors below.
        	ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            QueryFileOptions q = obj as QueryFileOptions;
            // The range checks apply only to a QueryFileOptions instance that has a parent. Any
            // other object, or an activity with no parent, gets back only the base errors.
            if (q != null && q.Parent != null)
            {
                //All of these validations should only be fired if the Activity is used directly
                //and not as a child of something else.
                if (q.ImageOffset < 0)
                {
                    // Error number 100 with isWarning false, tied to the ImageOffset property. An
                    // offset of 0 passes.
                    validationErrors.Add(new ValidationError("ImageOffset must be 0 or greater.", 
                                                                            100, 
                                                                            false, 
                                                                            "ImageOffset"));
                }
                // PageNumber counts from 1, so 0 fails here even though ImageOffset accepts 0.
                if (q.PageNumber < 1)
                {
                    validationErrors.Add(new ValidationError("PageNumber must be 1 or greater.", 
                                                                            100, 
                                                                            false, 
                                                                            "PageNumber"));
                }
            }
            return validationErrors;
        }
		
    }
}
