// Stand-in for the native ImagXpress 8 worker (DorreVik.Common.ImagXpress8.8.0.47.0.ssm) and for WorkerImports, the
// missing file that declared its entry points. The worker cannot be had, so this managed class has the names and
// signatures that ImageXView, Licensing and ImageX call and does their work with System.Drawing and WinForms: it
// keeps each view's settings, paints the view's image into the control (zoom, fit, scroll, alignment, border,
// brightness/contrast, medical window), answers pixel, cursor, coordinate and palette questions from the image,
// runs the mouse tools, prints, captures controls, uses the clipboard, and raises the view events through the
// delegate the view registers. Nothing is extracted or loaded: LoadWorkerDllFromResource only counts users.
// Licensing: every unlock is refused; the evaluation mode, edition and add-on behavior are kept and reported, and
// in Watermark mode the view paints an evaluation mark. Not done: toolbars, sprites, context menus, ICM transforms
// (the profile settings are kept), palettes on true-color displays.
namespace DorreVik.WinForms.ImagXpress8
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	internal partial class WorkerImports
	{
		internal delegate bool DesignRunProc(int dwID);

		private static int workerUsers;

		internal WorkerImports()
		{
		}

		#region Loading

		internal static void LoadWorkerDllFromResource()
		{
			lock (typeof(WorkerImports))
				workerUsers++;
		}

		internal static void UnloadWorkerDll()
		{
			lock (typeof(WorkerImports))
				if (workerUsers > 0)
					workerUsers--;
		}

		internal static bool IsWorkerDllLoaded()
		{
			return workerUsers > 0;
		}

		#endregion

		#region Licensing

		private static EvaluationMode evaluationMode = EvaluationMode.Automatic;
		private static InternalLicenseEditionType licenseEdition = InternalLicenseEditionType.ImagXpressStandard;
		private static AddOnBehaviorType addOnBehavior = AddOnBehaviorType.ShowEvaluationDialog;
		private static int nextLicense = 1;

		internal static Result IX_WrkrInit(out int pegLicense, DesignRunProc pfnDesignRun, int runtimeFlag)
		{
			pegLicense = nextLicense++;
			return Result.Ok;
		}

		internal static void IX_WrkrInit2(int reserved) { }

		internal static void IX_FreeObj(int pegLicense) { }

		// no unlock code is known to the stand-in
		internal static Result UnlockControl(int code1, int code2, int code3, int code4) { return Result.ErrorInvalidLicense; }

		internal static Result IX_WrkrUnlockWeb(string unlock) { return Result.ErrorInvalidWebIntegratorLicense; }

		internal static Result IX_WrkrIntegratorKey(int code1, int code2, int code3, int code4) { return Result.ErrorInvalidLicense; }

		internal static Result IX_WrkrAddOnLicense(string addOn) { return Result.ErrorInvalidAddOnLicense; }

		internal static EvaluationMode IX_WrkrGetEvalMode() { return evaluationMode; }

		internal static void IX_WrkrSetEvalMode(EvaluationMode mode) { evaluationMode = mode; }

		internal static InternalLicenseEditionType IX_WrkrGetLicenseEdition() { return licenseEdition; }

		internal static void IX_WrkrSetLicenseEdition(InternalLicenseEditionType edition) { licenseEdition = edition; }

		internal static void IX_WrkrSetAddOnBehavior(AddOnBehaviorType behavior) { addOnBehavior = behavior; }

		// under Mono the device context of a printer's Graphics is that Graphics itself, which libgdiplus gives back for it
		internal static bool IX_IsPrinterHdc(IntPtr hdc)
		{
			IntPtr graphics;
			bool printer = GdipCreateFromHDC(hdc, out graphics) == 0 && graphics == hdc;
			if (!printer && graphics != IntPtr.Zero)
				GdipDeleteGraphics(graphics);
			return printer;
		}

		[DllImport("gdiplus")] private static extern int GdipCreateFromHDC(IntPtr hdc, out IntPtr graphics);
		[DllImport("gdiplus")] private static extern int GdipDeleteGraphics(IntPtr graphics);
		[DllImport("gdiplus")] private static extern int GdipGetDC(IntPtr graphics, out IntPtr hdc);
		[DllImport("gdiplus")] private static extern int GdipReleaseDC(IntPtr graphics, IntPtr hdc);

		#endregion

		#region Views

		// the settings and state of one view
		internal class ViewState
		{
			internal Control control;
			internal IntPtr hwnd;
			internal int imageId;
			internal int lastError;
			internal ImageXView.ImageXViewEventsDelegate events;
			internal bool userMode, autoClose, contextMenu, update = true;
			internal Color backColor = SystemColors.Control;
			internal bool antialias = true, preserveBlack, alphaBlend, progressive, dithered = true, smoothing = true;
			internal short brightness, contrast, displayMode, palette;
			internal GrayMode grayMode;
			internal MedicalData medical;
			internal bool hasMedical;
			internal int aspectX = 1, aspectY = 1;
			internal AutoResizeType autoSize = AutoResizeType.CropImage;
			internal double zoom = 1.0;
			internal int minWidth = 1, minHeight = 1, maxWidth, maxHeight;
			internal short alignH = (short)AlignHorizontal.Center, alignV = (short)AlignVertical.Center, border = (short)BorderType.Inset;
			internal Rectangle crop;
			internal Point scroll;
			internal short scrollBars;
			internal int[] paletteColors = new int[256];
			internal string paletteFile = string.Empty;
			internal Hashtable tools = new Hashtable();
			internal Hashtable toolAttributes = new Hashtable();
			internal Tool activeTool;
			internal bool pressed, dragged;
			internal Point mouseDown, mouse;
			internal string monitorProfile = string.Empty, targetProfile = string.Empty, printerProfile = string.Empty;
			internal bool icm, icmProofing;
			internal RenderIntent renderIntent;
			internal ClipboardFormat clipboardFormat;
			internal Rectangle printer;
			internal IntPtr text = IntPtr.Zero;
		}

		private static Hashtable views = new Hashtable();
		private static int nextView = 1;

		// the view of a pointer; an unknown pointer gets settings that are not kept
		private static ViewState View(IntPtr view)
		{
			lock (views)
			{
				ViewState state = (ViewState)views[view];
				return state != null ? state : new ViewState();
			}
		}

		private static Bitmap ViewImage(ViewState v)
		{
			ImageBuffer buffer = GetImage(v.imageId);
			return buffer != null ? buffer.bitmap : null;
		}

		// repaints the view, and sizes the control to the image when it is to follow it
		private static void Changed(ViewState v)
		{
			if (v.control == null || !v.update)
				return;
			Bitmap image = ViewImage(v);
			if (v.autoSize == AutoResizeType.ResizeControl && image != null)
			{
				int width = Math.Max(v.minWidth, (int)(image.Width * v.zoom));
				int height = Math.Max(v.minHeight, (int)(image.Height * v.zoom));
				if (v.maxWidth > 0)
					width = Math.Min(width, v.maxWidth);
				if (v.maxHeight > 0)
					height = Math.Min(height, v.maxHeight);
				v.control.ClientSize = new Size(width, height);
			}
			v.control.Invalidate();
		}

		private static void Raise(ViewState v, EventData eventData)
		{
			if (v.events != null)
				v.events(ref eventData);
		}

		private static IntPtr Text(ViewState v, string value)
		{
			if (v.text != IntPtr.Zero)
				Marshal.FreeHGlobal(v.text);
			v.text = Marshal.StringToHGlobalUni(value != null ? value : string.Empty);
			return v.text;
		}

		internal static Result PS_Initialize(out IntPtr view, IntPtr pegLicense, bool flag)
		{
			lock (views)
			{
				view = (IntPtr)nextView++;
				views[view] = new ViewState();
			}
			return Result.Ok;
		}

		internal static Result PS_Destroy(IntPtr view)
		{
			lock (views)
			{
				ViewState v = (ViewState)views[view];
				if (v != null && v.text != IntPtr.Zero)
					Marshal.FreeHGlobal(v.text);
				views.Remove(view);
			}
			return Result.Ok;
		}

		internal static void PS_InitAmbientUserMode(IntPtr view, bool userMode) { View(view).userMode = userMode; }
		internal static void PS_SetAutoClose(IntPtr view, bool autoClose) { View(view).autoClose = autoClose; }
		internal static void IX_SetContextMenuEnabled(IntPtr view, bool enabled) { View(view).contextMenu = enabled; }

		internal static Result IX_RegisterViewDelegate(IntPtr view, ImageXView.ImageXViewEventsDelegate events)
		{
			View(view).events = events;
			return Result.Ok;
		}

		// the data of a WM_IXEVENT message: lParam points to it
		internal static void IX_GetEventData(IntPtr lParam, out EventData data)
		{
			data = lParam == IntPtr.Zero ? new EventData() : (EventData)Marshal.PtrToStructure(lParam, typeof(EventData));
		}

		internal static IntPtr PS_HWnd(IntPtr view) { return View(view).hwnd; }

		internal static void PS_DestroyWindow(IntPtr view, bool flag)
		{
			ViewState v = View(view);
			v.control = null;
			v.hwnd = IntPtr.Zero;
		}

		internal static Result PS_SetWindow(IntPtr view, IntPtr hwnd)
		{
			ViewState v = View(view);
			v.hwnd = hwnd;
			v.control = Control.FromHandle(hwnd);
			ScrollableControl scrollable = v.control as ScrollableControl;
			if (scrollable != null)
				scrollable.Scroll += delegate(object sender, System.Windows.Forms.ScrollEventArgs e)
				{
					RaiseScroll(v, e.ScrollOrientation == ScrollOrientation.HorizontalScroll ? e.NewValue - e.OldValue : 0,
						e.ScrollOrientation == ScrollOrientation.VerticalScroll ? e.NewValue - e.OldValue : 0);
				};
			return Result.Ok;
		}

		internal static int PS_GetIXError(IntPtr view, bool flag) { return View(view).lastError; }
		internal static void PS_SetBackColor(IntPtr view, int oleColor) { ViewState v = View(view); v.backColor = ColorTranslator.FromOle(oleColor); Changed(v); }
		internal static void PS_SetProcessBufferID(IntPtr view, int imageId) { View(view).imageId = imageId; }
		internal static void PS_SetViewBufferID(IntPtr view, int imageId) { ViewState v = View(view); v.imageId = imageId; v.scroll = Point.Empty; Changed(v); }
		internal static bool PS_GetUpdate(IntPtr view) { return View(view).update; }
		internal static void PS_SetUpdate(IntPtr view, bool update) { ViewState v = View(view); v.update = update; Changed(v); }

		// rendering options
		internal static bool PS_GetViewAntialias(IntPtr view) { return View(view).antialias; }
		internal static void PS_SetViewAntialias(IntPtr view, bool value) { ViewState v = View(view); v.antialias = value; Changed(v); }
		internal static bool PS_GetViewPreserveBlack(IntPtr view) { return View(view).preserveBlack; }
		internal static void PS_SetViewPreserveBlack(IntPtr view, bool value) { ViewState v = View(view); v.preserveBlack = value; Changed(v); }
		internal static bool PS_GetViewAlphaBlend(IntPtr view) { return View(view).alphaBlend; }
		internal static void PS_SetViewAlphaBlend(IntPtr view, bool value) { ViewState v = View(view); v.alphaBlend = value; Changed(v); }
		internal static bool PS_GetViewProgressive(IntPtr view) { return View(view).progressive; }
		internal static void PS_SetViewProgressive(IntPtr view, bool value) { View(view).progressive = value; }
		internal static bool PS_GetViewDithered(IntPtr view) { return View(view).dithered; }
		internal static void PS_SetViewDithered(IntPtr view, bool value) { View(view).dithered = value; }
		internal static bool PS_GetViewSmoothing(IntPtr view) { return View(view).smoothing; }
		internal static void PS_SetViewSmoothing(IntPtr view, bool value) { ViewState v = View(view); v.smoothing = value; Changed(v); }
		internal static short PS_GetViewBrightness(IntPtr view) { return View(view).brightness; }
		internal static void PS_SetViewBrightness(IntPtr view, short value) { ViewState v = View(view); v.brightness = value; Changed(v); }
		internal static short PS_GetViewContrast(IntPtr view) { return View(view).contrast; }
		internal static void PS_SetViewContrast(IntPtr view, short value) { ViewState v = View(view); v.contrast = value; Changed(v); }
		internal static GrayMode PS_GetViewGrayMode(IntPtr view) { return View(view).grayMode; }
		internal static void PS_SetViewGrayMode(IntPtr view, GrayMode value) { ViewState v = View(view); v.grayMode = value; Changed(v); }
		internal static short PS_GetDisplayMode(IntPtr view) { return View(view).displayMode; }
		internal static void PS_SetDisplayMode(IntPtr view, short value) { View(view).displayMode = value; }
		internal static void PS_SetMedical(IntPtr view, ref MedicalData medical) { ViewState v = View(view); v.medical = medical; v.hasMedical = true; Changed(v); }

		// geometry
		internal static int PS_GetAspectX(IntPtr view) { return View(view).aspectX; }
		internal static void PS_SetAspectX(IntPtr view, int value) { ViewState v = View(view); v.aspectX = value; Changed(v); }
		internal static int PS_GetAspectY(IntPtr view) { return View(view).aspectY; }
		internal static void PS_SetAspectY(IntPtr view, int value) { ViewState v = View(view); v.aspectY = value; Changed(v); }
		internal static short PS_GetAutoSize(IntPtr view) { return (short)View(view).autoSize; }
		internal static void PS_SetAutoSize(IntPtr view, short value) { ViewState v = View(view); v.autoSize = (AutoResizeType)value; Changed(v); }
		internal static int PS_GetMinWidth(IntPtr view) { return View(view).minWidth; }
		internal static void PS_SetMinWidth(IntPtr view, int value) { View(view).minWidth = value; }
		internal static int PS_GetMinHeight(IntPtr view) { return View(view).minHeight; }
		internal static void PS_SetMinHeight(IntPtr view, int value) { View(view).minHeight = value; }
		internal static int PS_GetMaxWidth(IntPtr view) { return View(view).maxWidth; }
		internal static void PS_SetMaxWidth(IntPtr view, int value) { View(view).maxWidth = value; }
		internal static int PS_GetMaxHeight(IntPtr view) { return View(view).maxHeight; }
		internal static void PS_SetMaxHeight(IntPtr view, int value) { ViewState v = View(view); v.maxHeight = value; Changed(v); }
		internal static short PS_GetAlignH(IntPtr view) { return View(view).alignH; }
		internal static void PS_SetAlignH(IntPtr view, short value) { ViewState v = View(view); v.alignH = value; Changed(v); }
		internal static short PS_GetAlignV(IntPtr view) { return View(view).alignV; }
		internal static void PS_SetAlignV(IntPtr view, short value) { ViewState v = View(view); v.alignV = value; Changed(v); }
		internal static short PS_GetBorderType(IntPtr view) { return View(view).border; }
		internal static void PS_SetBorderType(IntPtr view, short value) { ViewState v = View(view); v.border = value; Changed(v); }
		internal static void PS_GetCropRectangle(IntPtr view, out Rectangle crop) { crop = View(view).crop; }
		internal static void PS_SetCropRectangle(IntPtr view, ref Rectangle crop) { ViewState v = View(view); v.crop = crop; Changed(v); }

		internal static double PS_GetZoomFactor(IntPtr view) { return View(view).zoom; }

		internal static Result PS_SetZoomFactor(IntPtr view, double zoom)
		{
			if (zoom <= 0)
				return Result.ErrorInvalidPropertyValue;
			ViewState v = View(view);
			v.zoom = zoom;
			Changed(v);
			return Result.Ok;
		}

		internal static void PS_ZoomToFit(IntPtr view, short type)
		{
			ViewState v = View(view);
			Bitmap image = ViewImage(v);
			if (image == null || v.control == null)
				return;
			Rectangle source = Source(v, image);
			double x = (double)v.control.ClientSize.Width / DisplayWidth(v, source);
			double y = (double)v.control.ClientSize.Height / source.Height;
			v.zoom = type == (short)ZoomToFitType.FitWidth ? x : type == (short)ZoomToFitType.FitHeight ? y : Math.Min(x, y);
			v.scroll = Point.Empty;
			Changed(v);
		}

		internal static Result PS_SetScrollBars(IntPtr view, short bars) { ViewState v = View(view); v.scrollBars = bars; Changed(v); return Result.Ok; }
		internal static int PS_GetScrollX(IntPtr view) { return Scroll(View(view)).X; }
		internal static int PS_GetScrollY(IntPtr view) { return Scroll(View(view)).Y; }
		internal static void PS_SetScrollX(IntPtr view, int x) { ViewState v = View(view); SetScroll(v, new Point(x, Scroll(v).Y)); }
		internal static void PS_SetScrollY(IntPtr view, int y) { ViewState v = View(view); SetScroll(v, new Point(Scroll(v).X, y)); }

		// scroll bars are those of the control; without them the view keeps its own position
		private static ScrollableControl Scrolling(ViewState v)
		{
			ScrollableControl scrollable = v.control as ScrollableControl;
			return v.scrollBars != 0 && scrollable != null && scrollable.AutoScroll ? scrollable : null;
		}

		private static Point Scroll(ViewState v)
		{
			ScrollableControl scrollable = Scrolling(v);
			return scrollable != null ? new Point(-scrollable.AutoScrollPosition.X, -scrollable.AutoScrollPosition.Y) : v.scroll;
		}

		private static void SetScroll(ViewState v, Point position)
		{
			ScrollableControl scrollable = Scrolling(v);
			v.scroll = position;
			Bitmap image = ViewImage(v);
			Rectangle source;
			if (image != null)
				Layout(v, image, ClientSize(v), out source);
			if (scrollable != null)
				scrollable.AutoScrollPosition = position;
			Changed(v);
		}

		private static void RaiseScroll(ViewState v, int dx, int dy)
		{
			EventData eventData = new EventData();
			eventData.Id = IxEventId.ScrollEvent;
			eventData.scroll.nDeltaX = dx;
			eventData.scroll.nDeltaY = dy;
			Raise(v, eventData);
		}

		// the part of the image shown: the crop rectangle, or all of it
		private static Rectangle Source(ViewState v, Bitmap image)
		{
			Rectangle all = new Rectangle(0, 0, image.Width, image.Height);
			Rectangle crop = Rectangle.Intersect(v.crop, all);
			return crop.Width > 0 && crop.Height > 0 ? crop : all;
		}

		private static double DisplayWidth(ViewState v, Rectangle source)
		{
			return v.aspectX > 0 && v.aspectY > 0 ? (double)source.Width * v.aspectX / v.aspectY : source.Width;
		}

		// where the image is drawn in the client area, after the resize mode, zoom, alignment and scrolling
		private static RectangleF Layout(ViewState v, Bitmap image, Size client, out Rectangle source)
		{
			source = Source(v, image);
			double width = DisplayWidth(v, source), height = source.Height;
			switch (v.autoSize)
			{
				case AutoResizeType.ResizeImage:
				case AutoResizeType.TileImage:
					return new RectangleF(0, 0, client.Width, client.Height);
				case AutoResizeType.BestFit:
					v.zoom = Math.Min(client.Width / width, client.Height / height);
					break;
				case AutoResizeType.FitWidth:
					v.zoom = client.Width / width;
					break;
				case AutoResizeType.FitHeight:
					v.zoom = client.Height / height;
					break;
			}
			float w = (float)(width * v.zoom), h = (float)(height * v.zoom);
			Point scroll = Scroll(v);
			ScrollableControl scrollable = Scrolling(v);
			if (scrollable != null && scrollable.AutoScrollMinSize != new Size((int)w, (int)h))
				scrollable.AutoScrollMinSize = new Size((int)w, (int)h);
			scroll.X = Math.Max(0, Math.Min(scroll.X, (int)w - client.Width));
			scroll.Y = Math.Max(0, Math.Min(scroll.Y, (int)h - client.Height));
			if (scrollable == null)
				v.scroll = scroll;
			float x = w <= client.Width ? (client.Width - w) * v.alignH / 2f : -scroll.X;
			float y = h <= client.Height ? (client.Height - h) * v.alignV / 2f : -scroll.Y;
			return new RectangleF(x, y, w, h);
		}

		// brightness and contrast, and the medical window in medical gray mode, as one linear map of the samples
		private static ImageAttributes Attributes(ViewState v)
		{
			float scale = 1f, offset = 0f;
			if (v.grayMode == GrayMode.Medical && v.hasMedical && v.medical.windowWidth > 0)
			{
				double w = v.medical.windowWidth;
				scale = (float)(255 * v.medical.rescaleSlope / w);
				offset = (float)((v.medical.rescaleIntercept - v.medical.windowCenter + w / 2) / w);
				if (v.medical.photometricInterpretation == MedicalPhotometricInterpretation.Monochrome1)
				{
					scale = -scale;
					offset = 1 - offset;
				}
			}
			float contrast = Math.Max(0f, 1f + v.contrast / 255f);
			scale *= contrast;
			offset = offset * contrast + v.brightness / 255f + (1 - contrast) / 2;
			if (scale == 1f && offset == 0f)
				return null;
			ImageAttributes attributes = new ImageAttributes();
			attributes.SetColorMatrix(new ColorMatrix(new float[][] {
				new float[] { scale, 0, 0, 0, 0 }, new float[] { 0, scale, 0, 0, 0 }, new float[] { 0, 0, scale, 0, 0 },
				new float[] { 0, 0, 0, 1, 0 }, new float[] { offset, offset, offset, 0, 1 } }));
			return attributes;
		}

		private static void DrawImage(ViewState v, Graphics g, Bitmap image, RectangleF destination, Rectangle source)
		{
			ImageAttributes attributes = Attributes(v);
			bool smaller = destination.Width < source.Width;
			g.InterpolationMode = (smaller ? v.antialias : v.smoothing) ? InterpolationMode.HighQualityBilinear : InterpolationMode.NearestNeighbor;
			g.PixelOffsetMode = PixelOffsetMode.Half;
			g.CompositingMode = v.alphaBlend ? CompositingMode.SourceOver : CompositingMode.SourceCopy;
			PointF[] corners = { destination.Location, new PointF(destination.Right, destination.Top), new PointF(destination.Left, destination.Bottom) };
			g.DrawImage(image, corners, source, GraphicsUnit.Pixel, attributes);
			g.CompositingMode = CompositingMode.SourceOver;
		}

		internal static Result PS_DrawdotNet(IntPtr view, IntPtr hdc, ref Rectangle client, ref Rectangle clip, bool erase)
		{
			ViewState v = View(view);
			using (Graphics g = Graphics.FromHdc(hdc))
			{
				g.SetClip(clip);
				if (erase)
					using (SolidBrush back = new SolidBrush(v.backColor))
						g.FillRectangle(back, clip);
				Bitmap image = ViewImage(v);
				if (image != null)
				{
					Rectangle source;
					RectangleF destination = Layout(v, image, client.Size, out source);
					if (v.autoSize == AutoResizeType.TileImage)
					{
						for (int y = 0; y < client.Height; y += source.Height)
							for (int x = 0; x < client.Width; x += source.Width)
								DrawImage(v, g, image, new RectangleF(x, y, source.Width, source.Height), source);
					}
					else
					{
						DrawImage(v, g, image, destination, source);
					}
					DrawTool(v, g, image, destination, source);
					if (evaluationMode == EvaluationMode.Watermark)
						g.DrawString("ImagXpress 8 evaluation", SystemFonts.DefaultFont, Brushes.Red, 4, 4);
				}
				switch ((BorderType)v.border)
				{
					case BorderType.None:
						break;
					case BorderType.Flat:
						ControlPaint.DrawBorder(g, client, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
						break;
					case BorderType.Raised:
					case BorderType.RaisedResizer:
						ControlPaint.DrawBorder3D(g, client, Border3DStyle.Raised);
						break;
					default:
						ControlPaint.DrawBorder3D(g, client, Border3DStyle.Sunken);
						break;
				}
			}
			return Result.Ok;
		}

		// the magnifier, or the rectangle being dragged by the zoom rectangle and select tools
		private static void DrawTool(ViewState v, Graphics g, Bitmap image, RectangleF destination, Rectangle source)
		{
			if (!v.pressed)
				return;
			if (v.activeTool == Tool.Magnify)
			{
				int width = ToolValue(v, Tool.Magnify, ImagXpress8.ToolAttribute.MagWidth);
				int height = ToolValue(v, Tool.Magnify, ImagXpress8.ToolAttribute.MagHeight);
				float factor = ToolValue(v, Tool.Magnify, ImagXpress8.ToolAttribute.MagFactor);
				PointF center = ToImage(v, image, v.mouse);
				RectangleF from = new RectangleF(center.X - width / factor / 2, center.Y - height / factor / 2, width / factor, height / factor);
				RectangleF to = new RectangleF(v.mouse.X - width / 2, v.mouse.Y - height / 2, width, height);
				g.DrawImage(image, to, from, GraphicsUnit.Pixel);
				g.DrawRectangle(Pens.Black, to.X, to.Y, to.Width, to.Height);
			}
			else if (v.activeTool == Tool.ZoomRect || v.activeTool == Tool.Select)
			{
				ControlPaint.DrawFocusRectangle(g, Dragged(v));
			}
		}

		private static Rectangle Dragged(ViewState v)
		{
			return Rectangle.FromLTRB(Math.Min(v.mouseDown.X, v.mouse.X), Math.Min(v.mouseDown.Y, v.mouse.Y),
				Math.Max(v.mouseDown.X, v.mouse.X), Math.Max(v.mouseDown.Y, v.mouse.Y));
		}

		private static Size ClientSize(ViewState v)
		{
			return v.control != null ? v.control.ClientSize : new Size(100, 100);
		}

		// view (client) coordinates to image pixels
		private static PointF ToImage(ViewState v, Bitmap image, PointF point)
		{
			Rectangle source;
			RectangleF destination = Layout(v, image, ClientSize(v), out source);
			return new PointF(source.X + (point.X - destination.X) * source.Width / destination.Width,
				source.Y + (point.Y - destination.Y) * source.Height / destination.Height);
		}

		private static PointF ToView(ViewState v, Bitmap image, PointF point)
		{
			Rectangle source;
			RectangleF destination = Layout(v, image, ClientSize(v), out source);
			return new PointF(destination.X + (point.X - source.X) * destination.Width / source.Width,
				destination.Y + (point.Y - source.Y) * destination.Height / source.Height);
		}

		internal static double PS_TranslateX(IntPtr view, float x, short type)
		{
			ViewState v = View(view);
			Bitmap image = ViewImage(v);
			if (image == null)
				return x;
			return type == (short)TranslateType.ViewToPixel ? ToImage(v, image, new PointF(x, 0)).X : ToView(v, image, new PointF(x, 0)).X;
		}

		internal static double PS_TranslateY(IntPtr view, float y, short type)
		{
			ViewState v = View(view);
			Bitmap image = ViewImage(v);
			if (image == null)
				return y;
			return type == (short)TranslateType.ViewToPixel ? ToImage(v, image, new PointF(0, y)).Y : ToView(v, image, new PointF(0, y)).Y;
		}

		internal static void PS_GetCursorPos(IntPtr view, out int x, out int y)
		{
			ViewState v = View(view);
			x = v.mouse.X;
			y = v.mouse.Y;
		}

		internal static void PS_GetDIBCursorPos(IntPtr view, out int x, out int y)
		{
			ViewState v = View(view);
			Bitmap image = ViewImage(v);
			PointF pixel = image != null ? ToImage(v, image, v.mouse) : PointF.Empty;
			x = (int)Math.Floor(pixel.X);
			y = (int)Math.Floor(pixel.Y);
		}

		// the color of the image pixel under the cursor
		internal static int PS_GetPixelColor(IntPtr view)
		{
			ViewState v = View(view);
			Bitmap image = ViewImage(v);
			int x, y;
			PS_GetDIBCursorPos(view, out x, out y);
			if (image == null || x < 0 || y < 0 || x >= image.Width || y >= image.Height)
				return ColorTranslator.ToOle(v.backColor);
			return ColorTranslator.ToOle(image.GetPixel(x, y));
		}

		// palette
		internal static short PS_GetPalette(IntPtr view) { return View(view).palette; }
		internal static void PS_SetPalette(IntPtr view, short value) { View(view).palette = value; }
		internal static int PS_GetPRGBColors(IntPtr view, short index) { return View(view).paletteColors[index & 0xFF]; }
		internal static void PS_SetPRGBColors(IntPtr view, short index, int color) { View(view).paletteColors[index & 0xFF] = color; }
		internal static IntPtr PS_GetPFileName(IntPtr view) { ViewState v = View(view); return Text(v, v.paletteFile); }
		internal static void PS_SetPFileName(IntPtr view, string fileName) { View(view).paletteFile = fileName; }

		// color management settings
		internal static IntPtr PS_GetMonitorProfileName(IntPtr view) { ViewState v = View(view); return Text(v, v.monitorProfile); }
		internal static void PS_SetMonitorProfileName(IntPtr view, string name) { View(view).monitorProfile = name; }
		internal static IntPtr PS_GetTargetProfileName(IntPtr view) { ViewState v = View(view); return Text(v, v.targetProfile); }
		internal static void PS_SetTargetProfileName(IntPtr view, string name) { View(view).targetProfile = name; }
		internal static IntPtr PS_GetPrinterProfileName(IntPtr view) { ViewState v = View(view); return Text(v, v.printerProfile); }
		internal static void PS_SetPrinterProfileName(IntPtr view, string name) { View(view).printerProfile = name; }
		internal static bool PS_GetICMEnabled(IntPtr view) { return View(view).icm; }
		internal static void PS_SetICMEnabled(IntPtr view, bool value) { View(view).icm = value; }
		internal static bool PS_GetICMProofingEnabled(IntPtr view) { return View(view).icmProofing; }
		internal static void PS_SetICMProofingEnabled(IntPtr view, bool value) { View(view).icmProofing = value; }
		internal static RenderIntent PS_GetRenderIntent(IntPtr view) { return View(view).renderIntent; }
		internal static void PS_SetRenderIntent(IntPtr view, RenderIntent value) { View(view).renderIntent = value; }

		#endregion

		#region Tools

		private static int ToolValue(ViewState v, Tool tool, ToolAttribute attribute)
		{
			object value = v.toolAttributes[(int)tool * 256 + (int)attribute];
			if (value != null)
				return (int)value;
			switch (attribute)
			{
				case ImagXpress8.ToolAttribute.ZoomInFactor:
				case ImagXpress8.ToolAttribute.ZoomOutFactor:
				case ImagXpress8.ToolAttribute.MagFactor:
					return 2;
				case ImagXpress8.ToolAttribute.MagWidth:
				case ImagXpress8.ToolAttribute.MagHeight:
					return 100;
				default:
					return 0;
			}
		}

		internal static Tool PS_GetToolActive(IntPtr view) { return View(view).activeTool; }

		internal static Tool PS_GetTool(IntPtr view, short mouseButton, short shiftMask)
		{
			object tool = View(view).tools[mouseButton * 8 + shiftMask];
			return tool != null ? (Tool)tool : Tool.None;
		}

		internal static void PS_SetTool(IntPtr view, Tool tool, short mouseButton, short shiftMask)
		{
			View(view).tools[mouseButton * 8 + shiftMask] = tool;
		}

		internal static int PS_GetToolAttribute(IntPtr view, Tool tool, ToolAttribute attribute)
		{
			ViewState v = View(view);
			v.lastError = 0;
			return ToolValue(v, tool, attribute);
		}

		internal static void PS_SetToolAttribute(IntPtr view, Tool tool, ToolAttribute attribute, int value)
		{
			ViewState v = View(view);
			bool factor = attribute == ImagXpress8.ToolAttribute.ZoomInFactor || attribute == ImagXpress8.ToolAttribute.ZoomOutFactor || attribute == ImagXpress8.ToolAttribute.MagFactor;
			v.lastError = (factor && value < 1) || value < 0 ? (int)Result.ErrorInvalidPropertyValue : 0;
			if (v.lastError == 0)
				v.toolAttributes[(int)tool * 256 + (int)attribute] = value;
		}

		private static void RaiseTool(ViewState v, ToolAction action, Point point)
		{
			Bitmap image = ViewImage(v);
			PointF pixel = image != null ? ToImage(v, image, point) : PointF.Empty;
			EventData eventData = new EventData();
			eventData.Id = IxEventId.ToolUseEvent;
			eventData.tooluse.tool = v.activeTool;
			eventData.tooluse.action = action;
			eventData.tooluse.x = (int)pixel.X;
			eventData.tooluse.y = (int)pixel.Y;
			Raise(v, eventData);
		}

		// zooms keeping the image pixel under a view point at that point
		private static void ZoomAt(ViewState v, Bitmap image, double zoom, PointF pixel, PointF at)
		{
			Rectangle source = Source(v, image);
			v.autoSize = AutoResizeType.CropImage;
			v.zoom = zoom;
			SetScroll(v, new Point((int)((pixel.X - source.X) * DisplayWidth(v, source) / source.Width * zoom - at.X), (int)((pixel.Y - source.Y) * zoom - at.Y)));
		}

		// the end of a tool's use
		private static void UseTool(ViewState v, Point point)
		{
			Bitmap image = ViewImage(v);
			if (image == null)
				return;
			PointF pixel = ToImage(v, image, point);
			switch (v.activeTool)
			{
				case Tool.ZoomIn:
					ZoomAt(v, image, v.zoom * ToolValue(v, Tool.ZoomIn, ImagXpress8.ToolAttribute.ZoomInFactor), pixel, point);
					break;
				case Tool.ZoomOut:
					ZoomAt(v, image, v.zoom / ToolValue(v, Tool.ZoomOut, ImagXpress8.ToolAttribute.ZoomOutFactor), pixel, point);
					break;
				case Tool.ZoomRect:
					Rectangle dragged = Dragged(v);
					if (dragged.Width > 2 && dragged.Height > 2)
					{
						Size client = ClientSize(v);
						double zoom = v.zoom * Math.Min((double)client.Width / dragged.Width, (double)client.Height / dragged.Height);
						ZoomAt(v, image, zoom, ToImage(v, image, dragged.Location), PointF.Empty);
					}
					break;
			}
			Changed(v);
		}

		// mouse and keys for the tools and scrolling; 0 when the message is used up, -1 when it is not
		internal static int PS_HandleWindowMsg(IntPtr view, IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			const int WM_KEYDOWN = 0x100, WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202;
			const int WM_RBUTTONDOWN = 0x204, WM_RBUTTONUP = 0x205, WM_MBUTTONDOWN = 0x207, WM_MBUTTONUP = 0x208;
			ViewState v = View(view);
			long l = lParam.ToInt64();
			Point point = new Point((short)(l & 0xFFFF), (short)((l >> 16) & 0xFFFF));
			switch (msg)
			{
				case WM_MOUSEMOVE:
					Point last = v.mouse;
					v.mouse = point;
					if (!v.pressed)
						break;
					v.dragged |= point != v.mouseDown;
					if (v.activeTool == Tool.Hand)
					{
						Point scroll = Scroll(v);
						SetScroll(v, new Point(scroll.X - (point.X - last.X), scroll.Y - (point.Y - last.Y)));
						RaiseScroll(v, last.X - point.X, last.Y - point.Y);
					}
					else
					{
						Changed(v);
					}
					break;
				case WM_LBUTTONDOWN:
				case WM_RBUTTONDOWN:
				case WM_MBUTTONDOWN:
					int button = msg == WM_LBUTTONDOWN ? 1 : msg == WM_RBUTTONDOWN ? 2 : 4;
					long keys = wParam.ToInt64();
					int shift = ((keys & 4) != 0 ? 1 : 0) | ((keys & 8) != 0 ? 2 : 0) | ((Control.ModifierKeys & Keys.Alt) != 0 ? 4 : 0);
					Tool tool = PS_GetTool(view, (short)button, (short)shift);
					v.mouse = v.mouseDown = point;
					if (tool == Tool.None)
						break;
					v.activeTool = tool;
					v.pressed = true;
					v.dragged = false;
					RaiseTool(v, ToolAction.Begin, point);
					break;
				case WM_LBUTTONUP:
				case WM_RBUTTONUP:
				case WM_MBUTTONUP:
					v.mouse = point;
					if (!v.pressed)
						break;
					v.pressed = false;
					RaiseTool(v, v.dragged ? ToolAction.End : ToolAction.Clicked, point);
					UseTool(v, point);
					break;
				case WM_KEYDOWN:
					Size client = ClientSize(v);
					Point position = Scroll(v);
					switch ((Keys)wParam.ToInt32())
					{
						case Keys.Left: position.X -= 16; break;
						case Keys.Right: position.X += 16; break;
						case Keys.Up: position.Y -= 16; break;
						case Keys.Down: position.Y += 16; break;
						case Keys.PageUp: position.Y -= client.Height; break;
						case Keys.PageDown: position.Y += client.Height; break;
						case Keys.Home: position = Point.Empty; break;
						case Keys.End: position.Y = int.MaxValue / 2; break;
						default: return -1;
					}
					Point before = Scroll(v);
					SetScroll(v, position);
					Point after = Scroll(v);
					if (after != before)
						RaiseScroll(v, after.X - before.X, after.Y - before.Y);
					return 0;
			}
			return -1;
		}

		internal static int PS_HandleAccelerator(IntPtr view, IntPtr hwnd, ref Message m) { return -1; }

		#endregion

		#region Printing, capture, clipboard, image info

		internal static void PS_SetPrinterLeft(IntPtr view, int twips) { View(view).printer.X = twips; }
		internal static void PS_SetPrinterTop(IntPtr view, int twips) { View(view).printer.Y = twips; }
		internal static void PS_SetPrinterWidth(IntPtr view, int twips) { View(view).printer.Width = twips; }
		internal static void PS_SetPrinterHeight(IntPtr view, int twips) { View(view).printer.Height = twips; }

		// prints the shown part of the image into the printer rectangle (twips) of the device context
		internal static void PS_SetPrinterhDC(IntPtr view, IntPtr hdc)
		{
			ViewState v = View(view);
			Bitmap image = ViewImage(v);
			if (image == null)
			{
				v.lastError = (int)Result.ErrorNoImage;
				return;
			}
			// a printer's Graphics, busy while its device context is out, is drawn on between a release and a new GetHdc and
			// kept; in points, the unit of libgdiplus's PostScript page, as it scales images there in no other unit
			bool printer = IX_IsPrinterHdc(hdc) && GdipReleaseDC(hdc, hdc) == 0;
			Graphics g = Graphics.FromHdc(hdc);
			GraphicsState state = g.Save();
			if (printer)
				g.PageUnit = GraphicsUnit.Point;
			float x = printer ? 72 / 1440f : g.DpiX / 1440f, y = printer ? 72 / 1440f : g.DpiY / 1440f;
			RectangleF destination = new RectangleF(v.printer.X * x, v.printer.Y * y, v.printer.Width * x, v.printer.Height * y);
			DrawImage(v, g, image, destination, Source(v, image));
			g.Restore(state);
			if (printer)
			{
				GC.SuppressFinalize(g);
				GdipGetDC(hdc, out hdc);
			}
			else
				g.Dispose();
			v.lastError = 0;
		}

		// makes a bitmap the view's image
		private static void SetViewImage(ViewState v, Bitmap bitmap)
		{
			ImageBuffer buffer = GetImage(v.imageId);
			if (buffer == null)
			{
				buffer = new ImageBuffer();
				v.imageId = AddImage(buffer);
			}
			if (buffer.bitmap != null)
				buffer.bitmap.Dispose();
			buffer.bitmap = bitmap;
			buffer.bitsPerPixel = 24;
			v.scroll = Point.Empty;
			Changed(v);
		}

		// draws the client area of a control with its children
		private static Bitmap DrawControl(Control control)
		{
			Bitmap bitmap = new Bitmap(Math.Max(1, control.ClientSize.Width), Math.Max(1, control.ClientSize.Height), PixelFormat.Format32bppArgb);
			control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				for (int i = control.Controls.Count - 1; i >= 0; i--)
				{
					Control child = control.Controls[i];
					if (child.Visible && child.Width > 0 && child.Height > 0)
						using (Bitmap part = DrawControl(child))
							g.DrawImage(part, child.Left, child.Top, part.Width, part.Height);
				}
			}
			return bitmap;
		}

		// draws a window of this program (a control) into the view's image
		private static void Capture(ViewState v, IntPtr hwnd, Rectangle area)
		{
			Control control = Control.FromHandle(hwnd);
			if (control == null || control.Width <= 0 || control.Height <= 0)
			{
				v.lastError = (int)Result.ErrorCaptureFailed;
				return;
			}
			Bitmap whole = DrawControl(control);
			area = area.IsEmpty ? new Rectangle(0, 0, whole.Width, whole.Height) : Rectangle.Intersect(area, new Rectangle(0, 0, whole.Width, whole.Height));
			if (area.Width <= 0 || area.Height <= 0)
			{
				whole.Dispose();
				v.lastError = (int)Result.ErrorCaptureFailed;
				return;
			}
			SetViewImage(v, CopyBitmap(whole, area, PixelFormat.Format32bppArgb));
			whole.Dispose();
			v.lastError = 0;
		}

		internal static void PS_Capture(IntPtr view) { ViewState v = View(view); Capture(v, v.hwnd, Rectangle.Empty); }
		internal static void PS_CaptureWindowReq(IntPtr view, IntPtr hwnd) { Capture(View(view), hwnd, Rectangle.Empty); }
		internal static void PS_CaptureWindow(IntPtr view, IntPtr hwnd, int x, int y, int width, int height) { Capture(View(view), hwnd, new Rectangle(x, y, width, height)); }

		internal static void PS_SetClipboardFormat(IntPtr view, ClipboardFormat format) { View(view).clipboardFormat = format; }

		// the image goes to the clipboard as a bitmap and as PNG bytes (which Mono's clipboard also carries)
		internal static void PS_Copy(IntPtr view)
		{
			ViewState v = View(view);
			Bitmap image = ViewImage(v);
			if (image == null)
			{
				v.lastError = (int)Result.ErrorNoImage;
				return;
			}
			try
			{
				DataObject data = new DataObject();
				Bitmap copy = CopyBitmap(image, PixelFormat.Format24bppRgb);
				if (v.clipboardFormat != ClipboardFormat.Bitmap)
					data.SetData(DataFormats.Dib, false, copy);
				if (v.clipboardFormat != ClipboardFormat.Dib)
					data.SetData(DataFormats.Bitmap, true, copy);
				MemoryStream png = new MemoryStream();
				copy.Save(png, ImageFormat.Png);
				data.SetData("PNG", false, png);
				Clipboard.SetDataObject(data, true);
				v.lastError = 0;
			}
			catch (Exception)
			{
				v.lastError = (int)Result.ErrorClipboardCopy;
			}
		}

		internal static void PS_Paste(IntPtr view)
		{
			ViewState v = View(view);
			try
			{
				Image image = Clipboard.GetImage();
				MemoryStream png = Clipboard.GetData("PNG") as MemoryStream;
				if (image == null && png != null)
				{
					png.Position = 0;
					image = Image.FromStream(png);
				}
				if (image == null)
				{
					v.lastError = (int)Result.ErrorClipboardPaste;
					return;
				}
				SetViewImage(v, CopyBitmap(image, PixelFormat.Format32bppArgb));
				image.Dispose();
				v.lastError = 0;
			}
			catch (Exception)
			{
				v.lastError = (int)Result.ErrorClipboardPaste;
			}
		}

		// a window that lists the properties of the image
		internal static void PS_ShowImageInfo(IntPtr view, int imageId)
		{
			ViewState v = View(view);
			ImageBuffer buffer = GetImage(imageId);
			if (buffer == null || buffer.bitmap == null)
				return;
			Form info = new Form();
			info.Text = "Image Information";
			info.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			info.ClientSize = new Size(220, 110);
			Label text = new Label();
			text.Dock = DockStyle.Fill;
			text.Text = string.Format("Width: {0}\nHeight: {1}\nBits per pixel: {2}\nFormat: {3}\nResolution: {4} x {5} dpi\nTags: {6}",
				buffer.bitmap.Width, buffer.bitmap.Height, buffer.bitsPerPixel, buffer.format,
				buffer.bitmap.HorizontalResolution, buffer.bitmap.VerticalResolution, buffer.tags.Count);
			info.Controls.Add(text);
			Form owner = v.control != null ? v.control.FindForm() : null;
			if (owner != null)
				info.Show(owner);
			else
				info.Show();
		}

		#endregion
	}
}
