/*
 * Validates a RegisterImage activity's settings at design or compile time. It first collects the
 * errors found by the base ScanFix validator, then checks each horizontal and vertical tuning
 * property of the activity against a fixed inclusive range. It adds one error for every property
 * that is out of range, so several bad values give several entries. Each entry is error number
 * 100, is flagged as an error rather than a warning, and names its property.
 */
using System.Workflow.ComponentModel.Compiler;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Summary description for RegisterImageValidator.
	/// </summary>
	internal class RegisterImageValidator : ScanFixInActivityValidator
	{
		/// <summary>
		/// Creates a new validator.
		/// </summary>
		public RegisterImageValidator()
		{
		}

		/// <summary>
		/// Validates the activity with the specified validator.
		/// </summary>
		/// <param name="manager">A validation manager of the validator.</param>
		/// <param name="obj">The object that is being validated.</param>
		/// <returns></returns>
		public override ValidationErrorCollection Validate( ValidationManager manager, object obj )
		{
			// The base errors go first, and every range error below is appended to this same
			// collection.
			ValidationErrorCollection errors = base.Validate( manager, obj );

			// The as cast gives null for any other object type, and then only the base errors are
			// returned.
			RegisterImage action = obj as RegisterImage;

			// An activity with no parent skips all range checks and gets only the base errors.
			if( action != null && action.Parent != null )
			{
				// Both bounds are inclusive. For example, 1 and 1000 pass, while 0 and 1001 each
				// add an error.
				if(1 > action.HorizontalMinimumActivity || 1000 < action.HorizontalMinimumActivity)
				{
					errors.Add( new ValidationError("HorizontalMinimumActivity must be between 1 and 1000.", 100, false, "HorizontalMinimumActivity"));
				}
					
				// The lower bound for background is 2, not 1, so a value of 1 fails here although
				// it passes the activity and foreground checks.
				if(2 > action.HorizontalMinimumBackground || 1000 < action.HorizontalMinimumBackground)
				{
					errors.Add( new ValidationError("HorizontalMinimumBackground must be between 2 and 1000.", 100, false, "HorizontalMinimumBackground"));
				}

				if(1 > action.HorizontalMinimumForeground || 1000 < action.HorizontalMinimumForeground)
				{
					errors.Add( new ValidationError("HorizontalMinimumForeground must be between 1 and 1000.", 100, false, "HorizontalMinimumForeground"));
				}

				// This margin is the only setting that may be negative. Anything from -20000 to
				// 20000 is accepted.
				if(-20000 > action.HorizontalResultantMargin || 20000 < action.HorizontalResultantMargin)
				{
					errors.Add( new ValidationError("HorizontalResultantMargin must be between -20000 and 20000.", 100, false, "HorizontalResultantMargin"));
				}

				if(0 > action.HorizontalSkipDistance || 20000 < action.HorizontalSkipDistance)
				{
					errors.Add( new ValidationError("HorizontalSkipDistance must be between 0 and 20000.", 100, false, "HorizontalSkipDistance"));
				}

				// The line gap is capped at 50, and the thickness check below caps it at 100.
				if(0 > action.HorizontalToLineMaximumLineGap || 50 < action.HorizontalToLineMaximumLineGap)
				{
					errors.Add( new ValidationError("HorizontalToLineMaximumLineGap must be between 0 and 50.", 100, false, "HorizontalToLineMaximumLineGap"));
				}

				if(0 > action.HorizontalToLineMaximumLineThickness || 100 < action.HorizontalToLineMaximumLineThickness)
				{
					errors.Add( new ValidationError("HorizontalToLineMaximumLineThickness must be between 0 and 100.", 100, false, "HorizontalToLineMaximumLineThickness"));
				}

				if(0 > action.HorizontalToLineMinimumLineLength || 20000 < action.HorizontalToLineMinimumLineLength)
				{
					errors.Add( new ValidationError("HorizontalToLineMinimumLineLength must be between 0 and 20000.", 100, false, "HorizontalToLineMinimumLineLength"));
				}

				// The vertical checks use the same bounds as their horizontal counterparts, so
				// changing a range usually means editing both blocks.
				if(1 > action.VerticalMinimumActivity || 1000 < action.VerticalMinimumActivity)
				{
					errors.Add( new ValidationError("VerticalMinimumActivity must be between 1 and 1000.", 100, false, "VerticalMinimumActivity"));
				}
					
				if(2 > action.VerticalMinimumBackground || 1000 < action.VerticalMinimumBackground)
				{
					errors.Add( new ValidationError("VerticalMinimumBackground must be between 2 and 1000.", 100, false, "VerticalMinimumBackground"));
				}

				if(1 > action.VerticalMinimumForeground || 1000 < action.VerticalMinimumForeground)
				{
					errors.Add( new ValidationError("VerticalMinimumForeground must be between 1 and 1000.", 100, false, "VerticalMinimumForeground"));
				}

				if(0 > action.VerticalSkipDistance || 20000 < action.VerticalSkipDistance)
				{
					errors.Add( new ValidationError("VerticalSkipDistance must be between 0 and 20000.", 100, false, "VerticalSkipDistance"));
				}

				if(0 > action.VerticalToLineMaximumLineGap || 50 < action.VerticalToLineMaximumLineGap)
				{
					errors.Add( new ValidationError("VerticalToLineMaximumLineGap must be between 0 and 50.", 100, false, "VerticalToLineMaximumLineGap"));
				}

				if(0 > action.VerticalToLineMaximumLineThickness || 100 < action.VerticalToLineMaximumLineThickness)
				{
					errors.Add( new ValidationError("VerticalToLineMaximumLineThickness must be between 0 and 100.", 100, false, "VerticalToLineMaximumLineThickness"));
				}

				if(0 > action.VerticalToLineMinimumLineLength || 20000 < action.VerticalToLineMinimumLineLength)
				{
					errors.Add( new ValidationError("VerticalToLineMinimumLineLength must be between 0 and 20000.", 100, false, "VerticalToLineMinimumLineLength"));
				}
			}		
			
			// The collection is returned even when the object is not a RegisterImage.
			return errors;
		}
	}
}
