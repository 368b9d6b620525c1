// Stand-in for Windows Workflow Foundation 3, System.Workflow.ComponentModel.Compiler: the validators that an activity
// names with [ActivityValidator], and the errors they report (WorkflowHost.Validate runs them).
using System;
using System.Collections.ObjectModel;

namespace System.Workflow.ComponentModel.Compiler
{
	/// <summary>
	/// Names the validator of an activity class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ActivityValidatorAttribute : Attribute
	{
		private readonly Type validatorType;

		public ActivityValidatorAttribute(Type validatorType)
		{
			this.validatorType = validatorType;
		}

		/// <summary>The type of the validator.</summary>
		public Type ValidatorType
		{
			get { return validatorType; }
		}
	}

	/// <summary>
	/// What a validation has at hand.
	/// </summary>
	public class ValidationManager
	{
	}

	/// <summary>
	/// Checks an object before it runs.
	/// </summary>
	public class Validator
	{
		/// <summary>
		/// Returns the errors found in <paramref name="obj" />; the base finds none.
		/// </summary>
		public virtual ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			return new ValidationErrorCollection();
		}
	}

	/// <summary>
	/// Checks an activity before it runs.
	/// </summary>
	public class ActivityValidator : Validator
	{
		public ActivityValidator()
		{
		}
	}

	/// <summary>
	/// An error (or warning) found by a validator.
	/// </summary>
	public sealed class ValidationError
	{
		private readonly string errorText;
		private readonly int errorNumber;
		private readonly bool isWarning;
		private string propertyName;

		public ValidationError(string errorText, int errorNumber)
			: this(errorText, errorNumber, false, null)
		{
		}

		public ValidationError(string errorText, int errorNumber, bool isWarning, string propertyName)
		{
			this.errorText = errorText;
			this.errorNumber = errorNumber;
			this.isWarning = isWarning;
			this.propertyName = propertyName;
		}

		/// <summary>
		/// The error for a required property that is neither set nor bound.
		/// </summary>
		public static ValidationError GetNotSetValidationError(string propertyName)
		{
			return new ValidationError("Property '" + propertyName + "' is not set.", 0x116, false, propertyName);
		}

		public string ErrorText
		{
			get { return errorText; }
		}

		public int ErrorNumber
		{
			get { return errorNumber; }
		}

		public bool IsWarning
		{
			get { return isWarning; }
		}

		/// <summary>The property the error is about.</summary>
		public string PropertyName
		{
			get { return propertyName; }
			set { propertyName = value; }
		}

		public override string ToString()
		{
			return (isWarning ? "warning " : "error ") + errorNumber + ": " + errorText;
		}
	}

	/// <summary>
	/// The errors found by a validation.
	/// </summary>
	public sealed class ValidationErrorCollection : Collection<ValidationError>
	{
	}
}
