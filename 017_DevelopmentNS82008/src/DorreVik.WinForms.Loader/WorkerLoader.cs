using System;
using System.Collections.Generic;
using System.Text;

using System.Runtime.InteropServices;

using System.IO;
using System.Reflection;
using System.Resources;
using System.IO.Compression;
using System.Threading;
using System.Globalization;


namespace DorreVik.WinForms.Loader
{
    /// <summary>
    /// Extracts the worker library embedded as a resource, either plain or in the compressed SSM
    /// format, into a per-product folder and loads it with LoadLibrary. All state is static, so
    /// every instance shares one loaded worker.
    /// </summary>
    internal class WorkerLoader
    {
        #region P/Invoke declarations

        [DllImport( "kernel32.dll",
                        EntryPoint = "LoadLibrary" )]
        static extern System.IntPtr LoadLibrary ( string strDllName );

        [DllImport( "kernel32.dll",
                        EntryPoint = "GetLongPathName" )]
        static extern uint GetLongPathName ( string strShortPath,
                                             [Out] StringBuilder sbLongPath,
                                             uint nBufferLength
                                           );

        [DllImport( "kernel32.dll",
                        EntryPoint = "GetSystemDirectory" )]
        static extern uint GetSystemDirectory ( [Out] StringBuilder sbSystemDir,
                                                uint nBufferLength
                                              );

        [DllImport( "kernel32.dll",
                        EntryPoint = "GetWindowsDirectory" )]
        static extern uint GetWindowsDirectory ( [Out] StringBuilder sbWindowsDir,
                                                 uint nBufferLength
                                               );

        [DllImport( "kernel32.dll",
                        EntryPoint = "GetPrivateProfileString" )]
        static extern uint GetPrivateProfileString ( string strSectionName, 
                                                     string strKeyName,
                                                     string strDefaulValue,
                                                     [Out] StringBuilder sbValue,
                                                     uint dwValueSize,
                                                     string strIniName
                                                   );

        [DllImport( "kernel32.dll",
                        EntryPoint = "GetModuleFileName" )]
        static extern uint GetModuleFileName ( IntPtr hModule,
                                               [Out] StringBuilder sbModuleFilename,
                                               uint dwFilenameSize
                                             );

        #endregion P/Invoke declarations

        #region struct/structures

        /// <summary>
        /// _SSMHEAD
        /// </summary>
        [CLSCompliant(false)]
        private struct _SSMHEAD
        {
            /// <summary>
            /// the compressed file signature, dword
            /// </summary>
            public uint Sig;

            /// <summary>
            /// the "compressed" file name byte array
            /// </summary>
            public byte[] Name;

            /// <summary>
            /// the compression date, WORD
            /// </summary>
            public ushort Date;

            /// <summary>
            /// the compression time, WORD
            /// </summary>
            public ushort Time;

            /// <summary>
            /// the uncompressed size, dword
            /// </summary>
            public uint UPSize;

            /// <summary>
            /// unknown size, int
            /// </summary>
            public int WinSize;
            
            /// <summary>
            /// Only Name needs allocating; callers pass _SSMHEAD_SIZEOF_NAME so the array matches
            /// the header bytes read.
            /// </summary>
            public _SSMHEAD ( int iNameSize )
            {
                this.Name = new byte [iNameSize];

                Sig = 0;
                Date = 0;
                Time = 0;
                UPSize = 0;
                WinSize = 0;
            }//public _SSMHEAD ( int iNameSize )
        };//struct _SSMHEAD

        #endregion struct/structures



        #region static members

        /// <summary>
        /// if 0, currently unloaded, else library is loaded, worker that is
        /// </summary>
        private static IntPtr m_hWorkerLib = IntPtr.Zero;

        /// <summary>
        /// determines if this thing has been initialized
        /// </summary>
        private static bool m_bInitialized = false;

        /// <summary>
        /// accounts for the number of child/descendant classes are currently running
        /// </summary>
        private static int m_iRefCount = 0;

        /// <summary>
        /// size of the buffer for dll reads and writes
        /// </summary>
        private static int m_iReadWriteBufferSize = 512000;

        /// <summary>
        /// With this name field the compressed header is 4 + 12 + 2 + 2 + 4 + 4 = 28 bytes.
        /// </summary>
        private const int _SSMHEAD_SIZEOF_NAME  = 12;

