using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Security.Permissions;


[assembly:System.CLSCompliant(true)] 


namespace DorreVik.WinForms.ImagXpress8 
{
	/// <summary>
	/// The view control automatically applies viewing options (like resizing) to a single
	/// image or sprite at a time.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The view controls allow part of an image to be displayed in an application window. 
	/// You can crop, resize an image, add paint zones, zoom in and edit using rubberbanding. 
	/// </para>
	/// <para>To use the view controls:</para>
	/// <list type="Bullet">
	/// <item>
	///Use the toolbox to add the ImageXpress view control to your project's form template.
	/// </item>
	/// <item>
	///Optional: Use the supplied properties, methods and events.
	/// </item>
	/// </list>
	/// <para>To display the image in the view .</para>
	/// <list type="Bullet">
	/// <item>
	/// Add the ImageX control to your project's form.
	/// </item>
	/// <item>
	///	Load an image, set the view control's Image property to the image in the ImageX control.
	/// </item>
	/// </list>
	/// </remarks>
	/// <example>
	///	This example demonstrates setting the view control's Image property to the image in
	///	the ImageX control, allowing the view control to automatically apply
	/// viewing properties (like resizing) to the ImageX control.
	/// <code>
	/// ImageX1.FromFile(@"C:\data\sweep.tif");
	/// dorreVikActiveXImagXpress11.Image = ImageX1;
	/// </code>
	/// </example>
	[Designer("System.Windows.Forms.Design.ParentControlDesigner,System.Design")]
	[ToolboxBitmap(typeof(ImageXView), "ImagXpress.ico")]
	public class ImageXView : System.Windows.Forms.UserControl
	{
		#region private

		IContainer components;
	
		/// <summary>
		/// A private message. WndProc passes its lParam to IX_GetEventData to read the event.
		/// </summary>
		const Int32 WM_IXEVENT = 0x7579;
		const Int32 WM_HSCROLL = 0x0114;
		const Int32 WM_VSCROLL = 0x115;
		const Int32 WM_DESTROY = 0x0002;
		const Int32 WM_PAINT = 0x000F;
		const Int32 WM_ERASEBKGND = 0x0014;

		/// <summary>
		/// Scroll codes carried in the low word of WM_HSCROLL/WM_VSCROLL wParam.
		/// TranslateScrollEventType maps them to ScrollEventType.
		/// </summary>
		const Int32 SB_LINEUP = 0;
		const Int32 SB_LINEDOWN = 1;
		const Int32 SB_PAGEUP = 2;
		const Int32 SB_PAGEDOWN = 3;
		const Int32 SB_THUMBPOSITION = 4;
		const Int32 SB_THUMBTRACK = 5;
		const Int32 SB_TOP = 6;
		const Int32 SB_BOTTOM = 7;
		const Int32 SB_ENDSCROLL = 8;

		/// <summary>
		/// Return values of PS_HandleWindowMsg and PS_HandleAccelerator. MessageNotProcessed (-1)
		/// means the message must still go to the base class.
		/// </summary>
		private const Int32 MessageProcessed = 0;
		private const Int32 MessageNotProcessed = -1;

		// Communicates with imagXpress Wrapper to specify that 
		// IX_WrkrInit called by designer (design time), or user program (runtime)
		private const int YES_IT_IS_RUNTIME_PARAM = 18;

		/// <summary>
		/// The view does not own this image unless AutoImageDispose is true.
		/// </summary>
		private ImageX _image=null;
		private bool disposed = false;
		
		//SaveSettings
		private bool _antialias;
		/// <summary>
		/// These fields mirror worker settings. A getter refreshes its field from the worker while
		/// the view exists; otherwise it returns the last value set.
		/// </summary>
		private bool _preserveBlack;
		private bool _alphaBlend;
		private bool _progressive;
		private Int32 _brightness;
		private Int32 _contrast;
		private bool _dithered;
		private bool _smoothing;
		private Int32 _aspectX;
		private Int32 _aspectY;
		private Double _zoomFactor;
		private AutoResizeType _autoSize;
		private Size _minimum;
		private Size _maximum;
		private AlignHorizontal _alignHorizontal;
		private AlignVertical _alignVertical;
		private BorderType _borderType;
		private Point _scrollPosition;
		private Rubberband _rubberband;
		private Sprite _sprite;
		private Medical _medical;
		private Rectangle _clipRectangle;
		private GrayMode _grayMode;
		private Color _pixelColor;
		private Point _cursorPosition;
		private Point _imageCursorPosition;
		private PaletteType _paletteType;
		private string _paletteFilename;
		
		//Others
		private bool _allowUpdate;
		/// <summary>
		/// When true, disposing the view with disposing set also disposes _image.
		/// </summary>
		private bool _autoImageDispose;

		private DisplayMode _displayMode;	

		private Toolbar _toolbar;
		private Tool _activeTool;

		/// <summary>
		/// Handle of this view inside the worker. Zero means it was never created or has been
		/// released, and IsValidControl tests only this value.
		/// </summary>
		private System.IntPtr _viewPointer = System.IntPtr.Zero;

		/// <summary>
		/// Held in a field so the delegate given to IX_RegisterViewDelegate stays reachable. A
		/// delegate referenced only from unmanaged code can be collected by the garbage collector.
		/// </summary>
		private ImageXViewEventsDelegate _eventsDelegate;
		/// <summary>
		/// License object returned by IX_WrkrInit. It is passed to PS_Initialize and freed with
		/// IX_FreeObj in ReleaseUnmanagedResources.
		/// </summary>
		private int _pegLicense;

		#endregion
		
		#region ScrollEvents

		#region Declarations

		public delegate void ScrollEventHandler(Object sender, ScrollEventArgs e);
		public delegate void ToolbarContextMenuSelectEventHandler(Object sender, ToolbarContextMenuEventArgs e);
		public delegate void ToolEventHandler(Object sender, ToolEventArgs e);
		public delegate void ToolbarEventHandler(Object sender, ToolbarEventArgs e);
		public delegate void ToolbarOpenEventHandler(Object sender, ToolbarOpenEventArgs e);
		public delegate void ToolbarCloseEventHandler(Object sender, ToolbarCloseEventArgs e);

		public event ScrollEventHandler ScrollEvent;
		public event ToolbarContextMenuSelectEventHandler ToolbarContextMenuSelectEvent;
		public event ToolEventHandler ToolEvent;
		public event ToolbarEventHandler ToolbarEvent;
		public event ToolbarOpenEventHandler ToolbarOpenEvent;
		public event ToolbarCloseEventHandler ToolbarCloseEvent;
		#endregion

		// this routine processes all the imagXpress events
		internal void OnImageXViewWorkerEvent(ref EventData eventData)
		{
			// Each case breaks at once when no handler is attached, so no event arguments are
			// built for events nobody listens to.
			switch(eventData.Id) 
			{
				case IxEventId.ScrollEvent:
					if (ScrollEvent == null)
						break;

					ScrollBars scrollBars = ScrollBars.None;
					ScrollEventType scrollEventType = ScrollEventType.ThumbTrack;
					Point currentScrollPos = ScrollPosition;
					// The scroll direction is inferred from which delta is nonzero. The event type
					// is always ThumbTrack, and the position is the current one read back from the
					// worker.
					bool bDeltaX = (eventData.scroll.nDeltaX != 0);
					bool bDeltaY = (eventData.scroll.nDeltaY != 0);
					
					// bDeltaY != false is just bDeltaY, so this branch means both deltas are
					// nonzero.
					if (bDeltaX && bDeltaY != false)
						scrollBars = ScrollBars.Both;
					else if (bDeltaX)
						scrollBars = ScrollBars.Horizontal;
					else if (bDeltaY)
						scrollBars = ScrollBars.Vertical;
					
					// When both deltas are zero, no ScrollEvent is raised.
					if (bDeltaX == false && bDeltaY == false)
						break;
					
					ScrollEventArgs e = new ScrollEventArgs(scrollBars, scrollEventType, currentScrollPos);
					ScrollEvent(this, e);
					break;
				
				case IxEventId.MenuingEvent:
					if (ToolbarContextMenuSelectEvent == null)
						break;
					
					ToolbarContextMenuEventArgs m = new ToolbarContextMenuEventArgs(eventData.menu);
					ToolbarContextMenuSelectEvent(this, m);
					break;
				
				case IxEventId.ToolbarEvent:
					if (ToolbarEvent == null)
						break;
					
					ToolbarEventArgs te = new ToolbarEventArgs(eventData.toolbar);
					ToolbarEvent(this, te);
					break;
				
				case IxEventId.ToolbarOpenEvent:
					if (ToolbarOpenEvent == null)
						break;

					ToolbarOpenEventArgs toe = new ToolbarOpenEventArgs(eventData.toolbarOpen);
					ToolbarOpenEvent(this, toe);
					break;
				
				case IxEventId.ToolbarCloseEvent:
					if (ToolbarCloseEvent == null)
						break;

					ToolbarCloseEventArgs tce = new ToolbarCloseEventArgs(eventData.toolbarClose);
					ToolbarCloseEvent(this, tce);
					break;
				
				case IxEventId.ToolUseEvent:
					if (ToolEvent == null)
						break;
					
					ToolEventArgs tte = new ToolEventArgs(eventData.tooluse);
					ToolEvent(this, tte);
					break;
			}
		}
		#endregion

