/*
 * Checks a LoadImage activity at validation time: after the base ActivityValidator results, it
 * adds a not-set error for FileName when the activity sits in a workflow, FileName is null and no
 * binding supplies it.
 */
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;

using DorreVik.Workflow.Common;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// Performs validation on the property values set in the designer for the LoadImage activity.
    /// </summary>
    internal class LoadImageValidator : ActivityValidator
    {

        public LoadImageValidator()
        { 

        }

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            LoadImage loadActivity = obj as LoadImage;

            // The is test is false for null or non-LoadImage input, and a null Parent marks a
            // standalone activity, so neither is checked; only null counts as unset here, and an
            // empty string passes.
            if (loadActivity is LoadImage && loadActivity.Parent != null)
            {  
                bool bindingSet = loadActivity.IsBindingSet(LoadImage.FileNameProperty);

                if (loadActivity.FileName == null && !bindingSet)
                {
                    validationErrors.Add(ValidationError.GetNotSetValidationError("FileName"));
                }
            }

            return validationErrors;
		}
	}
}