        private const uint _SSM_SIGNATURE = 0x4D5353;  // "SSM"

        private const uint MAX_PATH_AND_FILENAME = 512 + 4;// MAX_PATH + 4 for filename, asciz

        /// <summary>
        /// the actual full path of the extracted worker name
        /// </summary>
        /// 
        private static string m_strWorkerLibNameAndPath;

        #endregion static members

        internal WorkerLoader()
		{
            //we dont have anything to do here, really, if the thing isnt
            //explicitly initialized, horrible things are gonna happen here
            //since this is not used natively
		}//internal WorkerLoader()

        /// <summary>
        /// returns the la of the refcount
        /// </summary>
        /// <returns></returns>
		internal int WorkerLoaderRefCount()
		{
			return m_iRefCount;
		}//internal int WorkerLoaderRefCount()

        /// <summary>
        /// Extracts the embedded worker dll resource to a product subdirectory of the
        /// temp directory (or of the tempdir named in pegasusworkerloader.ini beside the
        /// executable) and loads it. No extraction occurs if the debug marker file
        /// PicWorkerLoaderDebug.txt exists in the system directory or if the loader is
        /// already initialized. Cleanup is registered with WorkerCleanUp.
        /// </summary>
        /// <param name="strWorkerDllName">the name of the worker library</param>
        /// <param name="strGUID">the GUID of the product, the name of the extraction subdir</param>
        /// <param name="strResourceName">the resource name, or null to derive it from the assembly and worker name</param>
        /// <returns>returns true if successful</returns>
        internal bool WorkerLoaderInitialize( string strWorkerDllName, 
                                              string strGUID,
                                              string strResourceName
                                            )
        {
            // The reference count, handle and flag are static, so locking on the type serializes
            // initialization across all instances.
            lock( typeof( WorkerLoader) )
            {
                // Only the first reference does any work; later callers just get the current value
                // of m_bInitialized.
                if ( ++m_iRefCount == 1 )
                {
                    StringBuilder sb = new StringBuilder( (int)MAX_PATH_AND_FILENAME );
                    // When the marker file exists in the system directory nothing is extracted, no
                    // cleanup is registered and the method returns false.
                    GetSystemDirectory( sb, MAX_PATH_AND_FILENAME );
                    string strSeparator = new string( Path.DirectorySeparatorChar, 1 );

                    if( !sb.ToString().EndsWith( strSeparator ) )
                    {
                        sb.Append( strSeparator );
                    }//if( !strTempDir.EndsWith( strSeparator ) )
    
                    sb.Append( "PicWorkerLoaderDebug.txt" );

                    if ( false == File.Exists( sb.ToString() ) &&
                         false == m_bInitialized )
                    {
                        // An exception from extraction leaves the lock with m_bInitialized still
                        // false.
                        LoadWorkerDllFromAssemblyResource( strWorkerDllName,
                                                           strGUID,
                                                           strResourceName
                                                         );

                        // let WorkerCleanUp worry about hWorkerLib
                        WorkerCleanUp.Initialize( GetExtractionNameAndPath(), m_hWorkerLib );
                        m_bInitialized = true;

                    }//if( false == File.Exists( strPicWorkerLoaderDebugFile ) )
                }//if( 1 == m_iRefcount )
            }//lock( typeof( WorkerLoader ) )

            // Read outside the lock; the shown code only ever changes it from false to true.
            return m_bInitialized;
        }//internal bool WorkerLoaderInitialize( string strWorkerDllName )

        
        internal bool WorkerLoaded()
        {
            return WorkerCleanUp.WorkerLoaded();
        }//internal bool WorkerLoaded()

        /// <summary>
        /// 
        /// Decrements the reference count
        /// 
        /// </summary>
        internal bool WorkerLoaderTerminate()
		{
			bool bSuccess = false;

            // Interlocked because this path takes no lock; the library stays loaded and unloading
            // is left to the ProcessExit handler.
            Interlocked.Decrement( ref m_iRefCount );

			return( bSuccess );
        }//internal bool WorkerLoaderTerminate()

        /// <summary>
        /// get your mama a fullname...
        /// </summary>
        /// <returns>the extraction file name with full path</returns>
        internal string GetExtractionNameAndPath()
        {
            return m_strWorkerLibNameAndPath;
        }//internal string GetExtractionNameAndPath()




