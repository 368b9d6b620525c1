/*
 * Design-time checks for DetectBlankRectangle. After the base validator's errors are collected,
 * GapFill must be zero or more and MinimumObjectDimension at least one.
 */
using System.Drawing;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
    internal class DetectBlankRectangleValidator : ScanFixInActivityValidator
    {
        public DetectBlankRectangleValidator()
            : base()
        {
        }

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection errors = base.Validate(manager, obj);

            DetectBlankRectangle brd = obj as DetectBlankRectangle;
            // Only a DetectBlankRectangle with a parent is checked. The two rules are independent,
            // so GapFill -1 with MinimumObjectDimension 0 produces two errors.
            if (brd != null && brd.Parent != null)
            {
                bool bindToArea = brd.IsBindingSet(DetectBlankRectangle.AreaProperty);

                Rectangle r = brd.Area;
                if (0 > brd.GapFill)
                {
                    errors.Add(new ValidationError("GapFill must be 0 or greater.", 101, false, "GapFill"));
                }
                if (1 > brd.MinimumObjectDimension)
                {
                    errors.Add(new ValidationError("MinimumObjectDimension must be 1 or greater.", 101, false, "MinimumObjectDimension"));
                }
            }

            return errors;
        }
    }
}
