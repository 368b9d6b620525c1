/*
 * Holds the native worker library's file name as one compile-time constant.
 */
using System.Windows.Forms;

namespace DorreVik.Common{
    internal class WorkerName {
        public const string workerDLL = "DorreVik.Common.ISISXpress2.2.0.20.0.dll";
    }
}
