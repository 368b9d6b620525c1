using System;

namespace DorreVik.WinForms.IsisXpress2 
{
	/// <summary>
	/// ErrorHandler checks errors coming from WorkerImports and decides what type of error to throw
	/// Every public member of IsisXpress handles checking for errors from the native side
	/// with the ErrorHandler.HandleIsisError method
	/// <param name="errorNumber">The number passed to from WorkImports that represents an error</param>
	/// <param name="ISISid">The instance Id that is passed onto worker imports for returning a message string of the error</param>
	/// </summary>
	internal class ErrorHandler
	{
		private ErrorHandler()
		{
		}

		/// <summary>
		/// Every path throws, including for 0 and unknown codes, so callers invoke it only after a
		/// nonzero result and it never returns normally.
		/// </summary>
		public static void HandleIsisError(int errorNumber, int ISISid)
		{
			string error = "";
			System.Globalization.CultureInfo lclCultureInfo;
			string stringBuilder;
			
			// The native message is fetched once before dispatch and appended to most exception
			// texts.
			WorkerImports.WrkrGetScanErrorString(ISISid, ref error);

			switch(errorNumber) 
			{
				case 10000:
					throw new IsisDriverException(10000, "General ISIS driver error " + error);
				case 10001:
					throw new ScannerLoadedException(10001, "No scanner is loaded " + error);
				case 10002:
					throw new OutOfRangeException(10002, "Index out of range " + error);
				case 10003:
					throw new StringTooLongException(10003, "String too long " + error);
				case 10004:
					throw new OutOfMemoryException(10004, "Out of memory " + error);
				case 10005:
					throw new InvalidSettingException(10005, "Invalid scanner setting " + error);
				case 10006:
					throw new InvalidSchemaException(10006, "Invalid filename schema " + error);
				case 10007:
					throw new SettingUnavailableException(10007, "Setting not available " + error);
				case 10008:
					throw new ConfigFileException(10008, "Configuration File error " + error);
				case 10009:
					throw new CancelException(10009, "Cancel performed " + error);
				case 10010:
					throw new DibUnavailableException(10010, "No Dib available " + error);
				case 10014:
					throw new SequenceException(10014, "Sequence error " + error);
				case 10015:
					throw new SaveTypeException(10015, "Save type error " + error);
				// Codes 10016 and 10017 use fixed text without the native message.
				case 10016:
					throw new InvalidLicenseException(10016, "No license");
				case 10017:
					throw new GeneralIsisException(10017, "ISIS will not work on Windows 95");
				// Unlisted codes, such as 10011 to 10013, all become code 10100; the native number
				// survives only in the message text.
				default:
					lclCultureInfo = new System.Globalization.CultureInfo("");
					stringBuilder = errorNumber.ToString(lclCultureInfo);
					throw new GeneralIsisException(10100, "General ISIS error  --> " + stringBuilder + " " + error);
			}
		}
	}
}
