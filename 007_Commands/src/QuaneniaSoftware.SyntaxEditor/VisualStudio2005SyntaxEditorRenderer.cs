using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.Win32;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a <see cref="SyntaxEditorRenderer"/> that draws in a manner emulating Microsoft Visual Studio 2005.
	/// </summary>
	public class VisualStudio2005SyntaxEditorRenderer : SyntaxEditorRenderer {
		
		// Constants
		private const int SCROLLBAR_ARROWBUTTON = 1;
		/// <summary>
		/// These are part and state numbers passed to the theme helper for the "Scrollbar" class.
		/// An arrow button's state is a direction base of 0, 4, 8 or 12 plus a button state from 1
		/// to 4, so the bases must stay four apart. For example, a pressed horizontal down button
		/// uses 12 + 3 = 15.
		/// </summary>
		private const int SCROLLBAR_BUTTON_DISABLED = 4;
		private const int SCROLLBAR_BUTTON_DOWNHORZ = 12;
		private const int SCROLLBAR_BUTTON_DOWNVERT = 4;
		private const int SCROLLBAR_BUTTON_HOT = 2;
		private const int SCROLLBAR_BUTTON_NORMAL = 1;
		private const int SCROLLBAR_BUTTON_PRESSED = 3;
		private const int SCROLLBAR_BUTTON_UPHORZ = 8;
		private const int SCROLLBAR_BUTTON_UPVERT = 0;
		private const string SCROLLBAR_CLASSNAME = "Scrollbar";
		private const int SCROLLBAR_HORZ_BACK = 4;
		private const int SCROLLBAR_HORZ_GRIPPER = 8;
		private const int SCROLLBAR_HORZ_THUMB = 2;
		private const int SCROLLBAR_VERT_BACK = 6;
		private const int SCROLLBAR_VERT_GRIPPER = 9;
		private const int SCROLLBAR_VERT_THUMB = 3;

		// Member Variables

		private QuaneniaSoftware.Drawing.Border border;
		/// <summary>
		/// The constructor assigns none of these. Fills and the border start as null, and colours,
		/// dash styles and alignments start at their type defaults. The draw methods use the fills
		/// and the border without a null check, so each one must be assigned through its setter or
		/// a forced ResetAll before anything is painted.
		/// </summary>
		private BackgroundFill indicatorMarginBackgroundFill;
		private Color indicatorMarginBorderColor;
		private DashStyle indicatorMarginBorderDashStyle;
		private BackgroundFill lineNumberMarginBackgroundFill;
		private Color lineNumberMarginBorderColor;
		private DashStyle lineNumberMarginBorderDashStyle;
		private BackgroundFill lineNumberMarginDisabledBackgroundFill;
		private Color lineNumberMarginForeColor;
		private StringAlignment lineNumberMarginTextAlignment;
		private BackgroundFill scrollBarBlockBackgroundFill;
		private BackgroundFill selectionMarginBackgroundFill;
		private Color selectionMarginBorderColor;
		private DashStyle selectionMarginBorderDashStyle;
		private BackgroundFill selectionMarginDisabledBackgroundFill;
		private BackgroundFill splitterBackgroundFill;
		private BackgroundFill textAreaBackgroundFill;
		private BackgroundFill textAreaDisabledBackgroundFill;
		private BackgroundFill userMarginBackgroundFill;
		private Color userMarginBorderColor;
		private DashStyle userMarginBorderDashStyle;
		private BackgroundFill userMarginDisabledBackgroundFill;
		private Color userMarginForeColor;
		private StringAlignment userMarginTextAlignment;
		private BackgroundFill wordWrapMarginBackgroundFill;
		private Color wordWrapMarginBorderColor;
		private DashStyle wordWrapMarginBorderDashStyle;

		#region Constructors/Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="VisualStudio2005SyntaxEditorRenderer"/> class.
		/// </summary>
		public VisualStudio2005SyntaxEditorRenderer() {
		}

		#endregion

		#region Border

		/// <summary>
		/// Gets or sets the border for a <see cref="EditorView"/>.
		/// </summary>
		/// <value>The border for a <see cref="EditorView"/>.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The Border for the views in the document."),
		]
		public QuaneniaSoftware.Drawing.Border Border {
			get {
				return this.border;
			}
			set {
				// Null is rejected, so once assigned the border stays non-null until Dispose
				// clears it. Assigning the same reference again does nothing and raises no
				// PropertyChanged.
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.border != value) {
						// The old border is unhooked before the swap, so edits to an object no
						// longer in use stop reaching RelaySystemEventsPropertyChanged. The new
						// border is then hooked, so in-place edits to it are passed on as a change
						// of this renderer.
						if (this.border != null) this.border.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.border = value;
						if (this.border != null) this.border.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>
		/// Resets the value of the Border to its default.
		/// </summary>
		public virtual void ResetBorder() {
			// Assigning through the property rather than the field keeps the event hookup and the
			// PropertyChanged notification in one place.
			this.Border = new SimpleBorder(SimpleBorderStyle.Solid, SystemColors.ControlDark);
		}
		
		/// <summary>
		/// Determines if the Border should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the Border should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeBorder() {
			// The border is compared with Equals against a freshly built default, so a separate
			// instance with the same style and colour counts as default and is not persisted. A
			// null border reports true, which also means a non-forced ResetAll leaves it null.
			if (this.Border != null) return !this.Border.Equals(new SimpleBorder(SimpleBorderStyle.Solid, SystemColors.ControlDark));
			return true;
		}

		#endregion

		#region Dispose

		/// <content><para>
		/// Disposes of resources the object is holding.
		/// </para>
		/// </content>
		/// <remarks>
		/// You must always call <see cref="DisposableObject.Dispose">Dispose</see> when you are done using the <see cref="DisposableObject"/>.
		/// You are permitted to call <see cref="Dispose">Dispose</see> multiple times.
		/// Once <see cref="Dispose">Dispose</see> has been called, the object is no longer usable.  Any methods, property gets or sets after
		/// <see cref="Dispose">Dispose</see> has been called will result in an <see cref="ObjectDisposedException"/> being thrown.
		/// </remarks>
		/// <param name="disposing">
		/// If <c>true</c>, managed and native resources should be disposed;
		/// otherwise, only native resources should be disposed.
		/// </param>
		protected override void Dispose(bool disposing) {
			// Base disposal runs first. Then, only when disposing is true, every object a setter
			// subscribed to is unhooked. An event subscription keeps this renderer reachable for
			// as long as the border or fill lives, and those objects can be referenced elsewhere.
			// After this the fields are null, so any draw method that reads them without a check
			// throws.
			base.Dispose (disposing);

			if (disposing) {
				if (this.border != null) this.border.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.border = null;
				if (this.indicatorMarginBackgroundFill != null) this.indicatorMarginBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.indicatorMarginBackgroundFill = null;
				if (this.lineNumberMarginBackgroundFill != null) this.lineNumberMarginBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.lineNumberMarginBackgroundFill = null;
				if (this.lineNumberMarginDisabledBackgroundFill != null) this.lineNumberMarginDisabledBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.lineNumberMarginDisabledBackgroundFill = null;
				if (this.scrollBarBlockBackgroundFill != null) this.scrollBarBlockBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.scrollBarBlockBackgroundFill = null;
				if (this.selectionMarginBackgroundFill != null) this.selectionMarginBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.selectionMarginBackgroundFill = null;
				if (this.selectionMarginDisabledBackgroundFill != null) this.selectionMarginDisabledBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.selectionMarginDisabledBackgroundFill = null;
				if (this.splitterBackgroundFill != null) this.splitterBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.splitterBackgroundFill = null;
				if (this.textAreaBackgroundFill != null) this.textAreaBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.textAreaBackgroundFill = null;
				if (this.textAreaDisabledBackgroundFill != null) this.textAreaDisabledBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.textAreaDisabledBackgroundFill = null;
				if (this.userMarginBackgroundFill != null) this.userMarginBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.userMarginBackgroundFill = null;
				if (this.userMarginDisabledBackgroundFill != null) this.userMarginDisabledBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.userMarginDisabledBackgroundFill = null;
				if (this.wordWrapMarginBackgroundFill != null) this.wordWrapMarginBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
				this.wordWrapMarginBackgroundFill = null;
			}
		}

		#endregion

		#region DrawEditorViewBorder

		/// <summary>
		/// Draws a view border.
		/// </summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The region covered by the border.</param>
		/// <param name="view">The <see cref="EditorView"/> containing the content.</param>
		public override void DrawEditorViewBorder(PaintEventArgs e, Rectangle bounds, EditorView view) {
			// EditorViewBorderWidth falls back to 1 when no border is set, but this call needs a
			// non-null border.
			this.border.Draw(e.Graphics, bounds);
		}

		#endregion

		#region DrawEditorViewButtonLinkBackground

		/// <summary>
		/// Draws a <see cref="EditorViewButtonLink"/> control in a background region.
		/// </summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The bounds of the link.</param>
		/// <param name="link">The <see cref="EditorViewButtonLink"/> control to draw.</param>
		public override void DrawEditorViewButtonLinkBackground(PaintEventArgs e, Rectangle bounds, EditorViewButtonLink link) {
			// Looks are chosen in this order. Pressed colours apply when enabled and at least two
			// of hot, pressed and checked are set. Hot colours apply when enabled and only hot or
			// only pressed is set. Checked colours apply whenever checked remains, including when
			// disabled. Otherwise the plain control colour is used. For example, hot and checked
			// together give the pressed look, and disabled without checked gives the plain fill
			// with no border.
			UIElementDrawState drawState = link.GetDrawState();
			bool enabled = ((drawState & UIElementDrawState.Disabled) != UIElementDrawState.Disabled);
			bool pressed = ((drawState & UIElementDrawState.Pressed) == UIElementDrawState.Pressed);
			bool hot = ((drawState & UIElementDrawState.Hot) == UIElementDrawState.Hot);
			bool isChecked = ((drawState & UIElementDrawState.Checked) == UIElementDrawState.Checked);

			if ((enabled) && (((hot) && ((pressed) || (isChecked))) || ((pressed) && (isChecked)))) {
				SolidColorBackgroundFill.Draw(e.Graphics, bounds, WindowsColorScheme.WindowsDefault.BarButtonPressedBack);
				SimpleBorder.Draw(e.Graphics, bounds, SimpleBorderStyle.Solid, WindowsColorScheme.WindowsDefault.BarButtonPressedBorder);
			}
			else if ((enabled) && ((hot) || (pressed))) {
				SolidColorBackgroundFill.Draw(e.Graphics, bounds, WindowsColorScheme.WindowsDefault.BarButtonHotBack);
				SimpleBorder.Draw(e.Graphics, bounds, SimpleBorderStyle.Solid, WindowsColorScheme.WindowsDefault.BarButtonHotBorder);
			}
			else if (isChecked) {
				SolidColorBackgroundFill.Draw(e.Graphics, bounds, WindowsColorScheme.WindowsDefault.BarButtonCheckedBack);
				SimpleBorder.Draw(e.Graphics, bounds, SimpleBorderStyle.Solid, WindowsColorScheme.WindowsDefault.BarButtonCheckedBorder);
			}
			else {
				SolidColorBackgroundFill.Draw(e.Graphics, bounds, SystemColors.Control);
			}
		}

		#endregion

		#region DrawEditorViewSplitButton

		/// <summary>Draws the split button that sits atop the scrollbar.</summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The bounds of the split button.</param>
		/// <param name="view">The <see cref="EditorView"/> being used to support the <see cref="EditorViewButtonLink"/>.</param>
		/// <param name="orientation">The orientation of the scrollbar.</param>
		public override void DrawEditorViewSplitButton(PaintEventArgs e, Rectangle bounds, EditorView view, Orientation orientation) {
			// The face is filled first, then a two-pixel raised edge is drawn over it. The top and
			// left get a light outer line and a lightest inner line; the right and bottom get a
			// darkest outer line and a dark inner line. Right and Bottom are exclusive in
			// Rectangle, hence the -1 and -2 offsets. For a 16 by 16 box at the origin, the outer
			// dark lines run along x 15 and y 15. The top and left lines stop short of the far
			// corners, so the darker lines own those corner pixels.
			e.Graphics.FillRectangle(SystemBrushes.Control, bounds);

			e.Graphics.DrawLine(SystemPens.ControlLight, bounds.Left, bounds.Bottom - 2, bounds.Left, bounds.Top);
			e.Graphics.DrawLine(SystemPens.ControlLight, bounds.Left, bounds.Top, bounds.Right - 2, bounds.Top);
			e.Graphics.DrawLine(SystemPens.ControlDarkDark, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
			e.Graphics.DrawLine(SystemPens.ControlDarkDark, bounds.Right - 1, bounds.Bottom - 1, bounds.Left, bounds.Bottom - 1);
			e.Graphics.DrawLine(SystemPens.ControlLightLight, bounds.Left + 1, bounds.Bottom - 3, bounds.Left + 1, bounds.Top + 1);
			e.Graphics.DrawLine(SystemPens.ControlLightLight, bounds.Left + 1, bounds.Top + 1, bounds.Right - 3, bounds.Top + 1);
			e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Right - 2, bounds.Top + 1, bounds.Right - 2, bounds.Bottom - 2);
			e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Right - 2, bounds.Bottom - 2, bounds.Left + 1, bounds.Bottom - 2);
		}

		#endregion

		#region DrawIndicatorMarginBackground

		/// <summary>
		/// Draws the indicator margin background.
		/// </summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The region covered by the line number margin.</param>
		/// <param name="view">The <see cref="EditorView"/> containing the content.</param>
		public override void DrawIndicatorMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view) {
			// Only the part of the margin inside the clip is painted. An empty intersection, from
			// a repaint elsewhere, draws nothing.
			Rectangle drawBounds = Rectangle.Intersect(bounds, e.ClipRectangle);

			// Is there pertinent info to draw?
			if ((drawBounds.Width > 0) && (drawBounds.Height > 0)) {

				// Draw the background
				this.indicatorMarginBackgroundFill.Draw(e.Graphics, drawBounds, bounds);

				// Draw the right border
				//   - The -1 modifier is necessary for consistent drawing when the line is completely obscured by scaling
				if ((drawBounds.Right == bounds.Right) && (indicatorMarginBorderDashStyle != DashStyle.Custom)) {
					// DashStyle.Custom acts as an off switch: no border line is drawn at all, and
					// it is this margin's default. Solid is the pen's own default, so only the
					// other styles are assigned.
					Pen pen = new Pen(indicatorMarginBorderColor);
					if (indicatorMarginBorderDashStyle != DashStyle.Solid)
						pen.DashStyle = indicatorMarginBorderDashStyle;

					// The dash phase is tied to document coordinates rather than to the clip, so
					// dashes line up across partial repaints and while scrolling. The line starts
					// offset pixels above the clip top. With a pattern length of 4, FirstVisibleY
					// 10 and a clip top of 7, the offset is 17 % 4 = 1. A pattern length of zero
					// would make the modulo throw.
					int offset = (view.FirstVisibleY + drawBounds.Top) % SyntaxEditorRenderer.GetDashStyleLength(pen.DashStyle);
					e.Graphics.DrawLine(pen, drawBounds.Right - 1, Math.Max(bounds.Top, drawBounds.Top) - offset, drawBounds.Right - 1, Math.Min(bounds.Bottom, drawBounds.Bottom));

					pen.Dispose();
				}

			}
		}

		#endregion

		#region DrawIndicatorMarginDisplayLine

		/// <summary>Draws a display line in the indicator margin.</summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The region covered by the display line.</param>
		/// <param name="view">The <see cref="EditorView"/> containing the content.</param>
		/// <param name="documentLine">The <see cref="DocumentLine"/> for the display line.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> to draw.</param>
		public override void DrawIndicatorMarginDisplayLine(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine) {

			// Draw current line highlight
			if ((this.CurrentLineHighlightExtendsToMargins) && (view.IsCurrentLineHighlighted(displayLine))) {
				// The highlight is laid down before the glyphs, so indicator glyphs paint on top
				// of it. It is drawn only when the renderer extends the highlight into margins and
				// the view reports this display line as current.
				this.DrawCurrentLineHighlightBackground(e, bounds);
				this.DrawCurrentLineHighlightBorder(e, bounds);
			}

			// Is this the first display line for a document line?
			if ((documentLine != null) && (displayLine.StartOffset == documentLine.StartOffset) && (displayLine.IsFirstForDocumentLine)) {

				// Draw the indicator glyph
				Indicator[] indicators = documentLine.GetAllVisibleIndicators();
				// All glyphs share the same bounds and are drawn in the order
				// GetAllVisibleIndicators returns them, so later glyphs cover earlier ones.
				// Indicators without a glyph are skipped.
				for(int i = 0; i < indicators.Length; i++) {
					Indicator indicator = indicators[i];

					// If this is a SpanIndicator, ensure it starts on this display line
					if (indicator is SpanIndicator)
						if (!displayLine.Contains(((SpanIndicator)indicator).TextRange.StartOffset))
							continue;

					if (indicator.HasGlyph)
						indicator.DrawGlyph(e, bounds);
				}
			}
		}

		#endregion

		#region DrawLineNumberMarginBackground

		/// <summary>Draws the line number margin background.</summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The region covered by the line number margin.</param>
		/// <param name="view">The <see cref="EditorView"/> containing the content.</param>
		public override void DrawLineNumberMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view) {
			// The same clip rule applies as in the other margins. The disabled fill is used when
			// the editor is disabled, or when UseDisabledRenderingForReadOnlyMode is on and the
			// document is read-only. A read-only document with that option off keeps the normal
			// fill.
			Rectangle drawBounds = Rectangle.Intersect(bounds, e.ClipRectangle);

			// Is there pertinent info to draw?
			if ((drawBounds.Width > 0) && (drawBounds.Height > 0)) {

				// Draw the background
				if (view.SyntaxEditor.Enabled == false)
					this.lineNumberMarginDisabledBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
				else
					if (view.SyntaxEditor.UseDisabledRenderingForReadOnlyMode == false)
						this.lineNumberMarginBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
					else
						if (view.SyntaxEditor.Document.ReadOnly == true)
							this.lineNumberMarginDisabledBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
						else
							this.lineNumberMarginBackgroundFill.Draw(e.Graphics, drawBounds, bounds);

				// Draw the right border
				//   - The -1 modifier is necessary for consistent drawing when the line is completely obscured by scaling
				if ((drawBounds.Right == bounds.Right) && (lineNumberMarginBorderDashStyle != DashStyle.Custom)) {
					// The border follows the same rule as the indicator margin: Custom draws
					// nothing. This margin's default is a dotted line.
					Pen pen = new Pen(lineNumberMarginBorderColor);
					if (lineNumberMarginBorderDashStyle != DashStyle.Solid)
						pen.DashStyle = lineNumberMarginBorderDashStyle;

					int offset = (view.FirstVisibleY + drawBounds.Top) % SyntaxEditorRenderer.GetDashStyleLength(pen.DashStyle);
					e.Graphics.DrawLine(pen, drawBounds.Right - 1, Math.Max(bounds.Top, drawBounds.Top) - offset, drawBounds.Right - 1, Math.Min(bounds.Bottom, drawBounds.Bottom));

					pen.Dispose();
				}

			}
		}
		
		#endregion

		#region DrawLineNumberMarginDisplayLine

		/// <summary>Draws a display line in the line number margin.</summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The region covered by the display line.</param>
		/// <param name="view">The <see cref="EditorView"/> containing the content.</param>
		/// <param name="documentLine">The <see cref="DocumentLine"/> for the display line.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> to draw.</param>
		public override void DrawLineNumberMarginDisplayLine(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine) {

			// Draw current line highlight
			if ((this.CurrentLineHighlightExtendsToMargins) && (view.IsCurrentLineHighlighted(displayLine))) {
				// The highlight is drawn before the number, so the text sits on top of it.
				this.DrawCurrentLineHighlightBackground(e, bounds);
				this.DrawCurrentLineHighlightBorder(e, bounds);
			}

			// Only print text on the first display line for a document/logical line
			if ((documentLine != null) && (displayLine.StartOffset == documentLine.StartOffset)) {

				// Draw the line number text
				string lineNumberString = documentLine.CustomLineNumber;
				// A null CustomLineNumber falls back to automatic numbering, while an empty string
				// is kept and draws nothing. The automatic value is AutoLineNumberingBase plus the
				// line index, so with base 1 the line at index 0 shows 1. The largest index, Count
				// - 1, gives the value MeasureLineNumberMarginWidth sizes the margin for. Custom
				// strings are not measured there.
				if (lineNumberString == null) lineNumberString = (view.SyntaxEditor.Document.AutoLineNumberingBase + documentLine.Index).ToString();

				SolidBrush brush = new SolidBrush(this.lineNumberMarginForeColor);
				StringFormat format = DrawingHelper.GetStringFormat(this.lineNumberMarginTextAlignment, StringAlignment.Center, StringTrimming.None, false, false);
				// NoClip lets a number wider than the layout rectangle, such as a long custom
				// string, draw past it instead of being cut off.
				format.FormatFlags |= StringFormatFlags.NoClip;
				// The layout rectangle leaves 2 pixels on the left and 3 on the right. That totals
				// 5 pixels, which matches the 5 that MeasureLineNumberMarginWidth adds to the text
				// width. The height is one pixel short of the row.
				e.Graphics.DrawString(lineNumberString, view.SyntaxEditor.LineNumberMarginFont, brush, new RectangleF(bounds.Left + 2, bounds.Top, bounds.Width - 5, bounds.Height - 1), format);
				format.Dispose();
				brush.Dispose();
			}
		}

		#endregion

		#region DrawScrollBarBackground

		/// <summary>Draws a scrollbar background.</summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The bounds of the scrollbar.</param>
		/// <param name="scrollBar">The <see cref="QuaneniaSoftware.WinUICore.ScrollBar"/> being drawn.</param>
		public override void DrawScrollBarBackground(PaintEventArgs e, Rectangle bounds, QuaneniaSoftware.WinUICore.ScrollBar scrollBar) {
			// With visual styles active, the themed path draws only the barrel segments before and
			// after the thumb; the thumb itself is left to DrawScrollBarThumb. Each segment is
			// shown pressed while CurrentScrollCommand is DecreaseLargeCommand or
			// IncreaseLargeCommand, respectively. A disabled scrollbar instead gets one
			// normal-state background over its whole bounds. The return below skips the base
			// drawing entirely.
			if (ThemeHelper.IsAppThemed) {
				ThemeHelper themeHelper = new ThemeHelper(scrollBar, false);
				themeHelper.OpenThemeHandle(VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_CLASSNAME);
				if (scrollBar.Enabled) {
					// An empty segment is skipped, so the theme is never asked to draw a
					// zero-sized rectangle.
					Rectangle drawRect = scrollBar.BarrelBeforeThumbBounds;
					if ((drawRect.Width > 0) && (drawRect.Height > 0)) {
						bool isPressed = (scrollBar.CurrentScrollCommand == scrollBar.DecreaseLargeCommand);
						themeHelper.DrawBackground(e.Graphics, 
							(scrollBar.Orientation == Orientation.Horizontal ? VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_HORZ_BACK : VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_VERT_BACK),
							(isPressed ? VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_PRESSED : VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_NORMAL), 
							drawRect, e.ClipRectangle);
					}
					drawRect = scrollBar.BarrelAfterThumbBounds;
					if ((drawRect.Width > 0) && (drawRect.Height > 0)) {
						bool isPressed = (scrollBar.CurrentScrollCommand == scrollBar.IncreaseLargeCommand);
						themeHelper.DrawBackground(e.Graphics, 
							(scrollBar.Orientation == Orientation.Horizontal ? VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_HORZ_BACK : VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_VERT_BACK), 
							(isPressed ? VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_PRESSED : VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_NORMAL), 
							drawRect, e.ClipRectangle);
					}
				}
				else
					themeHelper.DrawBackground(e.Graphics, 
						(scrollBar.Orientation == Orientation.Horizontal ? VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_HORZ_BACK : VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_VERT_BACK),
						VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_NORMAL, 
						bounds, e.ClipRectangle);

				// The helper exists only on the themed path and is disposed before returning.
				themeHelper.Dispose();
				return;
			}

			// Draw using custom code if app themed OS not running
			base.DrawScrollBarBackground (e, bounds, scrollBar);
		}

		#endregion

		#region DrawScrollBarBlockBackground

		/// <summary>Draws a scrollbar block background.</summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The bounds of the scrollbar block.</param>
		/// <param name="view">An <see cref="EditorView"/> which is using the scrollbar block.</param>
		public override void DrawScrollBarBlockBackground(PaintEventArgs e, Rectangle bounds, EditorView view) {
			Rectangle drawBounds = Rectangle.Intersect(bounds, e.ClipRectangle);

			// Is there pertinent info to draw?
			if ((drawBounds.Width > 0) && (drawBounds.Height > 0)) {
				// Draw the background
				this.scrollBarBlockBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
			}
		}

		#endregion

		#region DrawScrollBarButton

		/// <summary>
		/// Draws a scrollbar button.
		/// </summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The bounds of the button.</param>
		/// <param name="button">The <see cref="ScrollBarButton"/> to draw.</param>
		public override void DrawScrollBarButton(PaintEventArgs e, Rectangle bounds, ScrollBarButton button) {
			if (ThemeHelper.IsAppThemed) {
				// States are checked in priority order: disabled, then pressed, then hot, then
				// normal. A pressed button that is also hot therefore draws pressed.
				int imageIndex = VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_NORMAL;

				UIElementDrawState drawState = button.GetDrawState();
				if ((drawState & UIElementDrawState.Disabled) == UIElementDrawState.Disabled)
					imageIndex = VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_DISABLED;
				else if ((drawState & UIElementDrawState.Pressed) == UIElementDrawState.Pressed)
					imageIndex = VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_PRESSED;
				else if ((drawState & UIElementDrawState.Hot) == UIElementDrawState.Hot)
					imageIndex = VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_HOT;

				// Up button
				if (button.CommandLink.Command == button.ScrollBar.DecreaseSmallCommand) {
					// Buttons are told apart by the command they are linked to.
					// DecreaseSmallCommand uses the UPVERT or UPHORZ base, and
					// IncreaseSmallCommand uses the DOWNVERT or DOWNHORZ base. For example, a hot
					// vertical up button uses 0 + 2 = 2. A button linked to any other command
					// draws nothing here, and the return below still skips the base drawing.
					ThemeHelper themeHelper = new ThemeHelper(button.ScrollBar, false);
					themeHelper.OpenThemeHandle(VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_CLASSNAME);
					themeHelper.DrawBackground(e.Graphics, VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_ARROWBUTTON, (button.ScrollBar.Orientation == Orientation.Horizontal ? VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_UPHORZ : VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_UPVERT) + imageIndex, bounds, e.ClipRectangle);
					themeHelper.Dispose();
				}

					// Down button
				else if (button.CommandLink.Command == button.ScrollBar.IncreaseSmallCommand) {
					ThemeHelper themeHelper = new ThemeHelper(button.ScrollBar, false);
					themeHelper.OpenThemeHandle(VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_CLASSNAME);
					themeHelper.DrawBackground(e.Graphics, VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_ARROWBUTTON, (button.ScrollBar.Orientation == Orientation.Horizontal ? VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_DOWNHORZ : VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_DOWNVERT) + imageIndex, bounds, e.ClipRectangle);
					themeHelper.Dispose();
				}
				
				return;
			}

			// Draw using custom code if app themed OS not running
			base.DrawScrollBarButton (e, bounds, button);
		}

		#endregion

		#region DrawScrollBarThumb

		/// <summary>
		/// Draws a scrollbar thumb.
		/// </summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The bounds of the thumb.</param>
		/// <param name="thumb">The <see cref="ScrollBarThumb"/> to draw.</param>
		public override void DrawScrollBarThumb(PaintEventArgs e, Rectangle bounds, ScrollBarThumb thumb) {
			// A disabled scrollbar gets no thumb at all, neither themed nor from the base class.
			if (thumb.ScrollBar.Enabled) {
				if (ThemeHelper.IsAppThemed) {
					// The thumb has no disabled state because it is drawn only while the scrollbar
					// is enabled. Pressed outranks hot, and anything else draws normal.
					int themeState = VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_NORMAL;

					UIElementDrawState drawState = thumb.GetDrawState();
					if ((drawState & UIElementDrawState.Pressed) == UIElementDrawState.Pressed)
						themeState = VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_PRESSED;
					else if ((drawState & UIElementDrawState.Hot) == UIElementDrawState.Hot)
						themeState = VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_BUTTON_HOT;

					ThemeHelper themeHelper = new ThemeHelper(thumb.ScrollBar, false);
					themeHelper.OpenThemeHandle(VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_CLASSNAME);
					// The thumb face is drawn first and the gripper over it, in the same state.
					// The gripper is added only when the thumb is wider and taller than 10 pixels,
					// so a thumb 10 pixels thick or less shows a plain face.
					themeHelper.DrawBackground(e.Graphics, (thumb.ScrollBar.Orientation == Orientation.Horizontal) ? VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_HORZ_THUMB : VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_VERT_THUMB, themeState, bounds, e.ClipRectangle);

					// Draw the thumb grip
					if ((bounds.Width > 10) && (bounds.Height > 10))
						themeHelper.DrawBackground(e.Graphics, (thumb.ScrollBar.Orientation == Orientation.Horizontal) ? VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_HORZ_GRIPPER : VisualStudio2005SyntaxEditorRenderer.SCROLLBAR_VERT_GRIPPER, themeState, bounds, e.ClipRectangle);

					themeHelper.Dispose();
					return;
				}

				// Draw using custom code if app themed OS not running
				base.DrawScrollBarThumb(e, bounds, thumb);
			}
		}

		#endregion

		#region DrawSelectionMarginBackground

		/// <summary>Draws the selection margin background.</summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The region covered by the selection margin.</param>
		/// <param name="view">The <see cref="EditorView"/> containing the content.</param>
		public override void DrawSelectionMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view) {
			// This uses the same clip rule and the same disabled or read-only fill choice as the
			// line number margin.
			Rectangle drawBounds = Rectangle.Intersect(bounds, e.ClipRectangle);

			// Is there pertinent info to draw?
			if ((drawBounds.Width > 0) && (drawBounds.Height > 0)) {

				// Draw the background
				if (view.SyntaxEditor.Enabled == false)
					this.selectionMarginDisabledBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
				else
					if (view.SyntaxEditor.UseDisabledRenderingForReadOnlyMode == false)
						this.selectionMarginBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
					else
						if (view.SyntaxEditor.Document.ReadOnly == true)
							this.selectionMarginDisabledBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
						else
							this.selectionMarginBackgroundFill.Draw(e.Graphics, drawBounds, bounds);

				// Draw the right border
				//   - The -1 modifier is necessary for consistent drawing when the line is completely obscured by scaling
				if ((drawBounds.Right == bounds.Right) && (selectionMarginBorderDashStyle != DashStyle.Custom)) {
					// This margin's default dash style is Custom, so by default no border line is
					// drawn.
					Pen pen = new Pen(this.selectionMarginBorderColor);
					if (selectionMarginBorderDashStyle != DashStyle.Solid)
						pen.DashStyle = selectionMarginBorderDashStyle;

					int offset = (view.FirstVisibleY + drawBounds.Top) % SyntaxEditorRenderer.GetDashStyleLength(pen.DashStyle);
					e.Graphics.DrawLine(pen, drawBounds.Right - 1, Math.Max(bounds.Top, drawBounds.Top) - offset, drawBounds.Right - 1, Math.Min(bounds.Bottom, drawBounds.Bottom));

					pen.Dispose();
				}

			}
		}

		#endregion

		#region DrawSelectionMarginDisplayLine

		/// <summary>Draws a display line in the selection margin.</summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The region covered by the display line.</param>
		/// <param name="view">The <see cref="EditorView"/> containing the content.</param>
		/// <param name="documentLine">The <see cref="DocumentLine"/> for the display line.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> to draw.</param>
		public override void DrawSelectionMarginDisplayLine(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine) {

			// Draw current line highlight background
			bool isCurrentLine = ((this.CurrentLineHighlightExtendsToMargins) && (view.IsCurrentLineHighlighted(displayLine)));
			// The highlight is split in two. Its background is drawn here, before the marks,
			// outlining and dividers. Its border is drawn at the end, so it stays visible on top
			// of everything drawn in between.
			if (isCurrentLine)
				this.DrawCurrentLineHighlightBackground(e, bounds);

			// Returning this early also skips the highlight border. A display line without a
			// document line therefore shows only the highlight background.
			if (documentLine == null)
				return;

			// Calculate the mark width
			int markWidth = Math.Max(8, Math.Min(bounds.Height - 9, bounds.Width - 6));

			// Draw the mark color, or the change indicator if there is no mark color
			if ((!view.IsPrintView) || (view.SyntaxEditor.PrintSettings.SelectionMarginMarksVisible)) {
				// An explicit mark colour wins. Only when it is Color.Empty does the line's
				// modification state choose between the unsaved and saved colours. Any other
				// change type leaves the colour empty, and no bar is drawn. In a print view, the
				// marks appear only if the print settings ask for them.
				Color markColor = documentLine.SelectionMarginMarkColor;
				if (markColor == Color.Empty) {
					switch (displayLine.LineModificationChangeType) {
						case UndoableModificationChangeType.UnsavedChanges:
							markColor = this.LineModificationMarkingUnsavedColor;
							break;
						case UndoableModificationChangeType.SavedChanges:
							markColor = this.LineModificationMarkingSavedColor;
							break;
					}
				}
				if (markColor != Color.Empty) {
					SolidBrush brush = new SolidBrush(markColor);
					// The bar is markWidth / 2 - 1 pixels wide. markWidth is the smaller of height
					// - 9 and width - 6, but never under 8. A 16 pixel row in a 20 pixel margin
					// gives max(8, min(7, 14)) = 8 and a 3 pixel bar. A 30 pixel row in the same
					// margin gives 14 and a 6 pixel bar.
					e.Graphics.FillRectangle(brush, bounds.Left, bounds.Top, (markWidth / 2) - 1, bounds.Height);
					brush.Dispose();
				}
			}

			// Draw outlining indicator
			if (view.IsPrintView) {
				// Print views draw outlining indicators only when outlining is not disabled and
				// OutliningIndicatorsVisible is set in the print settings. Screen views need only
				// the first condition.
				if ((view.SyntaxEditor.Document.Outlining.Mode != OutliningMode.Disabled) && (view.SyntaxEditor.PrintSettings.OutliningIndicatorsVisible)) 
					this.DrawOutliningIndicator(e, bounds, view, documentLine, displayLine);
			}
			else {
				if (view.SyntaxEditor.Document.Outlining.Mode != OutliningMode.Disabled) 
					this.DrawOutliningIndicator(e, bounds, view, documentLine, displayLine);
			}

			// Dividers start at Left + markWidth / 2 + 1, two pixels past the end of the mark bar.
			// With markWidth 8, the bar covers Left to Left + 2 and the rule starts at Left + 5.
			// The top rule sits on the row's first pixel row. The bottom rule sits on Bottom - 1,
			// because Bottom is exclusive.
			if (view.SyntaxEditor.ContentDividersVisible) {

				// Calculate the left edge
				int left = bounds.Left + (markWidth / 2) + 1;

				// Draw top of rule
				if (displayLine.HasContentDividerBefore) {
					Pen pen = new Pen(ContentDividerColor);
					if (ContentDividerDashStyle != DashStyle.Solid)
						pen.DashStyle = ContentDividerDashStyle;
					e.Graphics.DrawLine(pen, left, bounds.Top, bounds.Right - 1, bounds.Top);
					pen.Dispose();
				}

				// Draw bottom of rule
				if (displayLine.HasContentDividerAfter) {
					Pen pen = new Pen(ContentDividerColor);
					if (ContentDividerDashStyle != DashStyle.Solid)
						pen.DashStyle = ContentDividerDashStyle;
					e.Graphics.DrawLine(pen, left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
					pen.Dispose();
				}

			}

			// Draw current line highlight border
			if (isCurrentLine)
				this.DrawCurrentLineHighlightBorder(e, bounds);
		}

		#endregion

		#region DrawTextAreaBackground

		/// <summary>
		/// Draws the text area background.
		/// </summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The region covered by the line number margin.</param>
		/// <param name="view">The <see cref="EditorView"/> containing the content.</param>
		public override void DrawTextAreaBackground(PaintEventArgs e, Rectangle bounds, EditorView view) {
			// The text area uses the same disabled or read-only fill choice as the margins but
			// draws no border.
			Rectangle drawBounds = Rectangle.Intersect(bounds, e.ClipRectangle);

			// Is there pertinent info to draw?
			if ((drawBounds.Width > 0) && (drawBounds.Height > 0)) {

				// Draw the background
				if (view.SyntaxEditor.Enabled == false)
					this.textAreaDisabledBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
				else
					if (view.SyntaxEditor.UseDisabledRenderingForReadOnlyMode == false)
						this.textAreaBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
					else
						if (view.SyntaxEditor.Document.ReadOnly == true)
							this.textAreaDisabledBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
						else
							this.textAreaBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
			}
		}
		
		#endregion

		#region DrawUserMarginBackground

		/// <summary>
		/// Draws the user margin background.
		/// </summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The region covered by the line number margin.</param>
		/// <param name="view">The <see cref="EditorView"/> containing the content.</param>
		public override void DrawUserMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view) {
			Rectangle drawBounds = Rectangle.Intersect(bounds, e.ClipRectangle);

			// Is there pertinent info to draw?
			if ((drawBounds.Width > 0) && (drawBounds.Height > 0)) {

				// Draw the background
				if (view.SyntaxEditor.Enabled == false)
					this.userMarginDisabledBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
				else
					if (view.SyntaxEditor.UseDisabledRenderingForReadOnlyMode == false)
						this.userMarginBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
					else
						if (view.SyntaxEditor.Document.ReadOnly == true)
							this.userMarginDisabledBackgroundFill.Draw(e.Graphics, drawBounds, bounds);
						else
							this.userMarginBackgroundFill.Draw(e.Graphics, drawBounds, bounds);

				// Draw the right border
				//   - The -1 modifier is necessary for consistent drawing when the line is completely obscured by scaling
				if ((drawBounds.Right == bounds.Right) && (userMarginBorderDashStyle != DashStyle.Custom)) {
					// This margin's default dash style is Solid, so unlike the indicator and
					// selection margins, its border is drawn by default.
					Pen pen = new Pen(this.userMarginBorderColor);
					if (userMarginBorderDashStyle != DashStyle.Solid)
						pen.DashStyle = userMarginBorderDashStyle;

					int offset = (view.FirstVisibleY + drawBounds.Top) % GetDashStyleLength(pen.DashStyle);
					e.Graphics.DrawLine(pen, drawBounds.Right - 1, Math.Max(bounds.Top, drawBounds.Top) - offset, drawBounds.Right - 1, Math.Min(bounds.Bottom, drawBounds.Bottom));

					pen.Dispose();
				}

			}
		}

		#endregion

		#region DrawUserMarginDisplayLine

		/// <summary>
		/// Draws a custom text string in a user margin.
		/// </summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The region covered by the display line.</param>
		/// <param name="view">The <see cref="EditorView"/> containing the content.</param>
		/// <param name="documentLine">The <see cref="DocumentLine"/> for the display line.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> to draw.</param>
		public override void DrawUserMarginDisplayLine(UserMarginPaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine) {

			// Draw current line highlight
			if ((this.CurrentLineHighlightExtendsToMargins) && (view.IsCurrentLineHighlighted(displayLine))) {
				// The highlight is drawn before OnUserMarginPaint, so handlers paint over it.
				// Handlers may set Text, Font and ForeColor on e, and those values are read only
				// after the event. A null Text means nothing more is drawn.
				this.DrawCurrentLineHighlightBackground(e, bounds);
				this.DrawCurrentLineHighlightBorder(e, bounds);
			}

			// Fire event that allows custom renderer logic to be used
			view.SyntaxEditor.OnUserMarginPaint(e);

			// Draw the text
			if (e.Text != null) {
				// Missing values are taken from the editor's UserMarginFont and this renderer's
				// UserMarginForeColor. They are written back into e, so they remain set on the
				// arguments afterwards.
				if (e.Font == null) e.Font = view.SyntaxEditor.UserMarginFont;
				if (e.ForeColor == Color.Empty) e.ForeColor = this.userMarginForeColor;

				Brush brush = new SolidBrush(e.ForeColor);
				StringFormat format = DrawingHelper.GetStringFormat(this.userMarginTextAlignment, StringAlignment.Center, StringTrimming.None, false, false);
				// This uses the same padded rectangle as the line number margin, but NoClip is not
				// added here.
				e.Graphics.DrawString(e.Text, e.Font, brush, new RectangleF(bounds.Left + 2, bounds.Top, bounds.Width - 5, bounds.Height - 1), format);
				format.Dispose();
				brush.Dispose();
			}
		}

		#endregion

		#region DrawWordWrapMarginBackground

		/// <summary>
		/// Draws the word wrap margin background.
		/// </summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The region covered by the word wrap margin.</param>
		/// <param name="view">The <see cref="EditorView"/> containing the content.</param>
		public override void DrawWordWrapMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view) {
			Rectangle drawBounds = Rectangle.Intersect(bounds, e.ClipRectangle);

			// Is there pertinent info to draw?
			if ((drawBounds.Width > 0) && (drawBounds.Height > 0)) {

				// Draw the background
				this.wordWrapMarginBackgroundFill.Draw(e.Graphics, drawBounds, bounds);

				// Draw the left border
				if ((drawBounds.Left == bounds.Left) && (wordWrapMarginBorderDashStyle != DashStyle.Custom)) {
					// The word wrap margin's border is on its left edge and is drawn only when the
					// clip reaches that edge. Left is inclusive, so no -1 is needed.
					Pen pen = new Pen(wordWrapMarginBorderColor);
					if (wordWrapMarginBorderDashStyle != DashStyle.Solid)
						pen.DashStyle = wordWrapMarginBorderDashStyle;

					int offset = (view.FirstVisibleY + drawBounds.Top) % SyntaxEditorRenderer.GetDashStyleLength(pen.DashStyle);
					e.Graphics.DrawLine(pen, drawBounds.Left, Math.Max(bounds.Top, drawBounds.Top) - offset, drawBounds.Left, Math.Min(bounds.Bottom, drawBounds.Bottom));

					pen.Dispose();
				}

			}

		}

		#endregion

		#region DrawSplitter

		/// <summary>
		/// Draws a splitter control.
		/// </summary>
		/// <param name="e">Paint event arguments.</param>
		/// <param name="bounds">The bounds of the control.</param>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that contains the splitter control.</param>
		/// <param name="orientation">The orientation of the splitter.</param>
		public override void DrawSplitter(PaintEventArgs e, Rectangle bounds, SyntaxEditor syntaxEditor, Orientation orientation) {
			// The splitter is filled over its whole bounds, without intersecting the clip.
			this.splitterBackgroundFill.Draw(e.Graphics, bounds);
		}

		#endregion

		#region EditorViewBorderWidth
		/// <summary>
		/// Gets the width of the border of a <see cref="EditorView"/>.
		/// </summary>
		/// <value>An <see cref="int"/> representing the width of the border of a <see cref="EditorView"/>.</value>
		public override int EditorViewBorderWidth {
			get {
				// With no border assigned, the width is reported as 1.
				if (this.border != null)
					return this.border.GetBorderWidth();
				
				return 1;
			}
		}
		#endregion

		#region IndicatorMarginBackgroundFill

		/// <summary>
		/// Gets or sets the <see cref="BackgroundFill"/> for the indicator margin.
		/// </summary>
		/// <value>The <see cref="BackgroundFill"/> for the indicator margin.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Description("The BackgroundFill for the indicator margin."),
		Category("Appearance"),
		]
		public BackgroundFill IndicatorMarginBackgroundFill {
			get {
				return this.indicatorMarginBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.indicatorMarginBackgroundFill != value) {
						// This follows the same relay pattern as Border: unhook the replaced fill,
						// hook the new one, then raise PropertyChanged. Reassigning the same
						// reference does nothing. Any field hooked this way must also be unhooked
						// in Dispose.
						if (this.indicatorMarginBackgroundFill != null) this.indicatorMarginBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.indicatorMarginBackgroundFill = value;
						if (this.indicatorMarginBackgroundFill != null) this.indicatorMarginBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>
		/// Resets the value of the IndicatorMarginBackgroundFill to its default.
		/// </summary>
		public virtual void ResetIndicatorMarginBackgroundFill() {
			// Each reset builds a new fill, so renderers never share a default fill instance.
			// Editing one renderer's fill in place therefore cannot affect another.
			this.IndicatorMarginBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
		}
		
		/// <summary>
		/// Determines if the IndicatorMarginBackgroundFill should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the IndicatorMarginBackgroundFill should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeIndicatorMarginBackgroundFill() {
			// Fills are compared with Equals against a new default, so a different instance with
			// the same colour still counts as default. A null fill reports true, so a non-forced
			// ResetAll leaves it unassigned.
			if (this.IndicatorMarginBackgroundFill != null) return !this.IndicatorMarginBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Control));
			return true;
		}
		#endregion

		#region IndicatorMarginBorderColor

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the border of the indicator margin.
		/// </summary>
		/// <value>The <see cref="Color"/> to use when drawing the border of the indicator margin.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the border of the indicator margin."),
		]
		public Color IndicatorMarginBorderColor {
			get {
				return this.indicatorMarginBorderColor;
			}
			set {
				// Equal values are ignored, so setting the current colour raises no
				// PropertyChanged.
				if (this.indicatorMarginBorderColor != value) {
					this.indicatorMarginBorderColor = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the IndicatorMarginBorderColor to its default.
		/// </summary>
		public virtual void ResetIndicatorMarginBorderColor() {
			this.IndicatorMarginBorderColor = SystemColors.ControlDark;
		}
		
		/// <summary>
		/// Determines if the IndicatorMarginBorderColor should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the IndicatorMarginBorderColor should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeIndicatorMarginBorderColor() {
			// Color equality also compares how the colour was created. A colour built from the
			// same ARGB numbers as SystemColors.ControlDark is still persisted; only the system
			// colour itself counts as default.
			return (this.IndicatorMarginBorderColor != SystemColors.ControlDark);
		}

		#endregion

		#region IndicatorMarginBorderDashStyle

		/// <summary>
		/// Gets or sets the <see cref="DashStyle"/> to use when drawing the border of the indicator margin.
		/// </summary>
		/// <value>The <see cref="DashStyle"/> to use when drawing the border of the indicator margin.</value>
		[
		Category("Appearance"),
		Description("The DashStyle to use when drawing the border of the indicator margin."),
		]
		public DashStyle IndicatorMarginBorderDashStyle {
			get {
				return this.indicatorMarginBorderDashStyle;
			}
			set {
				if (this.indicatorMarginBorderDashStyle != value) {
					this.indicatorMarginBorderDashStyle = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the IndicatorMarginBorderDashStyle to its default.
		/// </summary>
		public virtual void ResetIndicatorMarginBorderDashStyle() {
			// Custom is the default, and the draw code treats Custom as no border. The indicator
			// margin therefore has no right border unless another dash style is set.
			this.IndicatorMarginBorderDashStyle = DashStyle.Custom;
		}
		
		/// <summary>
		/// Determines if the IndicatorMarginBorderDashStyle should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the IndicatorMarginBorderDashStyle should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeIndicatorMarginBorderDashStyle() {
			return (this.IndicatorMarginBorderDashStyle != DashStyle.Custom);
		}

		#endregion

		#region LineNumberMarginBackgroundFill

		/// <summary>Gets or sets the <see cref="BackgroundFill"/> for the line number margin.</summary>
		/// <value>The <see cref="BackgroundFill"/> for the line number margin.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The BackgroundFill for the line number margin."),
		]
		public BackgroundFill LineNumberMarginBackgroundFill {
			get {
				return this.lineNumberMarginBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.lineNumberMarginBackgroundFill != value) {
						// This uses the same unhook, assign, hook and notify order as the other
						// fill setters.
						if (this.lineNumberMarginBackgroundFill != null) this.lineNumberMarginBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.lineNumberMarginBackgroundFill = value;
						if (this.lineNumberMarginBackgroundFill != null) this.lineNumberMarginBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>Resets the value of the LineNumberMarginBackgroundFill to its default.</summary>
		public virtual void ResetLineNumberMarginBackgroundFill() {
			this.LineNumberMarginBackgroundFill = new SolidColorBackgroundFill(SystemColors.Window);
		}
		
		/// <summary>Determines if the LineNumberMarginBackgroundFill should be persisted.</summary>
		/// <returns>Returns a value indicating whether the LineNumberMarginBackgroundFill should be persisted.</returns>
		public virtual bool ShouldSerializeLineNumberMarginBackgroundFill() {
			if (this.LineNumberMarginBackgroundFill != null) return !this.LineNumberMarginBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Window));
			return true;
		}

		#endregion

		#region LineNumberMarginBorderColor

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the border of the line number margin.
		/// </summary>
		/// <value>The <see cref="Color"/> to use when drawing the border of the line number margin.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the border of the line number margin."),
		]
		public Color LineNumberMarginBorderColor {
			get {
				return this.lineNumberMarginBorderColor;
			}
			set {
				if (this.lineNumberMarginBorderColor != value) {
					this.lineNumberMarginBorderColor = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the LineNumberMarginBorderColor to its default.
		/// </summary>
		public virtual void ResetLineNumberMarginBorderColor() {
			this.LineNumberMarginBorderColor = Color.Teal;
		}
		
		/// <summary>
		/// Determines if the LineNumberMarginBorderColor should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the LineNumberMarginBorderColor should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeLineNumberMarginBorderColor() {
			return (this.LineNumberMarginBorderColor != Color.Teal);
		}

		#endregion

		#region LineNumberMarginBorderDashStyle

		/// <summary>
		/// Gets or sets the <see cref="DashStyle"/> to use when drawing the border of the line number margin.
		/// </summary>
		/// <value>The <see cref="DashStyle"/> to use when drawing the border of the line number margin.</value>
		[
		Category("Appearance"),
		Description("The DashStyle to use when drawing the border of the line number margin."),
		]
		public DashStyle LineNumberMarginBorderDashStyle {
			get {
				return this.lineNumberMarginBorderDashStyle;
			}
			set {
				if (this.lineNumberMarginBorderDashStyle != value) {
					this.lineNumberMarginBorderDashStyle = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the LineNumberMarginBorderDashStyle to its default.
		/// </summary>
		public virtual void ResetLineNumberMarginBorderDashStyle() {
			// Dotted is the default here, and both the border colour and the fore colour default
			// to Teal.
			this.LineNumberMarginBorderDashStyle = DashStyle.Dot;
		}
		
		/// <summary>
		/// Determines if the LineNumberMarginBorderDashStyle should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the LineNumberMarginBorderDashStyle should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeLineNumberMarginBorderDashStyle() {
			return (this.LineNumberMarginBorderDashStyle != DashStyle.Dot);
		}

		#endregion

		#region LineNumberMarginDisabledBackgroundFill

		/// <summary>
		/// Gets or sets the <see cref="BackgroundFill"/> for the line number margin.
		/// </summary>
		/// <value>The <see cref="BackgroundFill"/> for the line number margin.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The BackgroundFill for the line number margin when the control is disabled.."),
		]
		public BackgroundFill LineNumberMarginDisabledBackgroundFill {
			get {
				return this.lineNumberMarginDisabledBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.lineNumberMarginDisabledBackgroundFill != value) {
						// The replaced fill is unhooked before the new one is hooked. Dispose
						// unhooks whatever fill is assigned last.
						if (this.lineNumberMarginDisabledBackgroundFill != null) this.lineNumberMarginDisabledBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.lineNumberMarginDisabledBackgroundFill = value;
						if (this.lineNumberMarginDisabledBackgroundFill != null) this.lineNumberMarginDisabledBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>
		/// Resets the value of the LineNumberMarginDisabledBackgroundFill to its default.
		/// </summary>
		public virtual void ResetLineNumberMarginDisabledBackgroundFill() {
			this.LineNumberMarginDisabledBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
		}
		
		/// <summary>
		/// Determines if the LineNumberMarginDisabledBackgroundFill should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the LineNumberMarginDisabledBackgroundFill should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeLineNumberMarginDisabledBackgroundFill() {
			if (this.LineNumberMarginDisabledBackgroundFill != null) return !this.LineNumberMarginDisabledBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Control));
			return true;
		}

		#endregion

		#region LineNumberMarginForeColor

		/// <summary>Gets or sets the <see cref="Color"/> to use when drawing text in the line number margin.</summary>
		/// <value>The <see cref="Color"/> to use when drawing text in the line number margin.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing text in the line number margin."),
		]
		public Color LineNumberMarginForeColor {
			get {
				return this.lineNumberMarginForeColor;
			}
			set {
				if (this.lineNumberMarginForeColor != value) {
					this.lineNumberMarginForeColor = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>Resets the value of the LineNumberMarginForeColor to its default.</summary>
		public virtual void ResetLineNumberMarginForeColor() {
			this.LineNumberMarginForeColor = Color.Teal;
		}
		
		/// <summary>Determines if the LineNumberMarginForeColor should be persisted.</summary>
		/// <returns>Returns a value indicating whether the LineNumberMarginForeColor should be persisted.</returns>
		public virtual bool ShouldSerializeLineNumberMarginForeColor() {
			return (this.LineNumberMarginForeColor != Color.Teal);
		}

		#endregion

		#region LineNumberMarginTextAlignment

		/// <summary>Gets or sets the alignment of text in the line number margin.</summary>
		/// <value>The alignment of text in the line number margin.</value>
		[
		Category("Appearance"),
		Description("The alignment of text in the line number margin."),
		]
		public StringAlignment LineNumberMarginTextAlignment {
			get {
				return this.lineNumberMarginTextAlignment;
			}
			set {
				if (this.lineNumberMarginTextAlignment != value) {
					this.lineNumberMarginTextAlignment = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the LineNumberMarginTextAlignment to its default.
		/// </summary>
		public virtual void ResetLineNumberMarginTextAlignment() {
			this.LineNumberMarginTextAlignment = StringAlignment.Far;
		}
		
		/// <summary>
		/// Determines if the LineNumberMarginTextAlignment should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the LineNumberMarginTextAlignment should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeLineNumberMarginTextAlignment() {
			return (this.LineNumberMarginTextAlignment != StringAlignment.Far);
		}

		#endregion

		#region MeasureLineNumberMarginWidth

		/// <summary>Measures the width of the line number margin.</summary>
		/// <param name="g">The <see cref="Graphics"/> context.</param>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> containing the document.</param>
		/// <returns>The width, in pixels, of the margin.</returns>
		public override int MeasureLineNumberMarginWidth(Graphics g, SyntaxEditor syntaxEditor) {
			StringFormat format = DrawingHelper.GetStringFormat(this.lineNumberMarginTextAlignment, StringAlignment.Center, StringTrimming.None, false, false);
			// The margin is sized for the largest automatic number, (AutoLineNumberingBase +
			// Lines.Count) - 1. It is measured as a string of nines of the same length, so the
			// width depends only on the digit count. With base 1 and 250 lines, the largest number
			// is 250, so "999" is measured and 5 pixels are added for the drawing padding. With
			// base 0 and no lines, the value is -1, whose two characters give "99". The measured
			// width is truncated to whole pixels. int.MaxValue as the layout width means the text
			// is never wrapped for lack of room.
			int width = (int)g.MeasureString(new string('9', ((syntaxEditor.Document.AutoLineNumberingBase + syntaxEditor.Document.Lines.Count) - 1).ToString().Length ), syntaxEditor.LineNumberMarginFont, int.MaxValue, format).Width + 5;
			format.Dispose();
            return width;
		}

		#endregion

		#region ResetAll

		/// <summary>
		/// Resets all styles.
		/// </summary>
		/// <param name="force">
		/// If <c>true</c>, all styles are reset unconditionally;
		/// otherwise, only styles that the user has not changed are reset.
		/// </param>
		protected override void ResetAll(bool force) {
			// Base styles are reset first. Each property is reset when force is true or when it
			// currently equals its default, which replaces it with a fresh default instance;
			// customised values survive a non-forced call. A null border or fill counts as
			// customised because its ShouldSerialize method returns true, so the first setup needs
			// force to assign them.
			base.ResetAll (force);

			//
			// Border
			//

			if (force || !this.ShouldSerializeBorder()) this.ResetBorder();

			//
			// IndicatorMarginBackgroundFill
			//

			if (force || !this.ShouldSerializeIndicatorMarginBackgroundFill()) this.ResetIndicatorMarginBackgroundFill();

			//
			// LineNumberMarginBackgroundFill
			//

			if (force || !this.ShouldSerializeLineNumberMarginBackgroundFill()) this.ResetLineNumberMarginBackgroundFill();

			//
			// LineNumberMarginDisabledBackgroundFill
			//

			if (force || !this.ShouldSerializeLineNumberMarginDisabledBackgroundFill()) this.ResetLineNumberMarginDisabledBackgroundFill();

			//
			// ScrollBarBlockBackgroundFill
			//

			if (force || !this.ShouldSerializeScrollBarBlockBackgroundFill()) this.ResetScrollBarBlockBackgroundFill();

			//
			// SelectionMarginBackgroundFill
			//

			if (force || !this.ShouldSerializeSelectionMarginBackgroundFill()) this.ResetSelectionMarginBackgroundFill();

			//
			// SelectionMarginDisabledBackgroundFill
			//

			if (force || !this.ShouldSerializeSelectionMarginDisabledBackgroundFill()) this.ResetSelectionMarginDisabledBackgroundFill();

			//
			// SplitterBackgroundFill
			//

			if (force || !this.ShouldSerializeSplitterBackgroundFill()) this.ResetSplitterBackgroundFill();

			//
			// TextAreaBackgroundFill
			//

			if (force || !this.ShouldSerializeTextAreaBackgroundFill()) this.ResetTextAreaBackgroundFill();

			//
			// TextAreaDisabledBackgroundFill
			//

			if (force || !this.ShouldSerializeTextAreaDisabledBackgroundFill()) this.ResetTextAreaDisabledBackgroundFill();

			//
			// UserMarginBackgroundFill
			//

			if (force || !this.ShouldSerializeUserMarginBackgroundFill()) this.ResetUserMarginBackgroundFill();

			//
			// UserMarginDisabledBackgroundFill
			//

			if (force || !this.ShouldSerializeUserMarginDisabledBackgroundFill()) this.ResetUserMarginDisabledBackgroundFill();

			//
			// WordWrapMarginBackgroundFill
			//

			if (force || !this.ShouldSerializeWordWrapMarginBackgroundFill()) this.ResetWordWrapMarginBackgroundFill();

			//
			// IndicatorMarginBorderColor
			//

			if (force || !this.ShouldSerializeIndicatorMarginBorderColor()) this.ResetIndicatorMarginBorderColor();

			//
			// IndicatorMarginBorderDashStyle
			//

			if (force || !this.ShouldSerializeIndicatorMarginBorderDashStyle()) this.ResetIndicatorMarginBorderDashStyle();

			//
			// LineNumberMarginBorderColor
			//

			if (force || !this.ShouldSerializeLineNumberMarginBorderColor()) this.ResetLineNumberMarginBorderColor();

			//
			// LineNumberMarginBorderDashStyle
			//

			if (force || !this.ShouldSerializeLineNumberMarginBorderDashStyle()) this.ResetLineNumberMarginBorderDashStyle();

			//
			// LineNumberMarginForeColor
			//

			if (force || !this.ShouldSerializeLineNumberMarginForeColor()) this.ResetLineNumberMarginForeColor();

			//
			// LineNumberMarginTextAlignment
			//

			if (force || !this.ShouldSerializeLineNumberMarginTextAlignment()) this.ResetLineNumberMarginTextAlignment();

			//
			// SelectionMarginBorderColor
			//

			if (force || !this.ShouldSerializeSelectionMarginBorderColor()) this.ResetSelectionMarginBorderColor();

			//
			// SelectionMarginBorderDashStyle
			//

			if (force || !this.ShouldSerializeSelectionMarginBorderDashStyle()) this.ResetSelectionMarginBorderDashStyle();

			//
			// UserMarginBorderColor
			//

			if (force || !this.ShouldSerializeUserMarginBorderColor()) this.ResetUserMarginBorderColor();

			//
			// UserMarginBorderDashStyle
			//

			if (force || !this.ShouldSerializeUserMarginBorderDashStyle()) this.ResetUserMarginBorderDashStyle();

			//
			// UserMarginForeColor
			//

			if (force || !this.ShouldSerializeUserMarginForeColor()) this.ResetUserMarginForeColor();

			//
			// UserMarginTextAlignment
			//

			if (force || !this.ShouldSerializeUserMarginTextAlignment()) this.ResetUserMarginTextAlignment();

			//
			// WordWrapMarginBorderColor
			//

			if (force || !this.ShouldSerializeWordWrapMarginBorderColor()) this.ResetWordWrapMarginBorderColor();

			//
			// WordWrapMarginBorderDashStyle
			//

			if (force || !this.ShouldSerializeWordWrapMarginBorderDashStyle()) this.ResetWordWrapMarginBorderDashStyle();

		}

		#endregion

		#region ScrollBarBlockBackgroundFill

		/// <summary>Gets or sets the BackgroundFill for the scrollbar block.</summary>
		/// <value>The <see cref="BackgroundFill"/> for the scrollbar block.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The BackgroundFill for the scrollbar block."),
		]
		public BackgroundFill ScrollBarBlockBackgroundFill {
			get {
				return this.scrollBarBlockBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.scrollBarBlockBackgroundFill != value) {
						// Same relay pattern: the old fill stops reaching this renderer before the
						// new one is hooked and PropertyChanged is raised.
						if (this.scrollBarBlockBackgroundFill != null) this.scrollBarBlockBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.scrollBarBlockBackgroundFill = value;
						if (this.scrollBarBlockBackgroundFill != null) this.scrollBarBlockBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>Resets the value of the ScrollBarBlockBackgroundFill to its default.</summary>
		public virtual void ResetScrollBarBlockBackgroundFill() {
			this.ScrollBarBlockBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
		}
		
		/// <summary>Determines if the ScrollBarBlockBackgroundFill should be persisted.</summary>
		/// <returns>Returns a value indicating whether the ScrollBarBlockBackgroundFill should be persisted.</returns>
		public virtual bool ShouldSerializeScrollBarBlockBackgroundFill() {
			if (this.ScrollBarBlockBackgroundFill != null) return !this.ScrollBarBlockBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Control));
			return true;
		}
		#endregion

		#region SelectionMarginBackgroundFill

		/// <summary>Gets or sets the <see cref="BackgroundFill"/> for the selection margin.</summary>
		/// <value>The <see cref="BackgroundFill"/> for the selection margin.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The BackgroundFill for the selection margin."),
		]
		public BackgroundFill SelectionMarginBackgroundFill {
			get {
				return this.selectionMarginBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.selectionMarginBackgroundFill != value) {
						// This uses the same unhook, assign, hook and notify order as the other
						// fill setters.
						if (this.selectionMarginBackgroundFill != null) this.selectionMarginBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.selectionMarginBackgroundFill = value;
						if (this.selectionMarginBackgroundFill != null) this.selectionMarginBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>Resets the value of the SelectionMarginBackgroundFill to its default.</summary>
		public virtual void ResetSelectionMarginBackgroundFill() {
			this.SelectionMarginBackgroundFill = new SolidColorBackgroundFill(SystemColors.Window);
		}
		
		/// <summary>Determines if the SelectionMarginBackgroundFill should be persisted.</summary>
		/// <returns>Returns a value indicating whether the SelectionMarginBackgroundFill should be persisted.</returns>
		public virtual bool ShouldSerializeSelectionMarginBackgroundFill() {
			if (this.SelectionMarginBackgroundFill != null) return !this.SelectionMarginBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Window));
			return true;
		}

		#endregion

		#region SelectionMarginBorderColor

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the border of the selection margin.
		/// </summary>
		/// <value>The <see cref="Color"/> to use when drawing the border of the selection margin.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the border of the selection margin."),
		]
		public Color SelectionMarginBorderColor {
			get {
				return this.selectionMarginBorderColor;
			}
			set {
				if (this.selectionMarginBorderColor != value) {
					this.selectionMarginBorderColor = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the SelectionMarginBorderColor to its default.
		/// </summary>
		public virtual void ResetSelectionMarginBorderColor() {
			this.SelectionMarginBorderColor = SystemColors.Window;
		}
		
		/// <summary>
		/// Determines if the SelectionMarginBorderColor should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the SelectionMarginBorderColor should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeSelectionMarginBorderColor() {
			return (this.SelectionMarginBorderColor != SystemColors.Window);
		}

		#endregion

		#region SelectionMarginBorderDashStyle

		/// <summary>
		/// Gets or sets the <see cref="DashStyle"/> to use when drawing the border of the selection margin.
		/// </summary>
		/// <value>The <see cref="DashStyle"/> to use when drawing the border of the selection margin.</value>
		[
		Category("Appearance"),
		Description("The DashStyle to use when drawing the border of the selection margin."),
		]
		public DashStyle SelectionMarginBorderDashStyle {
			get {
				return this.selectionMarginBorderDashStyle;
			}
			set {
				if (this.selectionMarginBorderDashStyle != value) {
					this.selectionMarginBorderDashStyle = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the SelectionMarginBorderDashStyle to its default.
		/// </summary>
		public virtual void ResetSelectionMarginBorderDashStyle() {
			// Custom is the default, so no selection margin border is drawn. The default border
			// colour is Window, the same as the default fill, so a chosen dash style stays
			// invisible until the colour changes too.
			this.SelectionMarginBorderDashStyle = DashStyle.Custom;
		}
		
		/// <summary>
		/// Determines if the SelectionMarginBorderDashStyle should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the SelectionMarginBorderDashStyle should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeSelectionMarginBorderDashStyle() {
			return (this.SelectionMarginBorderDashStyle != DashStyle.Custom);
		}

		#endregion

		#region SelectionMarginDisabledBackgroundFill

		/// <summary>
		/// Gets or sets the <see cref="BackgroundFill"/> for the selection margin.
		/// </summary>
		/// <value>The <see cref="BackgroundFill"/> for the selection margin.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The BackgroundFill for the selection margin."),
		]
		public BackgroundFill SelectionMarginDisabledBackgroundFill {
			get {
				return this.selectionMarginDisabledBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.selectionMarginDisabledBackgroundFill != value) {
						// The replaced fill is unhooked first, so only the fill currently assigned
						// can raise changes on this renderer.
						if (this.selectionMarginDisabledBackgroundFill != null) this.selectionMarginDisabledBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.selectionMarginDisabledBackgroundFill = value;
						if (this.selectionMarginDisabledBackgroundFill != null) this.selectionMarginDisabledBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>
		/// Resets the value of the SelectionMarginDisabledBackgroundFill to its default.
		/// </summary>
		public virtual void ResetSelectionMarginDisabledBackgroundFill() {
			this.SelectionMarginDisabledBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
		}
		
		/// <summary>
		/// Determines if the SelectionMarginDisabledBackgroundFill should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the SelectionMarginDisabledBackgroundFill should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeSelectionMarginDisabledBackgroundFill() {
			if (this.SelectionMarginDisabledBackgroundFill != null) return !this.SelectionMarginDisabledBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Control));
			return true;
		}
		#endregion

		#region SplitterBackgroundFill

		/// <summary>Gets or sets the <see cref="BackgroundFill"/> for a BarDockArea control.</summary>
		/// <value>The <see cref="BackgroundFill"/> for a BarDockArea control.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The BackgroundFill for a BarDockArea control."),
		]
		public BackgroundFill SplitterBackgroundFill {
			get {
				return this.splitterBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.splitterBackgroundFill != value) {
						// This uses the same unhook, assign, hook and notify order as the other
						// fill setters.
						if (this.splitterBackgroundFill != null) this.splitterBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.splitterBackgroundFill = value;
						if (this.splitterBackgroundFill != null) this.splitterBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>
		/// Resets the value of the SplitterBackgroundFill to its default.
		/// </summary>
		public virtual void ResetSplitterBackgroundFill() {
			this.SplitterBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
		}
		
		/// <summary>
		/// Determines if the SplitterBackgroundFill should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the SplitterBackgroundFill should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeSplitterBackgroundFill() {
			if (this.SplitterBackgroundFill != null) return !this.SplitterBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Control));
			return true;
		}

		#endregion

		#region TextAreaBackColor
		/// <summary>
		/// Gets or sets the <see cref="Color"/> value to return for the <see cref="SyntaxEditor.TextAreaBackColor"/> property.
		/// </summary>
		/// <value>The <see cref="Color"/> value to return for the <see cref="SyntaxEditor.TextAreaBackColor"/> property.</value>
		public override Color TextAreaBackColor {
			get {
				// Only a solid fill has a single colour to report. A fill of any other type yields
				// Color.Empty, as does a null fill before one is assigned.
				if (this.textAreaBackgroundFill is SolidColorBackgroundFill)
					return ((SolidColorBackgroundFill)this.textAreaBackgroundFill).Color;

				return Color.Empty;
			}
		}
		#endregion

		#region TextAreaBackgroundFill

		/// <summary>
		/// Gets or sets the <see cref="BackgroundFill"/> for the text area.
		/// </summary>
		/// <value>The <see cref="BackgroundFill"/> for the text area.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The BackgroundFill for the text area."),
		]
		public BackgroundFill TextAreaBackgroundFill {
			get {
				return this.textAreaBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.textAreaBackgroundFill != value) {
						// Same relay pattern as Border. TextAreaBackColor reads this field
						// directly, so it follows every assignment.
						if (this.textAreaBackgroundFill != null) this.textAreaBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.textAreaBackgroundFill = value;
						if (this.textAreaBackgroundFill != null) this.textAreaBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>
		/// Resets the value of the TextAreaBackgroundFill to its default.
		/// </summary>
		public virtual void ResetTextAreaBackgroundFill() {
			this.TextAreaBackgroundFill = new SolidColorBackgroundFill(SystemColors.Window);
		}
		
		/// <summary>
		/// Determines if the TextAreaBackgroundFill should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the TextAreaBackgroundFill should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeTextAreaBackgroundFill() {
			if (this.TextAreaBackgroundFill != null) return !this.TextAreaBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Window));
			return true;
		}

		#endregion

		#region TextAreaDisabledBackgroundFill

		/// <summary>
		/// Gets or sets the <see cref="BackgroundFill"/> for the text area when the control is disabled.
		/// </summary>
		/// <value>The <see cref="BackgroundFill"/> for the text area when the control is disabled.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The BackgroundFill for the text area when the control is disabled."),
		]
		public BackgroundFill TextAreaDisabledBackgroundFill {
			get {
				return this.textAreaDisabledBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.textAreaDisabledBackgroundFill != value) {
						// The replaced fill is unhooked before the new one is hooked, and
						// reassigning the same reference does nothing.
						if (this.textAreaDisabledBackgroundFill != null) this.textAreaDisabledBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.textAreaDisabledBackgroundFill = value;
						if (this.textAreaDisabledBackgroundFill != null) this.textAreaDisabledBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>
		/// Resets the value of the TextAreaDisabledBackgroundFill to its default.
		/// </summary>
		public virtual void ResetTextAreaDisabledBackgroundFill() {
			this.TextAreaDisabledBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
		}
		
		/// <summary>
		/// Determines if the TextAreaDisabledBackgroundFill should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the TextAreaDisabledBackgroundFill should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeTextAreaDisabledBackgroundFill() {
			if (this.TextAreaDisabledBackgroundFill != null) return !this.TextAreaDisabledBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Control));
			return true;
		}

		#endregion

		#region UserMarginBackgroundFill

		/// <summary>
		/// Gets or sets the <see cref="BackgroundFill"/> for the user margin.
		/// </summary>
		/// <value>The <see cref="BackgroundFill"/> for the user margin.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The BackgroundFill for the user margin."),
		]
		public BackgroundFill UserMarginBackgroundFill {
			get {
				return this.userMarginBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.userMarginBackgroundFill != value) {
						// This uses the same unhook, assign, hook and notify order as the other
						// fill setters.
						if (this.userMarginBackgroundFill != null) this.userMarginBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.userMarginBackgroundFill = value;
						if (this.userMarginBackgroundFill != null) this.userMarginBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>
		/// Resets the value of the UserMarginBackgroundFill to its default.
		/// </summary>
		public virtual void ResetUserMarginBackgroundFill() {
			this.UserMarginBackgroundFill = new SolidColorBackgroundFill(SystemColors.Window);
		}
		
		/// <summary>
		/// Determines if the UserMarginBackgroundFill should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the UserMarginBackgroundFill should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeUserMarginBackgroundFill() {
			if (this.UserMarginBackgroundFill != null) return !this.UserMarginBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Window));
			return true;
		}

		#endregion

		#region UserMarginBorderColor

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the border of the user margin.
		/// </summary>
		/// <value>The <see cref="Color"/> to use when drawing the border of the user margin.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the border of the user margin."),
		]
		public Color UserMarginBorderColor {
			get {
				return this.userMarginBorderColor;
			}
			set {
				if (this.userMarginBorderColor != value) {
					this.userMarginBorderColor = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the UserMarginBorderColor to its default.
		/// </summary>
		public virtual void ResetUserMarginBorderColor() {
			this.UserMarginBorderColor = SystemColors.Control;
		}
		
		/// <summary>
		/// Determines if the UserMarginBorderColor should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the UserMarginBorderColor should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeUserMarginBorderColor() {
			return (this.UserMarginBorderColor != SystemColors.Control);
		}

		#endregion

		#region UserMarginBorderDashStyle

		/// <summary>
		/// Gets or sets the <see cref="DashStyle"/> to use when drawing the border of the user margin.
		/// </summary>
		/// <value>The <see cref="DashStyle"/> to use when drawing the border of the user margin.</value>
		[
		Category("Appearance"),
		Description("The DashStyle to use when drawing the border of the user margin."),
		]
		public DashStyle UserMarginBorderDashStyle {
			get {
				return this.userMarginBorderDashStyle;
			}
			set {
				if (this.userMarginBorderDashStyle != value) {
					this.userMarginBorderDashStyle = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the UserMarginBorderDashStyle to its default.
		/// </summary>
		public virtual void ResetUserMarginBorderDashStyle() {
			// Solid is the default, so the user margin border is drawn unless this is set to
			// Custom.
			this.UserMarginBorderDashStyle = DashStyle.Solid;
		}
		
		/// <summary>
		/// Determines if the UserMarginBorderDashStyle should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the UserMarginBorderDashStyle should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeUserMarginBorderDashStyle() {
			return (this.UserMarginBorderDashStyle != DashStyle.Solid);
		}

		#endregion

		#region UserMarginDisabledBackgroundFill

		/// <summary>
		/// Gets or sets the <see cref="BackgroundFill"/> for the user margin.
		/// </summary>
		/// <value>The <see cref="BackgroundFill"/> for the user margin.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The BackgroundFill for the user margin when the control is disabled.."),
		]
		public BackgroundFill UserMarginDisabledBackgroundFill {
			get {
				return this.userMarginDisabledBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.userMarginDisabledBackgroundFill != value) {
						// The replaced fill is unhooked first, so only the fill currently assigned
						// can raise changes on this renderer.
						if (this.userMarginDisabledBackgroundFill != null) this.userMarginDisabledBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.userMarginDisabledBackgroundFill = value;
						if (this.userMarginDisabledBackgroundFill != null) this.userMarginDisabledBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>
		/// Resets the value of the UserMarginDisabledBackgroundFill to its default.
		/// </summary>
		public virtual void ResetUserMarginDisabledBackgroundFill() {
			this.UserMarginDisabledBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
		}
		
		/// <summary>
		/// Determines if the UserMarginDisabledBackgroundFill should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the UserMarginDisabledBackgroundFill should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeUserMarginDisabledBackgroundFill() {
			if (this.UserMarginDisabledBackgroundFill != null) return !this.UserMarginDisabledBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Control));
			return true;
		}

		#endregion

		#region UserMarginForeColor

		/// <summary>Gets or sets the <see cref="Color"/> to use when drawing text in the user margin.</summary>
		/// <value>The <see cref="Color"/> to use when drawing text in the user margin.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing text in the user margin."),
		]
		public Color UserMarginForeColor {
			get {
				return this.userMarginForeColor;
			}
			set {
				if (this.userMarginForeColor != value) {
					this.userMarginForeColor = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>Resets the value of the UserMarginForeColor to its default.</summary>
		public virtual void ResetUserMarginForeColor() {
			this.UserMarginForeColor = Color.DimGray;
		}
		
		/// <summary>Determines if the UserMarginForeColor should be persisted.</summary>
		/// <returns>Returns a value indicating whether the UserMarginForeColor should be persisted.</returns>
		public virtual bool ShouldSerializeUserMarginForeColor() {
			return (this.UserMarginForeColor != Color.DimGray);
		}

		#endregion

		#region UserMarginTextAlignment

		/// <summary>Gets or sets the alignment of text in the user margin.</summary>
		/// <value>The alignment of text in the user margin.</value>
		[
		Category("Appearance"),
		Description("The alignment of text in the user margin."),
		]
		public StringAlignment UserMarginTextAlignment {
			get {
				return this.userMarginTextAlignment;
			}
			set {
				if (this.userMarginTextAlignment != value) {
					this.userMarginTextAlignment = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the UserMarginTextAlignment to its default.
		/// </summary>
		public virtual void ResetUserMarginTextAlignment() {
			this.UserMarginTextAlignment = StringAlignment.Near;
		}
		
		/// <summary>
		/// Determines if the UserMarginTextAlignment should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the UserMarginTextAlignment should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeUserMarginTextAlignment() {
			return (this.UserMarginTextAlignment != StringAlignment.Near);
		}

		#endregion

		#region WordWrapMarginBackgroundFill

		/// <summary>Gets or sets the <see cref="BackgroundFill"/> for the word wrap margin.</summary>
		/// <value>The <see cref="BackgroundFill"/> for the word wrap margin.</value>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
		[
		Category("Appearance"),
		Description("The BackgroundFill for the word wrap margin."),
		]
		public BackgroundFill WordWrapMarginBackgroundFill {
			get {
				return this.wordWrapMarginBackgroundFill;
			}
			set {
				if (value == null)
					throw new ArgumentNullException();
				else
					if (this.wordWrapMarginBackgroundFill != value) {
						// This uses the same unhook, assign, hook and notify order as the other
						// fill setters.
						if (this.wordWrapMarginBackgroundFill != null) this.wordWrapMarginBackgroundFill.PropertyChanged -= new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.wordWrapMarginBackgroundFill = value;
						if (this.wordWrapMarginBackgroundFill != null) this.wordWrapMarginBackgroundFill.PropertyChanged += new EventHandler(this.RelaySystemEventsPropertyChanged);
						this.OnPropertyChanged(EventArgs.Empty);
					}
			}
		}

		/// <summary>Resets the value of the WordWrapMarginBackgroundFill to its default.</summary>
		public virtual void ResetWordWrapMarginBackgroundFill() {
			this.WordWrapMarginBackgroundFill = new SolidColorBackgroundFill(SystemColors.ControlLight);
		}
		
		/// <summary>Determines if the WordWrapMarginBackgroundFill should be persisted.</summary>
		/// <returns>Returns a value indicating whether the WordWrapMarginBackgroundFill should be persisted.</returns>
		public virtual bool ShouldSerializeWordWrapMarginBackgroundFill() {
			if (this.WordWrapMarginBackgroundFill != null) return !this.WordWrapMarginBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.ControlLight));
			return true;
		}
		#endregion

		#region WordWrapMarginBorderColor

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the border of the word wrap margin.
		/// </summary>
		/// <value>The <see cref="Color"/> to use when drawing the border of the word wrap margin.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the border of the word wrap margin."),
		]
		public Color WordWrapMarginBorderColor {
			get {
				return this.wordWrapMarginBorderColor;
			}
			set {
				if (this.wordWrapMarginBorderColor != value) {
					this.wordWrapMarginBorderColor = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the WordWrapMarginBorderColor to its default.
		/// </summary>
		public virtual void ResetWordWrapMarginBorderColor() {
			this.WordWrapMarginBorderColor = SystemColors.ControlDark;
		}
		
		/// <summary>
		/// Determines if the WordWrapMarginBorderColor should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the WordWrapMarginBorderColor should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeWordWrapMarginBorderColor() {
			return (this.WordWrapMarginBorderColor != SystemColors.ControlDark);
		}

		#endregion

		#region WordWrapMarginBorderDashStyle

		/// <summary>
		/// Gets or sets the <see cref="DashStyle"/> to use when drawing the border of the word wrap margin.
		/// </summary>
		/// <value>The <see cref="DashStyle"/> to use when drawing the border of the word wrap margin.</value>
		[
		Category("Appearance"),
		Description("The DashStyle to use when drawing the border of the word wrap margin."),
		]
		public DashStyle WordWrapMarginBorderDashStyle {
			get {
				return this.wordWrapMarginBorderDashStyle;
			}
			set {
				if (this.wordWrapMarginBorderDashStyle != value) {
					this.wordWrapMarginBorderDashStyle = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Resets the value of the WordWrapMarginBorderDashStyle to its default.
		/// </summary>
		public virtual void ResetWordWrapMarginBorderDashStyle() {
			// Solid is the default, so the word wrap margin's left border is drawn unless this is
			// set to Custom.
			this.WordWrapMarginBorderDashStyle = DashStyle.Solid;
		}
		
		/// <summary>
		/// Determines if the WordWrapMarginBorderDashStyle should be persisted.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the WordWrapMarginBorderDashStyle should be persisted.
		/// </returns>
		public virtual bool ShouldSerializeWordWrapMarginBorderDashStyle() {
			return (this.WordWrapMarginBorderDashStyle != DashStyle.Solid);
		}

		#endregion

	}
}
