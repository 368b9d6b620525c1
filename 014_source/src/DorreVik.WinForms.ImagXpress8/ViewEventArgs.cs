namespace DorreVik.WinForms.ImagXpress8
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Data of the ImageXView.ScrollEvent.
	/// </summary>
	public class ScrollEventArgs : EventArgs
	{
		private ScrollBars _scrollBars;
		private System.Windows.Forms.ScrollEventType _type;
		private Point _position;

		/// <summary>
		/// Internal constructors in this file mean only this assembly raises these events with
		/// data.
		/// </summary>
		internal ScrollEventArgs(ScrollBars scrollBars, System.Windows.Forms.ScrollEventType type, Point position)
		{
			_scrollBars = scrollBars;
			_type = type;
			_position = position;
		}

		/// <summary>
		/// The scroll bars that moved.
		/// </summary>
		public ScrollBars ScrollBars { get { return _scrollBars; } }

		/// <summary>
		/// How the view scrolled.
		/// </summary>
		public System.Windows.Forms.ScrollEventType Type { get { return _type; } }

		/// <summary>
		/// The scroll position after the move.
		/// </summary>
		public Point Position { get { return _position; } }
	}

	/// <summary>
	/// Data of the ImageXView.ToolEvent: a tool began, ended or was clicked.
	/// </summary>
	public class ToolEventArgs : EventArgs
	{
		private ToolUseEventInfo _eventInfo;

		internal ToolEventArgs(ToolUseEventInfo eventInfo)
		{
			_eventInfo = eventInfo;
		}

		/// <summary>
		/// The tool used.
		/// </summary>
		public Tool Tool { get { return _eventInfo.tool; } }

		/// <summary>
		/// What the tool did.
		/// </summary>
		public ToolAction Action { get { return _eventInfo.action; } }

		/// <summary>
		/// The image pixel where the tool acted.
		/// </summary>
		public Point Position { get { return new Point(_eventInfo.x, _eventInfo.y); } }
	}

	/// <summary>
	/// Data of the ImageXView.ToolbarEvent: a toolbar button was pressed.
	/// </summary>
	public class ToolbarEventArgs : EventArgs
	{
		private ToolbarEventInfo _eventInfo;

		internal ToolbarEventArgs(ToolbarEventInfo eventInfo)
		{
			_eventInfo = eventInfo;
		}

		/// <summary>
		/// The tool of the button.
		/// </summary>
		public Tool Tool { get { return _eventInfo.tool; } }
	}

	/// <summary>
	/// Data of the ImageXView.ToolbarOpenEvent.
	/// </summary>
	public class ToolbarOpenEventArgs : EventArgs
	{
		private ToolbarOpenEventInfo _eventInfo;

		internal ToolbarOpenEventArgs(ToolbarOpenEventInfo eventInfo)
		{
			// The handle comes from the event info, so it names the toolbar window that was just
			// opened.
			_eventInfo = eventInfo;
		}

		/// <summary>
		/// The window handle of the toolbar.
		/// </summary>
		public IntPtr WindowHandle { get { return _eventInfo.windowHandle; } }
	}

	/// <summary>
	/// Data of the ImageXView.ToolbarCloseEvent.
	/// </summary>
	public class ToolbarCloseEventArgs : EventArgs
	{
		private ToolbarCloseEventInfo _eventInfo;

		internal ToolbarCloseEventArgs(ToolbarCloseEventInfo eventInfo)
		{
			_eventInfo = eventInfo;
		}

		/// <summary>
		/// The window handle of the toolbar.
		/// </summary>
		public IntPtr WindowHandle { get { return _eventInfo.windowHandle; } }
	}

	/// <summary>
	/// Data of the ImageXView.ToolbarContextMenuSelectEvent: an item of the toolbar's context menu was chosen.
	/// </summary>
	public class ToolbarContextMenuEventArgs : EventArgs
	{
		private MenuEventInfo _eventInfo;

		internal ToolbarContextMenuEventArgs(MenuEventInfo eventInfo)
		{
			_eventInfo = eventInfo;
		}

		/// <summary>
		/// The tool the menu belongs to.
		/// </summary>
		public Tool Tool { get { return _eventInfo.tool; } }

		/// <summary>
		/// The top menu item chosen.
		/// </summary>
		public int TopMenuId { get { return _eventInfo.topMenuId; } }

		/// <summary>
		/// The sub menu item chosen.
		/// </summary>
		public int SubMenuId { get { return _eventInfo.subMenuId; } }
	}
}
