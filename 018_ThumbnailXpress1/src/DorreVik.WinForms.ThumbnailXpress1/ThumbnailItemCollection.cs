using System;
using System.Collections;

namespace DorreVik.WinForms.ThumbnailXpress1
{
	/// <summary>
	/// This object holds the thumbnail items of ThumbnailXpress: the files, pages and directories shown.
	/// </summary>
	/// <remarks>
	/// Items.AddItemFromFile(String, Integer)
	/// Items.AddItemsFromDirectory(String)
	/// Items.Count
	/// Items.Add(ThumbnailItem)
	/// Items.Insert(Integer, ThumbnailItem)
	/// Items.Remove(ThumbnailItem)
	/// Items.RemoveAt(Integer)
	/// Items.Clear()
	/// </remarks>
	public class ThumbnailItemCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Factory method - collection
		/// </summary>
		internal ThumbnailItemCollection(int instanceId)
		{
			workerId = instanceId;
			m_ThumbnailItemCollectionEnumerator = new ThumbnailItemCollectionEnumerator(this, instanceId);
		}

		/// <summary>
		/// Get object's IEnumerator, providing synchronized access for use in foreach blocks
		/// </summary>
		public virtual ThumbnailItemCollectionEnumerator GetEnumerator()
		{
			if (m_ThumbnailItemCollectionEnumerator.IsLocked())
				m_ThumbnailItemCollectionEnumerator.Reset();
			return m_ThumbnailItemCollectionEnumerator;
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

				retInt = WorkerImports.TN_GetItemCount(workerId, out nCount);

				GC.KeepAlive(this); 

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError("Get count failed.");
				}

				return nCount;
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
				ItemInfo ItemInfo = new ItemInfo(); 

				retInt = WorkerImports.TN_GetItem(workerId, collectionIndex, ItemInfo, oDetail);

				GC.KeepAlive(this); 

				if (0 == retInt)
				{
					throw ErrorHandler.HandleLibraryError(oDetail);
				}

				return new ThumbnailItem(workerId, ItemInfo);
			}
		}

		/// <summary>
		/// Adds an item for a page of an image file to the end of the collection and makes its thumbnail.
		/// A file that cannot be shown becomes an item in error and raises the ErrorEvent.
		/// </summary>
		/// <returns>The index of the new item</returns>
		public virtual int AddItemFromFile(string filename, int page)
		{
			ItemInfo ItemInfo = new ItemInfo();
			ItemInfo.Filename = filename;
			ItemInfo.PageNum = page;

			return AddItemInfo(-1, ItemInfo);
		}

		/// <summary>
		/// Adds the files and directories of a directory that pass the enabled Filters to the end of the collection.
		/// </summary>
		public virtual void AddItemsFromDirectory(string directory)
		{
			CheckUnlocked();

			int retInt= 0;
			ErrorInfo oDetail = new ErrorInfo(); 

			retInt = WorkerImports.TN_AddDirectoryItems(workerId, directory, oDetail);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}
		}

		/// <summary>
		/// Adds a copy of an item to the end of the collection
		/// </summary>
		/// <returns>The index of the new item</returns>
		public virtual int Add(ThumbnailItem item)
		{
			return AddItemInfo(-1, item.GetItemInfo());
		}

		/// <summary>
		/// Adds a copy of an item to the collection at index
		/// </summary>
		public virtual void Insert(int collectionIndex, ThumbnailItem item)
		{
			AddItemInfo(collectionIndex, item.GetItemInfo());
		}

		private int AddItemInfo(int collectionIndex, ItemInfo ItemInfo)
		{
			CheckUnlocked();

			int retInt= 0;
			int nIndex= 0;
			ErrorInfo oDetail = new ErrorInfo(); 

			retInt = WorkerImports.TN_AddItem(workerId, collectionIndex, ItemInfo, out nIndex, oDetail);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}

			return nIndex;
		}

		/// <summary>
		/// Does Item reside in the collection?
		/// </summary>
		public virtual bool Contains(ThumbnailItem item)
		{
			return -1 != IndexOf(item);
		}

		/// <summary>
		/// If Contains(item), the collection index of the item, otherwise -1
		/// </summary>
		public virtual int IndexOf(ThumbnailItem item)
		{
			int retInt= 0;
			int nIndex= -1; 
			ErrorInfo oDetail = new ErrorInfo(); 

			retInt = WorkerImports.TN_GetItemIndex(workerId, item.GetItemInfo(), out nIndex, oDetail);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}

			return nIndex;
		}

		/// <summary>
		/// Removes the item from the collection (and from the selected items); the item is then in no collection
		/// </summary>
		public virtual void Remove(ThumbnailItem item)
		{
			CheckUnlocked();

			int retInt= 0;
			int nIndex= 0;
			ErrorInfo oDetail = new ErrorInfo(); 

			retInt = WorkerImports.TN_RemoveItemByUniqueID(workerId, item.ID, out nIndex, oDetail);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}

			item.SetIDAsNotInCollection();
		}

		/// <summary>
		/// Removes the item at index from the collection
		/// </summary>
		public virtual void RemoveAt(int collectionIndex)
		{
			CheckUnlocked();

			int retInt= 0;
			ErrorInfo oDetail = new ErrorInfo(); 

			retInt = WorkerImports.TN_RemoveItemByIndex(workerId, collectionIndex, oDetail);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError(oDetail);
			}
		}

		/// <summary>
		/// Removes all items from the collection
		/// </summary>
		public void Clear()
		{
			CheckUnlocked();

			int retInt= 0;

			retInt = WorkerImports.TN_ClearItems(workerId);

			GC.KeepAlive(this); 

			if (0 == retInt)
			{
				throw ErrorHandler.HandleLibraryError("Clear failed.");
			}
		}

		private void CheckUnlocked()
		{
			if (m_ThumbnailItemCollectionEnumerator.IsLocked())
			{
				throw new System.InvalidOperationException("ThumbnailItemCollectionEnumerator is Locked");
			}
		}

		/// <summary>
		/// Inject thumbnail worker id to form constructor
		/// </summary>
		int workerId = 0;

		ThumbnailItemCollectionEnumerator m_ThumbnailItemCollectionEnumerator = null;
	}
}
