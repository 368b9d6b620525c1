using System;
using System.Collections;

namespace DorreVik.WinForms.ThumbnailXpress1
{
	/// <summary>
	/// This object manages the selected items within ThumbnailXpress.  The collection may be used to
	/// remove items from the selected list and also add programmatically selected items to the list.
	/// </summary>
	/// <remarks>
	/// This collection may be used to both select items to be displayed AND as the return value of 
	/// the select properties to learn what has been selected programmatically and by the mouse.
	/// SelectedItems.Count
	///	SelectedItems.Add(ThumbnailItem)
	///	SelectedItems.Insert(Integer, ThumbnailItem)
	///	SelectedItems.Remove(ThumbnailItem)
	///	SelectedItems.RemoveAt(Integer)
	///	SelectedItems.Clear()
	///</remarks>
	public class SelectedThumbnailItemCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Factory method - collection
		/// </summary>
		internal SelectedThumbnailItemCollection(int instanceId)
		{
			// Every native call in this class acts on the selection of this worker instance.
			workerId = instanceId;
			// One enumerator is created per collection, and every GetEnumerator call returns that
			// same object.
			m_SelectedThumbnailItemCollectionEnumerator = new SelectedThumbnailItemCollectionEnumerator(this, instanceId);
		}

		/// <summary>
		/// Get object's IEnumerator, providing synchronized access for use in foreach blocks
		/// </summary>
		public virtual SelectedThumbnailItemCollectionEnumerator GetEnumerator()
		{
			// A locked enumerator is reset before it is handed out again, so two foreach loops
			// over this collection at once share one position.
			if (m_SelectedThumbnailItemCollectionEnumerator.IsLocked())
				m_SelectedThumbnailItemCollectionEnumerator.Reset();
			return m_SelectedThumbnailItemCollectionEnumerator;
		}

		/// <summary>
		/// Gets the integer count of the number of items in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				int retInt= 0;
				int nCount= 0;

				// The count is read from the worker on every access. The inherited inner list is
				// not used for it.
				retInt = WorkerImports.TN_GetSelectedItemCount(workerId, out nCount);

				// Keeps this object reachable until the native call has returned.
				GC.KeepAlive(this); 

				if (0 == retInt)
				{
					// A zero return means failure. This call fills no ErrorInfo, so only a generic
					// message is available.
					throw ErrorHandler.HandleLibraryError("Get count failed.");
				}

