namespace DorreVik.WinForms.IsisXpress2
{
	using System;

	/// <summary>
	/// The exception IsisXpress throws when the worker reports an error: Number is the ISIS error code, Message its
	/// description. ErrorHandler throws one of the classes below for each code.
	/// </summary>
	public class IsisXpressException : Exception
	{
		/// <summary>
		/// Stays 0 when the message-only constructor is used. That is how Number reports errors not
		/// raised by the worker.
		/// </summary>
		private int lclNumber;

		/// <summary>
		/// No ISIS code is given here, so Number is 0.
		/// </summary>
		public IsisXpressException(string message) : base(message)
		{
		}

		public IsisXpressException(int number, string message) : base(message)
		{
			lclNumber = number;
		}

		/// <summary>
		/// The ISIS error code, 0 when the error did not come from the worker
		/// </summary>
		public int Number
		{
			get { return lclNumber; }
		}
	}

	/// <summary>10000: General ISIS driver error</summary>
	public class IsisDriverException : IsisXpressException
	{
		/// <summary>
		/// This is the only subclass that can be built without an ISIS code.
		/// </summary>
		public IsisDriverException(string message) : base(message) { }
		public IsisDriverException(int number, string message) : base(number, message) { }
	}

	/// <summary>10001: No scanner is loaded</summary>
	public class ScannerLoadedException : IsisXpressException
	{
		public ScannerLoadedException(int number, string message) : base(number, message) { }
	}

	/// <summary>10002: Index out of range</summary>
	public class OutOfRangeException : IsisXpressException
	{
		public OutOfRangeException(int number, string message) : base(number, message) { }
	}

	/// <summary>10003: String too long</summary>
	public class StringTooLongException : IsisXpressException
	{
		public StringTooLongException(int number, string message) : base(number, message) { }
	}

	/// <summary>10004: Out of memory</summary>
	public class OutOfMemoryException : IsisXpressException
	{
		/// <summary>
		/// Inside this namespace the simple name OutOfMemoryException binds to this class, not the
		/// runtime's, including in catch clauses.
		/// </summary>
		public OutOfMemoryException(int number, string message) : base(number, message) { }
	}

	/// <summary>10005: Invalid scanner setting</summary>
	public class InvalidSettingException : IsisXpressException
	{
		public InvalidSettingException(int number, string message) : base(number, message) { }
	}

	/// <summary>10006: Invalid filename schema</summary>
	public class InvalidSchemaException : IsisXpressException
	{
		public InvalidSchemaException(int number, string message) : base(number, message) { }
	}

	/// <summary>10007: Setting not available</summary>
	public class SettingUnavailableException : IsisXpressException
	{
		public SettingUnavailableException(int number, string message) : base(number, message) { }
	}

	/// <summary>10008: Configuration File error</summary>
	public class ConfigFileException : IsisXpressException
	{
		public ConfigFileException(int number, string message) : base(number, message) { }
	}

	/// <summary>10009: Cancel performed</summary>
	public class CancelException : IsisXpressException
	{
		/// <summary>
		/// Derives from Exception only, so a catch for OperationCanceledException does not catch a
		/// cancelled scan.
		/// </summary>
		public CancelException(int number, string message) : base(number, message) { }
	}

	/// <summary>10010: No Dib available</summary>
	public class DibUnavailableException : IsisXpressException
	{
		public DibUnavailableException(int number, string message) : base(number, message) { }
	}

	/// <summary>10014: Sequence error</summary>
	public class SequenceException : IsisXpressException
	{
		public SequenceException(int number, string message) : base(number, message) { }
	}

	/// <summary>10015: Save type error</summary>
	public class SaveTypeException : IsisXpressException
	{
		public SaveTypeException(int number, string message) : base(number, message) { }
	}

	/// <summary>10016: No license</summary>
	public class InvalidLicenseException : IsisXpressException
	{
		public InvalidLicenseException(int number, string message) : base(number, message) { }
	}

	/// <summary>10017: ISIS will not work on Windows 95; 10100: any other ISIS error</summary>
	public class GeneralIsisException : IsisXpressException
	{
		/// <summary>
		/// One class covers two codes, so read Number to tell them apart.
		/// </summary>
		public GeneralIsisException(int number, string message) : base(number, message) { }
	}
}
