/*
 * Design-time checks for Dilate. Amount must lie between 1 and 500, at least one direction must be
 * set, and when OnlyDiagonal is on the directions must form exactly one adjacent pair.
 */
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	internal class DilateValidator : ScanFixInActivityValidator
	{
		public DilateValidator()
		{
		}
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection errors = base.Validate(manager, obj);

            Dilate d = obj as Dilate;
            // Only a Dilate with a parent is checked, and each failing rule adds its own error.
            if (d != null && d.Parent != null)
            {
                if (1 > d.Amount || 500 < d.Amount)
                {
                    errors.Add(new ValidationError("Amount must be between 1 and 500", 100, false, "Amount"));
                }
                // All four bools false would leave the flags at None.
                if (!d.DirectionDown && !d.DirectionLeft && !d.DirectionRight && !d.DirectionUp)
                {
                    errors.Add(new ValidationError("One direction flag must be set.", 100, false, "Direction"));
                }
                if (d.OnlyDiagonal)
                {
                    // Encodes the directions as bits (Up 1, Right 2, Down 4, Left 8), so each
                    // combination has a unique sum.
                    int dirCount = 0;
                    if (d.DirectionUp)
                    {
                        dirCount = 1;
                    }
                    if (d.DirectionRight)
                    {
                        dirCount = dirCount + 2;
                    }
                    if (d.DirectionDown)
                    {
                        dirCount = dirCount + 4;
                    }
                    if (d.DirectionLeft)
                    {
                        dirCount = dirCount + 8;
                    }
                    // Only the sums 3, 6, 12 and 9 are accepted: Up with Right, Right with Down,
                    // Down with Left, and Left with Up. Opposite pairs such as Up and Down (5)
                    // fail, as do single directions and three or four directions (15). With no
                    // direction set, both this error and the one above are reported.
                    switch (dirCount)
                    {
                        case (1 + 2):
                        case (2 + 4):
                        case (4 + 8):
                        case (8 + 1):
                            break;
                        default:
                                errors.Add(new ValidationError("OnlyDiagonal can only be true when single pair of adjacent directions are true.", 101, false, "OnlyDiagonal"));
                            break;
                    }
                }
            }

            return errors;
        }
    }
}
