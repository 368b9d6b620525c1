/*
 * Exception type for worker DLL loading. Its constructors only forward to Exception, and
 * LoadWorkerDllFromResource catches it to choose which error to report.
 */
using System;
using System.Resources;

namespace DorreVik.WinForms.Loader
{
	/// <summary>
	/// Exception class for the WorkerLoader class
	/// </summary>
	[Serializable()]
	internal class WorkerLoaderException : Exception
	{
		public WorkerLoaderException() : base()
		{
		}

		public WorkerLoaderException(string message) : base(message)
		{
		}
		
		public WorkerLoaderException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

}
