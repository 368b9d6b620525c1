namespace DorreVik.Common
{
    //The following constant contains the name of the imports DLL, this solves the problem of 
    //having multiple constants in the DLLImport statments throughout the DorreVik .NET
    //Wrappers

    internal class WorkerName
    {
        /// <summary>
        /// A const is needed here because DllImport attribute arguments must be compile-time
        /// constants, so one const lets every import declaration share the same library name.
        /// </summary>
        public const string workerDLL = "DorreVik.Common.NotateXpress8.8.0.26.0.ssm";
    }
}
