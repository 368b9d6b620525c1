/*
 * Holds one constant string naming a worker module file.
 */
namespace DorreVik.Common
{
	class WorkerName
	{
		/// <summary>
		/// As a const, this value is compiled into each use.
		/// </summary>
		public const string	workerDLL = "DorreVik.Common.ThumbnailXpress1.1.0.47.0.ssm";
	}
}
