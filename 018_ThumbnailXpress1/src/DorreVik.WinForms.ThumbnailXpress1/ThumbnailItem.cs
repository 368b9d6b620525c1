using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace DorreVik.WinForms.ThumbnailXpress1
{
	/// <summary>
	/// This object contains the information about an image that is in the ThumbnailXpress control
	/// </summary>
	public class ThumbnailItem
	{
		/// <summary>
		/// Factory method - called by DorreVik.WinForms.SelectionChangedEventArgs and
		/// 	DorreVik.WinForms.ThumbnailXpress1.ThumbnailItemCollection
		/// </summary>
		internal ThumbnailItem(int instanceId, ItemInfo itemInfo)
		{
			// Field initializers run before the constructor body, so item already exists here.
			item.SetFromItemInfo(itemInfo);

			this.workerId = instanceId;
		}

		// Allow 3 states:
		//  -Not in a collection state		--> ID == THUMBNAILITEM_NOT_IN_COLLECTION_ID
		//  -Id in a collection state		--> ID != THUMBNAILITEM_NOT_IN_COLLECTION_ID
		//  -Error state					--> ID != THUMBNAILITEM_NOT_IN_COLLECTION_ID && Type == SOCKITEM_TYPE_INVALID
		internal const int THUMBNAILITEM_NOT_IN_COLLECTION_INDEX = -1;
		/// <summary>
		/// ID 0 marks an item that is not in a collection. Setters then change only local fields,
		/// and the lazy getters return local values without asking the worker.
		/// </summary>
		internal const int THUMBNAILITEM_NOT_IN_COLLECTION_ID = 0;

		/// <value>Gets the Unique identifier of the item in the cache</value>
		[
		EditorBrowsable(EditorBrowsableState.Advanced),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		internal int ID
		{
			get
			{
				return item.ID;
			}
		}


		/// <summary>
		/// Marks this thumbnail item as not being a member of the collection
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Advanced),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		internal void SetIDAsNotInCollection()
		{
			// After this, the item detaches from its worker entry, and later property sets stay
			// local.
			item.ID = THUMBNAILITEM_NOT_IN_COLLECTION_ID;
		}

		/// <summary>
		/// Copies the values of the given item information into this thumbnail item
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Advanced),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		internal void SetFromItemInfo(ItemInfo ItemInfo)
		{
			item.Filename = ItemInfo.Filename;
			item.PageNum = ItemInfo.PageNum;
			item.Type = ItemInfo.Type;
			item.Status = ItemInfo.Status;
			item.PageCount = ItemInfo.PageCount;
			item.Descriptor = ItemInfo.Descriptor;
			item.ID = ItemInfo.ID;
			item.ErrorNumber = ItemInfo.ErrorNumber;
			item.ErrorDescription = ItemInfo.ErrorDescription;
		}

		/// <summary>
		/// Returns a copy of the item information of this thumbnail item.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Advanced),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		internal ItemInfo GetItemInfo()
		{
			ItemInfo retItem = new ItemInfo(item);

			return retItem;
		}

		/// <summary>
		/// Copies the values of another thumbnail item into this one.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Advanced),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		internal void SetFromItem(ThumbnailItem Item)
		{
			// ID is copied too, so both items then refer to the same worker entry.
			item.Filename = Item.item.Filename;
			item.PageNum = Item.item.PageNum;
			item.Type = Item.item.Type;
			item.Status = Item.item.Status;
			item.PageCount = Item.item.PageCount;
			item.Descriptor = Item.item.Descriptor;
			item.ID = Item.item.ID;
			item.ErrorNumber = Item.item.ErrorNumber;
			item.ErrorDescription = Item.item.ErrorDescription;
		}

		/// <summary>
		/// This method returns a string representation of this instance of the ThumbnailItem.  The return value is a combination of the filename and the page number.
		/// </summary>
		/// <remarks>A string value containing the filename and the page number.</remarks>
		public override string ToString()
		{
			// For example, file "a.tif" on page 2 gives "ThumbnailItem[a.tif:2]".
			object[] args = { "ThumbnailItem[", item.Filename, ":", item.PageNum.ToString(), "]"};

			return String.Concat(args);
		}
		
		/// <summary>
		/// This member retrieves an HDIB for the thumbnail image.
		/// </summary>
		/// <value>System.IntPtr</value>
		/// <exception cref="DorreVik.WinForms.ThumbnailXpress1.ThumbnailXpressException">The image did not have a valid HDIB.</exception>
		/// <remarks>A valid Windows HDIB.</remarks>
		public IntPtr Hdib
		{
			get
			{
				//	variables to hold the needed information
				IntPtr pHDib = IntPtr.Zero; 

				//	for the directory items we have no HDIB so return 0
				if (ThumbnailType.ParentDirectory != item.Type && ThumbnailType.SubDirectory != item.Type)
				{
					int retInt= 0;

					ErrorInfo oDetail = new ErrorInfo(); 

					retInt = WorkerImports.TN_GetItemHDib(workerId, item.ID, item, out pHDib, oDetail);

					GC.KeepAlive(this); 

					if (0 == retInt)
					{
						throw ErrorHandler.HandleLibraryError(oDetail);
					}					
				}

				return pHDib;
			}
		}

		/// <summary>
		/// This member is either a free-form user string or a description string from the file.
		/// </summary>
		/// <value>System.String</value>
		/// <remarks>A user string.</remarks>
		public string Descriptor
		{
			get                 
			{				
				// An empty local descriptor of an item in a collection is fetched from the worker
				// and cached. A descriptor that really is empty is fetched again on every get.
				if ( (item.ID !=THUMBNAILITEM_NOT_IN_COLLECTION_ID) &&  
					(item.Descriptor.Length == 0) )
				{
					int retInt= 0;
					// The same 1024-character limit is passed to the worker call.
					StringBuilder sb = new StringBuilder(1024); //	WORKER_MAX_DESCRIPTOR_SIZE
					ErrorInfo oDetail = new ErrorInfo(); 

					retInt = WorkerImports.TN_GetItemDescriptor(workerId, item.ID, sb, 1024, oDetail);

					GC.KeepAlive(this); 

					if (0 == retInt)
					{
						throw ErrorHandler.HandleLibraryError(oDetail);
					}

					item.Descriptor = sb.ToString();
				}
				
				return item.Descriptor;
			}	
				
			set
			{
				if (item.ID !=THUMBNAILITEM_NOT_IN_COLLECTION_ID) 
				{
					int retInt= 0;
					ErrorInfo oDetail = new ErrorInfo(); 

					retInt = WorkerImports.TN_SetItemDescriptor(workerId, item.ID, value, oDetail);

					GC.KeepAlive(this); 

					if (0 == retInt)
					{
						throw ErrorHandler.HandleLibraryError(oDetail);
					}
				}
				
				// The local copy is updated in both states. A worker failure would already have
				// thrown before this line.
				item.Descriptor = value;				
			}
		}

		/// <summary>
		/// This member contains a fully qualified filename that may either be local drive or UNC path.  Please note this is not related to the actual file name but rather the value that was placed in the item.  Therefore if you need to know the real path passed by the user to add the item in the first place, this would be the member to use.
		/// </summary>
		/// <value>System.String</value>
		/// <remarks>A filename. The string should by a fully qualified path to the image.</remarks>
		public string Filename
		{
			get
			{
				// Same lazy fetch as Descriptor, using a 2084-character buffer that is also passed
				// as the limit.
				if ( (item.ID !=THUMBNAILITEM_NOT_IN_COLLECTION_ID) &&  
					(item.Filename.Length == 0) )
				{
					int retInt= 0;
					StringBuilder sb = new StringBuilder(2084);
					ErrorInfo oDetail = new ErrorInfo(); 

					retInt = WorkerImports.TN_GetItemFilename(workerId, item.ID, sb, 2084, oDetail);

					GC.KeepAlive(this); 

					if (0 == retInt)
					{
						throw ErrorHandler.HandleLibraryError(oDetail);
					}

					item.Filename = sb.ToString();
				}

				return item.Filename;
			}

			set
			{
				if (item.ID != THUMBNAILITEM_NOT_IN_COLLECTION_ID) 
				{
					int retInt= 0;
					ErrorInfo oDetail = new ErrorInfo(); 

					// This branch does not assign item.Filename itself.
					retInt = WorkerImports.TN_SetItemFilename(workerId, item.ID, value, item, oDetail);

					GC.KeepAlive(this); 

					if (0 == retInt)
					{
						throw ErrorHandler.HandleLibraryError(oDetail);
					}
				}
				else
				{
					// Outside a collection, a new name resets type and status to
					// Unknown/NotValidated. That makes the Type getter query the worker again on
					// its next read.
					if ( item.Filename.CompareTo(value) != 0 ) //	value just changed for me
					{
						item.Filename = value;
						item.Type =  ThumbnailType.Unknown;
						item.Status = ThumbnailStatus.NotValidated;
					}
				}
			}
		}

		/// <summary>
		/// This member sets or gets a boolean value indicating whether the file is a multipage file.
		/// </summary>
		/// <value>System.Boolean</value>
		public bool MultiPage
		{
			get
			{
				// A PageCount of -1 means the count is not known yet. Directories never trigger
				// the query, and only a count above 1 reports true.
				if ((item.PageCount == -1) && (ThumbnailType.ParentDirectory != item.Type && ThumbnailType.SubDirectory != item.Type))
				{
					int retInt= 0;
					ErrorInfo oDetail = new ErrorInfo(); 

					retInt = WorkerImports.TN_GetItemPageCount(workerId, item.ID, item, oDetail);

					GC.KeepAlive(this); 

					if (0 == retInt)
					{
						throw ErrorHandler.HandleLibraryError(oDetail);
					}
				}
				return (item.PageCount > 1);
			}
		}

		/// <summary>
		/// This member sets or gets an integer value representing the total number of pages in a multipage image.  
		/// If the image is not a valid tiff multipage file thr return valueis 1. If the image is either a directory 
		/// no exception is thrown but a zero for the number of pages is expected.
		/// </summary>
		/// <value>System.Boolean</value>
		/// <exception cref="DorreVik.WinForms.ThumbnailXpress1.ThumbnailXpressException">The image type (directory) that does not support this property.</exception>
		/// <remarks>The page count is between 0 and (n..up to 16 million pages).</remarks>
		public int PageCount
		{
			get
			{
				int retPageCount= -1;

				// -1 means unknown. After the worker call, the count is read back from item, so
				// the call is expected to fill it in.
				if (item.PageCount == -1) // we didn't have it yet
				{
					if (ThumbnailType.ParentDirectory != item.Type && ThumbnailType.SubDirectory != item.Type)
					{
						int retInt= 0;

						ErrorInfo oDetail = new ErrorInfo(); 

						retInt = WorkerImports.TN_GetItemPageCount(workerId, item.ID, item, oDetail);

						GC.KeepAlive(this); 

						if (0 == retInt)
						{
							throw ErrorHandler.HandleLibraryError(oDetail);
						}
						retPageCount = item.PageCount;
					}
					else
					{//	directory - but not an error
						// Directories report 0 but leave the cached -1 unchanged, so they take
						// this check again on every read.
						retPageCount = 0;
					}
				}
				else
				{
					retPageCount = item.PageCount;
				}

				return retPageCount;
			}
		}

		/// <summary>
		/// This member sets or gets an integer value representing the page number or frame number for 
		/// a multipage image or animation.
		/// </summary>
		/// <value>System.Boolean</value>
		/// <exception cref="DorreVik.WinForms.ThumbnailXpress1.ThumbnailXpressException">The image type (directory) that does not support this property.</exception>
		/// <remarks>The page is between 0 and (n..up to 16 million pages).</remarks>
		public int Page
		{
			get
			{
				if (ThumbnailType.ParentDirectory != item.Type && ThumbnailType.SubDirectory != item.Type)
				{
					// An item outside a collection returns its local page number, even when that
					// number is -1.
					if ( (item.ID !=THUMBNAILITEM_NOT_IN_COLLECTION_ID) && 
						-1 == item.PageNum )
					{
						int retInt= 0;
						int pageNumber= 0;
						ErrorInfo oDetail = new ErrorInfo(); 

						retInt = WorkerImports.TN_GetItemPage(workerId, item.ID, out pageNumber, oDetail);

						GC.KeepAlive(this); 

						if (0 == retInt)
						{
							throw ErrorHandler.HandleLibraryError(oDetail);
						}
						item.PageNum = pageNumber;
					}

					return item.PageNum;
				}
				
				// Directory items always report page 0.
				return 0;
			}

			set
			{
				if (ThumbnailType.ParentDirectory != item.Type && ThumbnailType.SubDirectory != item.Type)
				{
					if (item.ID !=THUMBNAILITEM_NOT_IN_COLLECTION_ID) 
					{
						int retInt= 0;
						ErrorInfo oDetail = new ErrorInfo(); 

						retInt = WorkerImports.TN_SetItemPage(workerId, item.ID, value, item, oDetail);

						GC.KeepAlive(this); 

						if (0 == retInt)
						{
							throw ErrorHandler.HandleLibraryError(oDetail);
						}
					}
					else
					{
						// Same reset as the Filename setter, so the type is queried again for the
						// new page.
						if ( item.PageNum != value ) //	value just changed for me
						{
							item.PageNum = value;
							item.Type =  ThumbnailType.Unknown;
							item.Status = ThumbnailStatus.NotValidated;
						}
						return;
					}
				}
				else
				{
					// A directory item rejects any page change, whether or not it is in a
					// collection.
					throw ErrorHandler.HandleLibraryError("Cannot set/modify the Page for an item that is a directory");
				}
			}			
		}

		/// <summary>
		/// This member returns the status for the current item, which may be used to determine 
		/// the visual indicator such as unable to read, invalid, not validated.
		/// </summary>
		/// <value>DorreVik.WinForms.ThumbnailXpress1.ThumbnailStatus</value>
		/// <remarks>A ThumbnailStatus enumeration value. See ThumbnailStatus.</remarks>
		public ThumbnailStatus Status
		{
			get
			{
				// Items in a collection ask the worker on every read and overwrite the local
				// status. Items outside a collection return the last local value.
				if (ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID !=item.ID) 
				{					
					ThumbnailStatus fileStatus = ThumbnailStatus.NotValidated;
					
					int retInt= 0;
					ErrorInfo oDetail = new ErrorInfo(); 

					retInt = WorkerImports.TN_GetItemStatus(workerId, item.ID, out fileStatus, oDetail);

					GC.KeepAlive(this); 

					if (0 == retInt)
					{
						throw ErrorHandler.HandleLibraryError(oDetail);
					}
					item.Status = fileStatus;
				}
				
				return item.Status;			
			}
		}

		/// <summary>
		/// This member returns the file type associated with the thumbnail item.
		/// </summary>
		/// <value>DorreVik.WinForms.ThumbnailXpress1.ThumbnailType</value>
		/// <remarks>A ThumbnailType enumeration value. See ThumbnailType.</remarks>
		public ThumbnailType Type
		{
			get
			{
				// The worker is asked only in the Unknown/NotValidated state, which the Filename
				// and Page setters restore after a change.
				if ((ThumbnailType.Unknown == item.Type ) &&  
					(ThumbnailStatus.NotValidated == item.Status))
				{
					int retInt= 0;
					ErrorInfo oDetail = new ErrorInfo(); 

					retInt = WorkerImports.TN_GetItemType(workerId, item.ID, item, oDetail);

					GC.KeepAlive(this); 

					if (0 == retInt)
					{
						throw ErrorHandler.HandleLibraryError(oDetail);
					}
				}
				
				return item.Type;		
			}
		}

		/// <value>
		/// Gets the error number of the item.
		/// </value>
		public int ErrorNumber
		{
			get
			{	
				return item.ErrorNumber;		
			}
		}

		/// <value>
		/// Gets the error description of the item.
		/// </value>
		public string ErrorDescription
		{
			get
			{				
				return item.ErrorDescription;
			}
		}

		/// <summary>
		/// Critital functionality - Inject thumbnail worker id to form constructor
		/// </summary>
		int workerId = 0;

		/// <summary>
		/// Critital functionality - Field for all locally stored AND all remoted properties
		/// </summary>
		ItemInfo item = new ItemInfo();
	}
}
