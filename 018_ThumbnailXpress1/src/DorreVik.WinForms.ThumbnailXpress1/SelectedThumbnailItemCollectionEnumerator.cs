using System;
using System.Collections;

namespace DorreVik.WinForms.ThumbnailXpress1
{
	/// <summary>Enumerator over ThumbNailXpress selected thumbnail item collection</summary>
	/// <remarks>
	///	Object consumers must obey the rules for synchronization:
	/// -At a given time, the collection may be enumerated by multiple enumerators, 
	/// but only as long as no modifications are made to the collection
	/// -Modifying the collection while it is being enumerated invalidates all its enumerators
	/// -If an enumerator has already been created for a collection, 
	/// any method inherited from CollectionBase on the list will throw an InvalidOperationException
	///  exception until it is explicitly unlocked (by calling the Unlock method)
	///	</remarks>
	public class SelectedThumbnailItemCollectionEnumerator : IEnumerator
	{
		/// <summary>Object IEnumerator.Current property</summary>
		object IEnumerator.Current
		{
			get
			{
				if (!m_bLocked )
					throw new InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is not Locked");

				if ( -1 == m_iIndex  )
					throw new InvalidOperationException("SelectedThumbnailItemCollectionEnumerator index is invalid");

				return m_collection[m_iIndex];
			}
		}
		
		/// <summary>Current selected thumbnail item property</summary>
		public ThumbnailItem Current
		{
			get
			{
				if (!m_bLocked )
					throw new InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is not Locked");

				if ( -1 == m_iIndex  )
					throw new InvalidOperationException("SelectedThumbnailItemCollectionEnumerator index is invalid");
				
				return m_collection[m_iIndex]; 
			}
		}

		/// <summary>
		/// Internal constructor used by SelectedThumbnailItemCollection
		/// </summary>
		internal SelectedThumbnailItemCollectionEnumerator(SelectedThumbnailItemCollection collection,
			int workerId)
		{
			m_collection = collection;
			m_workerId = workerId;
		}

		/// <summary>
		/// Get locked state
		/// </summary>
		internal bool IsLocked()
		{
			return m_bLocked;
		}

		/// <summary>
		/// Advance enumerator to next item
		/// </summary>
		public bool MoveNext()
		{
			if (!m_bLocked )
				throw new InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is not Locked");

			if ( m_iIndex < (m_collection.Count - 1) )
			{
				m_iIndex++;
				return true;
			}

			return false;
		}

		/// <summary>Reset enumerator to before beginning of list</summary>
		public void Reset()
		{
			if (!m_bLocked )
				throw new InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is not Locked");
			m_iIndex = -1;
		}

		/// <summary>
		/// Lock the collection so that any method inherited from CollectionBase 
		/// on the list will throw an InvalidOperationException exception 
		/// until it is explicitly unlocked
		/// </summary>
		public void Lock()
		{
			int iRet= 0;

			iRet = WorkerImports.TN_EnumeratorLockSelectedItemList(m_workerId);

			GC.KeepAlive(this); 

			if (0 == iRet)
			{
				throw ErrorHandler.HandleLibraryError("TN_EnumeratorLockSelectedItemList failed");
			}
			m_iIndex = -1;
			m_bLocked = true;
		}

		/// <summary>
		/// Unlock the selected thumbnail items collection
		/// </summary>
		public void Unlock()
		{
			if (!m_bLocked )
				throw new InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is not Locked");

			int iRet= 0;

			iRet = WorkerImports.TN_EnumeratorUnlockSelectedItemList(m_workerId);

			GC.KeepAlive(this); 

			if (0 == iRet)
			{
				throw ErrorHandler.HandleLibraryError("TN_EnumeratorUnlockSelectedItemList failed");
			}
			m_bLocked = false;
		}

		/// <summary>
		/// Critital functionality - Inject thumbnail worker id to form SelectedThumbnailItemCollection constructor
		/// </summary>
		private int m_workerId = 0;

		/// <summary>
		/// Critital functionality - Need access to live Count, Item (by index)
		/// </summary>
		private SelectedThumbnailItemCollection m_collection = null;

		/// <summary>
		/// Internal enumerated state - index of current property
		/// </summary>
		private int m_iIndex = -1;

		/// <summary>
		/// Internal enumerated state - state of lock
		/// </summary>
		private bool m_bLocked = false;
	}
}