        /// <summary>
        /// 1st attempt at loading an embedded resource
        /// </summary>
        /// <param name="strWorkerDllName">the name of the dll,ocx,whatever to load</param>
        /// <param name="strGUID">the product GUID string</param>
        /// <param name="strResourceName">the fully qualified namespace to load from, usually site default will be fine</param>
        private void LoadWorkerDllFromAssemblyResource( string strWorkerDllName, 
                                                        string strGUID,
                                                        string strResourceName 
                                                      )
        {
            Assembly assm = Assembly.GetExecutingAssembly();
            
            if( null == strResourceName )
            {
                // Only the text after the last dot of the assembly name is kept, so
                // "DorreVik.WinForms.Loader" gives "Loader"; a name without dots is used whole.
                int iLastIndexOf = assm.GetName().Name.LastIndexOf( "." );
                
                if( -1 < iLastIndexOf )
                {
                    strResourceName = assm.GetName().Name.Remove( 0,
                                                                  iLastIndexOf + 1
                                                                );
                }//if( -1 < iLastindexOf )
                else
                {
                    strResourceName = assm.GetName().Name;
                }//else if( -1 < iLastIndex )
                
                // Invariant culture keeps the upper-casing the same on every machine. With
                // "worker.dll" the result is "WORKER.ssm", giving a resource name such as
                // "Loader.WORKER.ssm".
                string strExtractionFileName = strWorkerDllName.ToUpper( CultureInfo.InvariantCulture );
                strExtractionFileName = Path.ChangeExtension( strExtractionFileName, ".ssm" );
                
                strResourceName = strResourceName
                                + "."
                                + strExtractionFileName;
            }//if( null == strResourceName )

            // Manifest resource names are matched case-sensitively, so the embedded name must use
            // exactly this casing.
            Stream streamEmbeddedPicWorkerSSM = assm.GetManifestResourceStream( strResourceName );
            
            if( null == streamEmbeddedPicWorkerSSM )
            {
                string strError = "No resource found by the name of ";
                strError += strResourceName;
                                
                throw new WorkerLoaderException( strError );
            }//if( null == streamEmbeddedPicWorkerSSM )
            
            if( 0 == streamEmbeddedPicWorkerSSM.Length )
            {
                string strError = "Zero length resource found by the name of ";
                strError += strResourceName;
                
                throw new WorkerLoaderException( strError );
            }//if( 0 == streamEmbeddedPicWorkerSSM.Length )

            BinaryReader reader = new BinaryReader( streamEmbeddedPicWorkerSSM );

            _SSMHEAD   head = new _SSMHEAD( _SSMHEAD_SIZEOF_NAME );
            bool       bIsCompressed = false;
            
            // Only a matching first uint marks the resource as compressed; then the rest of the
            // 28-byte header is consumed.
            head.Sig = reader.ReadUInt32();
       
            if( _SSM_SIGNATURE == head.Sig )
            {
                bIsCompressed = true;
                
                head.Name    = reader.ReadBytes( _SSMHEAD_SIZEOF_NAME );
                head.Date    = reader.ReadUInt16();
                head.Time    = reader.ReadUInt16();
                head.UPSize  = reader.ReadUInt32();
                head.WinSize = reader.ReadInt32();
            }//if( _SSM_SIGNATURE == head.Sig )
            else
            {
                // A plain resource is copied from its first byte, including the four bytes just
                // read.
                streamEmbeddedPicWorkerSSM.Seek( 0, SeekOrigin.Begin );
            }//else if( _SSM_SIGNATURE == head.Sig )

            byte [] workerImage;

            if( false == bIsCompressed )
            {
                using( MemoryStream imageStream = new MemoryStream() )
                {
                    // Shrinking the buffer for a small resource also changes the static field for
                    // any later call.
                    if( m_iReadWriteBufferSize > streamEmbeddedPicWorkerSSM.Length )
                        m_iReadWriteBufferSize = (int)streamEmbeddedPicWorkerSSM.Length;

                    byte [] readWriteBuf = new byte[ m_iReadWriteBufferSize ];

                    while( true )
                    {
                        int iBytesRead = streamEmbeddedPicWorkerSSM.Read( readWriteBuf, 0, m_iReadWriteBufferSize );

                        if( 0 == iBytesRead )
                            break;

                        imageStream.Write( readWriteBuf, 0, iBytesRead );
                    }//while( true )

                    workerImage = imageStream.ToArray();
                }
            }//if( false == bIsCompressed )
            else
            {
                // The loop stops once Read returns 0, so only the bytes after the 28-byte header
                // are filled in and the end of Inbuf stays zero.
                byte [] Inbuf = new byte[ (int)streamEmbeddedPicWorkerSSM.Length ];
                // UPSize fixes the output size exactly; SSMUnpack fails unless it fills this
                // buffer completely.
                byte [] Outbuf = new byte[ head.UPSize ];

                int iReadTotal = (int)streamEmbeddedPicWorkerSSM.Length;
                int iOffset = 0;

                while( 0 < iReadTotal )
                {
                    int iBytesRead = streamEmbeddedPicWorkerSSM.Read( Inbuf, iOffset, iReadTotal);
                    if( 0 == iBytesRead )
                        break;

                    iOffset    += iBytesRead;
                    iReadTotal -= iBytesRead;
                }//while( 0 < iReadTotal )

                if( false == SSMUnpack( Inbuf, Outbuf ) )
                {
                    StringBuilder sb2 = new StringBuilder( 2056 );
                    sb2.Append( "Error occurred decompressing resource: " );
                    sb2.Append( strResourceName );

                    throw new WorkerLoaderException( sb2.ToString() );
                }//if( false == SSMUnpack( Inbuf, OutBuf ) )

                workerImage = Outbuf;
            }//else if( false == bIsCompressed )
            
            string strSeparator = new string( Path.DirectorySeparatorChar, 1 );
            string strTemp      = "";

            StringBuilder sb;
            try
            {
                sb = new StringBuilder( (int)MAX_PATH_AND_FILENAME );
                // A null module handle gives the path of the executable, next to which the ini
                // file is looked for.
                if( GetModuleFileName( IntPtr.Zero, sb, MAX_PATH_AND_FILENAME ) > 0 )
                {
                    int iPos = sb.ToString().LastIndexOf( Path.DirectorySeparatorChar );
                    if( iPos > 0 )
                    {
                        int iLen = sb.Length;
                        // For example "C:\App\prog.exe" becomes "C:\App\pegasusworkerloader.ini".
                        sb.Remove( iPos, iLen - iPos );
                        sb.Append( Path.DirectorySeparatorChar + "pegasusworkerloader.ini" );

                        StringBuilder sbSection = new StringBuilder( (int)MAX_PATH_AND_FILENAME );
                        // A non-empty tempdir value replaces the whole default folder, including
                        // the DorreVik and GUID subfolders.
                        if( GetPrivateProfileString( @"pegasusworkerloader", @"tempdir", @"", sbSection, MAX_PATH_AND_FILENAME, sb.ToString() ) > 0 && sbSection.Length > 0 )
                        {
                            // remove trailing separator, if any
                            if( sbSection[ sbSection.Length - 1 ] == Path.DirectorySeparatorChar )
                            {
                                sbSection.Remove( sbSection.Length - 1, 1 );
                            }//if( strTempDir[ strTempDir.Length - 1 ] == Path.DirectorySeparatorChar )

                            strTemp = sbSection.ToString();
                        }
                    }
                }
            }
            catch
            {
            }

            bool  bWinXP = false;

            // Without an ini override, or after any failure reading it, the folder is built as
            // <temp>\DorreVik\<GUID>.
            if( strTemp.Length == 0 )
            {
                try
                {
                    // && binds tighter than ||, so this is (NT with major version above 4) or
                    // Unix; other platforms use the common application data folder.
                    bWinXP = Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major > 4 || Environment.OSVersion.Platform == PlatformID.Unix ? true : false;
                    if( bWinXP )
                    {
                        strTemp = Path.GetTempPath();
                    }//if( bWinXP )
                    else
                    {
                        strTemp = Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData );
                    }//else if( bWinXP )
                }//try
                catch
                {
                }

                // If both lookups fail or throw, the Windows directory is the last fallback.
                if (strTemp.Length == 0)
                {
                    sb = new StringBuilder((int)MAX_PATH_AND_FILENAME);
                    GetWindowsDirectory(sb, MAX_PATH_AND_FILENAME);
                    strTemp = sb.ToString();
                }
                
                if( bWinXP )
                {
                    StringBuilder sbLongPath = new StringBuilder( (int)MAX_PATH_AND_FILENAME );

                    // GetTempPath can return 8.3 short names; this expands them to the long form.
                    GetLongPathName( strTemp, sbLongPath, MAX_PATH_AND_FILENAME );
                    strTemp = sbLongPath.ToString();
                }//if( bWinXP )
            
                strTemp = Path.Combine( strTemp, "DorreVik" );
                
                if( false == strTemp.EndsWith( strSeparator ) )
                {
                    strTemp += strSeparator;
                }
                
                string guid = strGUID;
                strTemp += guid;
            }