		#region UserControl
		internal bool OnDesignRun(int dwID) 
		{
			if (DesignMode == true)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Kept in a field so the callback passed to IX_WrkrInit is not collected while the worker
		/// holds it.
		/// </summary>
		internal WorkerImports.DesignRunProc pDesignRun;

		/// <summary>
		/// Creates the view control and its view in the worker.
		/// </summary>
		public ImageXView()
		{
			InitializeStyles();
			InitializeComponent();
			// Initialize creates the worker view. After it succeeds, every property that checks
			// IsValidControl reaches the worker.
			Initialize();
			// True by default, so WndProc passes WM_PAINT on and OnPaint draws through the worker.
			_allowUpdate = true;
			_rubberband = new Rubberband();
			_sprite = new Sprite();
			_toolbar = new Toolbar();
		}

     	#region protected

		/// <summary>
		/// Runs under a lock on the ImageXView type, so concurrent constructors do not set up the
		/// worker at the same time; Dispose takes the same lock. A failure of either init call
		/// surfaces as OutOfMemoryException.
		/// </summary>
		protected void Initialize()
		{
			System.Type objType;
			objType = typeof(ImageXView);
			// Locking a Type object gives one lock shared by all instances, and also by any other
			// code that locks the same type.
			System.Threading.Monitor.Enter(objType);

			try
			{
				// The instance is discarded. Creating it still runs any static and instance
				// constructors of WorkerImports before the DLL is loaded.
				new WorkerImports();
				WorkerImports.LoadWorkerDllFromResource();

				// Stored in a field before being handed to IX_WrkrInit; see the note on the field.
				pDesignRun = new WorkerImports.DesignRunProc(OnDesignRun);

				// Any result other than Ok is thrown as OutOfMemoryException, whatever the actual
				// code was.
				if ((int)WorkerImports.IX_WrkrInit(out _pegLicense, pDesignRun, YES_IT_IS_RUNTIME_PARAM) != (int)Result.Ok)							
					throw new System.OutOfMemoryException();

				WorkerImports.IX_WrkrInit2(0);
		
				// The license value from IX_WrkrInit is passed to the view as a pointer-sized
				// value.
				if ((int)WorkerImports.PS_Initialize(out _viewPointer, (System.IntPtr)_pegLicense, false) != (int)Result.Ok)
					throw new System.OutOfMemoryException();

				// Tells the worker whether it runs in a user program rather than in the designer.
				bool ambientUserMode = this.DesignMode == false;
				WorkerImports.PS_InitAmbientUserMode(_viewPointer, ambientUserMode);

				WorkerImports.PS_SetAutoClose(_viewPointer, false);

				Result result = Result.Ok;
				
				// Worker events reach OnImageXViewWorkerEvent through this delegate, and also
				// through WM_IXEVENT in WndProc.
				_eventsDelegate = new ImageXViewEventsDelegate(this.OnImageXViewWorkerEvent);
				if ((result = WorkerImports.IX_RegisterViewDelegate(_viewPointer, 
					_eventsDelegate)) != Result.Ok)
					ErrorHandler.HandleError(this, result);


				// The worker's own context menu is turned off for this view.
				WorkerImports.IX_SetContextMenuEnabled(_viewPointer, false);
			
				// The current BackColor is pushed in OLE form once the view exists, so the worker
				// starts with the control's color.
				if (IsValidControl())
				{
					int oleColor = System.Drawing.ColorTranslator.ToOle(this.BackColor);
					WorkerImports.PS_SetBackColor(_viewPointer, oleColor);
				}
			}
			finally 
			{               
				System.Threading.Monitor.Exit(objType );
			}
		}	
		
		
		protected void InitializeStyles ()
		{
			// UserPaint together with AllPaintingInWmPaint sends all painting through OnPaint,
			// where the worker draws. DoubleBuffer reduces flicker, and UpdateStyles applies the
			// styles to the window.
			base.SetStyle(
				ControlStyles.ContainerControl | 
				ControlStyles.UserPaint | 
				ControlStyles.SupportsTransparentBackColor | 
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer,
				true
				);
            base.UpdateStyles();
        }

		/// <summary>
		/// Disposes the ImageXView channel. Allow your Finalize method to dispose of unmanaged resources.
		/// </summary>
		~ImageXView()
		{
			// The finalizer releases only unmanaged resources. It takes the type lock from the
			// finalizer thread.
			Dispose(false);
		}

		/// <summary>
		/// Releases the unmanaged resources used by the DorreVik.WinForms.ImagXpress codebase.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The IXView Destructor is called as a result of this call to Dispose.
		/// This will also dispose managed objects. This includes disposing the IXView Channel.
		/// </para>
		/// <para>
		/// Note: If parameter "disposing" is true, managed resources are disposed;
		/// otherwise, only unmanaged resources are disposed.
		/// Safe to call more than once, although only the first call will have any effect.
		/// For additional information, see the Dispose Pattern in Managed Code.
		/// </para>
		/// </remarks>
		/// <param name="disposing">
		///	<para>
		///	IXView Parameter (disposing).
		/// </para> 
		///	</param>
		/// <example>
		/// This example demonstrates the correct way to dispose of an ImageXView control.
		///	<code>
		///dorreVikWinFormsImagXpress111.Dispose();
		///dorreVikWinFormsImageXView11.Dispose();
		/// </code>
		/// </example>
		protected override void Dispose(bool disposing)
		{
			System.Type objType;
			objType = typeof(ImageXView);
			// The same type lock as Initialize, so setting up one view and tearing down another
			// never overlap.
			System.Threading.Monitor.Enter(objType);

			try
			{
				if (!this.disposed)
				{
					try
					{
						// Managed objects are touched only when disposing is true. On the
						// finalizer thread they may already have been finalized.
						if (disposing)
							ReleaseManagedResources();

						ReleaseUnmanagedResources(disposing);
					}
					finally
					{
						// Call base class implementation.
						base.Dispose(disposing);
						// Set in the finally block, so a throw during release still marks the
						// control disposed and a second call does nothing.
						this.disposed = true;
					}
				}
			}
			finally 
			{               
				System.Threading.Monitor.Exit(objType);
			}
		}

		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before
		/// the channel's are reclaimed by garbage collection.
		/// </summary>
		private void ReleaseManagedResources()
		{
			// The image is disposed only when AutoImageDispose is true; otherwise the caller still
			// owns it.
			if (_image != null && this._autoImageDispose)
			{
				_image.Dispose();
				_image = null;
			}

			if (components != null) 
			{
				components.Dispose();
				components = null;
			}		
		}

		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before
		/// the channel's are reclaimed by garbage collection.
		/// </summary>
		private void ReleaseUnmanagedResources(bool disposing)
		{
			Result result = Result.Ok;
			// Worker calls are made only while the DLL is loaded. The order is: window first, then
			// the license object, then the view itself.
			if (WorkerImports.IsWorkerDllLoaded())
			{
				if (WorkerImports.PS_HWnd(_viewPointer) != (IntPtr)0)
					WorkerImports.PS_DestroyWindow(_viewPointer, false);
				
				//Free IX DLL-level objects
				WorkerImports.IX_FreeObj(_pegLicense);
				
				if ((result = WorkerImports.PS_Destroy(_viewPointer)) != Result.Ok)					
					ErrorHandler.HandleError(typeof(ImageXView), result);
			}

			// Paired with the LoadWorkerDllFromResource call in Initialize. It runs, and the
			// pointer is cleared, even when the DLL was not loaded, so IsValidControl is false
			// afterwards.
			WorkerImports.UnloadWorkerDll();
			_viewPointer = System.IntPtr.Zero;
		}

		/// <summary>
		/// Called from the WndProc to respond to an ImageXView event.
		/// </summary>
		private void OnImageXViewEvent(ref Message m)
		{
			EventData eventData;
			IntPtr lParam = m.LParam;
			// lParam carries the event. IX_GetEventData copies it into an EventData before it is
			// dispatched on this thread.
			WorkerImports.IX_GetEventData(lParam, out eventData);
			OnImageXViewWorkerEvent(ref eventData);			
		}

		#endregion

		//This method initializes your User Control
		private void InitializeComponent()
		{
			this.Name = "ImageXView";
			this.Size = new System.Drawing.Size(100, 100);
		}

		internal IntPtr ViewPointer
		{
			get { return _viewPointer; }
		}

		///<summary>
		/// Gets/Sets the Image (for the view control) to be viewed.	
		///</summary>
		///<remarks>
		/// <para>
		/// Sprites may be added to the view using the ImageXView.Sprite property.
		/// </para>
		/// </remarks> 
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageX Image
		{
			// Reading the property re-attaches the image to this view. Whichever view last read or
			// set it becomes its CurrentView.
			get
			{
				if(_image != null)
					_image.CurrentView = this;

				return _image;
			}

			set
			{
				// The old image's link is cleared only if it still points here; if another view
				// has taken the image, that link stays.
				if(_image != null && _image.CurrentView == this)
					// detach the previous image from us
					_image.CurrentView = null;
			
				int imageId = 0;

				_image = value;
			
				if(_image != null)
				{
					_image.CurrentView = this;
					imageId = _image._imageId;
				}

				// The process buffer and the view buffer both get the same id. Assigning null
				// passes 0.
				WorkerImports.PS_SetProcessBufferID(_viewPointer, imageId);
				WorkerImports.PS_SetViewBufferID(_viewPointer, imageId);
            }
		}
		
		///<summary>
		/// Gets/Sets a value which indicates if calling Dispose on the view control
		/// will call the Image or AttachedImage Dispose method as well.
		///</summary>
		[Browsable(false)]
		[DefaultValue(false)]
		[Description("Enables or disables Dispose calling the current Image's Dispose method")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoImageDispose	
		{
			get
			{ 
				return this._autoImageDispose; 
			}

			set
			{ 
				this._autoImageDispose = value; 
			}
		}

		[PermissionSet(SecurityAction.Demand, Name="FullTrust")] 
		protected override void OnCreateControl()
		{
			// Binds the worker view to the window once the handle exists.
			if (IsValidControl())
			{
				Result result;
			
				if ((result = WorkerImports.PS_SetWindow(_viewPointer, this.Handle)) != Result.Ok)
					ErrorHandler.HandleError(this, result);
			}

			base.OnCreateControl();
		}


		[PermissionSet(SecurityAction.Demand, Name="FullTrust")] 
		protected override void OnPaint(PaintEventArgs e)
		{
			// The worker draws on the raw HDC. No other Graphics calls may be made between GetHdc
			// and ReleaseHdc.
			IntPtr hDC = e.Graphics.GetHdc();
			Rectangle clientRectangle = this.ClientRectangle;
			Rectangle clipRectangle = e.ClipRectangle;
			// The worker erases the background only when there is no BackgroundImage; otherwise
			// OnPaintBackground has already drawn one.
			bool eraseFlag = (this.BackgroundImage == null);
			
			Result result = Result.Ok;
			if ((result = WorkerImports.PS_DrawdotNet(_viewPointer, hDC, ref clientRectangle, ref clipRectangle, eraseFlag)) != Result.Ok)
				ErrorHandler.HandleError(this, result);

			e.Graphics.ReleaseHdc(hDC);

			base.OnPaint(e);
		}

		//Background color set when the rectangle when is outside the image area
		[PermissionSet(SecurityAction.Demand, Name="FullTrust")] 
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
			// The base background is painted only under a BackgroundImage. Otherwise the worker
			// fills the area, and skipping the base avoids filling it twice.
			if (this.BackgroundImage != null)
				base.OnPaintBackground(pevent);
		}

		/// <summary>
		///	Chains additional functions into the WndProc method.
		/// </summary>
		/// <param name="m">Type Message.</param>
		[PermissionSet(SecurityAction.Demand, Name="FullTrust")] 
		protected override bool ProcessCmdKey(ref Message m, Keys keyData)
		{	
			bool processCmdKeyReturn = false;
			Int32 processed = MessageNotProcessed;

			// Only the navigation, Delete and Escape keys go to the worker: first as a window
			// message, then as an accelerator. Anything else, or anything the worker leaves
			// unhandled, goes to the base.
			if (IsNotateEditSpecialKey(keyData) == true)
			{
				//First try to see if the worker DLL can handle this message. It has some code
				//to handle WM_KEYDOWN, 9 = Tab and 46 = VK_DELETE
				processed = WorkerImports.PS_HandleWindowMsg(_viewPointer, m.HWnd, m.Msg, m.WParam, m.LParam);
				if (processed == MessageNotProcessed)
					processed = WorkerImports.PS_HandleAccelerator(_viewPointer, this.Handle, ref m);
			}

			//If one of the two worker functions above did not handle the message, pass it to the parent
			if (processed == MessageNotProcessed)
				processCmdKeyReturn = base.ProcessCmdKey(ref m, keyData);			
			else
				processCmdKeyReturn = true;
			
			return processCmdKeyReturn;
		}

		private bool IsNotateEditSpecialKey(Keys keyData)
		{
			bool returnVal;
			// The mask keeps only the key code; ShiftKey lies inside KeyCode, so it adds nothing.
			// Modifiers are dropped, so Shift+Left (0x10025) becomes 0x25 and still matches Left.
			Keys key = (keyData & (Keys.KeyCode | Keys.ShiftKey));
			switch(key)			
			{
				case Keys.Escape:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.End:
				case Keys.Home:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.Delete:
					returnVal = true;
					break;
				default:
					returnVal = false;
					break;
			}
			return returnVal;
		}

		/// <summary>
		///	Chains additional functions into the WndProc method.
		/// </summary>
		/// <param name="m">Type Message.</param>
		[PermissionSet(SecurityAction.Demand, Name="FullTrust")] 
		protected override void  WndProc(ref Message m)
		{
			// The worker sees every message first. The base WndProc runs only when processed stays
			// MessageNotProcessed. Before the view exists or after it is released, every message
			// goes straight to the base.
			int processed = MessageNotProcessed;
			if (IsValidControl())
			{
				switch (m.Msg) 
				{
					case WM_DESTROY:
						// processed stays -1, so the base still receives WM_DESTROY after the
						// worker drops its window.
						WorkerImports.PS_DestroyWindow(_viewPointer, false);
						break;

					case WM_HSCROLL:
						processed = OnHScroll(ref m);
						break;

					case WM_VSCROLL:
						processed = OnVScroll(ref m);
						break;

					case WM_PAINT:
					case WM_ERASEBKGND:
					{
						// With AllowUpdate false, WM_PAINT goes to DefWndProc, which validates the
						// region without drawing so the message is not sent again; WM_ERASEBKGND
						// is swallowed. With AllowUpdate true, both go to the base and on to
						// OnPaint.
						if (this._allowUpdate == false)
						{
							if (m.Msg == WM_PAINT)
								DefWndProc(ref m);
							processed = MessageProcessed;
						}
						break;
					}

					case WM_IXEVENT:
						// processed stays -1 here too, so the base also sees WM_IXEVENT.
						OnImageXViewEvent(ref m);
						break;

					default:
						// All other messages, mouse and keyboard included, are offered to the
						// worker, which decides whether the base still needs them.
						processed = WorkerImports.PS_HandleWindowMsg(_viewPointer, m.HWnd, m.Msg, m.WParam, m.LParam);
						break;
				}
			}

			if (processed == MessageNotProcessed)
				base.WndProc(ref m);
		}

		private int OnHScroll(ref Message m)
		{
			int processed = MessageNotProcessed;

			// The worker scrolls first, so the ScrollPosition reported in the event is already the
			// new position.
			processed = WorkerImports.PS_HandleWindowMsg(_viewPointer, m.HWnd, m.Msg, m.WParam, m.LParam);

			if (ScrollEvent != null)
			{
				ScrollEventType scrollEventType = TranslateScrollEventType(m.WParam);
				Point currentScrollPos = ScrollPosition;
				ScrollEventArgs e = new ScrollEventArgs(ScrollBars.Horizontal, scrollEventType, currentScrollPos);
				ScrollEvent(this, e);
			}

			return(processed);
		}

		private int OnVScroll(ref Message m)
		{
			int processed = MessageNotProcessed;
			
			// Same as OnHScroll, but reports the vertical bar.
			processed = WorkerImports.PS_HandleWindowMsg(_viewPointer, m.HWnd, m.Msg, m.WParam, m.LParam);

			if (ScrollEvent != null)
			{
				ScrollEventType scrollEventType = TranslateScrollEventType(m.WParam);
				Point currentScrollPos = ScrollPosition;
				ScrollEventArgs e = new ScrollEventArgs(ScrollBars.Vertical, scrollEventType, currentScrollPos);
				ScrollEvent(this, e);
			}
			
			return(processed);
		}
		private ScrollEventType TranslateScrollEventType(IntPtr wParam)
		{
			ScrollEventType eventType = ScrollEventType.First;

			// The scroll code is the low word of wParam; the short cast drops the thumb position
			// in the high word. For example, 0x00320005 gives 5, which is SB_THUMBTRACK. Unknown
			// codes leave the type as First.
			short value = (short)wParam.ToInt32();
			switch(value)
			{
				case SB_LINEUP:
					eventType = ScrollEventType.SmallDecrement;
					break;
				case SB_LINEDOWN:
					eventType = ScrollEventType.SmallIncrement;
					break;
				case SB_PAGEUP:
					eventType = ScrollEventType.LargeDecrement;
					break;
				case SB_PAGEDOWN:
					eventType = ScrollEventType.LargeIncrement;
					break;
				case SB_THUMBPOSITION:
					eventType = ScrollEventType.ThumbPosition;
					break;
				case SB_THUMBTRACK:
					eventType = ScrollEventType.ThumbTrack;
					break;
				case SB_TOP:
					eventType = ScrollEventType.First;
					break;
				case SB_BOTTOM:
					eventType = ScrollEventType.Last;
					break;
				case SB_ENDSCROLL:
					eventType = ScrollEventType.EndScroll;
					break;
			}

			return(eventType);
		}		
		#endregion
		
		#region methods

		/// <summary>
		/// BackColor is used to set and retrieve the color of the area displayed.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Color.FromArgb must be used to convert the integer color from the other Image*Xpress versions 
		/// to the standard .NET type.
		/// </para>
		/// <para>
		///	Note:  The color value may appear different in the IXView from the viewer.exe program if the "Disable 
		///	Palette in other Applications" option is enabled in the viewer.exe program.
		/// </para>
		/// </remarks>
		///<example>
		///
		///This code example demonstrates setting the BackColor to black
		///<code>ImageXView1.BackColor = Color.Black;</code>
		///</example>
		public override Color  BackColor
		{
			set
			{
				// The color goes to the worker in OLE form before the base stores it. Before the
				// view exists, only the base value changes.
				Color color = (Color)value;
				//set the background color in the DLL
				if (IsValidControl())
				{
					int oleColor = System.Drawing.ColorTranslator.ToOle(color);
					WorkerImports.PS_SetBackColor(_viewPointer, oleColor);
				}

				base.BackColor = color;
			}
		}
		

		/// <summary>
		/// Prints the specified portion of the current view.
		/// </summary>
		/// <remarks>
		/// <para>Use the <see cref="Graphics"/> and <see cref="Rectangle"/>classes to obtain the graphics object and size.</para>
		/// </remarks>
		/// <param name="graphics">The Graphics portion to print to.</param>
		/// <param name="dimensions">The Rectangle portion to print.</param>
		public void Print(System.Drawing.Graphics graphics, Rectangle dimensions)
		{
			// The coordinates are in the page units of the Graphics; the RectangleF overload
			// converts them.
			RectangleF rectF = new RectangleF((float)dimensions.X, (float)dimensions.Y, (float)dimensions.Width, (float)dimensions.Height);
			Print(graphics, rectF);
		}

		/// <summary>
		/// Prints the specified portion of the current view.
		/// </summary>
		/// <remarks>
		/// <para>Use the <see cref="Graphics"/> and <see cref="RectangleF"/>classes to obtain the graphics object and size.</para>
		/// </remarks>
		/// <param name="graphics">The Graphics portion to print to.</param>
		/// <param name="dimensions">The RectangleF portion to print.</param>
		public void Print(System.Drawing.Graphics graphics, RectangleF dimensions)
		{
			Result result = Result.Ok;
			if (IsValidControl())
			{
				// The HDC is taken only to ask whether it belongs to a printer. It is released
				// before the unit conversion reads PageUnit, PageScale and Dpi from the Graphics.
				IntPtr pPrinterDC = graphics.GetHdc();
				bool bIsPrinterDC = WorkerImports.IX_IsPrinterHdc(pPrinterDC);
				graphics.ReleaseHdc(pPrinterDC);

				// Twips are 1/1440 inch. At 96 dpi in Pixel units, an X of 96 gives 1440.
				int left = ToTwipsX(graphics, dimensions.X, bIsPrinterDC);
				int top = ToTwipsY(graphics, dimensions.Y, bIsPrinterDC);
				int width = (int)ToTwipsX(graphics, dimensions.Width, bIsPrinterDC);
				int height = (int)ToTwipsY(graphics, dimensions.Height, bIsPrinterDC);
				
				IntPtr hDC = graphics.GetHdc();

				if (hDC != IntPtr.Zero)
				{
					// The four sizes are set before the HDC is handed over. The result is read
					// back through PS_GetIXError, not from a return value.
					WorkerImports.PS_SetPrinterLeft(_viewPointer, left);
					WorkerImports.PS_SetPrinterTop(_viewPointer, top);
					WorkerImports.PS_SetPrinterWidth(_viewPointer, width);
					WorkerImports.PS_SetPrinterHeight(_viewPointer, height);

					WorkerImports.PS_SetPrinterhDC(_viewPointer, hDC);
					result = (Result) WorkerImports.PS_GetIXError(_viewPointer, false);
				}
				else
					result = Result.ErrorPrintNotSupported;
				
				graphics.ReleaseHdc(hDC);

				if (result != Result.Ok)
					ErrorHandler.HandleError(this, result);
			}
			
		}
		/// <summary>
		/// The AutoScroll can add scroll bars too if the image or sprite is larger than the view window.
		/// </summary>
		/// <remarks>
		/// <para>
		/// By default, the window has scroll bars if the AutoScroll is true. However, you can continue to use 
		/// scroll bars managed by the viewer by setting AutoScroll to false and ScrollBars to 3.
		/// </para>
		/// </remarks>
		/// <example>
		/// <para>Set AutoScroll to true to display scrollbars in the view control.</para>
		/// <code>
		///ImageXView1.AutoScroll = true;
		/// </code>
		/// </example>
		public override bool AutoScroll
		{
			get { return base.AutoScroll; }
			set
			{
				// The base value is set first, because UpdateScrollBars reads AutoScroll back.
				base.AutoScroll = value;
				this.UpdateScrollBars();
			}
		}

		/// <summary>
		/// Sets the left and top of the view within the control window relative to the image, 
		/// sprite, or thumbnail origin.
		/// </summary>
		/// <remarks>
		/// <para>For an image, the origin is the top left of the image. For a sprite, the origin is
		/// the top left of screen. For a thumbnail, the top left is the top left of the canvas.</para>
		/// </remarks>
		/// <example>
		/// <para>Set the vertical and horizontal scroll positions.</para>
		/// <code>
		/// Point p = new Point(dorreVikWinFormsImagXpress111.ImageXView1.ScrollPosition.X + 15, 
		/// dorreVikWinFormsImagXpress111.ImageXView1.ScrollPosition.Y);
		/// dorreVikWinFormsImagXpress111.ImageXView1.ScrollPosition = p;
		/// </code>
		/// </example>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DescriptionAttribute("Property that determines whether updates allow the control to be repainted.")]
		[Browsable(false)]
		public Point ScrollPosition
		{
			get
			{
				// Read from the worker while the view exists. Otherwise the last value set is
				// returned.
				if (IsValidControl())
				{
					_scrollPosition.X = WorkerImports.PS_GetScrollX(_viewPointer);
					_scrollPosition.Y = WorkerImports.PS_GetScrollY(_viewPointer);
				}
				return _scrollPosition;
			}

			set
			{
				_scrollPosition = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetScrollX(_viewPointer, _scrollPosition.X);
					WorkerImports.PS_SetScrollY(_viewPointer, _scrollPosition.Y);
				}
			}
		}

