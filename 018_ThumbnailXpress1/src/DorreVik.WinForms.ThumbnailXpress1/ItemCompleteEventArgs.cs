namespace DorreVik.WinForms.ThumbnailXpress1
{
	using System;

	/// <summary>
	/// ItemCompleteEventArgs provides the ItemIndex for the ItemCompleteEvent event
	/// </summary>
	public class ItemCompleteEventArgs : System.EventArgs
	{
		/// <summary>
		/// ItemIndex is the index to the thumbnail in the TX collection
		/// that has just been completed in asynchronous background loading.
		/// </summary>
		private int	itemCompleteIndex;

		/// <summary>
		/// The index is copied once, so later changes to itemCompleteInfo never reach this
		/// instance. The public setter lets handlers overwrite it.
		/// </summary>
		internal ItemCompleteEventArgs(ItemCompleteEventInfo itemCompleteInfo)
		{
			itemCompleteIndex = itemCompleteInfo.ItemIndex;
		}
		
		/// <summary>
		/// Property of ItemIndex
		/// </summary>
		public int ItemIndex
		{
			get
			{
				return itemCompleteIndex;
			}
			set
			{
				itemCompleteIndex = value;
			}
		}
	}
}