            // For example "C:\Temp\DorreVik\<GUID>" plus "\" plus the dll name.
            m_strWorkerLibNameAndPath  = strTemp;
            m_strWorkerLibNameAndPath += strSeparator;
            m_strWorkerLibNameAndPath += strWorkerDllName;
            
            FileStream targetStream       = null;
            FileStream inStream           = null;
            // Up to 100 attempts with a 100 ms wait after each failure, about 10 seconds in all,
            // so several processes can extract into the same folder at once.
            int        iDirCreateDelay    = 100;

            for( int ii = 0; ii < 100; ii++ )
            {
                try
                {
                    // Append opens an existing file without truncating it, or creates an empty
                    // one, so a copy another process already wrote keeps its contents.
                    targetStream = File.Open( m_strWorkerLibNameAndPath, 
                                              FileMode.Append,
                                              FileAccess.Write,
                                              FileShare.Read
                                            );
                }//try
                catch( System.IO.DirectoryNotFoundException )
                {
                    try
                    {
                        // An IOException while creating the folder still counts as success when
                        // the folder exists afterwards, such as when another process created it at
                        // the same moment.
                        Directory.CreateDirectory( strTemp );
                    }//try
                    catch( System.IO.IOException )
                    {
                        Thread.Sleep( iDirCreateDelay );
                        if( true == Directory.Exists( strTemp ) )
                            continue;
                        else
                            throw;

                    }//catch( System.IO.IOException )

                    continue;
                }//catch( System.IO.DirectoryNotFoundException )
                catch( System.IO.FileNotFoundException )
                {
                    //now try to open for writing, this might fail due to some sharing violation, bail on it and
                    //try again later
                    try
                    {
                        // CreateNew with FileShare.None fails if the file exists, so only one
                        // writer can create it here.
                        inStream = File.Open( m_strWorkerLibNameAndPath, 
                                              FileMode.CreateNew,
                                              FileAccess.ReadWrite,
                                              FileShare.None
                                            );
                        
                        inStream.Write( workerImage, 0, workerImage.Length );
                    }//try
                    catch (System.IO.IOException) 
                    {
                        if( null != inStream )
                        {
                            inStream.Close();
                        }
                        Thread.Sleep( iDirCreateDelay );
                        continue;
                    }//catch(System.IO.IOException e)
                }//catch( System.IO.FileNotFoundException e )
                catch( System.IO.IOException ) 
                {
                    // Other IO errors, such as a sharing violation, lead to a wait and another
                    // attempt.
                    Thread.Sleep( iDirCreateDelay );
                    continue;
                }//catch(System.IO.IOException e)

                // if we cant open for reading and writing, whatever, just LoadLibrary
                // and get out of dodge, somebody else wrote the file while we were spinning
                if( null != inStream )
                {
                    inStream.Close();
                }

                try
                {
                    // Only an empty file is filled; a file that already holds data is checked as
                    // it is rather than appended to.
                    if( null != targetStream && 0 == targetStream.Length )
                    {
                        targetStream.Write( workerImage, 0, workerImage.Length );
                        targetStream.Flush();
                    }
                }
                catch( System.IO.IOException )
                {
                }

                // only load a file whose contents are exactly the embedded worker
                if( false == ExtractedFileMatches( m_strWorkerLibNameAndPath, workerImage ) )
                {
                    // A file whose bytes differ from the embedded image is closed and deleted so
                    // the next attempt can write it afresh; if deletion fails, the next pass
                    // compares it again.
                    if( null != targetStream )
                    {
                        targetStream.Close();
                    }

                    try
                    {
                        File.Delete( m_strWorkerLibNameAndPath );
                    }
                    catch( System.IO.IOException )
                    {
                    }
                    catch( UnauthorizedAccessException )
                    {
                    }

                    Thread.Sleep( iDirCreateDelay );
                    continue;
                }

                // The load happens while targetStream may still be open; its FileShare.Read lets
                // the loader map the file.
                m_hWorkerLib = LoadLibrary( m_strWorkerLibNameAndPath );

                if( null != targetStream )
                {
                    targetStream.Close();
                }

                // A failed load falls through to another attempt until the 100 are spent.
                if( IntPtr.Zero != m_hWorkerLib )
                {
                   break;
                }
            }//for( int ii = 0; ii < 100; ii++ )

