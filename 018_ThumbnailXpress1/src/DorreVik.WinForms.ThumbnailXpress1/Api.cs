/*
 * Wraps a native filter list, addressed by a worker id, in a .NET object model. FilterCollection
 * sends counting, lookup, adding, inserting, removing and clearing to WorkerImports calls. Each
 * Filter keeps its own settings record and reads or writes it through to the native side only
 * while the collection still finds it. Any native call that returns 0 is treated as failed, and
 * ErrorHandler turns its error number into a .NET exception. The collection owns one
 * FilterCollectionEnumerator that must be locked before it is walked, and while it is locked the
 * collection refuses every change.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;


namespace DorreVik.WinForms.ThumbnailXpress1
{
	//************************************************************
	//                  Internal Class InternalConstants
	//************************************************************
	internal class InternalConstants 
	{		
		/// <summary>
		/// These are the native error numbers that HandleLibraryError switches on. Codes with no
		/// case there, such as TN_ERROR_UNKNOWN or TN_ERROR_PDFXPRESS, end up as
		/// ThumbnailXpressException.
		/// </summary>
		internal const int TN_ERROR_UNKNOWN = 16001;
		internal const int TN_ERROR_INVALID_PARAMETER = 16002;
		internal const int TN_ERROR_ITEM_OUT_OF_RANGE = 16003;
		internal const int TN_ERROR_SYSTEM = 16004;
		internal const int TN_ERROR_FILE = 16005;
		internal const int TN_ERROR_INTERNAL = 16006;
		internal const int TN_ERROR_UNSUPPORTED = 16007;
		internal const int TN_ERROR_IMAGEXPRESS = 16008;
		internal const int TN_ERROR_PDFXPRESS = 16009;
		internal const int TN_ERROR_ILLEGAL_OPERATION = 16010;
		internal const int TN_ERROR_LICENSE_NOT_SET = 16011;
		
		
		/// <summary>
		/// The constructor is private, so the class only holds constants.
		/// </summary>
		private InternalConstants(){}
	}	

	//************************************************************
	//                  Class FilterCollectionEnumerator
	//************************************************************
	public class FilterCollectionEnumerator : System.Collections.IEnumerator
	{
		/// <summary>
		/// This is the same worker id the owning collection uses, and it is passed to the native
		/// lock and unlock calls.
		/// </summary>
		private int m_workerId = 0;
		private FilterCollection m_collection = null;
		/// <summary>
		/// Cursor position, where -1 means before the first item. Lock and Reset both put it back
		/// there.
		/// </summary>
		private int m_iIndex = -1;
		/// <summary>
		/// A successful Lock sets this flag and a successful Unlock clears it. Current, MoveNext
		/// and Reset throw while it is false, and the collection's mutators throw while it is true.
		/// </summary>
		private bool m_bLocked = false;

		internal FilterCollectionEnumerator(FilterCollection collection, int workerId)
		{			
			m_collection = collection;
			m_workerId = workerId;
		}

		/// <summary>
		/// Lets the collection refuse changes while a locked walk is in progress.
		/// </summary>
		internal bool IsLocked()
		{
			return m_bLocked;
		}

		/// <summary>
		/// Non-generic Current required by IEnumerator, with the same checks as the typed property.
		/// Each read goes through the collection indexer and builds a new Filter, so two reads at
		/// one position give two distinct objects.
		/// </summary>
		Object System.Collections.IEnumerator.Current
		{
			get
			{
				if(!m_bLocked)
					throw new InvalidOperationException("FilterCollectionEnumerator is not Locked");

				if(-1 == m_iIndex)
					throw new InvalidOperationException("FilterCollectionEnumerator index is invalid");

				return m_collection[m_iIndex];
			}
		}

		/// <summary>
		/// Throws before the first MoveNext because the index is still -1.
		/// </summary>
		public Filter Current
		{
			get
			{
				if(!m_bLocked)
					throw new InvalidOperationException("FilterCollectionEnumerator is not Locked");

				if(-1 == m_iIndex)
					throw new InvalidOperationException("FilterCollectionEnumerator index is invalid");

				return m_collection[m_iIndex];
			}
		}

		/// <summary>
		/// Count is read from the native side on every call. With 3 filters the index goes from -1
		/// to 0, 1 and 2, returning true each time. The next call fails the test 2 &lt; 2, returns
		/// false and leaves the index at 2.
		/// </summary>
		public bool MoveNext()
		{
			if(!m_bLocked)
				throw new InvalidOperationException("FilterCollectionEnumerator is not Locked");

			if(m_iIndex < m_collection.Count - 1)
			{
				m_iIndex++;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Moves the cursor back before the first item. Like every cursor member, it requires the
		/// lock.
		/// </summary>
		public void Reset()
		{
			if(!m_bLocked)
				throw new InvalidOperationException("FilterCollectionEnumerator is not Locked");
			m_iIndex = -1;
		}

		/// <summary>
		/// Takes the native lock first and only then marks itself locked and rewinds the cursor, so
		/// a failed native call leaves both flag and cursor unchanged.
		/// </summary>
		public void Lock()
		{
			int ret = 0;
			ret = WorkerImports.TN_EnumeratorLockFilterList(m_workerId);
			// GC.KeepAlive keeps this wrapper reachable until the native call has returned. The
			// same pattern follows every native call in these classes.
			GC.KeepAlive(this);
			if(0 == ret)
				throw ErrorHandler.HandleLibraryError("TN_LockFilterList failed");
			m_iIndex = -1;
			m_bLocked = true;
		}

		/// <summary>
		/// Throws when not locked. If the native unlock fails, the flag stays set and the
		/// collection keeps refusing changes.
		/// </summary>
		public void Unlock()
		{
			if(!m_bLocked)
				throw new InvalidOperationException("FilterCollectionEnumerator is not Locked");
			
			int ret = 0;
			ret = WorkerImports.TN_EnumeratorUnlockFilterList(m_workerId);
			GC.KeepAlive(this);
			if(0 == ret)
				throw ErrorHandler.HandleLibraryError("TN_UnlockFilterList failed");
			m_bLocked = false;
		}
	}


	//      **************************************************************
	//                    Class:  FilterCollection	 
	//      **************************************************************
	public class FilterCollection : System.Collections.CollectionBase
	{
		//------------
		// constructor
		//------------		
		private int workerId = 0;
		/// <summary>
		/// GetEnumerator hands out this same instance every time, so all callers share one lock and
		/// one cursor.
		/// </summary>
		private FilterCollectionEnumerator m_FilterCollectionEnumerator = null;

		/// <summary>
		/// Binds the collection to the native worker by id and creates the shared enumerator for
		/// the same id.
		/// </summary>
		internal FilterCollection(int instanceId)
		{
			workerId = instanceId;
			m_FilterCollectionEnumerator = new FilterCollectionEnumerator(this, instanceId);
		}


		//---------------------------------------------
		// FilterCollectionEnumerator GetEnumerator(  )
		//---------------------------------------------
		public virtual FilterCollectionEnumerator GetEnumerator()
		{
			// A locked enumerator is rewound so a new walk starts at the first item. An unlocked
			// one is returned as it is and still needs Lock before MoveNext.
			if(m_FilterCollectionEnumerator.IsLocked())
				m_FilterCollectionEnumerator.Reset();
			return m_FilterCollectionEnumerator;
		}

		//----------------
		// Property Count	
		//----------------
		public int Count
		{
			// Asks the native side on every read instead of keeping a count.
			get
			{
				int ret = 0;
				int count = 0;
				ret = WorkerImports.TN_GetFilterCount(workerId, out count);				
				GC.KeepAlive(this);
				if(0 == ret)
					throw ErrorHandler.HandleLibraryError("Get filter count failed.");
				return count;
			}
		}

		//---------------------------------------
		// Property IsSynchronized; Not Supported
		//---------------------------------------
		public virtual bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		//---------------------------------------
		// Property SyncRoot
		//---------------------------------------
		public virtual System.Object SyncRoot
		{
			get
			{
				return List.SyncRoot;
			}
		}

		//--------------------------
		// void CopyTo( Array, int )
		//--------------------------
        public virtual void CopyTo(Filter[] array, int index)
		{
			// Fetches each filter by position and writes it to array[index + i], reading Count
			// again on every pass. With index 2 and three filters, slots 2, 3 and 4 are filled. An
			// array too short for index plus Count throws on the write.
			for(int i = 0; i < this.Count; ++i)
			{
				// New buffers are made on every pass so each native call fills its own records.
				ErrorInfo errorInfo = new ErrorInfo();							
				FilterItemInfo filterItemInfo = new FilterItemInfo();
				
				int ret = 0;				
				ret = WorkerImports.TN_GetFilterItem(workerId, i, filterItemInfo, errorInfo);
				GC.KeepAlive(this);
				if(0 == ret)
					throw ErrorHandler.HandleLibraryError(errorInfo);

				array[index + i] = new Filter(workerId, filterItemInfo, this);
			}
		}

		//----------------------------------
		// Property IsFixedSize
		//----------------------------------
		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		//----------------------------------------
		// Property IsReadOnly
		//----------------------------------------
		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		//------------------------
		// indexer this[ int ]
		//------------------------
		public virtual Filter this[int collectionIndex]
		{
			// Every read asks the native side for the item at this position and wraps it in a new
			// Filter. A failing call becomes an exception chosen by its error number.
			get
			{
				int ret1 = 0;
				ErrorInfo errorInfo = new ErrorInfo();				
				FilterItemInfo filterItemInfo = new FilterItemInfo();
				
				ret1 = WorkerImports.TN_GetFilterItem(workerId, collectionIndex, filterItemInfo, errorInfo);
				GC.KeepAlive(this);
				if(0 == ret1)
					throw ErrorHandler.HandleLibraryError(errorInfo);

				return new Filter(workerId, filterItemInfo, this);
			}
		}

		//------------------------
		// int Add( Filter )
		//------------------------
		public virtual int Add(Filter item)
		{
			// Changes made through this collection are refused while the enumerator is locked, so
			// items cannot shift under a walk in progress.
			if(m_FilterCollectionEnumerator.IsLocked())
				throw new InvalidOperationException("FilterCollectionEnumerator is Locked");

			int ret = 0;
			ErrorInfo errorInfo = new ErrorInfo();				
			// Only the filter's settings are sent to the native side. The preference number that
			// comes back is not used.
			FilterItemInfo filterItemInfo = item.GetFilterItemInfo();

			int newFilterPreferenceNumber = 0;				
			// -1 goes in the position slot where Insert passes the caller's position.
			ret = WorkerImports.TN_AddFilterItem(workerId, -1, filterItemInfo, out newFilterPreferenceNumber, errorInfo);
			GC.KeepAlive(this);
			if(0 == ret)				
				throw ErrorHandler.HandleLibraryError(errorInfo);

			// Returns Count - 1, read after the add. With three filters before the call, Count
			// becomes 4 and the result is 3.
			return this.Count - 1;
		}

		//----------------------
		// bool Contains( Filter )
		//----------------------
		public virtual bool Contains(Filter item)
		{
			// The item is looked up by its settings on the native side. A failed lookup throws
			// instead of returning false, and only FILTER_NOT_IN_COLLECTION_INDEX counts as
			// absent.
			int ret = 0;							
			int filterItemIndex = -1;
			FilterItemInfo filterItemInfo = item.GetFilterItemInfo();

			ret = WorkerImports.TN_FindFilterItemIndex(workerId, filterItemInfo, out filterItemIndex);
			GC.KeepAlive(this);
			if(0 == ret)			
				throw ErrorHandler.HandleLibraryError("FindFilterItemIndex failed.");
		
			return filterItemIndex != Filter.FILTER_NOT_IN_COLLECTION_INDEX;
		}

		//-------------------------
		// int IndexOf( Filter )
		//-------------------------
		public virtual int IndexOf(Filter item)
		{
			// Uses the same native lookup as Contains but returns the raw index, which Contains
			// reads as absent when it is -1.
			int ret = 0;							
			int filterItemIndex = -1;
			FilterItemInfo filterItemInfo = item.GetFilterItemInfo();

			ret = WorkerImports.TN_FindFilterItemIndex(workerId, filterItemInfo, out filterItemIndex);
			GC.KeepAlive(this);
			if(0 == ret)			
				throw ErrorHandler.HandleLibraryError("FindFilterItemIndex failed.");
			
			return filterItemIndex;
		}

		//---------------------------
		// void Insert( int, Filter )
		//---------------------------
		public virtual void Insert(int collectionIndex, Filter item)
		{
			// Unlike Add, Insert returns nothing. The caller's position goes straight to the
			// native call, which checks it.
			if(m_FilterCollectionEnumerator.IsLocked())
				throw new InvalidOperationException("FilterCollectionEnumerator is Locked");

			int ret = 0;				
			ErrorInfo errorInfo = new ErrorInfo();							
			FilterItemInfo filterItemInfo = item.GetFilterItemInfo();

			int newFilterPreferenceNumber = 0;				
			ret = WorkerImports.TN_AddFilterItem(workerId, collectionIndex, filterItemInfo, out newFilterPreferenceNumber, errorInfo);
			GC.KeepAlive(this);
			if(0 == ret)				
				throw ErrorHandler.HandleLibraryError(errorInfo);
		}

		//-------------------------
		// void Remove( Filter )
		//-------------------------
		public virtual void Remove(Filter item)
		{
			// Removes the item matched by the filter's settings, not by position.
			if(m_FilterCollectionEnumerator.IsLocked())
				throw new InvalidOperationException("FilterCollectionEnumerator is Locked");

			int ret = 0;				
			ErrorInfo errorInfo = new ErrorInfo();
			FilterItemInfo filterItemInfo = item.GetFilterItemInfo();

			ret = WorkerImports.TN_RemoveFilterItem(workerId, filterItemInfo, errorInfo);
			GC.KeepAlive(this);
			if(0 == ret)
				throw ErrorHandler.HandleLibraryError(errorInfo);
		}

		//-------------------------
		// void RemoveAt( int )
		//-------------------------
		public virtual void RemoveAt(int collectionIndex)
		{
			if(m_FilterCollectionEnumerator.IsLocked())
				throw new InvalidOperationException("FilterCollectionEnumerator is Locked");

			int ret = 0;				
			ErrorInfo errorInfo = new ErrorInfo();	
			// Removes by position, and a failing call is turned into an exception from its error
			// number.
			ret = WorkerImports.TN_RemoveFilterItemByIndex(workerId, collectionIndex, errorInfo);
			GC.KeepAlive(this);
			if(0 == ret)
			{
				throw ErrorHandler.HandleLibraryError(errorInfo);
			}
		}

		//-------------------------
		// void Clear()
		//-------------------------
		public void Clear()
		{
			// One native call empties the whole list. Like the other mutators, Clear is refused
			// while the enumerator is locked.
			if(m_FilterCollectionEnumerator.IsLocked())
				throw new InvalidOperationException("FilterCollectionEnumerator is Locked");

			int ret = 0;				
			ErrorInfo errorInfo = new ErrorInfo();

			ret = WorkerImports.TN_ClearFilters(workerId);						
			GC.KeepAlive(this);
			if(0 == ret)
				throw ErrorHandler.HandleLibraryError(errorInfo);

			
		}

	}//end class FilterCollection : System.Collections.CollectionBase



	//***************************************************
	//                  Filter
	//***************************************************
	public class Filter
	{
		/// <summary>
		/// Contains compares the native lookup result against this value to decide that a filter is
		/// not in the list.
		/// </summary>
		internal const int FILTER_NOT_IN_COLLECTION_INDEX = -1;

		/// <summary>
		/// Every property reads and writes this record. While the filter is in its collection, the
		/// properties also sync it with the native side.
		/// </summary>
		private FilterItemInfo filterItemInfo;
		/// <summary>
		/// Every property access asks this collection whether the filter is present before deciding
		/// to go to the native side.
		/// </summary>
		private FilterCollection filterCollection;
		private int workerId = -1;

		internal Filter(int instanceId, FilterItemInfo filterItemInfo, FilterCollection filterCollection)
		{
			// Builds its own FilterItemInfo from the given one instead of keeping the caller's
			// instance.
			this.filterItemInfo = new FilterItemInfo(filterItemInfo);
			this.workerId = instanceId;
			this.filterCollection = filterCollection;
		}

		[EditorBrowsable(EditorBrowsableState.Never)] 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal void SetFromFilterItemInfo(FilterItemInfo filterItemInfo)
		{
			// Updates the local record only, without any native call.
			this.filterItemInfo.SetFromFilterItemInfo(filterItemInfo);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)] 
		internal FilterItemInfo GetFilterItemInfo()
		{
			//We don't want to pass a reference of the live instance down because then the library
			//might change values without it taking affect here in the object model. 
			return new FilterItemInfo(this.filterItemInfo);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void SetFromFilter(Filter filter)
		{
			// Takes another filter's settings into the local record without a native call, even
			// while this filter is in the collection.
			filterItemInfo.SetFromFilterItemInfo(filter.filterItemInfo);
		}

		//------------------------		
		// Property FilterType		
		//------------------------


		public FilterType Type
		{
			get
			{
				// While the filter is in the collection, the native type is fetched by filter name
				// and stored locally before being returned; otherwise the stored value is
				// returned. A read on a present filter therefore costs two native calls: the
				// Contains lookup and the fetch.
				if(this.filterCollection.Contains(this))
				{					
					FilterType filterType;
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_GetFilterType(this.workerId, filterItemInfo.FilterName, out filterType, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);

					filterItemInfo.eType = filterType;
				}
				return filterItemInfo.eType;
			}
			
			set
			{
				// The native side is updated first, by name, and the local record only afterwards,
				// so a native failure throws and leaves the local value unchanged. A filter
				// outside the collection only changes its local value, which goes to the native
				// side when it is passed to Add or Insert.
				if(this.filterCollection.Contains(this))
				{					
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_SetFilterType(this.workerId, filterItemInfo.FilterName, value, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
				}		

				filterItemInfo.eType = value;
			}
		}

		//------------------------		
		// Property FilterComparison		
		//------------------------

		public FilterComparison Comparison
		{
			get
			{
				// Follows the same read-through pattern as Type, keyed by the filter's stored
				// name.
				if(this.filterCollection.Contains(this))
				{					
					FilterComparison filterComparison;
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_GetFilterComparison(this.workerId, filterItemInfo.FilterName, out filterComparison, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);

					filterItemInfo.eComparison = filterComparison;
				}
				return filterItemInfo.eComparison;
			}
			
			set
			{
				// Writes to the native side before the local record, as the Type setter does.
				if(this.filterCollection.Contains(this))
				{									
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_SetFilterComparison(this.workerId, filterItemInfo.FilterName, value, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
				}		

				filterItemInfo.eComparison = value;
			}
		}

		//------------------------		
		// Property FileDate		
		//------------------------
		public System.DateTime FileDate
		{
			get
			{
				if(this.filterCollection.Contains(this))
				{					
					// The native date arrives as a SystemTime and is stored into the local
					// FileDate, which then gives the DateTime returned.
					SystemTime systemTime = new SystemTime();
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_GetFilterDate(this.workerId, filterItemInfo.FilterName, systemTime, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);

					filterItemInfo.FileDate.SetFromSystemTime(systemTime);
				}
				return filterItemInfo.FileDate.GetDateTime();
			}
			
			set
			{
				if(this.filterCollection.Contains(this))
				{									
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					// The DateTime is turned into a SystemTime for the native call, while the
					// local record takes the DateTime directly.
					SystemTime st = new SystemTime(value);

					ret = WorkerImports.TN_SetFilterDate(this.workerId, filterItemInfo.FilterName, st, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
				}		

				filterItemInfo.FileDate.SetFromDateTime(value);
			}
		}

		//------------------------		
		// Property FileSize		
		//------------------------
		public int FileSize
		{
			get
			{
				// Same pattern as Type: the native size is fetched by name and cached before it is
				// returned.
				if(this.filterCollection.Contains(this))
				{					
					int fileSize = 0;
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_GetFilterSize(this.workerId, filterItemInfo.FilterName, out fileSize, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);

					filterItemInfo.FileSize = fileSize;
				}
				return filterItemInfo.FileSize;
			}
			
			set
			{
				// The native size is set before the local record, so a failure keeps the old local
				// size.
				if(this.filterCollection.Contains(this))
				{									
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_SetFilterSize(this.workerId, filterItemInfo.FilterName, value, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
				}		

				filterItemInfo.FileSize = value;
			}
		}

		//------------------------		
		// Property FilenamePattern		
		//------------------------
		public string FilenamePattern
		{
			get
			{
				if(this.filterCollection.Contains(this))
				{					
					int ret = 0;	
					// The same 2084 is used as the builder's capacity and as the size argument, so
					// change both together.
					StringBuilder filenamePattern = new StringBuilder(2084);
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_GetFilterFilenamePattern(this.workerId, filterItemInfo.FilterName, filenamePattern, 2084, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
					
					// The fetched pattern replaces the stored one before it is returned.
					filterItemInfo.FilenamePattern = filenamePattern.ToString();
				}
				return filterItemInfo.FilenamePattern;
			}
			
			set
			{
				if(this.filterCollection.Contains(this))
				{					
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					// Sends the new pattern keyed by the current name, then stores it locally once
					// the call succeeds.
					ret = WorkerImports.TN_SetFilterFilenamePattern(this.workerId, filterItemInfo.FilterName, value, errorInfo);										
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);

				}		

				filterItemInfo.FilenamePattern = value;
			}
		}

		//------------------------		
		// Property FilterName		
		//------------------------		
		public string FilterName
		{
			get
			{
				// A native fetch happens only when the filter is in the collection and its stored
				// name is empty; a non-empty name is returned as it is. The other properties all
				// send this stored name as their native key.
				if(this.filterCollection.Contains(this) && filterItemInfo.FilterName.Length == 0)
				{									
					int ret = 0;	
					int filterIndex = -1;
					
					// The position is found from the settings, since there is no name yet to look
					// the item up by.
					ret = WorkerImports.TN_FindFilterItemIndex(this.workerId, filterItemInfo, out filterIndex);
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError("FindFilterItemIndex failed");

					// An index of -1 means not found, and the stored empty name is then returned.
					if(filterIndex > -1)
					{
						StringBuilder filterName = new StringBuilder(260);
						ErrorInfo errorInfo = new ErrorInfo();
					
						// Capacity and size argument are both 260, so keep them equal.
						ret = WorkerImports.TN_GetFilterName(this.workerId, filterIndex, filterName, 260, errorInfo);					
						GC.KeepAlive(this);
						if(0 == ret)
							throw ErrorHandler.HandleLibraryError(errorInfo);					

						filterItemInfo.FilterName = filterName.ToString();
					}
				}
				return filterItemInfo.FilterName;
			}
			
			set
			{
				if(this.filterCollection.Contains(this))
				{									
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					// The stored old name identifies the item on the native side and value is the
					// new name. The local name changes only after this call succeeds, so a failed
					// rename leaves the old key in place.
					ret = WorkerImports.TN_SetFilterName(this.workerId, filterItemInfo.FilterName, value, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
				}		

				filterItemInfo.FilterName = value;
			}
		}

		//------------------------		
		// Property Enabled		
		//------------------------
		public bool Enabled
		{
			get
			{
				// Boolean settings are stored as ints in the record. The getter returns true for
				// any non-zero value.
				if(this.filterCollection.Contains(this))
				{					
					int bEnabled = 0;
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_GetFilterEnabled(this.workerId, filterItemInfo.FilterName, out bEnabled, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);

					filterItemInfo.bEnabled = bEnabled;
				}
				return filterItemInfo.bEnabled != 0;
			}
			
			set
			{
				// The setter writes 1 or 0, both to the native side and to the local record.
				if(this.filterCollection.Contains(this))
				{									
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_SetFilterEnabled(this.workerId, filterItemInfo.FilterName, value ? 1 : 0, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
				}		

				filterItemInfo.bEnabled = value ? 1 : 0;
			}
		}

		//------------------------		
		// Property MatchAppliesToDirectory		
		//------------------------
		public bool MatchAppliesToDirectory
		{
			get
			{
				// The int flag is fetched by name and cached, and any non-zero value counts as
				// true.
				if(this.filterCollection.Contains(this))
				{					
					int bMatchAppliesToDirectory = 0;
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_GetFilterMatchAppliesToDirectory(this.workerId, filterItemInfo.FilterName, out bMatchAppliesToDirectory, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);

					filterItemInfo.bMatchAppliesToDirectory = bMatchAppliesToDirectory;
				}
				return filterItemInfo.bMatchAppliesToDirectory != 0;
			}
			
			set
			{
				// Native first, then local, as with Enabled; a failure throws before the local
				// flag changes.
				if(this.filterCollection.Contains(this))
				{									
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_SetFilterMatchAppliesToDirectory(this.workerId, filterItemInfo.FilterName, value ? 1 : 0, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
				}		

				filterItemInfo.bMatchAppliesToDirectory = value ? 1 : 0;
			}
		}


		//------------------------		
		// Property CaseSensitive		
		//------------------------
		public bool CaseSensitive
		{
			get
			{
				// Uses the same int-flag read-through as Enabled.
				if(this.filterCollection.Contains(this))
				{					
					int bCaseSensitive = 0;
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_GetFilterCaseSensitive(this.workerId, filterItemInfo.FilterName, out bCaseSensitive, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);

					filterItemInfo.bCaseSensitive = bCaseSensitive;
				}
				return filterItemInfo.bCaseSensitive != 0;
			}
			
			set
			{
				// Writes 1 or 0 to the native side by name, then to the local record.
				if(this.filterCollection.Contains(this))
				{									
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_SetFilterCaseSensitive(this.workerId, filterItemInfo.FilterName, value ? 1 : 0, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
				}		

				filterItemInfo.bCaseSensitive = value ? 1 : 0;
			}
		}

		//------------------------		
		// Property IncludeParentDirectory		
		//------------------------
		public bool IncludeParentDirectory
		{
			get
			{
				// Uses the same int-flag read-through as Enabled.
				if(this.filterCollection.Contains(this))
				{					
					int bIncludeParentDirectory = 0;
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_GetFilterIncludeParentDirectory(this.workerId, filterItemInfo.FilterName, out bIncludeParentDirectory, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);

					filterItemInfo.bIncludeParentDirectory = bIncludeParentDirectory;
				}
				return filterItemInfo.bIncludeParentDirectory != 0;
			}
			
			set
			{
				// Native first, then local, so a native failure leaves the cached flag unchanged.
				if(this.filterCollection.Contains(this))
				{									
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_SetFilterIncludeParentDirectory(this.workerId, filterItemInfo.FilterName, value ? 1 : 0, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
				}		

				filterItemInfo.bIncludeParentDirectory = value ? 1 : 0;
			}
		}


		//------------------------		
		// Property IncludeSubDirectory		
		//------------------------
		public bool IncludeSubDirectory
		{
			get
			{
				// Uses the same int-flag read-through as Enabled.
				if(this.filterCollection.Contains(this))
				{					
					int bIncludeSubDirectory = 0;
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_GetFilterIncludeSubDirectory(this.workerId, filterItemInfo.FilterName, out bIncludeSubDirectory, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);

					filterItemInfo.bIncludeSubDirectory = bIncludeSubDirectory;
				}
				return filterItemInfo.bIncludeSubDirectory != 0;
			}
			
			set
			{
				// Writes 1 or 0 to the native side by name, then to the local record.
				if(this.filterCollection.Contains(this))
				{									
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_SetFilterIncludeSubDirectory(this.workerId, filterItemInfo.FilterName, value ? 1 : 0, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
				}		

				filterItemInfo.bIncludeSubDirectory = value ? 1 : 0;
			}
		}

		//------------------------		
		// Property IncludeHidden		
		//------------------------
		public bool IncludeHidden
		{
			get
			{
				// Uses the same int-flag read-through as Enabled.
				if(this.filterCollection.Contains(this))
				{					
					int bIncludeHidden = 0;
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_GetFilterIncludeHidden(this.workerId, filterItemInfo.FilterName, out bIncludeHidden, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);

					filterItemInfo.bIncludeHidden = bIncludeHidden;
				}
				return filterItemInfo.bIncludeHidden != 0;
			}
			
			set
			{
				// Native first, then local, so a native failure leaves the cached flag unchanged.
				if(this.filterCollection.Contains(this))
				{									
					int ret = 0;	
					ErrorInfo errorInfo = new ErrorInfo();
					
					ret = WorkerImports.TN_SetFilterIncludeHidden(this.workerId, filterItemInfo.FilterName, value ? 1 : 0, errorInfo);					
					GC.KeepAlive(this);
					if(0 == ret)
						throw ErrorHandler.HandleLibraryError(errorInfo);
				}		

				filterItemInfo.bIncludeHidden = value ? 1 : 0;
			}
		}
	}//end public class Filter


	/// <summary>
	/// Turns native error numbers into .NET exceptions. Both shorthand overloads build an ErrorInfo
	/// and pass it to the main overload.
	/// </summary>
	internal class ErrorHandler
	{
		/// <summary>
		/// The constructor is private, so only the static members are used.
		/// </summary>
		private ErrorHandler()
		{			
		}

		//********************************************************************
		//				public static  Exception HandleLibraryError
		//********************************************************************	
				
		public static Exception HandleLibraryError( ErrorInfo errorInfo )
		{
			// The exception is returned, not thrown, so every caller writes throw
			// HandleLibraryError(...).
			Exception e = null;

			// Known numbers map to standard exception types carrying the native message.
			// ILLEGAL_OPERATION and LICENSE_NOT_SET both become InvalidOperationException,
			// ITEM_OUT_OF_RANGE becomes ArgumentOutOfRangeException, FILE becomes IOException,
			// SYSTEM becomes SystemException and INVALID_PARAMETER becomes ArgumentException.
			switch(errorInfo.Number)
			{
				//These are complied into .NET Exceptions when possible
				case InternalConstants.TN_ERROR_ILLEGAL_OPERATION:			
					e = new InvalidOperationException( errorInfo.Message );
					break;

				case InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE:			
					e = new ArgumentOutOfRangeException( errorInfo.Message );
					break;

				case InternalConstants.TN_ERROR_FILE:			
					e = new System.IO.IOException( errorInfo.Message );
					break;

				case InternalConstants.TN_ERROR_SYSTEM:			
					e = new SystemException( errorInfo.Message );
					break;

				case InternalConstants.TN_ERROR_INVALID_PARAMETER:			
					e = new ArgumentException( errorInfo.Message );
					break;

				case InternalConstants.TN_ERROR_LICENSE_NOT_SET:
					e = new InvalidOperationException( errorInfo.Message );
					break;
                
				// Any other number, including 16999 from the string overload, becomes a
				// ThumbnailXpressException built from the whole ErrorInfo.
				default:		
					e = new ThumbnailXpressException( errorInfo );
					break;
			}
			
			//Safety net in case an error is not mapped to an Exception above.
			if(null == e)
			{
				e = new ThumbnailXpressException("Unknown Exception");
			}

			return e;	
		}
		
		/// <summary>
		/// Used where the native call gives no ErrorInfo. The fixed number 16999 matches no case,
		/// so the message ends up in a ThumbnailXpressException.
		/// </summary>
		public static Exception HandleLibraryError(String msg)
		{
			ErrorInfo eInfo = new ErrorInfo();
			eInfo.Message = msg;
			eInfo.Number = 16999;
			return HandleLibraryError(eInfo);
		}

		/// <summary>
		/// Lets the caller pick the number, so a known code such as 16005 (TN_ERROR_FILE) yields an
		/// IOException.
		/// </summary>
		public static Exception HandleLibraryError(int number, String msg)
		{
			ErrorInfo eInfo = new ErrorInfo();
			eInfo.Message = msg;
			eInfo.Number = number;
			return HandleLibraryError(eInfo);  
		}
	}//end class ErrorHandler
}//end DorreVik.WinForms.ThumbnailXpress1
