using System;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// An error of a ScanFix activity; InnerException holds the error of the ScanFix component.
	/// </summary>
	public class ScanFixException : Exception
	{
		public ScanFixException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	/// <summary>
	/// The ScanFix component cannot work on the image given to the activity.
	/// </summary>
	public class ScanFixUnsupportedImageException : ScanFixException
	{
		/// <summary>
		/// Derives from ScanFixException, so a catch of that type also receives this one; catch
		/// this type first to tell them apart.
		/// </summary>
		public ScanFixUnsupportedImageException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