				return nCount;
			}
		}

		/// <summary>
		/// Does not support collection synchronization
		/// </summary>
		public virtual bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		///	Read-Only Atomic Object 
		/// </summary>
		public virtual object SyncRoot
		{
			get
			{
				return List.SyncRoot;
			}
		}

		/// <summary>
		/// Delegated to the inner list (System.Collections.CollectionBase)
		/// </summary>
		public virtual void CopyTo(ThumbnailItem[] array, int index)
		{
			// Count is queried again on each pass, which is one native call per item. The array
			// needs room for Count items starting at index, or SetValue throws.
			for ( int i = 0; i < (this.Count); i++ )
			{			
				ErrorInfo oDetail = new ErrorInfo(); 

				ItemInfo ItemInfo = new ItemInfo(); 

				int retInt= 0;
				retInt = WorkerImports.TN_GetSelectedItem(workerId, i, ItemInfo, oDetail);

				GC.KeepAlive(this); 

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError(oDetail);
				}

				// Each element is a new ThumbnailItem built from the worker's data, not an object
				// kept by this collection.
				array.SetValue(new ThumbnailItem(workerId, ItemInfo), index+i);
			}
		}
		

		/// <summary>
		/// Does not support fixed sized collections
		/// </summary>
		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		///	Read-Only Control 
		/// </summary>
		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the item at the specified index of the collection
		/// </summary>
		public virtual ThumbnailItem this[int collectionIndex] 
		{
			get 
			{
				int retInt= 0;
				ErrorInfo oDetail = new ErrorInfo(); 

				//	variables to hold the needed information
				ItemInfo ItemInfo = new ItemInfo(); 

				retInt = WorkerImports.TN_GetSelectedItem(workerId, collectionIndex, ItemInfo, oDetail);

				GC.KeepAlive(this); 

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError(oDetail);
				}

				// Returns a new wrapper on each read, so two reads of the same index give distinct
				// objects.
				return new ThumbnailItem(workerId, ItemInfo);
			}
		}

		/// <summary>
		/// Add an item to selected items list
		/// </summary>
		public virtual int Add(ThumbnailItem item)
		{	
			// The selection cannot be changed while the shared enumerator is locked, so it cannot
			// shift under a running foreach.
			if (m_SelectedThumbnailItemCollectionEnumerator.IsLocked())
			{
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is Locked");
			}

			int retInt= 0;
			ErrorInfo oDetail = new ErrorInfo(); 

			ItemInfo ItemInfo = item.GetItemInfo();

			//	variables to hold the needed information
			int nIndex= 0;

			// Passing -1 leaves the position to the worker. The index the worker reports is
			// returned.
			retInt = WorkerImports.TN_AddSelectedItem(workerId, 
				-1, ItemInfo, out nIndex, oDetail);


			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}

			return nIndex;
		}

		/// <summary>
		/// Does Item reside in the selected items list?
		/// </summary>
		public virtual bool Contains(ThumbnailItem item)
		{
			int retInt= 0;

			//	variables to hold the needed information
			int nIndex= -1 ; 

			ErrorInfo oDetail = new ErrorInfo(); 

			ItemInfo ItemInfo = item.GetItemInfo();

			retInt = WorkerImports.TN_GetSelectedItemIndex(workerId, ItemInfo, out nIndex, oDetail);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}

			// The worker reports -1 when the item is not in the selection.
			return ( -1 != nIndex );
		}

		/// <summary>
		/// If Contains(item), the collection index of the selected item, otherwise -1
		/// </summary>
		public virtual int IndexOf(ThumbnailItem item)
		{
			int retInt= 0;

			//	variables to hold the needed information
			int nIndex= -1 ; 

			ErrorInfo oDetail = new ErrorInfo(); 

			ItemInfo ItemInfo = item.GetItemInfo();

			retInt = WorkerImports.TN_GetSelectedItemIndex(workerId, ItemInfo, out nIndex, oDetail);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}

			// The result is -1 when the item is not selected, as Contains relies on.
			return nIndex;
		}

		/// <summary>
		/// Add item to collection at index
		/// </summary>
		public virtual void Insert(int collectionIndex, ThumbnailItem item)
		{
			if (m_SelectedThumbnailItemCollectionEnumerator.IsLocked())
			{
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is Locked");
			}

			int retInt= 0;
			ErrorInfo oDetail = new ErrorInfo(); 

			ItemInfo ItemInfo = item.GetItemInfo();

			//	variables to hold the needed information
			int nIndex= 0;

			// The index the worker reports here is not returned, unlike in Add.
			retInt = WorkerImports.TN_AddSelectedItem(workerId, 
				collectionIndex, ItemInfo, out nIndex, oDetail);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}
		}

		/// <summary>
		/// Clear item from selected items collection, if it exists
		/// </summary>
		public virtual void Remove(ThumbnailItem item)
		{
			if (m_SelectedThumbnailItemCollectionEnumerator.IsLocked())
			{
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is Locked");
			}

			int retInt= 0;
			ErrorInfo oDetail = new ErrorInfo(); 

			item.GetItemInfo();

			int nIndex = 0;

			// Removal matches the item by its unique ID, not by its position or its ItemInfo.
			retInt = WorkerImports.TN_RemoveSelectedItemByUniqueID(
				workerId, item.ID, out nIndex, oDetail);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}
		}
        
		/// <summary>
		/// Clear item from selected collection at index
		/// </summary>
		public virtual void RemoveAt(int collectionIndex)
		{
			if (m_SelectedThumbnailItemCollectionEnumerator.IsLocked())
			{
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is Locked");
			}

			int retInt= 0;
			ErrorInfo oDetail = new ErrorInfo(); 

			// The index refers to the order of the selection, not to the control's full item list.
			retInt = WorkerImports.TN_RemoveSelectedItemByIndex(
				workerId, collectionIndex, oDetail);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}
		}

		/// <summary>
		/// Remove all items from selected collection
		/// </summary>
		public void Clear()
		{
			if (m_SelectedThumbnailItemCollectionEnumerator.IsLocked())
			{
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is Locked");
			}

			int retInt= 0;
			ErrorInfo oDetail = new ErrorInfo(); 

			retInt = WorkerImports.TN_ClearSelectedItems(workerId);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}
		}


		/// <summary>
		/// This is .NET internal
		/// </summary>
		internal void SelectionChange()
		{
		}

		/// <summary>
		/// Inject thumbnail worker id to form constructor
		/// </summary>
		int workerId = 0;

		SelectedThumbnailItemCollectionEnumerator m_SelectedThumbnailItemCollectionEnumerator = null;
    }
}
