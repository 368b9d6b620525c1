using System.Workflow.ComponentModel.Compiler;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Contains methods to validate property input for the RemoveBlobs designer.
	/// </summary>
	internal class RemoveBlobsValidator : ScanFixInActivityValidator
	{
		/// <summary>
		/// Creates a new validator.
		/// </summary>
		public RemoveBlobsValidator()
		{
		}

		/// <summary>
		/// Validates the activity with the specified validator.
		/// </summary>
		/// <param name="manager">A validation manager.</param>
		/// <param name="obj">The object that is being validated.</param>
		/// <returns><see cref="ValidationErrorCollection"/></returns>
		public override ValidationErrorCollection Validate( ValidationManager manager, object obj )
		{
			// Keeps the base validator's errors and appends the checks below.
			ValidationErrorCollection errors = base.Validate( manager, obj );

			RemoveBlobs removeBlobs = obj as RemoveBlobs;

			// Only a RemoveBlobs inside a parent is checked; otherwise the base errors return
			// unchanged.
			if( removeBlobs != null && removeBlobs.Parent != null )
			{
				// Equal minimum and maximum pass. Only a maximum strictly below the minimum is
				// reported.
				if( removeBlobs.MaximumPixelCount < removeBlobs.MinimumPixelCount )
				{
					errors.Add( new ValidationError("MaximumPixelCount must be greater than MiniumumPixelCount", 100, false, "MaximumPixelCount"));
				}

				// Both ends are inclusive, so 0 and 100 are accepted.
				if( 0 > removeBlobs.MinimumDensity || 100 < removeBlobs.MinimumDensity )
				{
					errors.Add( new ValidationError("MinimumDensity must be between 0 and 100", 101, false, "MinimumDensity") );
				}

				if( 0 > removeBlobs.MinimumPixelCount )
				{
					errors.Add( new ValidationError("MinimumPixelCount must be greater than 0", 101, false, "MinimumPixelCount") );
				}
		
			}
			
			return errors;
		}
	}
}