		/// <summary>
		/// Gets/Sets	a value to determine the number of updates (paints) 
		/// to the control when a displayed image is changed or resized. 
		///</summary>
		/// <remarks>
		/// <para>
		/// AllowUpdates is designed for speed. The default is true, paint as needed. 
		/// When using the Rubberband with events, the user may choose to see the "latest" rubberband. 
		/// However, it is not generally necessary to control the updating of the view control. 
		/// It is desirable property when not using the AlphaBlend property.
		/// </para>
		/// </remarks>
		[DefaultValue(true)]
		[DescriptionAttribute("Property that determines whether updates allow the control to be repainted.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowUpdate
		{
			get
			{
				if (IsValidControl())
				{
					// The same mirror pattern as the other view properties: the field takes the
					// worker value on get, and is pushed to the worker on set.
					this._allowUpdate = WorkerImports.PS_GetUpdate(_viewPointer);; 
				}

				return this._allowUpdate; 
			}

			set
			{
				// False makes WndProc swallow paint messages, so the control is not redrawn until
				// this is set back to true.
				this._allowUpdate = value; 
				
				if (IsValidControl())
				{
					WorkerImports.PS_SetUpdate(_viewPointer, this._allowUpdate);
				}
			}
		}

		protected void UpdateScrollBars()
		{
			// Only two states: AutoScroll true sends Both, false sends None, as an Int16.
			ScrollBars scrollBars = ScrollBars.None;
			Result result = Result.Ok;
			
			if (this.AutoScroll == true)
				scrollBars = ScrollBars.Both;
			if (IsValidControl())
			{
				if ((result = WorkerImports.PS_SetScrollBars(_viewPointer, (Int16)scrollBars)) != Result.Ok)
					ErrorHandler.HandleError(this, result);
			}		
		}

		/// <summary>
		/// Enables/disables antialiasing when resizing the image to the view.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Antialias is recommended to be set to true in native viewers. Images may not 
		/// appear smooth when Antialias is false.
		/// </para>
		/// </remarks>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]		
		[DefaultValue(true)]
		[Description("Enables/disables antialiasing when resizing the image to the view.")]
		public bool Antialias 
		{
			get
			{
				if (IsValidControl())
				{
					 _antialias =WorkerImports.PS_GetViewAntialias(_viewPointer);;
				}

				return _antialias;
			}

			set
			{
				_antialias = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetViewAntialias(_viewPointer, _antialias);
				}
			}
		}
		
		/// <summary>
		/// Enables/disables preserving black pixels when resizing a black and white image to the view.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property only applies to black and white images being resized. Alpha and color 
		/// images are not affected. Set the PreserveBlack property to true to see how an OCR 
		/// engine may interpret text after resizing an image has taken place.
		/// </para>
		/// </remarks>

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		[Description("Enables/disables preserving black pixels when resizing a black and white image to the view.")]
		public bool PreserveBlack 
		{
			get
			{
				if (IsValidControl())
				{
					_preserveBlack = WorkerImports.PS_GetViewPreserveBlack(_viewPointer);
				}
				return _preserveBlack;
			}

			set
			{
				_preserveBlack = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetViewPreserveBlack(_viewPointer, _preserveBlack);
				}
			}
		}
		
