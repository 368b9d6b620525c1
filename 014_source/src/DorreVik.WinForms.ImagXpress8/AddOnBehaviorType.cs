namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the behavior used for AddOn libraries.
	/// </summary>
	public enum AddOnBehaviorType: int
	{
		/// <summary>
		/// Displays the evaluation dialog.
		/// </summary>
		ShowEvaluationDialog = 1,

		/// <summary>
		/// Throws an exception.
		/// </summary>
		FailWithError = 2,
		
		/// <summary>
		/// Displays the evaluation dialog on top, above anything else. It can't be 
		/// moved behind a form.
		/// </summary>		
		ShowEvaluationDialogTopMost = 3,

		/// <summary>
		/// Leaves the behavior to the component that owns the add-on.
		/// </summary>
		OwnerBehavior = 0
	}
}
