using System;

namespace DorreVik.WinForms.ThumbnailXpress1
{
	/// <summary>
	/// The exception ThumbnailXpress throws for an error of the thumbnail worker that has no
	/// matching .NET exception.
	/// </summary>
	[Serializable]
	public class ThumbnailXpressException : Exception
	{
		internal ThumbnailXpressException(ErrorInfo errorInfo) : base(errorInfo.Message)
		{
		}

		/// <summary>
		/// Creates the exception with a message.
		/// </summary>
		public ThumbnailXpressException(string message) : base(message)
		{
		}
	}
}
