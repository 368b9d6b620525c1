using System;


using System.IO;
using System.Runtime.InteropServices;


namespace DorreVik.WinForms.Loader
{
    /// <summary>
    /// Holds what the ProcessExit handler needs to unload the worker library and delete its
    /// extracted file when the process ends.
    /// </summary>
    internal class WorkerCleanUp
    {
        public WorkerCleanUp()
        {
        }//WorkerCleanUp()

        public static string strFilePath;
        public static IntPtr hWorkerLib = IntPtr.Zero;

        static EventHandler eventH = new EventHandler( ProcessExitHandler );

        [DllImport( "kernel32.dll",
                        EntryPoint = "FreeLibrary",
                        SetLastError = true )]
        static extern bool FreeLibrary ( IntPtr hModule );

        [DllImport( DorreVik.Common.WorkerName.workerDLL,
                        EntryPoint = "WorkerCanDestroy" )]
        internal static extern bool WorkerCanDestroy();

        public static bool WorkerLoaded()
        {
            return hWorkerLib != IntPtr.Zero;
        }//public static bool WorkerLoaded()

        public static void ProcessExitHandler( System.Object sender, EventArgs e )
        {
            // Finalizers run first so objects that still call into the worker can release it
            // before the library is unloaded.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if( hWorkerLib != IntPtr.Zero )
            {
                bool bYield = false;

                // The worker decides whether it may be unloaded; when it declines, the handle
                // stays set and the file below is left in place.
                bYield = WorkerCanDestroy();
                if( true == bYield )
                {
                    // free until the library's load count drops to zero
                    bool bSuccess = false;

                    do
                    {
                        bSuccess = FreeLibrary( hWorkerLib );

                    } while( true == bSuccess );

                    hWorkerLib = IntPtr.Zero;

                }//if( true == bYield )
            }//if( hWorkerLib != IntPtr.Zero )


            // Deletion is tried only after the library has been freed, because a file still mapped
            // as a loaded module cannot be deleted.
            try
            {
                // attempt to delete...if we cant we cant
                if( strFilePath != null &&
                    hWorkerLib == IntPtr.Zero &&
                    strFilePath.Length > 0
                  )
                {
                    File.Delete( strFilePath );
                }//if
            }
            catch ( IOException )
            {
            }
            catch( UnauthorizedAccessException )
            {
            }
        }//public static void ProcessExitHandler( System.Object sender, EventArgs e )

        /// <summary>
        /// Initialize basically sets the static vars, and tries to register the AppDomain ProcessExit event to cleanup any files and resources
        /// </summary>
        /// <param name="FilePath">the name of the temp file, passing empty string makes this a nop</param>
        /// <param name="WorkerLib">pass IntPtr.Zero and hWorkerLib won't be freed later</param>
        public static void Initialize( string FilePath, IntPtr WorkerLib )
        {
            // Both values are overwritten on each call, so the most recent caller decides what is
            // cleaned up.
            strFilePath = FilePath;
            hWorkerLib = WorkerLib;

            try
            {
                // Each call adds one more handler; a later run finds the handle already cleared
                // and does nothing but retry the delete.
                AppDomain.CurrentDomain.ProcessExit += new EventHandler( ProcessExitHandler );
            }
            catch
            {
            }//try
        }//public static void Initialize( string FilePath, IntPtr WorkerLib )
        
    }//class WorkerCleanUp
}//namespace DorreVik.WinForms.Loader
