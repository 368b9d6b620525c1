// Stand-in for the Windows Workflow Foundation 3 host: a sequence of activities (System.Workflow.Activities) and
// WorkflowHost, the smallest host that validates activities through their [ActivityValidator] and runs them in the
// calling thread (no runtime, scheduler, persistence or designer is rebuilt).
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace System.Workflow.Activities
{
	/// <summary>
	/// Runs its activities one after the other.
	/// </summary>
	public class SequenceActivity : CompositeActivity
	{
		protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			foreach (Activity activity in Activities)
			{
				activity.Execute(executionContext);
			}
			return ActivityExecutionStatus.Closed;
		}
	}
}

namespace System.Workflow.Runtime
{
	/// <summary>
	/// Validates and runs a workflow: an activity, or a <see cref="System.Workflow.Activities.SequenceActivity" /> of them.
	/// </summary>
	public static class WorkflowHost
	{
		/// <summary>
		/// Runs the validator that each activity of the workflow names with [ActivityValidator] and returns the errors found.
		/// The validators check only activities that have a parent, that is, activities placed in a workflow.
		/// </summary>
		public static ValidationErrorCollection Validate(Activity workflow)
		{
			ValidationErrorCollection errors = new ValidationErrorCollection();
			Validate(new ValidationManager(), workflow, errors);
			return errors;
		}

		private static void Validate(ValidationManager manager, Activity activity, ValidationErrorCollection errors)
		{
			object[] attributes = activity.GetType().GetCustomAttributes(typeof(ActivityValidatorAttribute), true);
			Validator validator = attributes.Length == 0 ? new ActivityValidator()
				: (Validator)Activator.CreateInstance(((ActivityValidatorAttribute)attributes[0]).ValidatorType, true);
			foreach (ValidationError error in validator.Validate(manager, activity))
			{
				errors.Add(error);
			}
			CompositeActivity composite = activity as CompositeActivity;
			if (composite != null)
			{
				foreach (Activity child in composite.Activities)
				{
					Validate(manager, child, errors);
				}
			}
		}

		/// <summary>
		/// Executes the workflow; an exception thrown by an activity ends the run and is passed on.
		/// </summary>
		public static ActivityExecutionStatus Run(Activity workflow)
		{
			return workflow.Execute(new ActivityExecutionContext());
		}
	}
}

namespace System.Workflow.ComponentModel.Serialization
{
	// The activities import this namespace but use none of its types; this keeps it in the assembly.
	internal static class NamespaceDoc
	{
	}
}
