/*
 * Holds a single string constant; the private constructor blocks creating instances.
 */
namespace DorreVik.Common
{
	internal class WorkerName
	{
		public const string workerDLL = "DorreVik.Common.BarcodeXpress5.5.0.33.0.ssm";
		
		private WorkerName()
		{

		}
	}
}
