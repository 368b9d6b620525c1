using System;

namespace DorreVik.WinForms.ThumbnailXpress1
{
	//************************************************************
	//  The records handed to and filled by the thumbnail worker
	//************************************************************

	/// <summary>
	/// The error of a worker call: number (InternalConstants.TN_ERROR_*) and message.
	/// </summary>
	internal class ErrorInfo
	{
		internal int Number = 0;
		internal string Message = "";
	}

	/// <summary>
	/// The values of one thumbnail item.
	/// </summary>
	internal class ItemInfo
	{
		internal string Filename = "";
		internal int PageNum = -1;
		internal ThumbnailType Type = ThumbnailType.Unknown;
		internal ThumbnailStatus Status = ThumbnailStatus.NotValidated;
		internal int PageCount = -1;
		internal string Descriptor = "";
		internal int ID = ThumbnailItem.THUMBNAILITEM_NOT_IN_COLLECTION_ID;
		internal int ErrorNumber = 0;
		internal string ErrorDescription = "";

		internal ItemInfo()
		{
		}

		internal ItemInfo(ItemInfo itemInfo)
		{
			SetFromItemInfo(itemInfo);
		}

		internal void SetFromItemInfo(ItemInfo itemInfo)
		{
			Filename = itemInfo.Filename;
			PageNum = itemInfo.PageNum;
			Type = itemInfo.Type;
			Status = itemInfo.Status;
			PageCount = itemInfo.PageCount;
			Descriptor = itemInfo.Descriptor;
			ID = itemInfo.ID;
			ErrorNumber = itemInfo.ErrorNumber;
			ErrorDescription = itemInfo.ErrorDescription;
		}
	}

	/// <summary>
	/// The values of one directory filter.
	/// </summary>
	internal class FilterItemInfo
	{
		internal string FilterName = "";
		internal FilterType eType = FilterType.FilenamePattern;
		internal FilterComparison eComparison = FilterComparison.Equal;
		internal SystemTime FileDate = new SystemTime();
		internal int FileSize = 0;
		internal string FilenamePattern = "*";
		internal int bEnabled = 1;
		internal int bMatchAppliesToDirectory = 0;
		internal int bCaseSensitive = 0;
		internal int bIncludeParentDirectory = 0;
		internal int bIncludeSubDirectory = 0;
		internal int bIncludeHidden = 0;

		internal FilterItemInfo()
		{
		}

		internal FilterItemInfo(FilterItemInfo filterItemInfo)
		{
			SetFromFilterItemInfo(filterItemInfo);
		}

		internal void SetFromFilterItemInfo(FilterItemInfo filterItemInfo)
		{
			FilterName = filterItemInfo.FilterName;
			eType = filterItemInfo.eType;
			eComparison = filterItemInfo.eComparison;
			FileDate.SetFromSystemTime(filterItemInfo.FileDate);
			FileSize = filterItemInfo.FileSize;
			FilenamePattern = filterItemInfo.FilenamePattern;
			bEnabled = filterItemInfo.bEnabled;
			bMatchAppliesToDirectory = filterItemInfo.bMatchAppliesToDirectory;
			bCaseSensitive = filterItemInfo.bCaseSensitive;
			bIncludeParentDirectory = filterItemInfo.bIncludeParentDirectory;
			bIncludeSubDirectory = filterItemInfo.bIncludeSubDirectory;
			bIncludeHidden = filterItemInfo.bIncludeHidden;
		}
	}

	/// <summary>
	/// A date in the layout of the Win32 SYSTEMTIME; all zero is no date (DateTime.MinValue).
	/// </summary>
	internal class SystemTime
	{
		internal short wYear = 0;
		internal short wMonth = 0;
		internal short wDayOfWeek = 0;
		internal short wDay = 0;
		internal short wHour = 0;
		internal short wMinute = 0;
		internal short wSecond = 0;
		internal short wMilliseconds = 0;

		internal SystemTime()
		{
		}

		internal SystemTime(DateTime dateTime)
		{
			SetFromDateTime(dateTime);
		}

		internal void SetFromSystemTime(SystemTime systemTime)
		{
			wYear = systemTime.wYear;
			wMonth = systemTime.wMonth;
			wDayOfWeek = systemTime.wDayOfWeek;
			wDay = systemTime.wDay;
			wHour = systemTime.wHour;
			wMinute = systemTime.wMinute;
			wSecond = systemTime.wSecond;
			wMilliseconds = systemTime.wMilliseconds;
		}

		internal void SetFromDateTime(DateTime dateTime)
		{
			wYear = (short)dateTime.Year;
			wMonth = (short)dateTime.Month;
			wDayOfWeek = (short)dateTime.DayOfWeek;
			wDay = (short)dateTime.Day;
			wHour = (short)dateTime.Hour;
			wMinute = (short)dateTime.Minute;
			wSecond = (short)dateTime.Second;
			wMilliseconds = (short)dateTime.Millisecond;
		}

		internal DateTime GetDateTime()
		{
			if (0 == wYear)
				return DateTime.MinValue;

			return new DateTime(wYear, wMonth, wDay, wHour, wMinute, wSecond, wMilliseconds);
		}
	}

	/// <summary>
	/// The data of the Error event: the index of the item in error, the error number and message.
	/// </summary>
	internal class ErrorEventInfo
	{
		internal int ItemIndex = -1;
		internal int Number = 0;
		internal string Message = "";
	}

	/// <summary>
	/// The data of the ItemComplete event: the index of the item whose thumbnail is made.
	/// </summary>
	internal class ItemCompleteEventInfo
	{
		internal int ItemIndex = -1;
	}
}
