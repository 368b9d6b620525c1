namespace DorreVik.WinForms.ThumbnailXpress1
{
	using System;

	/// <summary>
	/// ErrorEventArgs provides the ErrorItemIndex, ErrorNumber, and ErrorMessage
	/// for the ErrorEvent.
	/// </summary>
	/// <remarks>
	/// ErrorEventArgs provides the ErrorItemIndex, the ErrorNumber, and the ErrorMessage
	/// to the ErrorEvent method. In your Error procedure, use these properties to determine
	/// the nature of the error and how best to handle it.
	/// </remarks>
	/// <example>
	/// This example shows how to use the ErrorEventArgs parameter of ErrorEvent
	/// to build a function that handles the Error event.
	/// <code>
	/// private void ThumbnailXpress_ErrorEvent(object sender, DorreVik.WinForms.ThumbnailXpress1.ErrorEventArgs e)
	/// {
	///		System.Windows.Forms.MessageBox.Show(e.Message + " (" + e.Number + ", item " + e.ItemIndex + ")");
	/// }
	/// </code>
	/// </example>
	public class ErrorEventArgs : System.EventArgs
	{
		private int		errorItemIndex;
		private int		errorNumber;
		private string	errorMessage;

		/// <summary>
		/// Each value is read once here, so later changes to errorInfo never reach this instance.
		/// The constructor is internal, so only this assembly creates these arguments.
		/// </summary>
		internal ErrorEventArgs(ErrorEventInfo errorInfo)
		{
			errorItemIndex	= errorInfo.ItemIndex;
			errorNumber		= errorInfo.Number;
			errorMessage	= errorInfo.Message;
		}
		
		/// <summary>
		/// Property of Item Index
		/// </summary>
		public int 	ItemIndex
		{
			get
			{
				return errorItemIndex;
			}
			// The public setters let a handler overwrite the index, number or message. Any handler
			// given the same instance afterwards sees the changed values.
			set
			{
				errorItemIndex = value;
			}
		}

		/// <summary>
		/// Property of Error number
		/// </summary>
		public int 	Number
		{
			get
			{
				return errorNumber;
			}
			set
			{
				errorNumber = value;
			}
		}
		
		/// <summary>
		/// Property of Error Message
		/// </summary>
		public string 	Message
		{
			get
			{
				return errorMessage;
			}
			set
			{
				errorMessage = value;
			}
		}
		
		
	}
}
