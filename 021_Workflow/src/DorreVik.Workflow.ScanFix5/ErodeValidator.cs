/*
 * Adds erode-specific design-time checks to the base validator's errors. Amount must be 1 to 500,
 * at least one direction must be set, and OnlyDiagonal demands exactly one adjacent pair of
 * directions.
 */
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Windows.Forms;

namespace DorreVik.Workflow.ScanFix5
{
	internal class ErodeValidator : ScanFixInActivityValidator
	{
		public ErodeValidator()
		{
		}

		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection validationErrors = base.Validate(manager, obj);
			Erode activity = obj as Erode;

			if (activity != null)
			{
				// Checks run only when the activity sits inside a parent; an activity standing
				// alone gets only the base errors.
				if (activity.Parent != null)
				{
					if (1 > activity.Amount || 500 < activity.Amount)
					{
						validationErrors.Add(new ValidationError("Amount must be between 1 and 500", 100, false, "Amount"));
					}

					if (((!activity.DirectionDown) && (!activity.DirectionLeft)) && ((!activity.DirectionRight) && (!activity.DirectionUp)))
					{
						validationErrors.Add(new ValidationError("One direction flag must be set.", 100, false, "Direction"));
					}

					if (activity.OnlyDiagonal)
					{
						// Each direction gets its own bit weight: Up 1, Right 2, Down 4, Left 8.
						// The sum therefore identifies the exact set of flags.
						int numberOfTrueFlags = 0;

						if (activity.DirectionUp)
						{
							numberOfTrueFlags = 1;
						}
						if (activity.DirectionRight)
						{
							numberOfTrueFlags += 2;
						}
						if (activity.DirectionDown)
						{
							numberOfTrueFlags += 4;
						}
						if (activity.DirectionLeft)
						{
							numberOfTrueFlags += 8;
						}

						switch (numberOfTrueFlags)
						{
							// 3 is Up+Right, 6 is Right+Down, 12 is Down+Left, and 9 is Left+Up.
							// Opposite pairs such as Up+Down (5), single flags, three flags or all
							// four (15) fall to the error.
							case 3:
							case 6:
							case 12:
							case 9:
								//allow
								break;
							default:
								validationErrors.Add(new ValidationError("OnlyDiagonal can only be true when single pair of adjacent directions are true.", 101, false, "OnlyDiagonal"));
								break;
						}
					}
				}
			}

			return validationErrors;
		}
	}
}
