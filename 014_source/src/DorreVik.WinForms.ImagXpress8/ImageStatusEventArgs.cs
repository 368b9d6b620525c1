using System;
using System.Windows.Forms;


namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Contains the event data for the ImageStatusEvent.
	/// </summary>
	public class ImageStatusEventArgs : System.EventArgs
	{
		private ImageStatusEventInfo _eventInfo;


	    /// <summary>
		/// Private void Initialize method for default constructor
		/// </summary>
		private void Initialize()
		{
			_eventInfo.operation = Operation.None;
			_eventInfo.status = ImageStatus.Empty;
		}

		
		/// <summary>
		/// Constructor for ImageStatusEventsArgs
		/// </summary>
		public ImageStatusEventArgs():base()
		{
			// Defaults are set explicitly to Operation.None and ImageStatus.Empty instead of
			// relying on the enums' zero values.
			Initialize();
		}

        
		/// <summary>
		/// constructor for initialzing with an ImageStatusEventInfo structure.
		/// </summary>
		/// <param name="eventInfo"></param>
        internal ImageStatusEventArgs(ImageStatusEventInfo eventInfo)
		{
			// Only this assembly can supply event data; handlers read it through get-only
			// properties.
			_eventInfo = eventInfo;
		}


		/// <summary>
		/// Gets the operation being reported on.
		/// </summary>
		public Operation Operation
		{
			get
			{
				return _eventInfo.operation;
			}
		}

		/// <summary>
		/// Gets the current image status.
        /// </summary>
		public ImageStatus Status
		{
			get
			{
				return _eventInfo.status;
			}
		}
	}	
}
