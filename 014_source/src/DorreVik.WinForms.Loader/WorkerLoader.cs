/*
 * Extracts a native worker library embedded as a manifest resource in the executing assembly,
 * writes it to disk and loads it with LoadLibrary. The target folder comes from an .ini file
 * beside the executable if one names it; otherwise it is a per-GUID folder under the temp, common
 * application data or Windows directory. WorkerLoaderInitialize counts callers and extracts only
 * for the first one. The resource is either copied raw or, when it starts with the packed-header
 * signature, expanded by SSMUnpack to the size recorded in that header. Extraction retries up to
 * 100 times with 100 ms pauses on I/O failures. WorkerCleanUp keeps the library handle and file
 * path in static fields; at process exit it frees the library and deletes the file, but only if
 * the worker reports that it can be destroyed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;

namespace DorreVik.WinForms.Loader
{
	#region WorkerLoaderException

	/// <summary>
	/// Thrown when the resource is missing or empty, when unpacking fails, or when no pass manages
	/// to load the library.
	/// </summary>
	[Serializable]
	internal class WorkerLoaderException : Exception, ISerializable
	{
		public WorkerLoaderException ()
		{
		}
		public WorkerLoaderException (String message) : base (message)
		{
		}
		public WorkerLoaderException (String message, Exception innerException) : base (message, innerException)
		{
		}
	}

	#endregion


	#region WorkerLoader

	internal class WorkerLoader
	{
		#region Constants and member variables

		/// <summary>
		/// Length of the header's name field; with the other fields, a packed header is
		/// 4+12+2+2+4+4 = 28 bytes.
		/// </summary>
		private const int _SSMHEAD_SIZEOF_NAME = 12;
		/// <summary>
		/// Compared with the first four resource bytes, which BinaryReader reads as a little-endian
		/// uint.
		/// </summary>
		private const uint _SSM_SIGNATURE = 0x4D5353;

		/// <summary>
		/// Filled field by field through BinaryReader rather than by marshaling, so Name is just a
		/// managed byte array.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		[CLSCompliant (false)]
		private struct _SSMHEAD
		{
			internal uint Sig;
			internal byte[] Name;
			internal ushort Date;
			internal ushort Time;
			/// <summary>
			/// Unpacked byte count: sizes SSMUnpack's output buffer and is exactly the number of
			/// bytes written to disk.
			/// </summary>
			internal uint UPSize;
			internal int WinSize;
			/// <summary>
			/// Allocates Name, because a struct field initializer cannot do it.
			/// </summary>
			internal _SSMHEAD (int iNameSize)
			{
				Name = new byte[iNameSize];
				Sig = 0;
				Date = 0;
				Time = 0;
				UPSize = 0;
				WinSize = 0;
			}
		}

		// Handle to the dynamically loaded worker dll
		private static IntPtr m_hWorkerLib = IntPtr.Zero;

		/// <summary>
		/// Set once after a successful load and never cleared, so a count that returns to 1 later
		/// does not extract again.
		/// </summary>
		private static bool m_bInitialized = false;
		/// <summary>
		/// Incremented under the type lock in WorkerLoaderInitialize and decremented with
		/// Interlocked in WorkerLoaderTerminate.
		/// </summary>
		private static int m_iRefCount = 0;

		/// <summary>
		/// Full path of the extracted library; set during extraction and handed to WorkerCleanUp so
		/// the file can be deleted at exit.
		/// </summary>
		private static string m_strWorkerLibNameAndPath;

		/// <summary>
		/// Character capacity given to every StringBuilder passed to the Win32 calls below.
		/// </summary>
		private const uint MAX_PATH_AND_FILENAME = 516;
		// Read and write buffer size copy (in bytes) when copying dll from resources.
		// This value is 500KB in bytes
		private static int m_iReadWriteBufferSize = 500 * 1024;

		#endregion


		#region Win32 API

		/// <summary>
		/// Returns IntPtr.Zero on failure; the extraction loop then tries another pass.
		/// </summary>
		[DllImport ("kernel32.dll", EntryPoint="LoadLibrary")]
		private static extern IntPtr LoadLibrary (string strDllName);

		[DllImport ("kernel32.dll", EntryPoint="GetLongPathName")]
		private static extern uint GetLongPathName (string strShortPath,
			[Out] StringBuilder sbLongPath,
			uint nBufferLength);

		[DllImport ("kernel32.dll", EntryPoint="GetSystemDirectory")]
		private static extern uint GetSystemDirectory (
			[Out] StringBuilder sbSystemDir,
			uint nBufferLength);

		[DllImport ("kernel32.dll", EntryPoint="GetWindowsDirectory")]
		private static extern uint GetWindowsDirectory (
			[Out] StringBuilder sbWindowsDir,
			uint nBufferLength);

		/// <summary>
		/// Returns the number of characters copied into sbValue.
		/// </summary>
		[DllImport ("kernel32.dll", EntryPoint="GetPrivateProfileString")]
		private static extern uint GetPrivateProfileString(string strSectionName,
			string strKeyName,
			string strDefaulValue,
			[Out] StringBuilder sbValue,
			uint dwValueSize,
			string strIniName);

		/// <summary>
		/// With a zero module handle, this yields the full path of the process's executable.
		/// </summary>
		[DllImport ("kernel32.dll", EntryPoint="GetModuleFileName")]
		private static extern uint GetModuleFileName (IntPtr hModule,
			[Out] StringBuilder sbModuleFilename,
			uint dwFilenameSize);

		#endregion


		#region Constructor/destructor

		// Constructor
		internal WorkerLoader ()
		{
		}

		#endregion


		#region Public members

		/// <summary>
		/// Reads the count without taking the lock.
		/// </summary>
		internal int WorkerLoaderRefCount ()
		{
			return m_iRefCount;
		}

		/// <summary>
		/// Returns whether the library has been loaded. Calls are serialized by locking on the
		/// WorkerLoader type.
		/// </summary>
		internal bool WorkerLoaderInitialize(string strWorkerDllName, string strGUID, string strResourceName)
		{
			// Lock the class to enforce synchronization
			lock(typeof(WorkerLoader))
			{
				// Only the call that raises the count from 0 to 1 does any work; later calls just
				// report the current flag.
				if(++m_iRefCount == 1)
				{
					StringBuilder sbSystemDir = new StringBuilder((int)MAX_PATH_AND_FILENAME);
					uint Result = GetSystemDirectory(sbSystemDir, WorkerLoader.MAX_PATH_AND_FILENAME);
					String dirSeparator = new String(Path.DirectorySeparatorChar, 1);
											
					if(!sbSystemDir.ToString().EndsWith(dirSeparator))
					{
						sbSystemDir.Append(dirSeparator);
					}

					sbSystemDir.Append("PicWorkerLoaderDebug.txt");

					// If the marker file exists in the system directory, extraction is skipped,
					// and the method returns false unless an earlier call already loaded the
					// library.
					if(!File.Exists(sbSystemDir.ToString()))
					{
						if(!m_bInitialized)
						{
							LoadWorkerDllFromAssemblyResource(strWorkerDllName, strGUID, strResourceName);

							// Must come after the load, because it records m_hWorkerLib and the
							// path for the exit handler.
							WorkerCleanUp.Initialize(GetExtractionNameAndPath(), m_hWorkerLib); 
							
							m_bInitialized = true;
						}
					}			
				}
			}
			return m_bInitialized;

		}

		/// <summary>
		/// True while WorkerCleanUp holds a handle; ProcessExitHandler clears it after freeing the
		/// library.
		/// </summary>
		internal bool WorkerLoaded()
		{
			return WorkerCleanUp.WorkerLoaded();
		}
					
		/// <summary>
		/// Decrements outside the lock that Initialize takes and always returns false; the library
		/// stays loaded.
		/// </summary>
		internal bool WorkerLoaderTerminate()
		{ 
			bool bRetVal = false;

			Interlocked.Decrement(ref m_iRefCount);
			
			// Note: We will NOT free the dynamically loaded worker dll. 
			// The system will clean it up when the a termination occurs - Win32 
			// processes unload all dynamically loaded libraries allocated via 
			// LoadLibrary once the process terminates. Unloading libraries mid-process
			// presents the danger of alloc/dealloc problems that could ruin everything.
			return bRetVal;
		}

		/// <summary>
		/// Null until LoadWorkerDllFromAssemblyResource builds the path.
		/// </summary>
		internal string GetExtractionNameAndPath()
		{
			return m_strWorkerLibNameAndPath;
		}

		#endregion


		#region Private members

		/// <summary>
		/// Finds the resource, picks the target folder, then loops: open an existing file, or
		/// create it and write the data, then call LoadLibrary. Throws WorkerLoaderException when
		/// the resource is missing or empty, when unpacking fails, or when all 100 passes fail to
		/// load.
		/// </summary>
		private void LoadWorkerDllFromAssemblyResource (string strWorkerDllName, string strGUID, string strResourceName)
		{
			Assembly thisExe = Assembly.GetExecutingAssembly();

			// Default resource name: take the text after the last dot of the assembly name, then
			// append the upper-cased DLL name with its extension changed to .ssm. Example:
			// assembly "A.B.Core" and DLL "worker.dll" give "Core.WORKER.ssm".
			if(strResourceName == null)
			{
				int nNameIndex = thisExe.GetName().Name.LastIndexOf(".");
				if(nNameIndex > -1)
				{
					strResourceName = thisExe.GetName().Name.Remove(0, nNameIndex + 1);
				}
				else
				{
					strResourceName = thisExe.GetName().Name;
				}

				string strTemp = strWorkerDllName.ToUpper(CultureInfo.CurrentCulture);
				strTemp = System.IO.Path.ChangeExtension(strTemp, ".ssm");
				strResourceName = strResourceName + "." +  strTemp;

			}

			Stream myResourceStream = thisExe.GetManifestResourceStream(strResourceName);

			if(myResourceStream == null)
			{
				string exceptionStr =  "No resource found by the name of " ; 
				exceptionStr +=  strResourceName; 
				throw (new WorkerLoaderException(exceptionStr));
			}

			if(0 == myResourceStream.Length)
			{
				string exceptionStr = "Zero length resource found by the name of ";
				exceptionStr += strResourceName;
				throw (new WorkerLoaderException(exceptionStr));
			}
			 
			BinaryReader br = new BinaryReader(myResourceStream);

			// Check for a SSM file
			_SSMHEAD Header = new _SSMHEAD(_SSMHEAD_SIZEOF_NAME);
			bool bSSM = false;
			// Look for the header signature.
			Header.Sig = br.ReadUInt32();
			// A match means the rest of the 28-byte header is read, so the stream is left at the
			// packed data.
			if(_SSM_SIGNATURE == Header.Sig)
			{
				bSSM = true;

				Header.Name = br.ReadBytes(_SSMHEAD_SIZEOF_NAME);

				Header.Date = br.ReadUInt16();
				Header.Time = br.ReadUInt16();
				Header.UPSize = br.ReadUInt32();
				Header.WinSize = br.ReadInt32();
			}
			else
			{
				// No header, so rewind and copy the whole resource unchanged, starting from byte
				// 0.
				myResourceStream.Seek(0, 0);
			}

			String dirSeparator = new String(Path.DirectorySeparatorChar, 1);
			String tempFilePath = "";

			// See if there is a custom temporary directory placed next to the current executable
			try
			{
				// Looks for a "tempdir" value in the loader .ini file beside the executable. Any
				// exception is swallowed and leaves tempFilePath empty.
				StringBuilder sb = new StringBuilder((int)MAX_PATH_AND_FILENAME);
				IntPtr hModule = IntPtr.Zero;	// NULL
				if(GetModuleFileName(hModule, sb, MAX_PATH_AND_FILENAME) > 0)
				{
					int position = sb.ToString().LastIndexOf(Path.DirectorySeparatorChar);
					if(position > 0)
					{
						// Cat the .ini file to the end of the folder path
						int strlen = sb.Length;
						// Cuts off the executable's file name, keeping only its folder.
						sb.Remove(position, strlen - position);
						sb.Append("\\pegasusworkerloader.ini");
						StringBuilder tsb = new StringBuilder((int)MAX_PATH_AND_FILENAME);
						// Get the "tempdir" setting from pegasusworkerloader.ini in the folder 
						// next to the current executable and put its value into tempFilePath.
						uint retVal = GetPrivateProfileString("pegasusworkerloader", "tempdir", "", tsb, MAX_PATH_AND_FILENAME, sb.ToString()); 
						// Only a non-empty value is used. A trailing separator is removed so that
						// one separator is added later, and this folder is used as is, with no
						// GUID subfolder.
						if(retVal > 0 && tsb.Length > 0)
						{
							if(tsb[tsb.Length-1] == Path.DirectorySeparatorChar)
							{
								// Remove a trailing directory separator character
								tsb.Remove(tsb.Length-1, 1);
							}
							
							tempFilePath = tsb.ToString();
						}
					}
				}
			}
			catch
			{
			}

			if(tempFilePath.Length == 0)
			{
				bool isVista = false;
				
				// Get the path to the 'DorreVik' subfolder within the temporary or common application data folder
				try
				{
					// isVista is true on Win32NT with a major version above 4; then the user temp
					// path is used, otherwise common application data.
					isVista = System.Environment.OSVersion.Platform == PlatformID.Win32NT && System.Environment.OSVersion.Version.Major > 4;
					if(isVista)
						tempFilePath = System.IO.Path.GetTempPath();
					else
						tempFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
				}
				catch
				{
				}
				
				// Falls back to the Windows directory if both lookups failed or threw.
				if(tempFilePath.Length == 0)
				{
					//use the windows directory (e.g. C:\Windows) as the last resort
					StringBuilder sbWindowsDir = new StringBuilder((int)MAX_PATH_AND_FILENAME);
					uint result2 = GetWindowsDirectory(sbWindowsDir, MAX_PATH_AND_FILENAME);
					tempFilePath = sbWindowsDir.ToString();
				}
							
				// Get the long path name if necessary
				if(isVista)
				{
					StringBuilder sbTempDir = new StringBuilder((int)MAX_PATH_AND_FILENAME);
					// Converts any short 8.3 path components returned for the temp path into their
					// long form.
					uint longLen = GetLongPathName(tempFilePath, sbTempDir, MAX_PATH_AND_FILENAME);
					tempFilePath = sbTempDir.ToString();
				}
																
				// Builds <base>\<fixed subfolder>\<GUID>, so each distinct strGUID gets its own
				// folder.
				tempFilePath = System.IO.Path.Combine(tempFilePath, "DorreVik");
				
				if(!tempFilePath.EndsWith(dirSeparator))
				{
					tempFilePath += dirSeparator;
				}

				// Add a guid to the path in order to make the path 
				// unique
				string strguid = strGUID;
				tempFilePath += strguid;
			}

			// The file sits directly inside the chosen folder, under its own DLL name.
			m_strWorkerLibNameAndPath = tempFilePath + dirSeparator + strWorkerDllName;

			// hWorkerFile is a read handle on a file that already exists; hTempFile is the write
			// handle for a file this call creates.
			FileStream hWorkerFile = null;
			FileStream hTempFile = null;
			int iRetryTime = 100; // This is in milli secs
			// Up to 100 passes. A pass that hits a handled I/O error, or whose LoadLibrary fails,
			// moves on to the next pass; break is reached only when a handle is obtained.
			for (int tries = 0 ; tries < 100 ; tries++)
			{
				try
				{
					// FileShare.Read lets others read the file while it is open, but not write or
					// delete it, so it stays intact through LoadLibrary.
					hWorkerFile = File.Open(m_strWorkerLibNameAndPath, FileMode.Open, FileAccess.Read, FileShare.Read);
				}
				catch (DirectoryNotFoundException)
				{
					try
					{
						// Creating the folder uses up one pass; the next pass tries the open
						// again.
						Directory.CreateDirectory(tempFilePath);
						continue;
					}
					catch (IOException)
					{
						// The folder may have been created elsewhere in the meantime. If it now
						// exists, retry; otherwise rethrow.
						Thread.Sleep(iRetryTime); // Wait a bit before the next round
						if(Directory.Exists(tempFilePath))
						{
							continue;
						} 
						else
						{
							throw;
						}
					}
				}
				catch (FileNotFoundException)
				{
					try
					{
						hTempFile = null;
						// FileShare.None makes this writer exclusive, so a concurrent opener gets
						// an IOException and waits.
						hTempFile = File.Open(m_strWorkerLibNameAndPath, FileMode.Create, FileAccess.Write, FileShare.None);
						if(!bSSM)
						{
							// Shrinks the copy buffer to the resource size, e.g. a 200 KB resource
							// gets a 200 KB buffer instead of 500 KB. The field is static, so the
							// smaller size persists.
							if(m_iReadWriteBufferSize > myResourceStream.Length)
								m_iReadWriteBufferSize = (int)(myResourceStream.Length);

							byte[] readbuffer = new byte[m_iReadWriteBufferSize];
							int bytesread; 
							do
							{
								// The loop ends when Read returns 0; the last Write then writes
								// zero bytes.
								bytesread = myResourceStream.Read( readbuffer, 0, m_iReadWriteBufferSize );
								hTempFile.Write(readbuffer, 0, bytesread);
							}
							while (bytesread > 0);
						}
						else
						{
							// Packed data is read into memory in full and expanded into a buffer
							// of exactly UPSize bytes.
							byte[] inbuff = new byte[(int)myResourceStream.Length];
							byte[] outbuff = new byte[(int)Header.UPSize];

							int bytesLeft = (int)myResourceStream.Length;
							int readOffset = 0;

							while(bytesLeft > 0)
							{
								// Read may return fewer bytes than asked, so offsets advance until
								// it returns 0 or nothing is left.
								int bytesRead = myResourceStream.Read(inbuff, readOffset, bytesLeft);
								if(bytesRead == 0)
									break;

								readOffset += bytesRead;
								bytesLeft -= bytesRead;
							}

							// On failure the exception is raised inside this try, so the catch
							// (Exception) below deletes the partial file before rethrowing.
							if(!SSMUnpack(inbuff, outbuff))
							{
								StringBuilder sbErrUnpack = new StringBuilder(2056);
								sbErrUnpack.Append("Error occurred decompressing resource: ");
								sbErrUnpack.Append(strResourceName);

								throw (new WorkerLoaderException(sbErrUnpack.ToString()));
							}

							hTempFile.Write(outbuff, 0, (int)Header.UPSize);
						}

					}
					catch (IOException)
					{
						// Removes the partly written file, then retries after the pause.
						DiscardTempFile(hTempFile);
						Thread.Sleep(iRetryTime);
						continue;
					}
					catch (Exception)
					{
						// Errors other than I/O end the loop: the partial file is removed and the
						// error is rethrown.
						DiscardTempFile(hTempFile);
						throw;
					}
					
				}
				catch (IOException)
				{
					// Any other IOException on the open, such as another process holding the file
					// exclusively, waits and retries.
					Thread.Sleep(iRetryTime);
					continue;
				}
				
				if(hTempFile != null)
				{
					// Closing flushes the written bytes before LoadLibrary opens the file.
					hTempFile.Close();
				}

				m_hWorkerLib = LoadLibrary(m_strWorkerLibNameAndPath);

				if(hWorkerFile != null)
				{
					// The read handle is released only after LoadLibrary has run.
					hWorkerFile.Close();
				}

				// On failure the next pass finds the file existing and goes through the open path.
				if(m_hWorkerLib != IntPtr.Zero)
				{
					break; // Worker dll loaded.
				}
			}

			if(m_hWorkerLib == IntPtr.Zero)
			{
				
				// The call to LoadLibrary failed.  Read the docs on FAQS to see the 
				// unusual circumstances under which this error occurs.
				string exceptionStr =  "Failed to load worker dll: " ; 
				exceptionStr +=  m_strWorkerLibNameAndPath; 
				throw (new WorkerLoaderException(exceptionStr));
			}
		}

		/// <summary>
		/// Does nothing when no temp file was opened; otherwise closes the handle and deletes the
		/// file, ignoring I/O and access errors.
		/// </summary>
		private static void DiscardTempFile(FileStream hTempFile)
		{
			if(hTempFile == null)
				return;
			try { hTempFile.Close(); } catch (IOException) { }
			try { File.Delete(m_strWorkerLibNameAndPath); }
			catch (IOException) { }
			catch (UnauthorizedAccessException) { }
		}
		#endregion

		#region SSM support code
		/// <summary>
		/// SSMUnpack indexes this table with each single-byte code below 192 to get one output
		/// byte.
		/// </summary>
		private static byte[] SSMInverseFreq = {
			0x00, 0xFF, 0x8B, 0x01, 0x45, 0x03, 0x80, 0xE8, 0x02, 0x66, 0x89, 0x08, 0x26, 0x04, 0x67, 0x05,
			0x83, 0x77, 0x10, 0x50, 0xC3, 0xCD, 0x0A, 0x76, 0x0F, 0xCB, 0x06, 0x90, 0x0C, 0xC0, 0x0B, 0xEB,
			0x85, 0xB7, 0xE9, 0xA1, 0x55, 0x47, 0xC7, 0x14, 0x75, 0xF0, 0x74, 0x46, 0x09, 0x20, 0x18, 0x88, 
			0x07, 0x4C, 0x56, 0xEC, 0x8A, 0x8D, 0xC4, 0xC1, 0x1C, 0x5E, 0x31, 0xE0, 0x0E, 0xB8, 0xF8, 0x3B,
			0x40, 0x3F, 0xFE, 0xD0, 0xC2, 0x72, 0x7D, 0x81, 0x44, 0x52, 0x6A, 0xB6, 0x24, 0xE4, 0x57, 0xD8,
			0x1F, 0x0D, 0x5D, 0x1E, 0x8E, 0x5F, 0x16, 0xFC, 0x34, 0xE5, 0x11, 0xA0, 0xD2, 0x30, 0xFA, 0x33, 
			0x12, 0xC8, 0x8C, 0x65, 0x94, 0x2B, 0xC6, 0x7E, 0x53, 0xDC, 0x32, 0x35, 0x1A, 0x64, 0x15, 0x19,
			0x7C, 0x38, 0x4E, 0xF4, 0xB0, 0x51, 0xD3, 0x73, 0x5B, 0xA3, 0x29, 0x28, 0x4D, 0x3D, 0x82, 0x58,
			0xF6, 0xC9, 0xCA, 0x36, 0x2C, 0x39, 0x78, 0xF7, 0xE2, 0x84, 0xD1, 0x70, 0x5A, 0x13, 0x68, 0xD4,
			0xFB, 0x9A, 0x6C, 0xF3, 0xBD, 0x21, 0xCC, 0xB4, 0x69, 0x3E, 0x2E, 0x60, 0x42, 0x3C, 0x98, 0x6E,
			0x1D, 0x54, 0xB3, 0xA4, 0xDB, 0x25, 0xB2, 0xA5, 0x6F, 0x2D, 0xE1, 0x61, 0x49, 0x95, 0x5C, 0x59,
			0x6D, 0xEA, 0xF2, 0x17, 0xD6, 0xBC, 0x4A, 0xA8, 0xDA, 0xEF, 0x3A, 0x37, 0xFD, 0x22, 0x86, 0x2A,
			0x41, 0x63, 0x7B, 0x9C, 0xEE, 0xF9, 0x48, 0x7F, 0x92, 0x43, 0xE3, 0x6B, 0x7A, 0xB9, 0xBA, 0x62,
			0xE6, 0x79, 0x4F, 0xF1, 0xD9, 0x2F, 0xDE, 0xA7, 0xBF, 0x4B, 0xF5, 0xCE, 0x71, 0xD7, 0xED, 0x96,
			0xAE, 0xAC, 0xA2, 0x9D, 0xCF, 0xC5, 0x1B, 0xAF, 0xAA, 0xBE, 0xB1, 0x87, 0xB5, 0xBB, 0xDF, 0xA6,
			0x99, 0x91, 0x27, 0xE7, 0xDD, 0x9E, 0x23, 0xA9, 0x93, 0xAD, 0x8F, 0xD5, 0x9B, 0x9F, 0xAB, 0x97
		};
		
		
		/// <summary>
		/// Expands the packed stream byte by byte from InBuffer into OutBuffer. Returns false on a
		/// bad end marker, and true only if decoding ends with OutBuffer filled exactly.
		/// </summary>
		private bool SSMUnpack(byte[] InBuffer, byte[] OutBuffer)
		{	
			int In = 0;
			int Out = 0;	
			UInt32 Code = 0, RunLen = 0, bRoffs = 0;  // Must be 32 bit  so that + 4 is not 0 
			while(true)
			{
				// Code byte ranges: 0–191 map through the table, 192–239 start a back-reference,
				// 240–254 start a literal run, and 255 marks the end.
				UInt16 C = InBuffer[In++];
				
				if(C < 192)
				{
					OutBuffer[Out++] = SSMInverseFreq[C];
				}
				else if (C >= 0xF0)
				{
					// Copies (C & 0x0F) + 1 literal bytes, e.g. 0xF2 copies 3 input bytes
					// unchanged.
					if ( C != 0xFF)
					{		
						C = (UInt16)(C & 0x0F);
						do
						{
							OutBuffer[Out++] = InBuffer[In++];
						}
						while(C-- > 0);
						continue;	
					}
					else
					{
						// The end is the pair 0xFF 0xFF; 0xFF followed by any other byte fails.
						if(InBuffer[In++] == 0xFF)
						{
							break;
						}
						else
						{
							return false; // EOS reached - something went wrong
						}
					}
				}	
				else
				{
					// The first byte supplies the top 8 bits. For a first byte of 192–223, bit
					// 0x2000 is clear (short form); for 224–239 it is set (long form, one more
					// byte).
					Code = (UInt32) ((C << 8 ) + InBuffer[In++]);
					
					if((Code & 0x2000) == 0)
					{
						// Short form: length 3–10 and offset 0–1023. Example: 0xC5 0x10 gives Code
						// 0xC510, RunLen ((0x0400) >> 10) + 3 = 4, and offset 0x110 = 272.
						RunLen = (((Code & 0x1C00) >> 10) + 3);
						bRoffs = (Code & 0x03FF);
					}
					else
					{
							
						// Long form: length 4–67, with a 14-bit offset made from the low 6 bits
						// and a third byte.
						RunLen = (((Code & 0x0FC0) >> 6) + 4);	
						bRoffs = (((Code & 0x003F) << 8) + InBuffer[In++]);
					}
					
					
					// The copy starts offset + 1 bytes back. Copying byte by byte allows overlap,
					// so offset 0 with RunLen 4 repeats the last byte four times.
					Int32 Rdx = (Int32)(Out - ((int)bRoffs + 1));

					while(RunLen-- > 0)
					{
						OutBuffer[Out++] = OutBuffer[Rdx++];
						
					}

					
				}
			}
			
			// Succeeds only when exactly OutBuffer.Length bytes were produced, which is UPSize for
			// the caller.
			return (In <= InBuffer.Length && OutBuffer.Length == Out);
		}
		#endregion
	}

	#endregion

	#region WorkerCleanUp
	/// <summary>
	/// Static record of the loaded library. It frees the library and deletes its file at process
	/// exit.
	/// </summary>
	internal class WorkerCleanUp
	{
		/// <summary>
		/// Asks the worker library named in this attribute whether it may be unloaded.
		/// </summary>
		[DllImport("DorreVik.Common.ImagXpress8.8.0.47.0.ssm", EntryPoint="WorkerCanDestroy")] 
		internal static extern bool WorkerCanDestroy();

		[DllImport("kernel32.dll", SetLastError=true)]
		private static extern bool FreeLibrary(IntPtr hModule);

		/// <summary>
		/// Deleted at exit, but only after the handle has been cleared.
		/// </summary>
		public static string strFilePath;
		public static IntPtr hWorkerLib = IntPtr.Zero;

		public static bool WorkerLoaded()
		{
			return (hWorkerLib != IntPtr.Zero);
		}

		/// <summary>
		/// Runs on ProcessExit. It forces a garbage collection and runs pending finalizers before
		/// querying the worker.
		/// </summary>
		public static void ProcessExitHandler(object sender, EventArgs e)
		{
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			if(hWorkerLib != IntPtr.Zero) 
			{
				bool bCanDestroy = false;
				bCanDestroy = WorkerCanDestroy();

				if(bCanDestroy == true) 
				{
					bool bRetVal = false;
				
					// Each LoadLibrary adds a reference, so FreeLibrary is called until it returns
					// false to drop them all.
					do
					{
						bRetVal = FreeLibrary(hWorkerLib);
					}
					while(bRetVal == true);

					hWorkerLib = IntPtr.Zero;
					
				}
			}

			try
			{
				// If WorkerCanDestroy returned false the handle stays set, and the file is kept.
				if((strFilePath != null) && (hWorkerLib == IntPtr.Zero) && (strFilePath.Length > 0))
				{
					System.IO.File.Delete(strFilePath);
				}
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		/// <summary>
		/// Held in a static field so the same delegate instance is the one subscribed.
		/// </summary>
		static EventHandler eventH = new EventHandler(ProcessExitHandler);

		/// <summary>
		/// Called once a library has been loaded. It stores the path and handle, then subscribes to
		/// ProcessExit, ignoring any failure to subscribe.
		/// </summary>
		public static void Initialize(string FilePath,IntPtr WorkerLib)
		{
			strFilePath = FilePath;
			hWorkerLib = WorkerLib;

			try
			{
				// Some versions may not have this... 
				// it was supported all the way back to 1.1, but shows up as 
				// system not found sometimes even in 1.1 sgen builds.
				// So, we tolerate its failing rather than causing a loader error.
				System.AppDomain.CurrentDomain.ProcessExit += eventH;
			}
			catch
			{
			}
		}
		
	}

	#endregion
}
