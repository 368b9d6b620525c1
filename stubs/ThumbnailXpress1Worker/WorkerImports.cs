// Stand-in for the ThumbnailXpress 1 worker (DorreVik.Common.ThumbnailXpress1.1.0.47.0.ssm) and for the file of its
// P/Invoke declarations, which are both missing: a managed class with the TN_* members the control's files call,
// compiled into DorreVik.WinForms.ThumbnailXpress1. Like the worker, every TN_* call returns non-zero on success and
// fills the ErrorInfo it is handed on failure (UnlockControl: 0 on success). It keeps per control instance the item
// list, the selection, the directory filters and the thumbnail cache; it makes the thumbnails with System.Drawing.
// It holds no license: every unlock call is refused, the serial numbers read "none", and it works as the unlicensed
// worker in the evaluation mode that is set.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace DorreVik.WinForms.ThumbnailXpress1
{
	internal class WorkerImports
	{
		internal delegate void ItemCompleteProc(int workerId, ItemCompleteEventInfo itemCompleteInfo);
		internal delegate void ErrorEventProc(int workerId, ErrorEventInfo errorEventInfo);
		internal delegate void ListChangedProc(int workerId);

		/// <summary>The largest width and height of a thumbnail.</summary>
		internal const int TN_THUMBNAIL_SIZE = 96;

		private const string CACHE_SIGNATURE = "TNCACHE1";

		private static Hashtable instances = new Hashtable();
		private static int lastInstanceId = 0;
		private static int lastItemId = 0;

		private WorkerImports()
		{
		}

		//------------------------------------------------------------------
		// The state of one worker instance (one control)
		//------------------------------------------------------------------
		private class ItemRecord
		{
			internal ItemInfo Info = new ItemInfo();
			internal string CacheKey = null;
			internal IntPtr Hdib = IntPtr.Zero;
		}

		private class CacheEntry
		{
			internal string Key;
			internal Bitmap Thumbnail;
			internal byte[] Png;
			internal int PageCount;
			internal string Descriptor;
		}

		private class Instance
		{
			internal ArrayList Items = new ArrayList();
			internal ArrayList SelectedIds = new ArrayList();
			internal ArrayList Filters = new ArrayList();
			internal int FilterNumber = 0;
			internal ItemCompleteProc ItemComplete = null;
			internal ErrorEventProc Error = null;
			internal ListChangedProc ListChanged = null;
			internal Hashtable Memory = new Hashtable();
			internal ArrayList MemoryOrder = new ArrayList();
			internal string CacheFile = "";
			internal int CacheMemoryLimit = 16384;
			internal int CacheDiskLimit = 65536;
			internal int EvalMode = 0;
			internal int IXEdition = (int)IXLicenseEdition.Standard;
			internal string PDFWorkerDLL = "";
			internal IntPtr LooseHdib = IntPtr.Zero;
		}

		private static int Fail(ErrorInfo errorInfo, int number, string message)
		{
			if (null != errorInfo)
			{
				errorInfo.Number = number;
				errorInfo.Message = message;
			}
			return 0;
		}

		private static Instance Get(int workerId)
		{
			lock (instances)
			{
				return (Instance)instances[workerId];
			}
		}

		private static void Changed(int workerId, Instance inst)
		{
			if (null != inst.ListChanged)
				inst.ListChanged(workerId);
		}

		//------------------------------------------------------------------
		// Loading and instances
		//------------------------------------------------------------------

		/// <summary>The worker is managed code of this assembly: there is no library to extract and load.</summary>
		internal static void LoadWorkerDllFromResource()
		{
		}

		internal static void UnloadWorkerDll()
		{
		}

		internal static int TN_CreateInstance(out int workerId, ErrorInfo errorInfo)
		{
			lock (instances)
			{
				workerId = ++lastInstanceId;
				instances[workerId] = new Instance();
			}
			return 1;
		}

		internal static int TN_DestroyInstance(int workerId)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return 0;

			foreach (ItemRecord record in inst.Items)
				FreeHdib(ref record.Hdib);
			FreeHdib(ref inst.LooseHdib);
			foreach (CacheEntry entry in inst.Memory.Values)
				entry.Thumbnail.Dispose();
			lock (instances)
			{
				instances.Remove(workerId);
			}
			return 1;
		}

		internal static int TN_SetNotify(int workerId, ItemCompleteProc itemComplete, ErrorEventProc error, ListChangedProc listChanged)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return 0;

			inst.ItemComplete = itemComplete;
			inst.Error = error;
			inst.ListChanged = listChanged;
			return 1;
		}

		//------------------------------------------------------------------
		// Licensing: nothing unlocks this worker
		//------------------------------------------------------------------
		internal static int UnlockControl(int code1, int code2, int code3, int code4)
		{
			return InternalConstants.TN_ERROR_LICENSE_NOT_SET;
		}

		internal static int TN_SetWebLicense(int workerId, string webUnlockKey)
		{
			return 0;
		}

		internal static int TN_SetRuntimeLicense(int workerId, int code1, int code2, int code3, int code4)
		{
			return 0;
		}

		internal static int TN_SetIXLicenseCodes(int workerId, int code1, int code2, int code3, int code4)
		{
			return 0;
		}

		internal static int TN_SetIXAddonLicense(int workerId, string addOnLicense)
		{
			return 0;
		}

		internal static int TN_SetPDFLicenseCodes(int workerId, int code1, int code2, int code3, int code4)
		{
			return 0;
		}

		internal static int TN_GetEvalMode(int workerId, out int evalMode)
		{
			Instance inst = Get(workerId);
			evalMode = null == inst ? 0 : inst.EvalMode;
			return null == inst ? 0 : 1;
		}

		internal static int TN_SetEvalMode(int workerId, int evalMode)
		{
			Instance inst = Get(workerId);
			if (null == inst || evalMode < 0 || evalMode > 1)
				return 0;

			inst.EvalMode = evalMode;
			return 1;
		}

		internal static int TN_GetIXEdition(int workerId, out int edition)
		{
			Instance inst = Get(workerId);
			edition = null == inst ? 0 : inst.IXEdition;
			return null == inst ? 0 : 1;
		}

		internal static int TN_SetIXEdition(int workerId, int edition)
		{
			Instance inst = Get(workerId);
			if (null == inst || !Enum.IsDefined(typeof(IXLicenseEdition), edition))
				return 0;

			inst.IXEdition = edition;
			return 1;
		}

		/// <summary>The serial number of ThumbnailXpress: "none", it is not licensed.</summary>
		internal static int TN_GetErrorString(int workerId, StringBuilder serialNumber, int size)
		{
			return GetSerialNumber(workerId, serialNumber);
		}

		/// <summary>The serial number of ImagXpress: "none", it is not licensed.</summary>
		internal static int TN_GetIXErrorStringDetail(int workerId, StringBuilder serialNumber, int size)
		{
			return GetSerialNumber(workerId, serialNumber);
		}

		/// <summary>The serial number of PdfXpress: "none", it is not licensed.</summary>
		internal static int TN_GetPDFXErrorString(int workerId, StringBuilder serialNumber, int size)
		{
			return GetSerialNumber(workerId, serialNumber);
		}

		private static int GetSerialNumber(int workerId, StringBuilder serialNumber)
		{
			if (null == Get(workerId))
				return 0;

			serialNumber.Append("none");
			return 1;
		}

		internal static int TN_SetPDFWorkerDLL(int workerId, string path, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (!File.Exists(path))
				return Fail(errorInfo, InternalConstants.TN_ERROR_PDFXPRESS, "PdfXpress worker not found: " + path);

			inst.PDFWorkerDLL = path;
			return 1;
		}

		//------------------------------------------------------------------
		// Items
		//------------------------------------------------------------------
		private static int IndexOfId(Instance inst, int id)
		{
			for (int i = 0; i < inst.Items.Count; i++)
			{
				if (((ItemRecord)inst.Items[i]).Info.ID == id)
					return i;
			}
			return -1;
		}

		/// <summary>The record of the item with the id; for an item that is in no collection (id 0), a record
		/// made from its values.</summary>
		private static ItemRecord FindItem(Instance inst, int id, ItemInfo itemInfo, ErrorInfo errorInfo)
		{
			if (null == inst)
			{
				Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
				return null;
			}
			if (ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID == id && null != itemInfo)
			{
				ItemRecord loose = new ItemRecord();
				loose.Info.SetFromItemInfo(itemInfo);
				Validate(inst, loose);
				return loose;
			}

			int index = IndexOfId(inst, id);
			if (-1 == index)
			{
				Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "No item with the id " + id + ".");
				return null;
			}
			return (ItemRecord)inst.Items[index];
		}

		internal static int TN_GetItemCount(int workerId, out int count)
		{
			Instance inst = Get(workerId);
			count = null == inst ? 0 : inst.Items.Count;
			return null == inst ? 0 : 1;
		}

		internal static int TN_GetItem(int workerId, int index, ItemInfo itemInfo, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (index < 0 || index >= inst.Items.Count)
				return Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Item index out of range.");

			itemInfo.SetFromItemInfo(((ItemRecord)inst.Items[index]).Info);
			return 1;
		}

		internal static int TN_GetItemIndex(int workerId, ItemInfo itemInfo, out int index, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			index = null == inst ? -1 : IndexOfId(inst, itemInfo.ID);
			return null == inst ? Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.") : 1;
		}

		/// <summary>
		/// Adds an item for the file and page of itemInfo at index (-1: at the end), makes its thumbnail and
		/// raises ItemComplete, or Error when the file cannot be shown; itemInfo receives the new item.
		/// </summary>
		internal static int TN_AddItem(int workerId, int index, ItemInfo itemInfo, out int newIndex, ErrorInfo errorInfo)
		{
			newIndex = -1;
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (index < -1 || index > inst.Items.Count)
				return Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Item index out of range.");
			if (null == itemInfo.Filename || 0 == itemInfo.Filename.Length)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "The item has no filename.");

			ItemRecord record = new ItemRecord();
			record.Info.Filename = Path.GetFullPath(itemInfo.Filename);
			record.Info.PageNum = itemInfo.PageNum < 1 ? 1 : itemInfo.PageNum;
			record.Info.Descriptor = itemInfo.Descriptor;
			record.Info.Type = itemInfo.Type;
			newIndex = AddRecord(workerId, inst, index, record);
			itemInfo.SetFromItemInfo(record.Info);
			return 1;
		}

		private static int AddRecord(int workerId, Instance inst, int index, ItemRecord record)
		{
			lock (instances)
			{
				record.Info.ID = ++lastItemId;
			}
			if (-1 == index)
				index = inst.Items.Count;
			inst.Items.Insert(index, record);
			Validate(inst, record);
			Changed(workerId, inst);

			if (0 != record.Info.ErrorNumber)
			{
				if (null != inst.Error)
				{
					ErrorEventInfo errorEventInfo = new ErrorEventInfo();
					errorEventInfo.ItemIndex = index;
					errorEventInfo.Number = record.Info.ErrorNumber;
					errorEventInfo.Message = record.Info.ErrorDescription;
					inst.Error(workerId, errorEventInfo);
				}
			}
			else if (null != inst.ItemComplete)
			{
				ItemCompleteEventInfo itemCompleteInfo = new ItemCompleteEventInfo();
				itemCompleteInfo.ItemIndex = index;
				inst.ItemComplete(workerId, itemCompleteInfo);
			}
			return index;
		}

		/// <summary>
		/// Adds the entries of a directory that pass the enabled filters, in this order: the parent directory, the
		/// subdirectories, the files (each by name). Rules: a file is listed when it passes every enabled filter
		/// (hidden files only when a filter includes hidden ones); directories are listed only when a filter includes
		/// the parent or the subdirectories, and a filter tests a directory only when its match applies to
		/// directories. Without enabled filters every file that is not hidden is listed.
		/// </summary>
		internal static int TN_AddDirectoryItems(int workerId, string directory, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (!Directory.Exists(directory))
				return Fail(errorInfo, InternalConstants.TN_ERROR_FILE, "Directory not found: " + directory);

			DirectoryInfo dir = new DirectoryInfo(Path.GetFullPath(directory));
			ArrayList filters = new ArrayList();
			bool includeParent = false, includeSub = false, includeHidden = false;
			foreach (FilterItemInfo filter in inst.Filters)
			{
				if (0 == filter.bEnabled)
					continue;
				filters.Add(filter);
				includeParent |= 0 != filter.bIncludeParentDirectory;
				includeSub |= 0 != filter.bIncludeSubDirectory;
				includeHidden |= 0 != filter.bIncludeHidden;
			}

			ArrayList entries = new ArrayList();
			try
			{
				if (includeSub)
					entries.AddRange(dir.GetDirectories());
				entries.AddRange(dir.GetFiles());
			}
			catch (Exception e)
			{
				return Fail(errorInfo, InternalConstants.TN_ERROR_FILE, e.Message);
			}

			if (includeParent && null != dir.Parent)
				AddEntry(workerId, inst, dir.Parent.FullName, ThumbnailType.ParentDirectory);
			foreach (FileSystemInfo entry in SortByName(entries, true))
			{
				if (Passes(entry, filters, includeHidden))
					AddEntry(workerId, inst, entry.FullName, ThumbnailType.SubDirectory);
			}
			foreach (FileSystemInfo entry in SortByName(entries, false))
			{
				if (Passes(entry, filters, includeHidden))
					AddEntry(workerId, inst, entry.FullName, ThumbnailType.Unknown);
			}
			return 1;
		}

		private static ArrayList SortByName(ArrayList entries, bool directories)
		{
			SortedList sorted = new SortedList(StringComparer.Ordinal);
			foreach (FileSystemInfo entry in entries)
			{
				if ((entry is DirectoryInfo) == directories)
					sorted[entry.Name] = entry;
			}
			return new ArrayList(sorted.Values);
		}

		private static void AddEntry(int workerId, Instance inst, string path, ThumbnailType type)
		{
			ItemRecord record = new ItemRecord();
			record.Info.Filename = path;
			record.Info.PageNum = 1;
			record.Info.Type = type;
			AddRecord(workerId, inst, -1, record);
		}

		private static bool Passes(FileSystemInfo entry, ArrayList filters, bool includeHidden)
		{
			bool isDirectory = entry is DirectoryInfo;
			if (!includeHidden && (0 != (entry.Attributes & FileAttributes.Hidden) || entry.Name.StartsWith(".")))
				return false;

			foreach (FilterItemInfo filter in filters)
			{
				if (isDirectory && 0 == filter.bMatchAppliesToDirectory)
					continue;

				int order;
				switch (filter.eType)
				{
					case FilterType.FileDate:
						order = entry.LastWriteTime.CompareTo(filter.FileDate.GetDateTime());
						break;
					case FilterType.FileSize:
						order = isDirectory ? 0 : ((FileInfo)entry).Length.CompareTo((long)filter.FileSize);
						break;
					default:
						order = MatchesPattern(entry.Name, filter.FilenamePattern, 0 != filter.bCaseSensitive) ? 0 : 1;
						break;
				}
				if (!Compare(order, filter.eComparison))
					return false;
			}
			return true;
		}

		private static bool MatchesPattern(string name, string patterns, bool caseSensitive)
		{
			foreach (string pattern in patterns.Split(';'))
			{
				string expression = "^" + Regex.Escape(pattern.Trim()).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
				if (Regex.IsMatch(name, expression, caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase))
					return true;
			}
			return false;
		}

		private static bool Compare(int order, FilterComparison comparison)
		{
			switch (comparison)
			{
				case FilterComparison.LessThan:				return order < 0;
				case FilterComparison.LessThanOrEqual:		return order <= 0;
				case FilterComparison.GreaterThanOrEqual:	return order >= 0;
				case FilterComparison.GreaterThan:			return order > 0;
				case FilterComparison.NotEqual:				return order != 0;
				default:									return order == 0;
			}
		}

		internal static int TN_RemoveItemByIndex(int workerId, int index, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (index < 0 || index >= inst.Items.Count)
				return Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Item index out of range.");

			ItemRecord record = (ItemRecord)inst.Items[index];
			FreeHdib(ref record.Hdib);
			inst.Items.RemoveAt(index);
			inst.SelectedIds.Remove(record.Info.ID);
			Changed(workerId, inst);
			return 1;
		}

		internal static int TN_RemoveItemByUniqueID(int workerId, int id, out int index, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			index = null == inst ? -1 : IndexOfId(inst, id);
			if (-1 == index)
				return Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "No item with the id " + id + ".");

			return TN_RemoveItemByIndex(workerId, index, errorInfo);
		}

		internal static int TN_ClearItems(int workerId)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return 0;

			foreach (ItemRecord record in inst.Items)
				FreeHdib(ref record.Hdib);
			inst.Items.Clear();
			inst.SelectedIds.Clear();
			Changed(workerId, inst);
			return 1;
		}

		// the enumerators keep their collections from changing while they are locked
		internal static int TN_EnumeratorLockItemList(int workerId)
		{
			return null == Get(workerId) ? 0 : 1;
		}

		internal static int TN_EnumeratorUnlockItemList(int workerId)
		{
			return null == Get(workerId) ? 0 : 1;
		}

		internal static int TN_EnumeratorLockSelectedItemList(int workerId)
		{
			return null == Get(workerId) ? 0 : 1;
		}

		internal static int TN_EnumeratorUnlockSelectedItemList(int workerId)
		{
			return null == Get(workerId) ? 0 : 1;
		}

		internal static int TN_EnumeratorLockFilterList(int workerId)
		{
			return null == Get(workerId) ? 0 : 1;
		}

		internal static int TN_EnumeratorUnlockFilterList(int workerId)
		{
			return null == Get(workerId) ? 0 : 1;
		}

		//------------------------------------------------------------------
		// Item values
		//------------------------------------------------------------------
		internal static int TN_GetItemHDib(int workerId, int id, ItemInfo itemInfo, out IntPtr hDib, ErrorInfo errorInfo)
		{
			hDib = IntPtr.Zero;
			Instance inst = Get(workerId);
			ItemRecord record = FindItem(inst, id, itemInfo, errorInfo);
			if (null == record)
				return 0;

			Bitmap thumbnail = GetThumbnail(inst, record);
			if (null == thumbnail)
				return Fail(errorInfo, record.Info.ErrorNumber, record.Info.ErrorDescription);

			// the worker owns the DIB: it is freed with the item, or by the next call for a loose item
			if (record.Info.ID == ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID)
			{
				FreeHdib(ref inst.LooseHdib);
				inst.LooseHdib = MakeDib(thumbnail);
				hDib = inst.LooseHdib;
			}
			else
			{
				FreeHdib(ref record.Hdib);
				record.Hdib = MakeDib(thumbnail);
				hDib = record.Hdib;
			}
			return 1;
		}

		/// <summary>The thumbnail of an item, owned by the worker (for drawing it).</summary>
		internal static int TN_GetItemThumbnail(int workerId, int id, out Bitmap thumbnail, ErrorInfo errorInfo)
		{
			thumbnail = null;
			Instance inst = Get(workerId);
			ItemRecord record = FindItem(inst, id, null, errorInfo);
			if (null == record)
				return 0;

			thumbnail = GetThumbnail(inst, record);
			return null == thumbnail ? Fail(errorInfo, record.Info.ErrorNumber, record.Info.ErrorDescription) : 1;
		}

		internal static int TN_GetItemDescriptor(int workerId, int id, StringBuilder descriptor, int size, ErrorInfo errorInfo)
		{
			ItemRecord record = FindItem(Get(workerId), id, null, errorInfo);
			if (null == record)
				return 0;

			descriptor.Append(record.Info.Descriptor);
			return 1;
		}

		internal static int TN_SetItemDescriptor(int workerId, int id, string descriptor, ErrorInfo errorInfo)
		{
			ItemRecord record = FindItem(Get(workerId), id, null, errorInfo);
			if (null == record)
				return 0;

			record.Info.Descriptor = descriptor;
			return 1;
		}

		internal static int TN_GetItemFilename(int workerId, int id, StringBuilder filename, int size, ErrorInfo errorInfo)
		{
			ItemRecord record = FindItem(Get(workerId), id, null, errorInfo);
			if (null == record)
				return 0;

			filename.Append(record.Info.Filename);
			return 1;
		}

		internal static int TN_SetItemFilename(int workerId, int id, string filename, ItemInfo itemInfo, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			ItemRecord record = FindItem(inst, id, null, errorInfo);
			if (null == record)
				return 0;

			record.Info.Filename = Path.GetFullPath(filename);
			record.Info.Descriptor = "";
			return Revalidate(workerId, inst, record, itemInfo);
		}

		internal static int TN_GetItemPage(int workerId, int id, out int page, ErrorInfo errorInfo)
		{
			ItemRecord record = FindItem(Get(workerId), id, null, errorInfo);
			page = null == record ? -1 : record.Info.PageNum;
			return null == record ? 0 : 1;
		}

		internal static int TN_SetItemPage(int workerId, int id, int page, ItemInfo itemInfo, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			ItemRecord record = FindItem(inst, id, null, errorInfo);
			if (null == record)
				return 0;
			if (record.Info.PageCount > 0 && (page < 1 || page > record.Info.PageCount))
				return Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Page " + page + " is not in the file.");

			record.Info.PageNum = page;
			return Revalidate(workerId, inst, record, itemInfo);
		}

		private static int Revalidate(int workerId, Instance inst, ItemRecord record, ItemInfo itemInfo)
		{
			record.Info.Type = ThumbnailType.Unknown;
			record.Info.Status = ThumbnailStatus.NotValidated;
			FreeHdib(ref record.Hdib);
			Validate(inst, record);
			itemInfo.SetFromItemInfo(record.Info);
			Changed(workerId, inst);
			return 1;
		}

		internal static int TN_GetItemPageCount(int workerId, int id, ItemInfo itemInfo, ErrorInfo errorInfo)
		{
			ItemRecord record = FindItem(Get(workerId), id, itemInfo, errorInfo);
			if (null == record)
				return 0;
			if (0 != record.Info.ErrorNumber)
				return Fail(errorInfo, record.Info.ErrorNumber, record.Info.ErrorDescription);

			itemInfo.PageCount = record.Info.PageCount;
			return 1;
		}

		internal static int TN_GetItemStatus(int workerId, int id, out ThumbnailStatus status, ErrorInfo errorInfo)
		{
			ItemRecord record = FindItem(Get(workerId), id, null, errorInfo);
			status = null == record ? ThumbnailStatus.NotValidated : record.Info.Status;
			return null == record ? 0 : 1;
		}

		internal static int TN_GetItemType(int workerId, int id, ItemInfo itemInfo, ErrorInfo errorInfo)
		{
			ItemRecord record = FindItem(Get(workerId), id, itemInfo, errorInfo);
			if (null == record)
				return 0;

			itemInfo.Type = record.Info.Type;
			itemInfo.Status = record.Info.Status;
			return 1;
		}

		//------------------------------------------------------------------
		// Thumbnails and their cache
		//------------------------------------------------------------------

		/// <summary>
		/// Reads type, status, page count and descriptor of an item, from the cache or the file, and keeps its
		/// thumbnail in the memory cache; a file that is no image or cannot be read sets the item's error.
		/// </summary>
		private static void Validate(Instance inst, ItemRecord record)
		{
			ItemInfo info = record.Info;
			info.ErrorNumber = 0;
			info.ErrorDescription = "";
			if (ThumbnailType.ParentDirectory == info.Type || ThumbnailType.SubDirectory == info.Type || Directory.Exists(info.Filename))
			{
				if (ThumbnailType.ParentDirectory != info.Type)
					info.Type = ThumbnailType.SubDirectory;
				info.Status = ThumbnailStatus.Loaded;
				info.PageCount = 0;
				return;
			}

			CacheEntry entry = null;
			try
			{
				FileInfo file = new FileInfo(info.Filename);
				record.CacheKey = file.FullName + "|" + info.PageNum + "|" + file.LastWriteTimeUtc.Ticks + "|" + file.Length;
				entry = FindCached(inst, record.CacheKey);
				if (null == entry)
					entry = MakeThumbnail(inst, record.CacheKey, File.ReadAllBytes(file.FullName), info.PageNum);
			}
			catch (IOException e)
			{
				SetError(info, ThumbnailStatus.UnableToRead, InternalConstants.TN_ERROR_FILE, "Cannot read " + info.Filename + ": " + e.Message);
				return;
			}
			catch (UnauthorizedAccessException e)
			{
				SetError(info, ThumbnailStatus.UnableToRead, InternalConstants.TN_ERROR_FILE, "Cannot read " + info.Filename + ": " + e.Message);
				return;
			}
			catch (ArgumentOutOfRangeException)
			{
				SetError(info, ThumbnailStatus.Invalid, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Page " + info.PageNum + " is not in " + info.Filename);
				return;
			}
			catch (Exception)
			{
				SetError(info, ThumbnailStatus.Invalid, InternalConstants.TN_ERROR_UNSUPPORTED, "Not a supported image file: " + info.Filename);
				return;
			}

			info.Type = ThumbnailType.Image;
			info.Status = ThumbnailStatus.Loaded;
			info.PageCount = entry.PageCount;
			if (0 == info.Descriptor.Length)
				info.Descriptor = entry.Descriptor;
		}

		private static void SetError(ItemInfo info, ThumbnailStatus status, int number, string message)
		{
			info.Type = ThumbnailType.Invalid;
			info.Status = status;
			info.PageCount = 0;
			info.ErrorNumber = number;
			info.ErrorDescription = message;
		}

		private static Bitmap GetThumbnail(Instance inst, ItemRecord record)
		{
			if (ThumbnailType.Image != record.Info.Type)
				return null;

			CacheEntry entry = (CacheEntry)inst.Memory[record.CacheKey];
			if (null == entry)
			{
				Validate(inst, record);
				entry = (CacheEntry)inst.Memory[record.CacheKey];
			}
			return null == entry ? null : entry.Thumbnail;
		}

		private static CacheEntry MakeThumbnail(Instance inst, string key, byte[] data, int page)
		{
			CacheEntry entry = new CacheEntry();
			entry.Key = key;
			entry.Descriptor = "";
			using (Image image = Image.FromStream(new MemoryStream(data)))
			{
				try
				{
					entry.PageCount = image.GetFrameCount(FrameDimension.Page);
				}
				catch (Exception)
				{
					entry.PageCount = 1;
				}
				if (page > entry.PageCount)
					throw new ArgumentOutOfRangeException("page");
				if (entry.PageCount > 1)
					image.SelectActiveFrame(FrameDimension.Page, page - 1);

				foreach (PropertyItem property in image.PropertyItems)
				{
					if (0x010E == property.Id)	// ImageDescription
						entry.Descriptor = Encoding.ASCII.GetString(property.Value).TrimEnd('\0');
				}

				double scale = Math.Min(1.0, Math.Min((double)TN_THUMBNAIL_SIZE / image.Width, (double)TN_THUMBNAIL_SIZE / image.Height));
				entry.Thumbnail = new Bitmap(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)), PixelFormat.Format24bppRgb);
				using (Graphics g = Graphics.FromImage(entry.Thumbnail))
				{
					g.Clear(Color.White);
					g.DrawImage(image, 0, 0, entry.Thumbnail.Width, entry.Thumbnail.Height);
				}
			}
			KeepInMemory(inst, entry);
			return entry;
		}

		private static CacheEntry FindCached(Instance inst, string key)
		{
			CacheEntry entry = (CacheEntry)inst.Memory[key];
			if (null != entry || 0 == inst.CacheFile.Length || !File.Exists(inst.CacheFile))
				return entry;

			foreach (CacheEntry stored in ReadCacheFile(inst.CacheFile))
			{
				if (stored.Key == key)
				{
					using (Image png = Image.FromStream(new MemoryStream(stored.Png)))
						stored.Thumbnail = new Bitmap(png);
					KeepInMemory(inst, stored);
					return stored;
				}
			}
			return null;
		}

		private static int MemorySize(CacheEntry entry)
		{
			return entry.Thumbnail.Width * entry.Thumbnail.Height * 3;
		}

		/// <summary>Keeps a thumbnail in memory; past the memory limit the oldest ones go to the cache file
		/// (when there is one) and are dropped from memory.</summary>
		private static void KeepInMemory(Instance inst, CacheEntry entry)
		{
			inst.Memory[entry.Key] = entry;
			inst.MemoryOrder.Add(entry);

			long total = 0;
			foreach (CacheEntry kept in inst.MemoryOrder)
				total += MemorySize(kept);

			ArrayList evicted = new ArrayList();
			while (total > (long)inst.CacheMemoryLimit * 1024 && inst.MemoryOrder.Count > 1)
			{
				CacheEntry oldest = (CacheEntry)inst.MemoryOrder[0];
				inst.MemoryOrder.RemoveAt(0);
				inst.Memory.Remove(oldest.Key);
				total -= MemorySize(oldest);
				evicted.Add(oldest);
			}
			if (evicted.Count > 0 && inst.CacheFile.Length > 0)
			{
				try
				{
					WriteCacheFile(inst, evicted);
				}
				catch (IOException)
				{
				}
			}
			foreach (CacheEntry oldest in evicted)
				oldest.Thumbnail.Dispose();
		}

		/// <summary>The cache file: a signature, the entry count, then per entry its key, page count,
		/// descriptor and the thumbnail as PNG.</summary>
		private static ArrayList ReadCacheFile(string path)
		{
			ArrayList entries = new ArrayList();
			using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
			{
				if (CACHE_SIGNATURE != reader.ReadString())
					return entries;

				for (int count = reader.ReadInt32(); count > 0; count--)
				{
					CacheEntry entry = new CacheEntry();
					entry.Key = reader.ReadString();
					entry.PageCount = reader.ReadInt32();
					entry.Descriptor = reader.ReadString();
					entry.Png = reader.ReadBytes(reader.ReadInt32());
					entries.Add(entry);
				}
			}
			return entries;
		}

		/// <summary>Adds the thumbnails to the cache file; past the disk limit the oldest entries are dropped.</summary>
		private static void WriteCacheFile(Instance inst, ArrayList thumbnails)
		{
			ArrayList entries = File.Exists(inst.CacheFile) ? ReadCacheFile(inst.CacheFile) : new ArrayList();
			foreach (CacheEntry entry in thumbnails)
			{
				for (int i = entries.Count - 1; i >= 0; i--)
				{
					if (((CacheEntry)entries[i]).Key == entry.Key)
						entries.RemoveAt(i);
				}
				MemoryStream png = new MemoryStream();
				entry.Thumbnail.Save(png, ImageFormat.Png);
				entry.Png = png.ToArray();
				entries.Add(entry);
			}

			long total = 0;
			foreach (CacheEntry entry in entries)
				total += entry.Png.Length;
			while (total > (long)inst.CacheDiskLimit * 1024 && entries.Count > 0)
			{
				total -= ((CacheEntry)entries[0]).Png.Length;
				entries.RemoveAt(0);
			}

			using (BinaryWriter writer = new BinaryWriter(File.Create(inst.CacheFile)))
			{
				writer.Write(CACHE_SIGNATURE);
				writer.Write(entries.Count);
				foreach (CacheEntry entry in entries)
				{
					writer.Write(entry.Key);
					writer.Write(entry.PageCount);
					writer.Write(entry.Descriptor);
					writer.Write(entry.Png.Length);
					writer.Write(entry.Png);
				}
			}
		}

		internal static int TN_GetCacheFile(int workerId, StringBuilder cacheFile, int size)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return 0;

			cacheFile.Append(inst.CacheFile);
			return 1;
		}

		internal static int TN_SetCacheFile(int workerId, string cacheFile, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (null == cacheFile || 0 == cacheFile.Length)
			{
				inst.CacheFile = "";
				return 1;
			}

			string path = Path.GetFullPath(cacheFile);
			if (!Directory.Exists(Path.GetDirectoryName(path)))
				return Fail(errorInfo, InternalConstants.TN_ERROR_FILE, "The directory of the cache file does not exist: " + path);

			inst.CacheFile = path;
			return 1;
		}

		internal static int TN_GetCacheMemoryLimit(int workerId, out int limit)
		{
			Instance inst = Get(workerId);
			limit = null == inst ? 0 : inst.CacheMemoryLimit;
			return null == inst ? 0 : 1;
		}

		internal static int TN_SetCacheMemoryLimit(int workerId, int limit, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			if (null == inst || limit < 0)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid cache memory limit.");

			inst.CacheMemoryLimit = limit;
			return 1;
		}

		internal static int TN_GetCacheDiskLimit(int workerId, out int limit)
		{
			Instance inst = Get(workerId);
			limit = null == inst ? 0 : inst.CacheDiskLimit;
			return null == inst ? 0 : 1;
		}

		internal static int TN_SetCacheDiskLimit(int workerId, int limit, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			if (null == inst || limit < 0)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid cache disk limit.");

			inst.CacheDiskLimit = limit;
			return 1;
		}

		/// <summary>Writes the thumbnails in memory to the cache file (nothing to do without one).</summary>
		internal static int TN_CacheFlush(int workerId)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return 0;
			if (0 == inst.CacheFile.Length || 0 == inst.MemoryOrder.Count)
				return 1;

			try
			{
				WriteCacheFile(inst, inst.MemoryOrder);
			}
			catch (IOException)
			{
				return 0;
			}
			catch (UnauthorizedAccessException)
			{
				return 0;
			}
			return 1;
		}

		/// <summary>Drops the thumbnails in memory and deletes the cache file.</summary>
		internal static int TN_CacheClearAll(int workerId)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return 0;

			foreach (CacheEntry entry in inst.MemoryOrder)
				entry.Thumbnail.Dispose();
			inst.Memory.Clear();
			inst.MemoryOrder.Clear();
			try
			{
				if (inst.CacheFile.Length > 0)
					File.Delete(inst.CacheFile);
			}
			catch (IOException)
			{
				return 0;
			}
			catch (UnauthorizedAccessException)
			{
				return 0;
			}
			return 1;
		}

		/// <summary>A packed DIB (BITMAPINFOHEADER and 24-bit bottom-up rows) of the bitmap in global memory.</summary>
		private static IntPtr MakeDib(Bitmap bitmap)
		{
			int width = bitmap.Width, height = bitmap.Height;
			int stride = (width * 3 + 3) & ~3;
			IntPtr dib = Marshal.AllocHGlobal(40 + stride * height);
			int[] header = { 40, width, height, 1 | (24 << 16), 0, stride * height, 3780, 3780, 0, 0 };
			Marshal.Copy(header, 0, dib, header.Length);

			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			byte[] row = new byte[stride];
			for (int y = 0; y < height; y++)
			{
				Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, width * 3);
				Marshal.Copy(row, 0, new IntPtr(dib.ToInt64() + 40 + (long)(height - 1 - y) * stride), stride);
			}
			bitmap.UnlockBits(data);
			return dib;
		}

		private static void FreeHdib(ref IntPtr hDib)
		{
			if (IntPtr.Zero != hDib)
				Marshal.FreeHGlobal(hDib);
			hDib = IntPtr.Zero;
		}

		//------------------------------------------------------------------
		// Selected items
		//------------------------------------------------------------------
		internal static int TN_GetSelectedItemCount(int workerId, out int count)
		{
			Instance inst = Get(workerId);
			count = null == inst ? 0 : inst.SelectedIds.Count;
			return null == inst ? 0 : 1;
		}

		internal static int TN_GetSelectedItem(int workerId, int index, ItemInfo itemInfo, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (index < 0 || index >= inst.SelectedIds.Count)
				return Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Selected item index out of range.");

			return TN_GetItem(workerId, IndexOfId(inst, (int)inst.SelectedIds[index]), itemInfo, errorInfo);
		}

		internal static int TN_GetSelectedItemIndex(int workerId, ItemInfo itemInfo, out int index, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			index = null == inst ? -1 : inst.SelectedIds.IndexOf(itemInfo.ID);
			return null == inst ? Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.") : 1;
		}

		/// <summary>Selects an item of the item list at index (-1: at the end); an item already selected keeps
		/// its place, and index receives it.</summary>
		internal static int TN_AddSelectedItem(int workerId, int index, ItemInfo itemInfo, out int newIndex, ErrorInfo errorInfo)
		{
			newIndex = -1;
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (-1 == IndexOfId(inst, itemInfo.ID))
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "The item is not in the item list.");
			if (index < -1 || index > inst.SelectedIds.Count)
				return Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Selected item index out of range.");

			newIndex = inst.SelectedIds.IndexOf(itemInfo.ID);
			if (-1 == newIndex)
			{
				newIndex = -1 == index ? inst.SelectedIds.Count : index;
				inst.SelectedIds.Insert(newIndex, itemInfo.ID);
				Changed(workerId, inst);
			}
			return 1;
		}

		internal static int TN_RemoveSelectedItemByIndex(int workerId, int index, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (index < 0 || index >= inst.SelectedIds.Count)
				return Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Selected item index out of range.");

			inst.SelectedIds.RemoveAt(index);
			Changed(workerId, inst);
			return 1;
		}

		/// <summary>Deselects the item with the id if it is selected; index receives its former place or -1.</summary>
		internal static int TN_RemoveSelectedItemByUniqueID(int workerId, int id, out int index, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			index = null == inst ? -1 : inst.SelectedIds.IndexOf(id);
			if (-1 == index)
				return null == inst ? Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.") : 1;

			return TN_RemoveSelectedItemByIndex(workerId, index, errorInfo);
		}

		internal static int TN_ClearSelectedItems(int workerId)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return 0;

			inst.SelectedIds.Clear();
			Changed(workerId, inst);
			return 1;
		}

		//------------------------------------------------------------------
		// Filters (found by name)
		//------------------------------------------------------------------
		private static FilterItemInfo FindFilter(Instance inst, string filterName, ErrorInfo errorInfo)
		{
			if (null == inst)
			{
				Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
				return null;
			}
			foreach (FilterItemInfo filter in inst.Filters)
			{
				if (filter.FilterName == filterName)
					return filter;
			}
			Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "No filter named '" + filterName + "'.");
			return null;
		}

		/// <summary>The index of the filter of that name, or (without a name) of the first filter with the same
		/// values; -1 when there is none.</summary>
		private static int IndexOfFilter(Instance inst, FilterItemInfo filterItemInfo)
		{
			for (int i = 0; i < inst.Filters.Count; i++)
			{
				FilterItemInfo filter = (FilterItemInfo)inst.Filters[i];
				if (filterItemInfo.FilterName.Length > 0 ? filter.FilterName == filterItemInfo.FilterName : SameValues(filter, filterItemInfo))
					return i;
			}
			return -1;
		}

		private static bool SameValues(FilterItemInfo a, FilterItemInfo b)
		{
			return a.eType == b.eType && a.eComparison == b.eComparison && a.FileDate.GetDateTime() == b.FileDate.GetDateTime()
				&& a.FileSize == b.FileSize && a.FilenamePattern == b.FilenamePattern && a.bEnabled == b.bEnabled
				&& a.bMatchAppliesToDirectory == b.bMatchAppliesToDirectory && a.bCaseSensitive == b.bCaseSensitive
				&& a.bIncludeParentDirectory == b.bIncludeParentDirectory && a.bIncludeSubDirectory == b.bIncludeSubDirectory
				&& a.bIncludeHidden == b.bIncludeHidden;
		}

		/// <summary>Adds a copy of the filter at index (-1: at the end); a filter without a name is named
		/// "Filter" and its number, which newFilterNumber receives.</summary>
		internal static int TN_AddFilterItem(int workerId, int index, FilterItemInfo filterItemInfo, out int newFilterNumber, ErrorInfo errorInfo)
		{
			newFilterNumber = 0;
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (index < -1 || index > inst.Filters.Count)
				return Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Filter index out of range.");

			FilterItemInfo filter = new FilterItemInfo(filterItemInfo);
			newFilterNumber = ++inst.FilterNumber;
			if (0 == filter.FilterName.Length)
				filter.FilterName = "Filter" + newFilterNumber;
			if (-1 != IndexOfFilter(inst, filter))
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "A filter named '" + filter.FilterName + "' is already in the collection.");

			inst.Filters.Insert(-1 == index ? inst.Filters.Count : index, filter);
			return 1;
		}

		internal static int TN_RemoveFilterItem(int workerId, FilterItemInfo filterItemInfo, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			int index = null == inst ? -1 : IndexOfFilter(inst, filterItemInfo);
			if (-1 == index)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "The filter is not in the collection.");

			return TN_RemoveFilterItemByIndex(workerId, index, errorInfo);
		}

		internal static int TN_RemoveFilterItemByIndex(int workerId, int index, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (index < 0 || index >= inst.Filters.Count)
				return Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Filter index out of range.");

			inst.Filters.RemoveAt(index);
			return 1;
		}

		internal static int TN_ClearFilters(int workerId)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return 0;

			inst.Filters.Clear();
			return 1;
		}

		internal static int TN_GetFilterCount(int workerId, out int count)
		{
			Instance inst = Get(workerId);
			count = null == inst ? 0 : inst.Filters.Count;
			return null == inst ? 0 : 1;
		}

		internal static int TN_GetFilterItem(int workerId, int index, FilterItemInfo filterItemInfo, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			if (null == inst)
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid worker id.");
			if (index < 0 || index >= inst.Filters.Count)
				return Fail(errorInfo, InternalConstants.TN_ERROR_ITEM_OUT_OF_RANGE, "Filter index out of range.");

			filterItemInfo.SetFromFilterItemInfo((FilterItemInfo)inst.Filters[index]);
			return 1;
		}

		internal static int TN_FindFilterItemIndex(int workerId, FilterItemInfo filterItemInfo, out int index)
		{
			Instance inst = Get(workerId);
			index = null == inst ? -1 : IndexOfFilter(inst, filterItemInfo);
			return null == inst ? 0 : 1;
		}

		internal static int TN_GetFilterName(int workerId, int index, StringBuilder filterName, int size, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = new FilterItemInfo();
			if (0 == TN_GetFilterItem(workerId, index, filter, errorInfo))
				return 0;

			filterName.Append(filter.FilterName);
			return 1;
		}

		internal static int TN_SetFilterName(int workerId, string filterName, string newName, ErrorInfo errorInfo)
		{
			Instance inst = Get(workerId);
			FilterItemInfo filter = FindFilter(inst, filterName, errorInfo);
			if (null == filter)
				return 0;
			if (null == newName || 0 == newName.Length || (newName != filterName && null != FindFilter(inst, newName, null)))
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid or duplicate filter name '" + newName + "'.");

			filter.FilterName = newName;
			return 1;
		}

		internal static int TN_GetFilterType(int workerId, string filterName, out FilterType filterType, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			filterType = null == filter ? FilterType.FilenamePattern : filter.eType;
			return null == filter ? 0 : 1;
		}

		internal static int TN_SetFilterType(int workerId, string filterName, FilterType filterType, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			if (null == filter)
				return 0;
			if (!Enum.IsDefined(typeof(FilterType), filterType))
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid filter type.");

			filter.eType = filterType;
			return 1;
		}

		internal static int TN_GetFilterComparison(int workerId, string filterName, out FilterComparison comparison, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			comparison = null == filter ? FilterComparison.Equal : filter.eComparison;
			return null == filter ? 0 : 1;
		}

		internal static int TN_SetFilterComparison(int workerId, string filterName, FilterComparison comparison, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			if (null == filter)
				return 0;
			if (!Enum.IsDefined(typeof(FilterComparison), comparison))
				return Fail(errorInfo, InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid filter comparison.");

			filter.eComparison = comparison;
			return 1;
		}

		internal static int TN_GetFilterDate(int workerId, string filterName, SystemTime fileDate, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			if (null == filter)
				return 0;

			fileDate.SetFromSystemTime(filter.FileDate);
			return 1;
		}

		internal static int TN_SetFilterDate(int workerId, string filterName, SystemTime fileDate, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			if (null == filter)
				return 0;

			filter.FileDate.SetFromSystemTime(fileDate);
			return 1;
		}

		internal static int TN_GetFilterSize(int workerId, string filterName, out int fileSize, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			fileSize = null == filter ? 0 : filter.FileSize;
			return null == filter ? 0 : 1;
		}

		internal static int TN_SetFilterSize(int workerId, string filterName, int fileSize, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			if (null == filter)
				return 0;

			filter.FileSize = fileSize;
			return 1;
		}

		internal static int TN_GetFilterFilenamePattern(int workerId, string filterName, StringBuilder pattern, int size, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			if (null == filter)
				return 0;

			pattern.Append(filter.FilenamePattern);
			return 1;
		}

		internal static int TN_SetFilterFilenamePattern(int workerId, string filterName, string pattern, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			if (null == filter)
				return 0;

			filter.FilenamePattern = null == pattern ? "" : pattern;
			return 1;
		}

		private static int GetFlag(int workerId, string filterName, int flag, out int value, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			value = 0;
			if (null == filter)
				return 0;

			switch (flag)
			{
				case 0: value = filter.bEnabled; break;
				case 1: value = filter.bMatchAppliesToDirectory; break;
				case 2: value = filter.bCaseSensitive; break;
				case 3: value = filter.bIncludeParentDirectory; break;
				case 4: value = filter.bIncludeSubDirectory; break;
				default: value = filter.bIncludeHidden; break;
			}
			return 1;
		}

		private static int SetFlag(int workerId, string filterName, int flag, int value, ErrorInfo errorInfo)
		{
			FilterItemInfo filter = FindFilter(Get(workerId), filterName, errorInfo);
			if (null == filter)
				return 0;

			value = 0 != value ? 1 : 0;
			switch (flag)
			{
				case 0: filter.bEnabled = value; break;
				case 1: filter.bMatchAppliesToDirectory = value; break;
				case 2: filter.bCaseSensitive = value; break;
				case 3: filter.bIncludeParentDirectory = value; break;
				case 4: filter.bIncludeSubDirectory = value; break;
				default: filter.bIncludeHidden = value; break;
			}
			return 1;
		}

		internal static int TN_GetFilterEnabled(int workerId, string filterName, out int value, ErrorInfo errorInfo)
		{
			return GetFlag(workerId, filterName, 0, out value, errorInfo);
		}

		internal static int TN_SetFilterEnabled(int workerId, string filterName, int value, ErrorInfo errorInfo)
		{
			return SetFlag(workerId, filterName, 0, value, errorInfo);
		}

		internal static int TN_GetFilterMatchAppliesToDirectory(int workerId, string filterName, out int value, ErrorInfo errorInfo)
		{
			return GetFlag(workerId, filterName, 1, out value, errorInfo);
		}

		internal static int TN_SetFilterMatchAppliesToDirectory(int workerId, string filterName, int value, ErrorInfo errorInfo)
		{
			return SetFlag(workerId, filterName, 1, value, errorInfo);
		}

		internal static int TN_GetFilterCaseSensitive(int workerId, string filterName, out int value, ErrorInfo errorInfo)
		{
			return GetFlag(workerId, filterName, 2, out value, errorInfo);
		}

		internal static int TN_SetFilterCaseSensitive(int workerId, string filterName, int value, ErrorInfo errorInfo)
		{
			return SetFlag(workerId, filterName, 2, value, errorInfo);
		}

		internal static int TN_GetFilterIncludeParentDirectory(int workerId, string filterName, out int value, ErrorInfo errorInfo)
		{
			return GetFlag(workerId, filterName, 3, out value, errorInfo);
		}

		internal static int TN_SetFilterIncludeParentDirectory(int workerId, string filterName, int value, ErrorInfo errorInfo)
		{
			return SetFlag(workerId, filterName, 3, value, errorInfo);
		}

		internal static int TN_GetFilterIncludeSubDirectory(int workerId, string filterName, out int value, ErrorInfo errorInfo)
		{
			return GetFlag(workerId, filterName, 4, out value, errorInfo);
		}

		internal static int TN_SetFilterIncludeSubDirectory(int workerId, string filterName, int value, ErrorInfo errorInfo)
		{
			return SetFlag(workerId, filterName, 4, value, errorInfo);
		}

		internal static int TN_GetFilterIncludeHidden(int workerId, string filterName, out int value, ErrorInfo errorInfo)
		{
			return GetFlag(workerId, filterName, 5, out value, errorInfo);
		}

		internal static int TN_SetFilterIncludeHidden(int workerId, string filterName, int value, ErrorInfo errorInfo)
		{
			return SetFlag(workerId, filterName, 5, value, errorInfo);
		}
	}
}
