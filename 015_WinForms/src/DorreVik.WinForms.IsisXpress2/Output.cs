using DorreVik.WinForms.Common;

namespace DorreVik.WinForms.IsisXpress2 
{
	/// <summary>
	/// Output class houses properties that deal with file or DIB assignment
	/// on scan completion.
	/// </summary>
	public class Output 
	{
		// isisxpress's individual instance id, this id internally is passed to the 
		// Worker layer.
		private int ISISid = 0;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="instanceId">Internally a number passed back to methods within WorkerDll to instantiate WinFormsUnMan class</param>	
		public Output(int instanceId)
		{
			// The id is fixed at construction; every property passes it so the worker reads and
			// writes the settings of that one instance.
			ISISid = instanceId;
		}

		/// <summary>
		/// Property is the output file name, i.e. C:\ISISWIN\DEMO.TIF.
		/// </summary>
		public string Filename
		{
			set 
			{
				// A nonzero result goes to HandleIsisError, which always throws; the same check
				// guards every accessor below, so a getter returns only after a zero result.
				int resultCode = WorkerImports.WrkrPutScanFileName(ISISid, value);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			// No managed copy of any setting is kept, so each get is a fresh native call that
			// reflects the worker's current value and can throw.
			get
			{
				int resultCode;
				// Seeded with an empty string because a ref argument must be definitely assigned
				// before the call.
				string lclFilename = "";

				resultCode = WorkerImports.WrkrGetScanFileName(ISISid, ref lclFilename);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return lclFilename;
			}
		}

		/// <summary>
		/// Property that denotes the file type to save as
		/// </summary>
		/// <returns>FileTypeInfo as fileType</returns>
		public FileTypeInfo FileType
		{
			set
			{
				// The enum crosses to the worker as its underlying int and is cast back the same
				// way in the getter.
				int resultCode = WorkerImports.WrkrPutSaveFileType(ISISid, (int) value);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			get
			{
				int resultCode;
				int iFileType;

				resultCode = WorkerImports.WrkrGetSaveFileType(ISISid, out iFileType);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return (FileTypeInfo)iFileType;
			}
		}

		/// <summary>
		/// Property is the output file directory, i.e. C:\ISISWIN.
		/// </summary>
		public string Directory
		{
			set
			{
				int resultCode = WorkerImports.WrkrPutScanFileDir(ISISid, value);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			get 
			{
				int resultCode;
				string lclFileDir = "";

				resultCode = WorkerImports.WrkrGetScanFileDir(ISISid, ref lclFileDir);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return lclFileDir;
			}
		}

		/// <summary>
		/// Property is the prefix of the output filename, i.e. DEMO.
		/// </summary>
		public string Root
		{
			set 
			{
				int resultCode = WorkerImports.WrkrPutScanFileRoot(ISISid, value);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			get 
			{
				int resultCode;
				string lclFileRoot = "";
				
				resultCode = WorkerImports.WrkrGetScanFileRoot(ISISid, ref lclFileRoot);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError (resultCode, ISISid);
				}

				return lclFileRoot;
			}
		}

		/// <summary>
		/// Property is the name of the schema for multiple page scans.
		/// </summary>
		public string FileSchema
		{
			set
			{
				int resultCode = WorkerImports.WrkrPutScanFileSchema(ISISid, value);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			get 
			{
				int resultCode;	
				string lclFileSchema = "";
				
				resultCode = WorkerImports.WrkrGetScanFileSchema(ISISid, ref lclFileSchema);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return lclFileSchema;
			}
		}

		/// <summary>
		/// Property that indicates all scans are saved to disk if true
		/// </summary>	
		/// <returns>true or false</returns>
		public bool CreateFiles
		{
			set 
			{
				int resultCode = WorkerImports.WrkrPutCreateFile(ISISid, value);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			get
			{
				int resultCode;
				// An out parameter needs no seed, unlike the string getters, which pass by ref.
				bool lclCreateFile;
				
				resultCode = WorkerImports.WrkrGetCreateFile(ISISid, out lclCreateFile);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return lclCreateFile;
			}
		}
		
		/// <summary>
		/// Property indicates whether to use naming schema or not.
		/// </summary>	
		/// <returns>True or False</returns>
		public bool UseSchema
		{
			set 
			{
				int resultCode = WorkerImports.WrkrPutUseSchema(ISISid, value);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			get
			{
				int resultCode;
				bool lclUseSchema;

				resultCode = WorkerImports.WrkrGetUseSchema(ISISid, out lclUseSchema);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return lclUseSchema;
			}
		}

		/// <summary>
		/// Property that indicates whether to save each scan as a multipage file if true
		/// </summary>
		/// <returns>true or false</returns>
		public bool MultiplePages
		{
			set 
			{
				int resultCode = WorkerImports.WrkrPutScanMultiPage(ISISid, value);	
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			get
			{
				int resultCode;
				bool lclMultiPage;

				resultCode = WorkerImports.WrkrGetScanMultiPage(ISISid, out lclMultiPage);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return lclMultiPage;
			}
		}
		
		/// <summary>
		/// Property that indicates whether a DIB is created on scan completion if true
		/// </summary>
		/// <returns>true or false</returns>
		public bool CreateDib
		{
			set 
			{
				int resultCode = WorkerImports.WrkrPutCreateDib(ISISid, value);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			get
			{
				int resultCode;
				bool lclCreateDib;
	
				resultCode = WorkerImports.WrkrGetCreateDib(ISISid, out lclCreateDib);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return lclCreateDib;
			}
		}

		/// <summary>
		/// Get-only property that returns the native DIB handle of the scanned
		/// image.
		/// </summary>
		public int HDib
		{
			get
			{
				int resultCode;
				int lclHWDIB;
				
				// The native DIB handle comes back as a plain int; nothing in this class frees it.
				resultCode = WorkerImports.WrkrGethDib(ISISid, out lclHWDIB);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return lclHWDIB;
			}
		}

		/// <summary>
		/// Property indicates whether to flip the output DIB - put the origin at the top left.
		/// </summary>
		/// <returns>true or false</returns>
		public bool DibFlip
		{
			set
			{
				int resultCode = WorkerImports.WrkrPutFlipDib(ISISid, value);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}
			}
			get
			{
				int resultCode;
				bool lclFlipDib;

				resultCode = WorkerImports.WrkrGetFlipDib(ISISid, out lclFlipDib);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return lclFlipDib;				 
			}
		}

		/// <summary>
		/// Returns the width of DIB being managed by the integration component.
		/// </summary>
		public int DibWidth
		{
			get
			{
				int resultCode;
				int lclImageWidth;
				
				// Width and height are read from the worker on every access rather than cached.
				resultCode = WorkerImports.WrkrGetIWidth(ISISid, out lclImageWidth);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return lclImageWidth;
			}
		}

		/// <summary>
		/// Returns the height of DIB being managed by the integration component.
		/// </summary>
		public int DibHeight
		{
			get
			{
				int resultCode;
				int lclImageHeight;
				
				resultCode = WorkerImports.WrkrGetIHeight(ISISid, out lclImageHeight);
				if (0 != resultCode)
				{
					ErrorHandler.HandleIsisError(resultCode, ISISid);
				}

				return lclImageHeight;
			}
		}
	}
}
