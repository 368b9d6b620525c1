/*
 * Extends the base ScanFix input validation with range checks on each RemoveDotShading option. It
 * adds one error per option outside its allowed range to the base results.
 */
namespace DorreVik.Workflow.ScanFix5
    {
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel;

    internal class RemoveDotShadingValidator : ScanFixInActivityValidator
        {

        public RemoveDotShadingValidator()
            { }

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {

            // Starts from the base validator's errors so that input-related problems are still
            // reported alongside the range errors.
            ValidationErrorCollection valErrors = base.Validate(manager, obj);
            RemoveDotShading removeDotShading = obj as RemoveDotShading;
            // Range checks run only for a RemoveDotShading that has a parent; for any other object
            // the base errors are returned unchanged.
            if (removeDotShading != null && removeDotShading.Parent != null)
                {
                // Both bounds are inclusive: -50 and 50 pass, while -51 or 51 adds error 100. The
                // false argument marks it as an error rather than a warning.
                if (-50 > removeDotShading.DensityAdjustment || 50 < removeDotShading.DensityAdjustment)
                    { 
                    valErrors.Add(new ValidationError(
                        "DensityAdjustment must be between -50 and 50",
                        100, false, "DensityAdjustment"));
                    }
                // Out-of-range size adjustments report error number 101, while density and
                // vertical adjustments use 100.
                if (-2 > removeDotShading.HorizontalSizeAdjustment || 2 < removeDotShading.HorizontalSizeAdjustment)
                    {
                    valErrors.Add(new ValidationError(
                        "HorizontalSizeAdjustment must be between -2 and 2",
                        101, false, "HorizontalSizeAdjustment"));
                    }
   
                // Zero is allowed here, as it is for both minimum area sizes below.
                if (0 > removeDotShading.MaximumDotSize || 20 < removeDotShading.MaximumDotSize)
                    {
                    valErrors.Add(new ValidationError(
                        "MaximumDotSize must be between 0 and 20",
                        101, false, "MaximumDotSize"));
                    }

                if (0 > removeDotShading.MinimumAreaHeight || 20000 < removeDotShading.MinimumAreaHeight)
                    {
                    valErrors.Add(new ValidationError(
                        "MinimumAreaHeight must be between 0 and 20000",
                        101, false, "MinimumAreaHeight"));
                    }
                if (0 > removeDotShading.MinimumAreaWidth || 20000 < removeDotShading.MinimumAreaWidth)
                    {
                    valErrors.Add(new ValidationError(
                        "MinimumAreaWidth must be between 0 and 20000",
                        101, false, "MinimumAreaWidth"));
                    }

                // Allows -100 through 100, fifty times the horizontal range. A value of 101 adds
                // error 100.
                if (-100 > removeDotShading.VerticalSizeAdjustment || 100 < removeDotShading.VerticalSizeAdjustment)
                    {
                    valErrors.Add(new ValidationError(
                        "VerticalSizeAdjustment must be between -100 and 100",
                        100, false, "VerticalSizeAdjustment"));
                    }
                }

            return valErrors;
            }
        }
    }