            // Every attempt ended without a handle, so loading fails with the path in the message.
            if( IntPtr.Zero == m_hWorkerLib )
            {
                string strError = "Failed to load worker dll: ";
                strError += m_strWorkerLibNameAndPath;
                throw new WorkerLoaderException( strError );
            }//if( IntPtr.Zero == m_hWorkerLib )
        }//private bool LoadWorkerDllFromAssemblyResource()

        /// <summary>
        /// Compares the file on disk with the expected image byte by byte; any IO or access error
        /// counts as a mismatch so the caller retries.
        /// </summary>
        private static bool ExtractedFileMatches( string strPath, byte [] expected )
        {
            try
            {
                // The share flags must allow writing and deletion because this or another process
                // may hold a write handle on the file; FileShare.Read alone would fail against it.
                using( FileStream fs = File.Open( strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete ) )
                {
                    // Comparing lengths first rejects a partly written file without reading it.
                    if( fs.Length != expected.Length )
                        return false;

                    byte [] buf = new byte[ 65536 ];
                    int iOffset = 0;

                    while( iOffset < expected.Length )
                    {
                        // Reads in chunks of at most 64 KB, never past the expected length; a file
                        // that ends early returns false.
                        int iRead = fs.Read( buf, 0, Math.Min( buf.Length, expected.Length - iOffset ) );
                        if( 0 == iRead )
                            return false;

                        for( int i = 0; i < iRead; i++ )
                        {
                            if( buf[ i ] != expected[ iOffset + i ] )
                                return false;
                        }

                        iOffset += iRead;
                    }

                    return true;
                }
            }
            catch( IOException )
            {
                return false;
            }
            catch( UnauthorizedAccessException )
            {
                return false;
            }
        }//private static bool ExtractedFileMatches( string strPath, byte [] expected )

