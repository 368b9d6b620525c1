namespace QuaneniaSoftware.SyntaxEditor
{

	using System;

/// <summary>
/// Represents event arguments for the <see cref="FindReplaceManager.StatusChange" /> event.
/// </summary>
	public class FindReplaceStatusChangeEventArgs : EventArgs
	{
	
		// Member variables
		private FindReplaceStatusChangeType _changeType;
		private FindReplaceOptions          _options;
        
   /// <summary>
	/// Initializes a new instance of the <see cref="FindReplaceStatusChangeEventArgs" /> class.
	/// </summary>
	/// <param name="changeType">A <see cref="FindReplaceStatusChangeType" /> that specifies the type of change that occurred.</param>
	/// <param name="options">The <see cref="FindReplaceOptions" /> instance that contains find and replace settings.</param>
		public FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType changeType, FindReplaceOptions options)
		{
			_changeType = changeType;
			_options = options;
		}


	/// <summary>
	/// Gets the type of find and replace status change that occurred.
	/// </summary>
	/// <value>A <see cref="FindReplaceStatusChangeType" /> that indicates the type of find and replace status change that occurred.</value>
		public FindReplaceStatusChangeType ChangeType {get {return _changeType;}}
		
   /// <summary>
	/// Gets the <see cref="FindReplaceOptions" /> instance containing settings.
	/// </summary>
	/// <value>The <see cref="FindReplaceOptions" /> instance containing settings.</value>
		public FindReplaceOptions Options {get {return _options;}}
	
	}

}
