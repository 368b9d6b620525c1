namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Specifies the status of a find and replace form.
	/// </summary>
	public enum FindReplaceStatusChangeType
	{
		/// <summary>
		/// The form is ready.
		/// </summary>
		Ready,

		/// <summary>
		/// A find operation runs.
		/// </summary>
		Find,

		/// <summary>
		/// A replace operation runs.
		/// </summary>
		Replace,

		/// <summary>
		/// The search went past the end of the document and started again at its start.
		/// </summary>
		PastDocumentEnd
	}

	/// <summary>
	/// Represents the method that handles the <see cref="FindReplaceForm.StatusChanged"/> event.
	/// </summary>
	public delegate void FindReplaceStatusChangeEventHandler(object sender, FindReplaceStatusChangeEventArgs e);

}
