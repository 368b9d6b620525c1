/*
 * Exposes the output side of a scan instance. It sets where and how scanned pages are saved to
 * file and whether a DIB is created. It can also return that image as a DIB handle, a GDI bitmap
 * handle or a Bitmap. Every member calls the worker with the handle given to the constructor, and
 * string getters copy the worker's ANSI string pointer into a managed string. A nonzero status
 * from a checked call goes to ErrorHandler, which throws.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DorreVik.WinForms.IsisXpress3
{
	public class Output
	{
		/// <summary>
		/// Used by ToBitmap to release the GDI bitmap handle it gets from the worker.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern int DeleteObject(IntPtr hObject) ;

		#region Properties

		public string Filename
		{
			get
			{
				System.Int32 errQuery;
				string strResult = "";
				IntPtr ptrString;

				errQuery = WorkerImports.WrkrGetScanFileName(ISISid, out ptrString);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
				
				strResult = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptrString); 
				
				return strResult;
			}
			set
			{
				System.Int32 errQuery;
				
				errQuery = WorkerImports.WrkrPutScanFileName(ISISid, value);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}

		/// <summary>
		/// The worker's integer is cast to FileTypeInfo without range checking.
		/// </summary>
		public FileTypeInfo FileType
		{
			get
			{
				System.Int32 errQuery;
				System.Int32 plSaveFileType;

				errQuery = WorkerImports.WrkrGetSaveFileType(ISISid, out plSaveFileType);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				return (FileTypeInfo)plSaveFileType;
			}
			set
			{
				System.Int32 errQuery;

				errQuery = WorkerImports.WrkrPutSaveFileType (ISISid, (int)value);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError (errQuery, ISISid);
			}
		}

		public string Directory
		{
			get
			{
				System.Int32 errQuery;
				string strResult = "";
				IntPtr ptrString ;
				
				errQuery = WorkerImports.WrkrGetScanFileDir(ISISid, out ptrString);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				strResult = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptrString); 

				return strResult;
			}
			set
			{
				System.Int32 errQuery;
				
				errQuery = WorkerImports.WrkrPutScanFileDir(ISISid, value);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}

		public string Root
		{
			get
			{
				System.Int32 errQuery;
				string strResult = "";
				IntPtr ptrString ;

				errQuery = WorkerImports.WrkrGetScanFileRoot(ISISid, out ptrString);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				strResult = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptrString);
				

				return strResult;
			}
			set
			{
				System.Int32 errQuery;
				
				errQuery = WorkerImports.WrkrPutScanFileRoot(ISISid, value);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}

		public string FileSchema
		{
			get
			{
				System.Int32 errQuery;
				string strResult = "";
				IntPtr ptrString ;

				errQuery = WorkerImports.WrkrGetScanFileSchema(ISISid, out ptrString);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				strResult = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptrString);


				return strResult;
			}
			set
			{
				System.Int32 errQuery;
				
				errQuery = WorkerImports.WrkrPutScanFileSchema(ISISid, value);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}

		public bool CreateFiles
		{
			get
			{
				System.Int32 errQuery;
				bool pbResult;

				errQuery = WorkerImports.WrkrGetCreateFile(ISISid, out pbResult);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
				
				return pbResult;
			}
			set
			{
				System.Int32 errQuery;
				
				errQuery = WorkerImports.WrkrPutCreateFile(ISISid, value);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}


		public bool UseSchema
		{
			get
			{
				System.Int32 errQuery;
				bool pbdwIsisSchema;

				errQuery = WorkerImports.WrkrGetUseSchema(ISISid, out pbdwIsisSchema);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				return pbdwIsisSchema;
			}
			set
			{
				System.Int32 errQuery;

				errQuery = WorkerImports.WrkrPutUseSchema(ISISid, value);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}

		public bool MultiplePages
		{
			get
			{
				System.Int32 errQuery;
				bool pbdwIsisSchema;

				errQuery = WorkerImports.WrkrGetScanMultiPage(ISISid, out pbdwIsisSchema);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				return pbdwIsisSchema;
			}
			set
			{
				System.Int32 errQuery;

				errQuery = WorkerImports.WrkrPutScanMultiPage(ISISid, value);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}

		public bool CreateDib
		{
			get
			{
				System.Int32 errQuery;
				bool lpbDibCreate;

				errQuery = WorkerImports.WrkrGetCreateDib(ISISid, out lpbDibCreate);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				return lpbDibCreate;
			}
			set
			{
				System.Int32 errQuery;

				errQuery = WorkerImports.WrkrPutCreateDib (ISISid, value);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError (errQuery, ISISid);
			}
		}

		/// <summary>
		/// Returns the same handle as ToHdib, narrowed with IntPtr.ToInt32, which throws
		/// OverflowException when the value does not fit in 32 bits.
		/// </summary>
		[Obsolete("Use ToHdib method")]
		public int HDib
		{
			get
			{
				System.Int32 errQuery;
				System.IntPtr lphDib;

				errQuery = WorkerImports.WrkrGethDib(ISISid, out lphDib);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
					
				return lphDib.ToInt32();
			}
		}

		public bool DibFlip
		{
			get
			{
				System.Int32 errQuery;
				bool pbDibFlip;

				errQuery = WorkerImports.WrkrGetFlipDib(ISISid, out pbDibFlip);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				return pbDibFlip;
			}
			set 
			{
				System.Int32 errQuery;

				errQuery = WorkerImports.WrkrPutFlipDib(ISISid, value);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);
			}
		}

		/// <summary>
		/// Read-only width of the current DIB as the worker reports it; DibHeight works the same
		/// way.
		/// </summary>
		public int DibWidth
		{
			get
			{
				System.Int32 errQuery;
				System.Int32 plDibWidth;

				errQuery = WorkerImports.WrkrGetIWidth(ISISid, out plDibWidth);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				return plDibWidth;
			}
		}

		public int DibHeight
		{
			get
			{
				System.Int32 errQuery;
				System.Int32 plDibHeight;

				errQuery = WorkerImports.WrkrGetIHeight(ISISid, out plDibHeight);
				if (errQuery != 0)
					ErrorHandler.HandleIsisError(errQuery, ISISid);

				return plDibHeight;
			}
		}
        
		/// <summary>
		/// Returns the worker's DIB handle as is; nothing in this class frees it.
		/// </summary>
		public IntPtr ToHdib()
		{
			IntPtr hdib;
			int errQuery;
			errQuery = WorkerImports.WrkrGethDib(ISISid, out hdib);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError(errQuery, ISISid);
			return hdib;
		}

		/// <summary>
		/// ToBitmap deletes the handle it gets from here, but a direct caller receives the handle
		/// undeleted.
		/// </summary>
		public  IntPtr ToHBitmap()
		{
			IntPtr hbitmap;
			int errQuery;
			errQuery = WorkerImports.WrkrGetHBitmap(ISISid, out hbitmap);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError(errQuery, ISISid);
			return hbitmap;
		}

		/// <summary>
		/// Reads both resolutions first, so a failure there throws before any GDI handle exists. It
		/// then builds a Bitmap from the GDI handle and deletes the handle on both the success and
		/// the exception path.
		/// </summary>
		public System.Drawing.Bitmap ToBitmap()
		{
			System.Int32 errQuery;
			System.Int32 plDibXResolutionPels;
			System.Int32 plDibYResolutionPels;

			errQuery = WorkerImports.WrkrGethDibXResolutionPels(ISISid, out plDibXResolutionPels);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError(errQuery, ISISid);

			errQuery = WorkerImports.WrkrGethDibYResolutionPels(ISISid, out plDibYResolutionPels);
			if (errQuery != 0)
				ErrorHandler.HandleIsisError(errQuery, ISISid);

			IntPtr hBmp = this.ToHBitmap();
			Bitmap tmpBmp = null ;

			try
			{
				tmpBmp = Image.FromHbitmap(hBmp);
			}
			catch
			{
				DeleteObject(hBmp);
				throw;
			}

			DeleteObject(hBmp);
      
			// The formula treats the worker's value as pixels per metre. For example, 11811 × 2.54
			// / 100 = 299.99, which rounds to 300 dots per inch.
			if (tmpBmp != null)
				tmpBmp.SetResolution(
				(float) Math.Round(plDibXResolutionPels * 2.54 / 100), 
				(float) Math.Round(plDibYResolutionPels * 2.54 / 100) );

			return tmpBmp;
		}


		/// <summary>
		/// Bit depth of the current DIB as the worker reports it.
		/// </summary>
		public int DibBitsPerPixel
		{
			get
			{
				System.Int32 errQuery;
				System.Int32 plDibDepth;

				errQuery = WorkerImports.WrkrGethDibBitDepth(ISISid, out plDibDepth);
				return plDibDepth;
			}

		}

		#endregion

		#region Constructor
		/// <summary>
		/// Stores the instance handle from IsisXpress; this class neither creates nor frees it.
		/// </summary>
		public Output(IntPtr instanceId)
		{
			this.ISISid = instanceId;
		}
		#endregion

		private IntPtr ISISid ;
	}
}
