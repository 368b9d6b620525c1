/*
 * Holds the worker library's file name as one compile-time constant.
 */
namespace DorreVik.Common {
 internal class WorkerName {
  public const string workerDLL = "DorreVik.Common.ISISXpress3.3.0.7.0.ssm";
 }
}
