/*
 * Adds range checks for each RemoveCombs option to the errors the base ScanFixInActivityValidator
 * already reports, and returns all of them together in one collection.
 */
namespace DorreVik.Workflow.ScanFix5
    {
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;

    internal class RemoveCombsValidator : ScanFixInActivityValidator
        {
        public RemoveCombsValidator()
            { }

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
            // The base errors are collected first, so this method adds to them rather than
            // replacing them.
            ValidationErrorCollection valErrors = base.Validate(manager, obj);
            RemoveCombs com = obj as RemoveCombs;
            // The range checks are skipped when the object is not a RemoveCombs or when the
            // activity has no parent. In those cases only the base errors come back.
            if (com != null && com.Parent != null)
                {
                // Each check is independent, so several bad options produce several errors.
                // Passing false marks each one as an error rather than a warning, and the last
                // argument names the property the designer should point to.
                if (4 > com.CombHeight || 1000 < com.CombHeight)
                    {
                    valErrors.Add(new ValidationError(
                        "CombHeight must be between 4 and 1000",
                        100, false, "CombHeight"));
                    }

                if (10 > com.CombSpacing || 1000 < com.CombSpacing)
                    {
                    valErrors.Add(new ValidationError(
                        "CombSpacing must be between 10 and 1000",
                        101, false, "CombSpacing"));
                    }
                if (1 > com.HorizontalLineThickness || 20 < com.HorizontalLineThickness)
                    {
                    valErrors.Add(new ValidationError(
                        "HorizontalLineThickness must be between 1 and 20",
                        101, false, "HorizontalLineThickness"));
                    }

                // Here only the lower bound can fail: any value of 0 or less adds error 101.
                if (1 > com.MinimumCombLength || int.MaxValue < com.MinimumCombLength)
                    {
                    valErrors.Add(new ValidationError(
                        "MinimumCombLength must be between 10 and 2147483647",
                        101, false, "MinimumCombLength"));
                    }

                if (1 > com.MinimumConfidence || 100 < com.MinimumConfidence)
                    {
                    valErrors.Add(new ValidationError(
                        "MinimumConfidence must be between 1 and 100",
                        100, false, "MinimumConfidence"));
                    }

                if (1 > com.VerticalLineThickness || 20 < com.VerticalLineThickness)
                    {
                    valErrors.Add(new ValidationError(
                        "VerticalLineThickness must be between 1 and 20",
                        101, false, "VerticalLineThickness"));
                    }

                }

            return valErrors;
            }
        }
    }
