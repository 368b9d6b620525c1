using System;
using System.Text;

namespace DorreVik.WinForms.ThumbnailXpress1
{
	/// <summary>
	/// The ThumbnailCache object provides access to methods that control the chache settings
	/// </summary>
	public class ThumbnailCache
	{
		/// <summary>
		/// Worker id passed to every native cache call. It is set only by the constructor.
		/// </summary>
		internal int workerId = 0;

		internal ThumbnailCache(int instanceId)
		{
			workerId = instanceId;
		}

		//	PROPERTIES
		
		/// <value>
		/// Cache file
		/// </value>
		public string CacheFile
		{
			get 
			{
				int retInt= 0;

				// The same size is passed to the native call as the buffer limit.
				int size = 512;
				StringBuilder cacheFile = new StringBuilder(size);

				retInt = WorkerImports.TN_GetCacheFile(workerId, cacheFile, size);

				GC.KeepAlive(this); 

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError("Get CacheFile failed.");
				}

				return cacheFile.ToString();
			}

			set
			{
				int retInt= 0;
				ErrorInfo ei = new ErrorInfo(); 

				// On failure the native side fills ei, which becomes the thrown error.
				retInt = WorkerImports.TN_SetCacheFile(workerId, value, ei);

				GC.KeepAlive(this); 

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError(ei);
				}
			}
		}
		
		/// <value>
		/// Cache memory limit
		/// </value>
		public int CacheMemoryLimit
		{
			get 
			{
				int retInt= 0;

				int size = 0;
				// ei is not handed to the worker here, so a failed get reports only the fixed
				// message.
				ErrorInfo ei = new ErrorInfo(); 

				retInt = WorkerImports.TN_GetCacheMemoryLimit(workerId, out size);

				GC.KeepAlive(this); 

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError("Get CacheMemoryLimit failed.");
				}
				return size;
			}

			set
			{
				int retInt= 0;
				ErrorInfo ei = new ErrorInfo(); 

				retInt = WorkerImports.TN_SetCacheMemoryLimit(workerId, value, ei);

				GC.KeepAlive(this); 

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError(ei);
				}
			}
		}
		
		/// <value>
		/// Cache disk limit
		/// </value>
		public int CacheDiskLimit
		{
			get 
			{
				int retInt= 0;

				int size = 0;
				ErrorInfo ei = new ErrorInfo(); 

				retInt = WorkerImports.TN_GetCacheDiskLimit(workerId, out size);

				GC.KeepAlive(this); 

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError("Get CacheDiskLimit failed.");
				}
				return size;
			}

			set
			{
				int retInt= 0;
				ErrorInfo ei = new ErrorInfo(); 

				retInt = WorkerImports.TN_SetCacheDiskLimit(workerId, value, ei);

				GC.KeepAlive(this); 

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError(ei);
				}
			}
		}

		// METHODS

		/// <summary>
		/// Saves the items in the memory to their appropriate disk cache
		/// </summary>
		public void CacheFlushMemory()
		{
			int retInt= 0;

			// Zero means the worker reported failure, and the method throws.
			retInt = WorkerImports.TN_CacheFlush(workerId);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError("CacheFlush failed.");
			}
		}

		/// <summary>
		/// Clear the memory and all the disk files from the cache object
		/// </summary>
		public void CacheClear()
		{
			int retInt= 0;

			retInt = WorkerImports.TN_CacheClearAll(workerId);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError("CacheClear failed.");
			}
		}
	}
}
