namespace DorreVik.WinForms.ImagXpress8
{
	using System;

	/// <summary>
	/// The exception thrown when ImagXpress reports an error; the base of the other ImagXpress exceptions.
	/// </summary>
	[Serializable]
	public class ImagXpressException : Exception
	{
		/// <summary>
		/// Kept so callers can branch on the failing result code without parsing the message text.
		/// </summary>
		private Result _result;

		/// <summary>
		/// Internal, so only this library raises these exceptions; callers catch them but cannot
		/// construct them.
		/// </summary>
		internal ImagXpressException(Result result, string message, Exception innerException) : base(message, innerException)
		{
			_result = result;
		}

		/// <summary>
		/// The result code that caused the exception.
		/// </summary>
		public Result Result
		{
			get { return _result; }
		}
	}

	/// <summary>
	/// The exception thrown when an ImageX operation (load, save, query, tags) fails.
	/// </summary>
	[Serializable]
	public class ImageXException : ImagXpressException
	{
		/// <summary>
		/// Adds no state; the type alone tells callers which part of the library failed.
		/// </summary>
		internal ImageXException(Result result, string message, Exception innerException) : base(result, message, innerException)
		{
		}
	}

	/// <summary>
	/// The exception thrown when a Processor operation fails.
	/// </summary>
	[Serializable]
	public class ProcessorException : ImagXpressException
	{
		internal ProcessorException(Result result, string message, Exception innerException) : base(result, message, innerException)
		{
		}
	}

	/// <summary>
	/// The exception thrown when an ImageXView operation fails.
	/// </summary>
	[Serializable]
	public class ImageXViewException : ImagXpressException
	{
		internal ImageXViewException(Result result, string message, Exception innerException) : base(result, message, innerException)
		{
		}
	}

	/// <summary>
	/// The exception that describes an internet (HTTP, FTP) error; it is the inner exception of the exception thrown.
	/// </summary>
	[Serializable]
	public class InternetException : ImagXpressException
	{
		/// <summary>
		/// Accepts no inner exception, since this type is itself carried as the inner exception of
		/// the one thrown.
		/// </summary>
		internal InternetException(Result result, string message) : base(result, message, null)
		{
		}
	}

	/// <summary>
	/// The exception that describes a color management (ICM) error; it is the inner exception of the exception thrown.
	/// </summary>
	[Serializable]
	public class IcmException : ImagXpressException
	{
		/// <summary>
		/// Same shape as InternetException: a result and a message with no inner exception, because
		/// it is only used as an inner exception.
		/// </summary>
		internal IcmException(Result result, string message) : base(result, message, null)
		{
		}
	}
}