		/// <summary>
		/// Enables/disables alpha blending an image to the background of the control when an alpha channel is present in the image.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The alpha channel in the image may also be set using the AddAlphaBitmap method.
		/// </para>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		[Description("Enables/disables alpha blending an image to the background of the control when an alpha channel is present in the image.")]
		public bool AlphaBlend 
		{
			get
			{
				if (IsValidControl())
				{
					_alphaBlend = WorkerImports.PS_GetViewAlphaBlend(_viewPointer);
				}

				return _alphaBlend;
			}
			
			set
			{
				_alphaBlend = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetViewAlphaBlend(_viewPointer, _alphaBlend);
				}
			}
		}
		
		/// <summary>
		/// Enables/disables viewing an image progressively.
		/// </summary>
		/// <remarks>
		/// <para>
		/// If the source is a compressed, progressive image, the viewer displays each scan progressively.
		/// </para>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue(false)]
		[Description("Enables/disables viewing an image progressively.")]
		public bool Progressive 
		{
			get
			{ 
				if (IsValidControl())
				{
					_progressive = WorkerImports.PS_GetViewProgressive(_viewPointer);
				}
				return _progressive;
			}
			
			set
			{ 
				_progressive = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetViewProgressive(_viewPointer, _progressive);
				}
			}
		}

		/// <summary>
		/// Sets the relative brightness of the image as displayed by the control. 
		/// </summary>
		/// <remarks>
		/// <para>
		/// These values will range from -255 to 255. The default value is zero. 
		/// If this is not set, the worker will default the value to -2. 
		/// </para>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Int32 Brightness
		{
			get 
			{
				if (IsValidControl())
				{
					_brightness = (Int32)WorkerImports.PS_GetViewBrightness(_viewPointer);
				}
				return _brightness; 
			}
			
			set 
			{
				_brightness = value; 

				if (IsValidControl())
				{
					// Narrowed to short: values outside -32768..32767 wrap, so 40000 becomes
					// -25536. The documented range is -255..255.
					WorkerImports.PS_SetViewBrightness(_viewPointer, (short)_brightness);
				}
			}
		}
		
		/// <summary>
		/// Sets the relative contrast of the image as displayed by the control. 
		/// </summary>
		/// <remarks>
		/// <para>
		/// These values will range from -100 to 0. 
		/// You may observe that changing this property affects the "feel" of the change 
		/// in brightness (this effect actually results from changing the gamma in order to achieve the change in perceived contrast)
		/// </para>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Int32 Contrast
		{
			get 
			{
				if (IsValidControl())
				{
					_contrast = WorkerImports.PS_GetViewContrast(_viewPointer);
				}
				return _contrast; 
			}
			
			set 
			{
				_contrast = value; 

				if (IsValidControl())
				{
					// Narrowed to short in the same way as Brightness.
					WorkerImports.PS_SetViewContrast(_viewPointer, (short)_contrast);
				}
			}
		}

		///<summary>
		/// Reports the error, if any, that was created by the last imagXpress method to fail.
		/// </summary>
		private void CheckError()
		{
			Int32 errorNumber = 0;
			Result result = Result.Ok;
			if (IsValidControl())
			{
				// A negative worker error is made positive before it is cast to Result, so -5 and
				// 5 report the same code; 0 means no error. Without a view, ErrorInternalFailure
				// is reported.
				errorNumber = WorkerImports.PS_GetIXError(_viewPointer, false);
				
				if (errorNumber != 0)
				{
					if (errorNumber < 0)
						errorNumber = -errorNumber;
					
					result = (Result)errorNumber;
					ErrorHandler.HandleError(this, result);
				}
			}
			else
			{
				ErrorHandler.HandleError(this, Result.ErrorInternalFailure);
			}
		}

		/// <summary>
		/// Returns true if the Worker's viewPointer is Valid.
		/// </summary>
		private bool IsValidControl()
		{
			return (_viewPointer != System.IntPtr.Zero);
		}

		/// <summary>
		/// Captures the current view.
		///</summary>
		public void CaptureControl()
		{
			if (IsValidControl())
			{
				WorkerImports.PS_Capture(_viewPointer);
				// The call's own return value is not used; the outcome is read through CheckError.
				CheckError();
			}
		}

		/// <summary>
		/// Captures the window for the given window handle.
		///</summary>
		///<param name="hWnd">The window handle.</param>
		public void CaptureWindow(System.IntPtr hWnd)
		{
			if (IsValidControl())
			{
				WorkerImports.PS_CaptureWindowReq(_viewPointer, (IntPtr)hWnd);
				CheckError();
			}
		}

		/// <summary>
		///	Captures the window within the dimensions of the specified captureRectangle in
		///	terms of device pixels on the video monitor.
		///	The captured window will then be displayed in the view.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The image captured will be whatever is currently displayed on the screen. 
		/// This means you can capture parts of your own windows/dialogs and any other 
		/// visible window that you have access to on your system.
		/// </para>
		/// </remarks>
		/// <example>
		/// <para>Capture the items in the users menu and display in view control.</para>
		/// <code>
		/// dorreVikWinFormsImagXpress111.ImageXView1.CaptureWindow
		/// ((IntPtr)10, new Rectangle(5, 6, 150, 500));
		/// </code>
		/// </example>
		/// <param name="hWnd">The handle of the window you are capturing.</param>
		/// <param name="captureRectangle">A rectangle describing the dimensions of the image you are capturing.</param>
		public void CaptureWindow(System.IntPtr hWnd, Rectangle captureRectangle)
		{
			if (IsValidControl())
			{
				WorkerImports.PS_CaptureWindow(_viewPointer, (IntPtr)hWnd, captureRectangle.X, captureRectangle.Y, captureRectangle.Width, captureRectangle.Height);
				CheckError();
			}
		}

		/// <summary>
		/// Copies the current image to the Windows Clipboard.
		/// </summary>
		public void CopyToClipboard()
		{
			// With no format given, the image is copied as a DIB.
			CopyToClipboard(ClipboardFormat.Dib);
		}
		
		/// <summary>
		/// Copies the current image to the Windows Clipboard in one of three formats.
		/// </summary>
		///	<param name="format">Sets the format of the current image to copy to the clipboard.</param>		
		public void CopyToClipboard(ClipboardFormat format)
		{
			if (IsValidControl())
			{
				// The clipboard format is set on the view immediately before the copy.
				WorkerImports.PS_SetClipboardFormat(_viewPointer, format);
				WorkerImports.PS_Copy(_viewPointer);
				CheckError();
			}
		}
		
		/// <summary>
		/// Pastes and inserts the image on the clipboard into the currently displayed image.
		/// </summary>
		/// <example>
		/// <para>Pastes and inserts the image on the clipboard into the currently displayed image.</para>
		/// <code>
		/// Pastes and inserts the image on the clipboard into the currently displayed image.
		/// </code>
		/// </example>
		public void PasteFromClipboard()
		{
			if (IsValidControl())
			{
				WorkerImports.PS_Paste(_viewPointer);
				CheckError();
			}
		}
		
		/// <summary>
		/// Enables or disables dithering for the display image.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property does not modify your files. 
		/// </para>
		/// <para>
		/// 8-bit OYV/YUV hardware overlays usually require dithered display. Other 8-bit 
		/// 256-color image displays can benefit from dithered display if the image has sufficient 
		/// color depth. 
		/// </para>
		/// <para>
		/// The dithering algorithm in the viewer.exe is better than most Windows dithering algorithms 
		/// for a closely matched palette, that is, 6 to 7 bits of Red, Green and Blue. 
		/// </para>
		/// </remarks>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(true)]
		[Description("Enables/disables dithering an the display image.")]
		public bool Dithered 
		{
			get
			{ 
				if (IsValidControl())
				{
					_dithered = WorkerImports.PS_GetViewDithered(_viewPointer);
				}

				return _dithered;
			}
			
			set
			{
				_dithered = value; 

				if (IsValidControl())
				{
					WorkerImports.PS_SetViewDithered(_viewPointer, _dithered);
				}
			}
		}
		
		/// <summary>
		/// Enables or disables smoothing of the display image.
		/// </summary>
		/// <remarks>
		/// <para>
		/// If Smoothing is enabled, the display image is not 1:1 scale (when zooming or image scaling),
		/// and the video card is where the display is happening (which it should always happen on the video card)
		/// then the image will be smoothed before being sent out to the video card.  This has no effect upon
		/// the displayed image without hardware acceleration.
		/// </para>
		/// </remarks>
		/// <example>This example demonstrates one way to use this method in a project.
		/// <code>
		/// ImagXpress1.ImageXView1.Smoothing = true;
		/// </code>
		/// </example>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(true)]
		[Description("Enables/disables the smoothing effect for the display image.")]
		public bool Smoothing 
		{
			get
			{ 
				if (IsValidControl())
				{
					_smoothing = WorkerImports.PS_GetViewSmoothing(_viewPointer);
				}
				return _smoothing;
			}
			
			set
			{ 
				_smoothing = value; 

				if (IsValidControl())
				{
					WorkerImports.PS_SetViewSmoothing(_viewPointer, _smoothing);
				}
			}
		}
		
		/// <summary>
		/// Gets/Sets the "X" part of the pixel aspect ratio when 'AspectMode' is set to 'CustomAspectRatio'.
		/// </summary>
		/// <remarks> 
		/// <para>These viewing properties have no effect when using ToDIB.</para> 
		/// </remarks> 
		/// <example> 
		/// <para>Sets the "X" part of the pixel aspect ratio.</para>
		/// <code>dorreVikWinFormsImagXpress111.ImageXView1.AspectX = 4111;</code>
		/// </example> 
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Int32 AspectX 
		{
			get
			{ 
				if (IsValidControl())
				{
					_aspectX = WorkerImports.PS_GetAspectX(_viewPointer);
				}
				return _aspectX;
			}
			
			set
			{ 
				_aspectX = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetAspectX(_viewPointer, _aspectX);
				}
			}
		}
		
		/// <summary>
		/// Gets/Sets the "Y" part of the pixel aspect ratio when 'AspectMode' is set to 'CustomAspectRatio'.
		/// </summary>
		/// <remarks> 
		/// <para>These viewing properties have no effect when using ToDIB.</para> 
		/// </remarks> 
		/// <example> 
		/// <para>Sets the "Y" part of the pixel aspect ratio.</para>
		/// <code>dorreVikWinFormsImagXpress111.ImageXView1.AspectY = 1234;</code>
		/// </example> 
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Int32 AspectY 
		{
			get
			{ 
				if (IsValidControl())
				{
					_aspectY = WorkerImports.PS_GetAspectY(_viewPointer);
				}
				return _aspectY;
			}
			
			set
			{ 
				_aspectY = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetAspectY(_viewPointer, _aspectY);
				}
			}
		}
		
		/// <summary>
		/// Returns the AutoResizeType.
		/// </summary>
		/// <remarks> 
		/// <para>This property has no effect on sprites. The view uses this setting when displaying an image.</para> 
		///	<para>
		/// When using CropImage, the image displayed is the actual size of the region cropped; 
		/// the image is clipped by the size of the control.
		/// </para>
		/// </remarks> 
		/// <example> 
		/// <para>Specifies how the image will be autoresized.</para>
		/// <code>DorreVikWinFormsImagXpress111.ImageXView1.AutoResize = AutoResizeType.KeepAspect;</code>
		/// </example> 
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(AutoResizeType.CropImage)]
		[Description("Determines the method of viewing/sizing of the image to the control.")]
		public AutoResizeType AutoResize 
		{
			get
			{ 
				if (IsValidControl())
				{
					_autoSize = (AutoResizeType)WorkerImports.PS_GetAutoSize(_viewPointer);
				}
				return _autoSize;
			}
			
			set
			{ 
				_autoSize = value;

				if (IsValidControl())
				{
					// Enum values are sent to the worker as Int16, like the other enum-valued
					// settings.
					WorkerImports.PS_SetAutoSize(_viewPointer, (Int16)_autoSize);
				}
			}
		}
		
		/// <summary>
		/// Gets/Sets the current zoom factor.
		/// </summary>
		/// <example> 
		/// <para>Sets the current zoom factor.</para>
		/// <code>dorreVikWinFormsImagXpress111.ImageXView1.ZoomFactor = 1.2;</code>
		/// </example> 
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The zooming factor for the image to be displayed at.")]
		[DefaultValue(typeof(Double), "1")]
		public Double ZoomFactor 
		{
			get
			{ 
				if (IsValidControl())
				{
					this._zoomFactor = WorkerImports.PS_GetZoomFactor(_viewPointer);
				}
				return _zoomFactor;
			}
			
			set
			{ 
				Result result = Result.Ok;

				// The field keeps the new value even if the worker rejects it. The next get
				// replaces it with the worker's value.
				this._zoomFactor = value; 

				if (IsValidControl())
				{
					result = WorkerImports.PS_SetZoomFactor(_viewPointer, _zoomFactor);
					if (result != Result.Ok)
						ErrorHandler.HandleError(this, result);
				}
			}
		}
		
		/// <summary>
		/// Zoom in on the image until it exactly fits the viewing area.
		/// </summary>
		/// <param name="zoomToFitType">The type of zoom calculation we want to perform</param>
		public void ZoomToFit( ZoomToFitType zoomToFitType )
		{
			if (IsValidControl())
			{
				WorkerImports.PS_ZoomToFit(_viewPointer, (Int16) zoomToFitType );
			}
		}

		/// <summary>
		/// Gets/Sets the minimum bounding size of the control.
		/// </summary>
		/// <remarks>
		///	<para>
		///	This property sets the minimum size for the control.
		///	</para>
		/// </remarks> 
		/// <example> 
		/// <para>Specifies the minimum size of the control.</para>
		/// <code>dorreVikWinFormsImagXpress111.ImageXView1.Minimum = new Size(0,0);</code>
		/// </example>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The minimum bounding size of the control.")]
		[DefaultValue(typeof(Size), "1, 1")]
		public Size Minimum 
		{
			get
			{ 
				if (IsValidControl())
				{
					_minimum.Width = WorkerImports.PS_GetMinWidth(_viewPointer);
					_minimum.Height = WorkerImports.PS_GetMinHeight(_viewPointer);
				}
				return _minimum;
			}
			
			set
			{ 
				_minimum = value; 

				if (IsValidControl())
				{
					WorkerImports.PS_SetMinWidth(_viewPointer, _minimum.Width);
					WorkerImports.PS_SetMinHeight(_viewPointer, _minimum.Height);
				}
			}
		}
		
		/// <summary>
		/// Use Maximum to set the maximum bounding size of the control.
		/// </summary>
		/// <remarks>
		///	<para>
		///	This property sets the maximum size for the control.
		///	</para>
		/// </remarks>
		/// <example> 
		/// <para>Specifies the maximum size of the control.</para>
		/// <code>dorreVikWinFormsImagXpress111.ImageXView1.Maximum = new Size(1000,1000);</code>
		/// </example> 
		[DefaultValue(typeof(Size), "0, 0")]
		[Description("The maximum bounding size of the control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public Size Maximum 
		{
			get
			{ 
				if (IsValidControl())
				{
					_maximum.Width = WorkerImports.PS_GetMaxWidth(_viewPointer);
					_maximum.Height = WorkerImports.PS_GetMaxHeight(_viewPointer);
				}
				return _maximum;
			}
			
			set
			{ 
				_maximum = value; 

				if (IsValidControl())
				{
					WorkerImports.PS_SetMaxWidth(_viewPointer, _maximum.Width);
					WorkerImports.PS_SetMaxHeight(_viewPointer, _maximum.Height);
				}
			}
		}
		
		/// <summary>
		/// Use AlignHorizontal to set the horizontal alignment of the image.
		/// </summary>
		/// <remarks> 
		/// <para>This property has no effect on sprites. The view uses this setting when displaying an image.</para> 
		/// </remarks> 
		/// <example> 
		/// <para>Sets the horizontal alignment of the image.</para>
		/// <code>dorreVikWinFormsImagXpress111.ImageXView1.AlignHorizontal = </code>
		/// </example> 
		/// <seealso cref="AlignVertical"/>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(AlignHorizontal.Center)]
		[Description("The horizontal alignment of the image.")]
		public AlignHorizontal AlignHorizontal 
		{
			get
			{ 
				if (IsValidControl())
				{
					_alignHorizontal = (AlignHorizontal)WorkerImports.PS_GetAlignH(_viewPointer);
				}
				return _alignHorizontal;
			}
			
			set
			{ 
				_alignHorizontal = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetAlignH(_viewPointer, (Int16)_alignHorizontal);
				}
			}
		}
		
		/// <summary>
		/// Use AlignVertical to set the vertical alignment of the image.
		/// </summary>
		/// <remarks> 
		/// <para>This property has no effect on sprites. The view uses this setting when displaying an image.</para> 
		/// </remarks> 
		/// <example> 
		/// <para>Sets the vertical alignment of the image.</para>
		/// <code>dorreVikWinFormsImagXpress111.ImageXView1.AlignVertical = </code>
		/// </example> 
		[DefaultValue(AlignVertical.Center)]
		[Description("The vertical alignment of the image.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public AlignVertical AlignVertical 
		{
			get
			{ 
				if (IsValidControl())
				{
					_alignVertical = (AlignVertical)WorkerImports.PS_GetAlignV(_viewPointer);
				}
				return _alignVertical;
			}
			
			set
			{ 
				_alignVertical = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetAlignV(_viewPointer, (Int16)_alignVertical);
				}
			}
		}
		
		/// <summary>
		/// Use BorderType to select the window border type for the control.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The border only appears when then image has been resized to smaller than the viewing window. 
		/// </para>
		/// </remarks>
		/// <example> 
		/// <para>Sets the border type for the viewing window.</para>
		/// <code>dorreVikWinFormsImagXpress111.ImageXView1.BorderType = BorderType.Sunken;</code>
		/// </example> 
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(BorderType.Inset)]
		[Description("Selects the window border type for the control.")]
		public BorderType BorderType
		{
			get
			{ 
				if (IsValidControl())
				{
					_borderType = (BorderType)WorkerImports.PS_GetBorderType(_viewPointer);
				}
				return _borderType;
			}
			
			set
			{ 
				_borderType = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetBorderType(_viewPointer, (Int16)_borderType);
				}
			}
		}

		/// <summary>
		/// Displays the ImageInfo dialog, containing information about the the current state of 
		/// the ImageXView.
		/// </summary>
		public void ShowImageInfo()
		{
			// Needs both a view and an image; otherwise nothing happens.
			if (IsValidControl() && _image != null)
			{
				WorkerImports.PS_ShowImageInfo(_viewPointer, _image._imageId);
			}			
		}

		/// <summary>
		/// Use ClipRectangle to get/set the clipping rectangle for the image.
		/// </summary>
		/// <remarks> 
		/// <para>This property specifies the portion of the image which will be displayed (clipped). 
		/// This property will be ignored if the ClipRectangle coordinates are negative 
		/// and either Width or Height are 0.</para> 
		/// <para>ClipRectangle denotes the part of the image that should be cropped. 
		/// Because of this, a rectangle is always used.</para> 
		/// </remarks> 
		/// <example> 
		/// <para>Specifies the section of an image to be cropped.</para>
		/// <code>dorreVikWinFormsImagXpress111.ImageXView1.ClipRectangle = new Rectangle(0, 0, 10, 10) ;</code>
		/// </example> 
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(typeof(Rectangle), "0, 0, 0, 0")]
		[Description("Selects the clipping rectangle for the image.")]
		public Rectangle ClipRectangle
		{
			get
			{
				// Unlike most properties, this calls the worker without an IsValidControl check,
				// so it relies on the view existing. GrayMode, PixelColor, CursorPosition,
				// ImageCursorPosition and Translate do the same.
				WorkerImports.PS_GetCropRectangle(_viewPointer, out _clipRectangle);					
				return _clipRectangle;
			}

			set
			{
				_clipRectangle = value;
				// Passed by ref, so the worker can adjust _clipRectangle.
				WorkerImports.PS_SetCropRectangle(_viewPointer, ref _clipRectangle);
			}
		}

		/// <summary>
		/// Sets the video display mode which determines the maximum color depth used to render the image.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Returns or sets a value indicating the maximum color depth used to render an image.")]
		[DefaultValue(DisplayMode.TrueColor)]
		public DisplayMode DisplayMode
		{
			get 
			{
				if (IsValidControl())
				{
					_displayMode = (DisplayMode)WorkerImports.PS_GetDisplayMode(_viewPointer);
				}
				return _displayMode; 
			}
			
			set 
			{ 
				_displayMode = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetDisplayMode(_viewPointer, (Int16)_displayMode);
				}
			}
		}
		
		///<summary>
		/// Determines how grayscaling is done when showing medical images created on 10-, 12-, 14-, and 16-bit medical scanners.
		///</summary>
		/// <remarks>
		/// <para>
		/// Standard GrayMode uses an entry in the file to determine how to scale the grayscale data.
		/// </para>
		/// </remarks>
		/// <example>
		/// <para>Select the correct high grayscale method.</para>
		/// <code>DorreVikWinFormsImagXpress111.ImageXView1.GrayMode = GrayMode.Standard;</code>
		/// </example>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]		
		[Description("The high grayscale transformation method.")]
		[DefaultValue(GrayMode.Standard)]
		public GrayMode GrayMode
		{
			get 
			{
				_grayMode = WorkerImports.PS_GetViewGrayMode(_viewPointer);
				return _grayMode;
			}
			
			set 
			{ 
				_grayMode = value;
				WorkerImports.PS_SetViewGrayMode(_viewPointer, _grayMode);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Medical Medical
		{
			get{ return _medical; }

			set
			{ 
				_medical = value; 
				// A non-null Medical object is flushed to the view when it is assigned; assigning
				// null sends nothing.
				if (_medical != null)
					_medical.Flush(_viewPointer); 
			}
		}

		/// <summary>
		/// Gets the color of the pixel at the given point.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The Color of the pixel is returned as an 32-bit ARGB value. 
		/// The most significant byte contains the blue varue, the next byte - the green value, 
		/// and so on. 
		/// </para>
		/// </remarks>
		/// <example>
		/// <para>Obtain the value of the current mouse pixel.</para>
		/// <code>DorreVikWinFormsImagXpress111.ImageXView1.PixelColor;</code>
		/// </example>
		[Browsable(false)]
		public Color PixelColor
		{
			get
			{
				int argbColor = WorkerImports.PS_GetPixelColor(_viewPointer);			
				// The worker value is read as an OLE color, 0x00BBGGRR, so red is the low byte.
				// For example, 0x0000FF gives opaque red.
				_pixelColor = System.Drawing.ColorTranslator.FromOle(argbColor);				
				return _pixelColor;
			}
		}

		/// <summary>
		/// The current cursor position in screen coordinates.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This option is useful with the paint tool. As the cursor moves along the image, 
		/// the current cursor position changes.
		/// </para>
		/// </remarks>
		/// <example>
		/// <para>Obtain the current cursor position, in screen coordinates.</para>
		/// <code>DorreVikWinFormsImagXpress111.ImageXView1.CursorPosition</code>
		/// </example>
		[Browsable(false)]
		public Point CursorPosition
		{
			get
			{
				int x = 0;
				int y = 0;
				// Filled through out parameters, then copied into the cached field before it is
				// returned.
				WorkerImports.PS_GetCursorPos(_viewPointer, out x, out y);			
				_cursorPosition.X = x;
				_cursorPosition.Y = y;

				return _cursorPosition;
			}
		}

		/// <summary>
		/// The current cursor position in coordinates relative to the underlying image.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This option is useful with the paint tool. As the cursor moves along the image, 
		/// the image cursor position changes.
		/// </para>
		/// </remarks>
		/// <example>
		/// <para>Obtain the current image cursor position, in image coordinates.</para>
		/// <code>DorreVikWinFormsImagXpress111.ImageXView1.ImageCursorPosition;</code>
		/// </example>
		[Browsable(false)]
		public Point ImageCursorPosition
		{
			get
			{
				int x = 0;
				int y = 0;
				WorkerImports.PS_GetDIBCursorPos(_viewPointer, out x, out y);
				_imageCursorPosition.X = x;
				_imageCursorPosition.Y = y;
				return _imageCursorPosition;
			}
		}

		/// <summary>
		/// Translates a point from Image to Screen coordinates and vice versa, taking into account how the image
		/// is being scaled, cropped or arranged.
		/// </summary>
		/// <param name="point">A PointF representing the point that you are translating.</param>
		/// <param name="translationType">A TranslateType indicating whether we are translating to Image or Screen coordinates.</param>
		/// <returns>The translated PointF</returns>
		public System.Drawing.PointF Translate(System.Drawing.PointF point, TranslateType translationType)
		{
			float xTranslated;
			float yTranslated;
			// Each axis is translated separately, with the direction passed as an Int16.
			xTranslated = (float)WorkerImports.PS_TranslateX(_viewPointer, point.X, (Int16) translationType);
			yTranslated = (float)WorkerImports.PS_TranslateY(_viewPointer, point.Y, (Int16) translationType);
			System.Drawing.PointF rPointF = new System.Drawing.PointF();
			rPointF.X = xTranslated;
			rPointF.Y = yTranslated;
			return rPointF;
		}

		/// <summary>
		/// Use PaletteType to specify the attributes of the current palette. 
		/// </summary>
		/// <remarks> 
		/// <para>The palette is used by the display driver (if it is a 256-color or less image) to display the image in the view control.</para> 
		/// </remarks> 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public PaletteType PaletteType
		{
			get
			{ 
				if (IsValidControl())
				{
					_paletteType = (PaletteType)WorkerImports.PS_GetPalette(_viewPointer);
				}
				return _paletteType;
			}
			set
			{ 
				_paletteType = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetPalette(_viewPointer, (Int16)_paletteType);
				}
			}
		}

		/// <summary>
		/// Gets the color specified by the given index value from the 
		/// palette associated with the control.
		/// </summary>
		/// <param name="Index">Index of the color in the palette.</param>
		public System.Drawing.Color GetPaletteColor(Int32 Index)
		{
			// Without a view, White is returned.
			System.Drawing.Color color = System.Drawing.Color.White;
			int rgbColor = 0 ;

			if (IsValidControl())
			{
				// The index is narrowed to Int16. FromWin32 reads a COLORREF, so the result is
				// always opaque.
				rgbColor = WorkerImports.PS_GetPRGBColors(_viewPointer, (Int16)Index );				
				color = System.Drawing.ColorTranslator.FromWin32(rgbColor);
			}

			return color;
		}

		/// <summary>
		/// Sets the color that appears at the given index value in the control's palette.
		/// </summary>
		/// <param name="Index">Index of the color in the palette.</param>
		/// <param name="color">The color to be set in the palette.</param>
		public void SetPaletteColor(Int32 Index, Color color)
		{
			int RGBColor = 0;
			if (IsValidControl())
			{
				// ToWin32 drops alpha, so a half-transparent red is stored as plain red.
				RGBColor = System.Drawing.ColorTranslator.ToWin32(color);
				WorkerImports.PS_SetPRGBColors(_viewPointer, (Int16) Index, RGBColor );
			}
		}

		/// <summary>
		/// Use PaletteFilename to specify the filename that contains the palette for the control.
		/// </summary>
		/// <remarks>
		/// <para>PaletteFilename must be in (*.pal) format.</para>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		[Browsable(false)]
		[Description("Specifies the filename that contains the palette for the control.")]
		public string PaletteFilename 
		{
			get
			{ 
				if (IsValidControl())
				{
					IntPtr pResult = WorkerImports.PS_GetPFileName(_viewPointer);
					// PtrToStringUni copies the worker's UTF-16 string, and a null pointer gives
					// null. Without a view the getter returns null, not the last value set.
					string result = System.Runtime.InteropServices.Marshal.PtrToStringUni(pResult);
					return(result);
				}
				return null;
			}
			
			set
			{ 
				_paletteFilename = value;

				if (IsValidControl())
				{
					WorkerImports.PS_SetPFileName(_viewPointer, _paletteFilename);
				}
			}
		}
		
		///<summary>
		/// Returns the current Rubberband.
		/// It can be used to modify Rubberband properties.
		///</summary>
		///<remarks>
		/// <para>
		/// ImageXView.Rubberband.hRBand returns the specified rubberband's handle. 
		/// The handles are arrange as in the following graphic. To determine the specified 
		/// rubberband travel in window coordinates, divide the rubberband width and height 
		/// by two, and add the result to the point where handle appears.
		/// </para>
		/// <para>
		///	Note: The hRBand can be useful for identifying defective Rubberband 
		///	tools and defective paint tools for a particular ActiveX implementation.
		/// </para>
		/// </remarks> 
		/// <seealso cref = "Rubberband"/>
		[Browsable(false)]
		public Rubberband Rubberband
		{
			get { return _rubberband; }
		}
		
		///<summary>
		///
		/// Sprite - one of the uses of ImageXpress video display, it displays bitmaps
		/// on the desktop video display. Bitmaps can also be displayed on a view.
    	///
		///</summary>
		///<remarks>
		/// <para>
		/// Sprites allow ImageXpress and .NET programmers to display bitmaps on the desktop. By itself, 
		/// the capabilities of sprites is minimal, so some additional tools are needed for more advanced 
		/// programming. For example, sprites can be animated, so dialogs or animated GIF-ICO’s can be 
		/// displayed. This type of advanced programming needs to be accompanied by knowledge of window-
		/// handling in the .NET Framework. The Bitmap functions in ImagXpress can help load a .DIB into 
		/// a .BMP using the Microsoft’s GDI32 API. Please see the Microsoft Developers Network (MSDN) 
		/// Library and other tools for more information about API programming.</para>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Sprite Sprite
		{
			get { return _sprite; }
		}

		///<summary>
		/// Gets/Sets the Toolbar object for the control.
		/// Use this object to modify properties for the Default Toolbar
		/// or a custom toolbar.
		///</summary>
		///<remarks>
		///<para>The context menu may not be customized.</para>
		///</remarks>
		///<seealso cref = "Toolbar"/>
		[Browsable(false)]
		public Toolbar Toolbar
		{
			get { return _toolbar; }
		}
		
		/// <summary>
		/// Retrieves the currently active tool.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The ToolActive property lets you determine the active tool. This procedure is 
		/// useful for advanced programming with tools, and to understand how buttons are 
		/// associated with tools. For example, the Notate button visible in a standard 
		/// toolbar on the controls is responsible for placing notations on an image in a view. 
		/// This is done by invoking the "Notate" tool that is already embedded in the control. 
		/// If you are using your own toolbar rather than the default toolbar, you can use 
		/// ToolActive to determine and change the lost or changed tools. If you import tools 
		/// into the control, a viewer can activate those tools through ToolActive if desired.
		/// </para>
		/// </remarks>
		[Browsable(false)]
		[Description("Retrieves the currently active tool.")]
		public Tool ToolActive
		{
			get
			{
				// Read from the worker while the view exists; otherwise the last value read is
				// returned.
				if (IsValidControl())
				_activeTool = WorkerImports.PS_GetToolActive(_viewPointer);

				return _activeTool;
			}
		}

		///<summary>
		/// Get the currently assigned tool, radio buttons etc.
		/// for a mouse button and shift key combination.
		///</summary>
		///<remarks>
		/// <para>
		///	Left and Right buttons can be used for the mouseButton.
		/// </para>
		/// <para>
		///	Shift, Control and Alt are the only valid values for the key parameter.
		/// </para>
		///</remarks>
		///<seealso cref = "ClassificationType"/> 
		///<seealso cref = "ToolAttribute"/>
		///<seealso cref = "Tool"/>
		///
		public Tool ToolGet(MouseButtons mouseButton, Keys key)
		{
			Int16 mb = 0;
			Int16 ks = 0;
			Tool curTool = Tool.None;

			// The button and key are translated before IsValidControl, so a bad button or key
			// reaches ErrorHandler even when the view does not exist.
			mb = TranslateMouseButton(mouseButton);
			ks = TranslateShiftKey(key);

			if (IsValidControl())
			{
				curTool = WorkerImports.PS_GetTool(_viewPointer, mb, ks);
			}
			return curTool;
		}
		
		///<summary>
		/// Sets the currently assigned tool, radio buttons etc.
		/// for a mouse button and shift key combination.
		///</summary>
		///<remarks>
		/// <para>
		///	Left and Right buttons can be used for the mouseButton.
		/// </para>
		/// <para>
		///	Shift, Control and Alt are the only valid values for the key parameter.
		///</para>
		/// </remarks>
		///<seealso cref = "ClassificationType"/> 
		///<seealso cref = "ToolAttribute"/>
		///<seealso cref = "Tool"/>
		///
		public void ToolSet(Tool tool, MouseButtons mouseButton, Keys key)
		{
			Int16 mb = 0;
			Int16 ks = 0;

			mb = TranslateMouseButton(mouseButton);			       
			ks = TranslateShiftKey(key);			

			if (IsValidControl())
			{
				WorkerImports.PS_SetTool(_viewPointer, tool, mb, ks);
			}			
		}

        private Int16 TranslateMouseButton(MouseButtons mouseButton)
		{
			// Buttons map to bit flags: Left 1, Right 2, Middle 4. A combination such as
			// Left|Right is not one of the cases and falls to default.
			Int16 mb = 0;
			switch(mouseButton)
			{
				case MouseButtons.None: 
					mb = 0;
					break;
				case MouseButtons.Left:	
					mb = (Int16)1;
					break;
				case MouseButtons.Right: 
					mb = (Int16) 2;
					break;
				case MouseButtons.Middle: 
					mb = (Int16)4;
					break;
				default: 
					string msg = string.Format(CultureInfo.CurrentUICulture, "MouseButtons.None, MouseButtons.Left, MouseButtons.Middle, MouseButtons.Right are only supported.");
					ArgumentOutOfRangeException argexcp = new ArgumentOutOfRangeException(string.Format(CultureInfo.CurrentUICulture, "mouseButton"), mouseButton, msg);
					ErrorHandler.HandleError(this, Result.ErrorInvalidOption, msg, argexcp);
					break;
			}
			return mb;
		}
		
		private Int16 TranslateShiftKey(Keys key)
		{
			Int16 ks = 0;
			UInt16 uks = 0;
			// Only the modifier bits Shift, Alt and Control are allowed. ShiftKey and ControlKey
			// are key codes, not modifier bits, so passing them trips this check.
			Keys check = Keys.Shift | Keys.Alt | Keys.Control;
			if((key &  ~check) != 0)
			{
				string msg = string.Format(CultureInfo.CurrentUICulture, "Shift, Alt and Control keys only allowable");
				ArgumentOutOfRangeException argexcp = new ArgumentOutOfRangeException(string.Format(CultureInfo.CurrentUICulture, "key"), key, msg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, msg, argexcp);
			}

			if((key & (Keys.ShiftKey | Keys.Shift)) != 0)
			{
				// The result is a set of flags: Shift 1, Control 2, Alt 4. Control+Shift gives 3.
				uks = (UInt16) (uks | 1);									
			}
			if((key & (Keys.ControlKey | Keys.Control)) != 0)
			{
				uks = (UInt16) (uks | 2);												
			}
			if((key & (Keys.Alt)) != 0)
			{
				uks = (UInt16) (uks | 4);												
			}

			ks = (Int16) uks;
			return ks;
		}
		///<summary>
		/// Gets any tool attribute. The ToolAttribute
		/// parameter determines the attribute to get.
		///</summary>
		///<remarks>
		/// <para>
		/// This method also works to get enumerated tool attributes.
		/// </para>
		///</remarks>
		///<seealso cref = "Tool"/>
		///<seealso cref = "ToolAttribute"/>
		public Int32 ToolGetAttribute(Tool tool, ToolAttribute attribute)
		{
			Int32 val = 0;

			if (IsValidControl())
			{
				// The call returns only the value; success is read back through PS_GetIXError.
				val = WorkerImports.PS_GetToolAttribute(_viewPointer, tool, attribute);
				
				Result result = (Result) WorkerImports.PS_GetIXError(_viewPointer, false);
				
				if (result != Result.Ok)
						ErrorHandler.HandleError(this, result);
			}

			return val;
		}
		
		///<summary>
		/// Sets any tool attribute. The toolAttribute
		/// parameter determines the attribute to set.
		///</summary>
		///<remarks>
		/// This method also works to set enumerated tool attributes.
		///</remarks>
		///<seealso cref = "Tool"/>
		///<seealso cref = "ToolAttribute"/>
		public void ToolSetAttribute(Tool tool, ToolAttribute attribute, Int32 newValue)
		{
			if (IsValidControl())
			{
				WorkerImports.PS_SetToolAttribute(_viewPointer, tool, attribute, newValue);
	   
				// Success is read back through PS_GetIXError, since the setter reports nothing
				// itself.
				Result result = (Result) WorkerImports.PS_GetIXError(_viewPointer, false);
				
				if (result != Result.Ok)
					ErrorHandler.HandleError(this, result);
			}
		}

		/// <summary>
		/// This property supplies the monitor's profile filename.
		/// </summary>
		/// <remarks>
		///	<para>
		/// Specifies the monitor profile by filename.
		/// </para>
		/// </remarks>
		/// <example>
		/// This code example shows how to set the monitor profile name:
		/// <code>dorreVikActiveXImagXpress11.ImageXView1.MonitorProfileName = 
		/// @"C:\Program Files\Pegasus\Mondisk1.pcc";</code>
		/// </example>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Description("This property supplies the monitor’s profile filename.")]
		[DefaultValue("")]
		public string MonitorProfileName
		{
			get
			{ 
				if (IsValidControl())
				{
					IntPtr pResult = WorkerImports.PS_GetMonitorProfileName(_viewPointer);
					string result = System.Runtime.InteropServices.Marshal.PtrToStringUni(pResult);
					return (result);
				}
				return null;
			}
			
			set
			{ 
				// A value set before the view exists is dropped, and the getter returns null in
				// that state. The Target and Printer profile names behave the same way.
				if (IsValidControl())
				{
					WorkerImports.PS_SetMonitorProfileName(_viewPointer, value);
				}
			}

		}

		/// <summary>
		/// This property supplies the target profile's filename.
		/// </summary>
		/// <remarks>
		///	<para>
		/// Specifies the target profile by filename.
		/// </para>
		/// </remarks>
		/// <example>
		/// This code example shows how to set the target profile name:
		/// <code>dorreVikActiveXImagXpress11.ImageXView1.TargetProfileName = 
		/// @"C:\Program Files\Pegasus\Testscan1.ics";</code>
		/// </example>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		[Browsable(false)]
		[Description("This property supplies the target profile’s filename.")]
		public string TargetProfileName
		{
			get
			{ 
				if (IsValidControl())
				{
					IntPtr pResult = WorkerImports.PS_GetTargetProfileName(_viewPointer);
					string result = System.Runtime.InteropServices.Marshal.PtrToStringUni(pResult);
					return (result);
				}
				return null;
			}
			
			set
			{ 
				if (IsValidControl())
				{
					WorkerImports.PS_SetTargetProfileName(_viewPointer, value);
				}
			}
		}

		/// <summary>
		/// This property supplies the printer's profile filename.
		/// </summary>
		/// <remarks>
		///	<para>
		/// Specifies the printer profile by filename.
		/// </para>
		/// </remarks>
		/// <example>
		/// This code example shows how to set the printer profile name:
		/// <code>dorreVikActiveXImagXpress11.ImageXView1.PrinterProfileName = 
		/// @"C:\Program Files\Pegasus\printer1.ics";</code>
		/// </example>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		[Browsable(false)]
		[Description("This property supplies the printer’s profile filename.")]
		public string PrinterProfileName
		{
			get
			{ 
				if (IsValidControl())
				{
					IntPtr pResult = WorkerImports.PS_GetPrinterProfileName(_viewPointer);
					string result = System.Runtime.InteropServices.Marshal.PtrToStringUni(pResult);
					return (result);
				}
				return null;
			}
			
			set
			{ 
				if (IsValidControl())
				{
					WorkerImports.PS_SetPrinterProfileName(_viewPointer, value);
				}
			}
			
		}

		/// <summary>
		/// This is the property that enables/disables color management.
		/// </summary>
		/// <remarks>
		///	<para>
		/// Enables/disables color management.
		/// </para>
		/// </remarks>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		[Browsable(false)]
		[Description("This is the property that enables/disables color management.")]
		public bool IcmEnabled
		{
			get
			{
				// Without a view, the getter returns false and the setter does nothing.
				// IcmProofingEnabled behaves the same way.
				if (IsValidControl())
				{
					return WorkerImports.PS_GetICMEnabled(_viewPointer);					
				}
				
				return false;
			}
			
			set
			{ 
				if (IsValidControl())
				{
					WorkerImports.PS_SetICMEnabled(_viewPointer, value);
				}			
			}
		}

		/// <summary>
		/// This property enables/disables ICM target proofing.
		/// </summary>
		/// <remarks>
		///	<para>
		/// Enables/disables ICM target proofing.
		/// </para>
		/// </remarks>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		[Browsable(false)]
		[Description("This property enables/disables ICM target proofing.")]
		public bool IcmProofingEnabled
		{
			get
			{
				if (IsValidControl())
				{
					return WorkerImports.PS_GetICMProofingEnabled(_viewPointer);
				}
				
				return false;
			}
			
			set
			{ 
				if (IsValidControl())
				{
					WorkerImports.PS_SetICMProofingEnabled(_viewPointer, value);
				}
			}

		}
		
		/// <summary>
		/// This property specifies how the color profiles should be applied.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Specifies how the color profiles supplied to color management should be applied to 
		/// the display.
		/// </para>
		/// <para>
		/// The following table shows ColorManagment's rendering intent:
		///	<list type="table">
		///	<listheader>
		///	<term>Name</term><description>Description</description>
		///	</listheader>
		///	<item>
		///	<term>ICM_INTENT_IMAGES</term><description>Best color composition of images including text.</description>
		///	</item>
		///
		///	<item>
		///	<term>ICM_INTENT_WYSIWYG</term><description>Best match to target.</description>
		///	</item>
		///
		///	<item>
		///	<term>ICM_INTENT_COLORIMETRIC</term><description>Raw colorimetric color match from source to destination, and must be used in combination with the WYSIWYG method.</description>
		///	</item>
		/// </list>
		/// </para>
		/// </remarks>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(RenderIntent.Images)]
		[Browsable(false)]
		[Description("This property specifies how the color profiles should be applied.")]
		public RenderIntent ColorRenderIntent
		{
			get
			{
				if (IsValidControl())
				{
					return WorkerImports.PS_GetRenderIntent(_viewPointer);
				}
				
				// Without a view, this returns Images, the same value as DefaultValue.
				return RenderIntent.Images;
			}
			
			set
			{ 
				if (IsValidControl())
				{
					WorkerImports.PS_SetRenderIntent(_viewPointer, value);
				}
			}
		}

		private int ToPixelX(Graphics g, float x)
		{
			// Converts page units to device pixels. Document is 1/300 inch, Display is taken as
			// 1/75 inch, Point is 1/72 inch and Millimeter is 1/25.4 inch. For example, 2 inches
			// at 300 dpi gives 600. The int cast truncates toward zero.
			float fScaleFactor = 1.0f;
			switch (g.PageUnit) 
			{
				case GraphicsUnit.World:
				case GraphicsUnit.Pixel:
					fScaleFactor = g.PageScale;
					break;
				case GraphicsUnit.Document:
					fScaleFactor = g.PageScale * g.DpiX / 300.0f;
					break;				
				case GraphicsUnit.Display:
					fScaleFactor = g.PageScale * g.DpiX / 75.0f;
					break;
				case GraphicsUnit.Inch:
					fScaleFactor = g.PageScale * g.DpiX;
					break;
				case GraphicsUnit.Millimeter:
					fScaleFactor = g.PageScale * g.DpiX / 25.4f;
					break;
				case GraphicsUnit.Point:
					fScaleFactor = g.PageScale * g.DpiX / 72.0f;
					break;
			}
			float xPixels = x * fScaleFactor;

			return (int)xPixels;
		}

		private int ToPixelY(Graphics g, float y)
		{
			// Same as ToPixelX, but uses DpiY.
			float fScaleFactor = 1.0f;
			switch (g.PageUnit) 
			{
				case GraphicsUnit.World:
				case GraphicsUnit.Pixel:
					fScaleFactor = g.PageScale;
					break;
				case GraphicsUnit.Document:
					fScaleFactor = g.PageScale * g.DpiY / 300.0f;
					break;				
				case GraphicsUnit.Display:
					fScaleFactor = g.PageScale * g.DpiY / 75.0f;
					break;
				case GraphicsUnit.Inch:
					fScaleFactor = g.PageScale * g.DpiY;
					break;
				case GraphicsUnit.Millimeter:
					fScaleFactor = g.PageScale * g.DpiY / 25.4f;
					break;
				case GraphicsUnit.Point:
					fScaleFactor = g.PageScale * g.DpiY / 72.0f;
					break;
			}
			float yPixels = y * fScaleFactor;

			return (int)yPixels;
		}

 		private int ToTwipsX(Graphics g, float x, bool bPrinting)
		{
			// 1440 twips per inch. In Pixel or World units, 96 pixels at 96 dpi give 1440. In
			// Document units, 300 give 1440. In Millimeter units, 25.4 give 1440. In Point units,
			// 72 give 1440.
			float fScaleFactor = 1440.0f;
			switch (g.PageUnit) 
			{
				case GraphicsUnit.World:
				case GraphicsUnit.Pixel:
					fScaleFactor = g.PageScale / g.DpiX * 1440.0f;
					break;
				case GraphicsUnit.Document:
					fScaleFactor = g.PageScale * 1440.0f / 300.0f;
					break;				
				case GraphicsUnit.Display:
					// Display units count as 1/100 inch on a printer and 1/75 inch otherwise. On
					// paper, 100 units give 1440 twips; on screen, 100 units give 1920.
					if (bPrinting)
						fScaleFactor = g.PageScale * 1440.0f / 100.0f;
					else
						fScaleFactor = g.PageScale * 1440.0f / 75.0f;

					break;
				case GraphicsUnit.Inch:
					fScaleFactor = g.PageScale * 1440.0f;
					break;
				case GraphicsUnit.Millimeter:
					fScaleFactor = g.PageScale * 1440.0f / 25.4f;
					break;
				case GraphicsUnit.Point:
					fScaleFactor = g.PageScale * 1440.0f / 72.0f;
					break;
			}
			float xTwips = x * fScaleFactor;

			return (int)xTwips;
		}

 		private int ToTwipsY(Graphics g, float y, bool bPrinting)
		{
			// Same as ToTwipsX, but uses DpiY. 1440 without the f suffix gives the same float.
			float fScaleFactor = 1440;
			switch (g.PageUnit) 
			{
				case GraphicsUnit.World:
				case GraphicsUnit.Pixel:
					fScaleFactor = g.PageScale / g.DpiY * 1440.0f;
					break;
				case GraphicsUnit.Document:
					fScaleFactor = g.PageScale * 1440.0f / 300.0f;
					break;				
				case GraphicsUnit.Display:
					if (bPrinting)
						fScaleFactor = g.PageScale * 1440.0f / 100.0f;
					else
						fScaleFactor = g.PageScale * 1440.0f / 75.0f;
					break;
				case GraphicsUnit.Inch:
					fScaleFactor = g.PageScale * 1440.0f;
					break;
				case GraphicsUnit.Millimeter:
					fScaleFactor = g.PageScale * 1440.0f / 25.4f;
					break;
				case GraphicsUnit.Point:
					fScaleFactor = g.PageScale * 1440.0f / 72.0f;
					break;
			}
			float yTwips = y * fScaleFactor;

			return (int)yTwips;
		}
		#endregion

		/// <summary>
		/// Signature of the callback registered in Initialize. The event data is passed by ref.
		/// </summary>
		internal delegate void ImageXViewEventsDelegate(ref EventData eventData);
	}
}