        private bool SSMUnpack( byte [] InBuffer,
                                byte [] OutBuffer
                              )
        {
            uint  copy_length, copy_offset ;
            byte  high,
            low ;
            int   iInOffset  = 0,
                  iOutOffset = 0;

            do 
            {
                // Token bytes: 0x00-0xBF one table literal, 0xC0-0xEF a back-copy, 0xF0-0xFE a run
                // of raw bytes, 0xFF end. Reading or writing past either buffer throws
                // IndexOutOfRangeException rather than returning false.
                high = InBuffer[ iInOffset++ ] ;
                
                if ( high < 0xc0 )                 /* bunch of literals follow */
                {
                    // The token value indexes SSMInverseFreq, so this path uses only its first 192
                    // entries.
                    OutBuffer[ iOutOffset++ ] = (byte)SSMInverseFreq[ high ] ;
                    continue ;
                }//if ( high < 0xc0 )
                else if ( high >= 0xf0 )           /* run of 1-15 literals follow */
                {
                    if ( high != 0xff )
                    {
                        // The low nibble n copies n + 1 raw bytes, so 0xF0 copies 1 and 0xFE
                        // copies 15.
                        high &= 0x0f ;
                        byte temp;
                        
                        do 
                        {
                            OutBuffer[ iOutOffset++ ] = InBuffer[ iInOffset++ ] ;
                            
                            temp = high;
                            high--;
                        }while( 0 != temp ) ;
                        
                        continue ;
                    }//if ( high != 0xff )
                    else                        /* eof */
                    {
                        // End of data is the pair 0xFF 0xFF; any other second byte fails decoding.
                        if ( InBuffer[ iInOffset++ ] != 0xff )
                            return false ;
                        break ;
                    }//else if ( high != 0xff )
                }//else if ( high >= 0xf0 )

                /* else, this is a copy op */

                copy_length  = (uint)(high << 8) + InBuffer[ iInOffset++ ] ;
                // Here copy_offset holds the byte count and copy_length the back distance.
                // Two-byte form (0xC0-0xDF): count is bits 10-12 plus 3 (3-10), distance the low
                // 10 bits. For 0xC4 0x05, count is 1 + 3 = 4 and distance 5, so the copy starts 6
                // bytes back.
                if ( 0 == (copy_length & 0x2000) )
                {
                    copy_offset = (((copy_length >> 10) & 7) + 3) ;
                    copy_length &= 0x3ff ;
                }//if ( 0 == (copy_length & 0x2000) )
                else                    
                {
                    // Three-byte form (0xE0-0xEF): count is bits 6-11 plus 4 (4-67), distance 14
                    // bits built from the low 6 bits and the third byte.
                    copy_offset = (((copy_length >> 6) & 0x3f) + 4) ;
                    copy_length &= 0x3f ;
                    low = InBuffer[ iInOffset++ ] ;
                    copy_length = (copy_length << 8) + low ;
                }//else if ( 0 == (copy_length & 0x2000) )
                
                
                // The copy goes forward one byte at a time, so a count larger than distance + 1
                // repeats the bytes just written.
                int source = iOutOffset - ( (int)copy_length + 1 );
                for ( ; copy_offset-- != 0; iOutOffset ++, source++)
                    OutBuffer[ iOutOffset ] = OutBuffer[ source ];
            } while ( true ); // until we encounter the eof condition
            
            // validate input was consumed
            if( iInOffset > InBuffer.Length )
                return false;

            // validate output was produced
            if( OutBuffer.Length != iOutOffset )
                return false;

            // Success only when the end marker was reached and exactly OutBuffer.Length bytes were
            // produced.
            return true;
        }//private bool SSMUnpack( byte [] InBuffer, byte [] OutBuffer )


