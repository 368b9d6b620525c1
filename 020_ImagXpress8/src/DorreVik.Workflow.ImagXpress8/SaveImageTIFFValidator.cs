/*
 * Design-time validation for SaveImageTIFF, layered on ImagXpressSaveBaseActivityValidator. Base
 * errors are collected first, then TIFF-specific checks add errors for JBIG2 compression and for
 * out-of-range JPEG quality values.
 */
using System.Workflow.ComponentModel.Compiler;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    internal class SaveImageTIFFValidator : ImagXpressSaveBaseActivityValidator
    {
        public SaveImageTIFFValidator()
            : base()
        {
        }

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            SaveImageTIFF saveTifActivity = obj as SaveImageTIFF;

            if (saveTifActivity != null)
            {
                // Activities without a parent are skipped, so only activities placed in a workflow
                // are checked.
                if (saveTifActivity.Parent != null)
                {
                    if (saveTifActivity.Compression == Compression.Jbig2)
                    {
                        validationErrors.Add(new ValidationError("JBIG2 Compression not supported for TIFF.", 100, false, "Compression"));
                    }

                    // Both bounds are inclusive: 0 and 255 pass, while -1 or 256 adds an error
                    // against JpegChrominance.
                    if (saveTifActivity.JpegChrominance < 0 || saveTifActivity.JpegChrominance > 255)
                    {
                        validationErrors.Add(new ValidationError("JpegChrominance must be between 0 and 255", 100, false, "JpegChrominance"));
                    }

                    if (saveTifActivity.JpegLuminance < 0 || saveTifActivity.JpegLuminance > 255)
                    {
                        validationErrors.Add(new ValidationError("JpegLuminance must be between 0 and 255", 100, false, "JpegLuminance"));
                    }
                }
            }
            return validationErrors;
        }
    }
}
