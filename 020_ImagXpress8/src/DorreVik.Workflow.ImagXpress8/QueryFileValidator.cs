using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
	/// <summary>
	/// Validation class for the QueryFile activity.
	/// </summary>
    internal class QueryFileValidator : ActivityValidator
    {
        /// <summary>
        /// Constructor.
        /// </summary>
		public QueryFileValidator()
		{}

        /// <summary>
        /// Validates the current instance of the activity.
        /// </summary>
        /// <param name="manager">The validation manager associated with this validation process.</param>
        /// <param name="obj">The current instance of the activity to validate.</param>
        /// <returns>A ValidationErrorCollection containing all the validation errors for the activity instance.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
        	// Errors from ActivityValidator come first, and this class adds to that same
        	// collection.
        	ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            QueryFile q = obj as QueryFile;
            // An object that is not a QueryFile, or one with no parent, returns only the base
            // errors.
            if (q != null && q.Parent != null)
            {
                // A bound FileName may be empty at design time because its value comes through the
                // binding.
                bool fileNameBound = q.IsBindingSet(QueryFile.FileNameProperty);
                string fileName = q.FileName;
                // The error is raised only when FileName is null or empty and no binding is set. A
                // non-empty literal or a binding passes.
                if (string.IsNullOrEmpty(fileName) && !fileNameBound)
                {
                    // This adds the standard "property not set" error, keyed to FileName.
                    validationErrors.Add(ValidationError.GetNotSetValidationError("FileName"));
                }
            }
            return validationErrors;
        }
		
    }
}
