/*
 * Design-time checks for DetectBlankPage. The base validator's errors are collected first; then
 * each margin and GapFill must be zero or more, and MinimumObjectDimension must be at least one.
 */
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
    internal class DetectBlankPageValidator : ScanFixInActivityValidator
    {
        public DetectBlankPageValidator()
            :base()
        {
        }

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection errors = base.Validate(manager, obj);

            DetectBlankPage bpd = obj as DetectBlankPage;
            // The rules apply only to a DetectBlankPage that sits inside a parent activity. For
            // any other object, or one with no parent, only the base errors are returned.
            if(bpd != null && bpd.Parent != null)
            {
                // Each rule is tested on its own and appends one error, so several can be reported
                // together; for example, BottomMargin -1 with MinimumObjectDimension 0 yields two
                // errors. The false argument marks each entry as an error rather than a warning,
                // and the last argument names the property.
                if (0 > bpd.BottomMargin)
                {
                    errors.Add(new ValidationError("BottomMargin must be 0 or greater.", 100, false, "BottomMargin"));
                }
                if (0 > bpd.GapFill)
                {
                    errors.Add(new ValidationError("GapFill must be 0 or greater.", 101, false, "GapFill"));
                }
                if (0 > bpd.LeftMargin)
                {
                    errors.Add(new ValidationError("LeftMargin must be 0 or greater.", 100, false, "LeftMargin"));
                }
                if (1 > bpd.MinimumObjectDimension)
                {
                    errors.Add(new ValidationError("MinimumObjectDimension must be 1 or greater.", 101, false, "MinimumObjectDimension"));
                }
                if (0 > bpd.RightMargin)
                {
                    errors.Add(new ValidationError("RightMargin must be 0 or greater.", 100, false, "RightMargin"));
                }
                if (0 > bpd.TopMargin)
                {
                    errors.Add(new ValidationError("TopMargin must be 0 or greater.", 100, false, "TopMargin"));
                }
            }

            return errors;
        }
    }
}