        /// <summary>
        /// SSMInverseFreq
        /// </summary>
        /// 
        static byte [] SSMInverseFreq = {	 
                                        0,   255,139,1,   69,  3,   128, 232, // 0-7
                                        2,   102, 137, 8,   38,  4,   103,  5, // 08-0F
                                        131, 119,  16, 80, 195, 205,  10, 118, // 10-17
                                        15, 203,   6, 144,  12, 192,  11, 235, // 18-1F
                                        133,183,  233,161,  85,  71, 199,  20, // 20-27
                                        117,240,  116, 70,   9,  32,  24, 136, // 28-2F
                                        7,   76,   86,236, 138, 141, 196, 193, // 30-37
                                        28,  94,   49,224,  14, 184, 248,  59, // 38-3F
                                        64,  63,  254,208, 194, 114, 125, 129, // 40-47
                                        68,  82,  106,182,  36, 228,  87, 216, // 48-4F
                                        31,  13,  93,  30, 142,  95,  22, 252, // 50-57
                                        52, 229,  17, 160, 210,  48, 250,  51, // 58-5F
                                        18, 200, 140,101, 148,  43, 198, 126, // 60-67
                                        83, 220,  50,  53,  26, 100,  21,  25, // 68-6F
                                        124, 56,  78, 244, 176,  81, 211, 115, // 70-77
                                        91, 163,  41,  40,  77,  61, 130,  88, // 78-7F
                                        246,201, 202, 54,   44,  57, 120, 247, // 80-87
                                        226, 132, 209, 112, 90,  19, 104, 212, // 88-8F
                                        251,154, 108, 243, 189,  33, 204, 180, // 90-97
                                        105, 62,   46,  96,  66,  60, 152, 110, // 98-9F
                                        29,  84, 179, 164, 219,  37, 178, 165, // A0-A7
                                        111, 45,  225,97,   73, 149,  92,  89, // A8-AF
                                        109, 234, 242, 23, 214,  188, 74, 168, // B0-B7
                                        218, 239,  58,  55, 253,  34, 134,  42, // B8-BF
                                        65,  99,  123, 156, 238, 249,  72, 127, // C0-C7
                                        146, 67, 227, 107, 122, 185, 186,  98, // C8-CF
                                        230, 121,  79, 241, 217,  47, 222, 167, // D0-D7
                                        191, 75, 245, 206, 113, 215, 237, 150, // D8-DF
                                        174, 172, 162, 157, 207, 197,  27, 175, // E0-E7
                                        170, 190, 177, 135, 181, 187, 223, 166, // E8-EF
                                        153, 145,  39, 231,  221, 158,  35, 169, // F0-F7
                                        147,173, 143, 213,  155, 159, 171, 151  // F8-FF
                                    };

	}//internal class WorkerLoader
}//namespace DorreVik.WinForms.Loader
