using System;
using System.Runtime.Serialization;

namespace DorreVik.WinForms.Loader
{
	/// <summary>
	/// Internal exception class for WorkerLoader crud.
    /// Any user programs compiled against worker libraries
    /// should only encounter the core exception classes that
    /// all other assemblies throw
	/// </summary>
	[Serializable]
	internal class WorkerLoaderException : Exception, ISerializable
	{
		//---------------------------------------------------------------------
        //	WorkerLoaderException
        //
        //	Constructors
		//---------------------------------------------------------------------
		public WorkerLoaderException() : base() { }
		/// <summary>
		/// Thrown for a missing, empty or undecodable resource and when the worker cannot be
		/// loaded; being internal, outside callers can only catch it as Exception.
		/// </summary>
		public WorkerLoaderException(string message) : base(message) { }
		public WorkerLoaderException(string message, Exception innerException) : base(message, innerException) { }
	}//public class WorkerLoaderException : System.Exception
}//namespace DorreVik.WinForms.Loader
