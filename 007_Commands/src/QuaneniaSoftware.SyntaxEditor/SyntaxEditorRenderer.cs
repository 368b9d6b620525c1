using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.WinUICore;
using Microsoft.Win32;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a class that performs the rendering of an entire <see cref="SyntaxEditor"/>.
	/// </summary>
	[TypeConverter(typeof(QuaneniaSoftware.ComponentModel.GenericExpandableNullableObjectConverter))]
	public abstract class SyntaxEditorRenderer : QuaneniaSoftware.ComponentModel.DisposableObject, ISyntaxEditorRenderer {
		
		// Fields
		private Color contentDividerColor;
		/// <summary>
		/// Each field backs one public property. The constructor gives every one of them a value
		/// through ResetAll(true), so none stays at the Color default.
		/// </summary>
		private DashStyle contentDividerDashStyle;
		private Color currentLineHighlightBackColor;
		private Color currentLineHighlightBorderColor;
		private bool currentLineHighlightExtendsToMargins;
		private Color indentationGuideColor;
		private Color lineModificationMarkingSavedColor;
		private Color lineModificationMarkingUnsavedColor;
		private Color outliningIndicatorBackColor;
		private Color outliningIndicatorForeColor;
		private bool resetAllPropertiesOnSystemColorChange;
		private Color selectionFocusedBackColor;
		private Color selectionFocusedBorderColor;
		private Color selectionFocusedForeColor;
		private Color selectionUnfocusedBackColor;
		private Color selectionUnfocusedBorderColor;
		private Color selectionUnfocusedForeColor;
		private Color whitespaceSpaceForeColor;
		private Color whitespaceTabForeColor;
		private Color wordWrapGlyphColor;
		/// <summary>
		/// Guarded by the synchronized add and remove accessors of PropertyChanged.
		/// </summary>
		private EventHandler onPropertyChanged;

		/// <summary>
		/// Performs the rendering of an <see cref="EditorView"/>'s border.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		public abstract void DrawEditorViewBorder(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Performs the rendering of an <see cref="EditorView"/>'s <see cref="EditorViewButtonLink"/> background.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="link">An <see cref="EditorViewButtonLink"/>.</param>
		public abstract void DrawEditorViewButtonLinkBackground(PaintEventArgs e, Rectangle bounds, EditorViewButtonLink link);

		/// <summary>
		/// Performs the rendering of an <see cref="EditorView"/>'s split button.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">The <see cref="EditorView"/> hosting the split button.</param>
		/// <param name="orientation">The <see cref="Orientation"/> of the split button's parent <see cref="SyntaxEditor"/> scroll bar.</param>
		public abstract void DrawEditorViewSplitButton(PaintEventArgs e, Rectangle bounds, EditorView view, Orientation orientation);

		/// <summary>
		/// Performs the rendering of the indicator margin background.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		public abstract void DrawIndicatorMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Performs the rendering of a display line for the editor's indicator margin.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		/// <param name="documentLine">The <see cref="DocumentLine"/> being rendered.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> being rendered.</param>
		public abstract void DrawIndicatorMarginDisplayLine(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine);

		/// <summary>
		/// Performs the rendering of the line number margin background.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		public abstract void DrawLineNumberMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view);
		
		/// <summary>
		/// Performs the rendering of a display line for the editor's line number margin.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		/// <param name="documentLine">The <see cref="DocumentLine"/> being rendered.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> being rendered.</param>
		public abstract void DrawLineNumberMarginDisplayLine(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine);

		/// <summary>
		/// Performs the rendering of the scroll bar thumb's background.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		public abstract void DrawScrollBarBlockBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Performs the rendering of the selection margin background.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		public abstract void DrawSelectionMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view);
		
		/// <summary>
		/// Performs the rendering of a display line for the editor's selection margin.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		/// <param name="documentLine">The <see cref="DocumentLine"/> being rendered.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> being rendered.</param>
		public abstract void DrawSelectionMarginDisplayLine(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine);

		/// <summary>
		/// Performs the rendering of the splitter.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> containing the splitter.</param>
		/// <param name="orientation">The <see cref="Orientation"/> of the splitter.</param>
		public abstract void DrawSplitter(PaintEventArgs e, Rectangle bounds, SyntaxEditor syntaxEditor, Orientation orientation);

		/// <summary>
		/// Performs the rendering of the text area's background.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		public abstract void DrawTextAreaBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Performs the rendering of the user margin background.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> containing the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		public abstract void DrawUserMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Performs the rendering of a display line for the <see cref="SyntaxEditor"/>'s user margin.
		/// </summary>
		/// <param name="e">A <see cref="UserMarginPaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		/// <param name="documentLine">The <see cref="DocumentLine"/> being rendered.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> being rendered.</param>
		public abstract void DrawUserMarginDisplayLine(UserMarginPaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine);

		/// <summary>
		/// Performs the rendering of the word wrap margin background.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		public abstract void DrawWordWrapMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Gets the width of the editor view's border.
		/// </summary>
		/// <value>The width of the editor view's border.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public abstract int EditorViewBorderWidth { get; }

		/// <summary>
		/// Measures the width of the line number margin.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> object to use for measurement.</param>
		/// <param name="syntaxEditor">A <see cref="SyntaxEditor"/> that should be measured.</param>
		/// <returns>The width of the margin.</returns>
		public abstract int MeasureLineNumberMarginWidth(Graphics g, SyntaxEditor syntaxEditor);


		/// <summary>
		/// Gets the background color of the text area.
		/// </summary>
		/// <value>The background color of the text area.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public abstract Color TextAreaBackColor { get; }

		/// <summary>
		/// Occurs after a property is changed.
		/// </summary>
		[
		Category("Action"),
		Description("Occurs after a property is changed.")
		]
		public event EventHandler PropertyChanged {
			// Synchronized on an instance accessor locks this instance, so concurrent add and
			// remove calls cannot lose a handler from the delegate chain.
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { onPropertyChanged += value; }
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { onPropertyChanged -= value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxEditorRenderer"/> class.
		/// </summary>
		public SyntaxEditorRenderer() {

			// Attach to system events
			SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(systemEvents_UserPreferenceChanged);

			// Initialize all the properties
			this.ResetResetAllPropertiesOnSystemColorChange();
			// ResetAll is virtual and runs here, before any derived constructor body. An override
			// therefore sees derived fields at their default values. The PropertyChanged events it
			// raises reach nobody, since no handler can be attached yet.
			this.ResetAll(true);
		}

		/// <summary>
		/// The signature matches EventHandler, so this can be attached to another object's change
		/// event and re-raise it as this renderer's PropertyChanged.
		/// </summary>
		internal void RelaySystemEventsPropertyChanged(object sender, EventArgs e) {
			this.OnPropertyChanged(e);
		}

		private void systemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e) {
			// Only the Color category matters, and the forced reset also overwrites values the
			// user customised. Every property that changes raises its own PropertyChanged, so one
			// system change can raise many events.
			if (this.resetAllPropertiesOnSystemColorChange && e.Category == UserPreferenceCategory.Color) this.ResetAll(true);
		}

		/// <summary>
		/// Gets the dash pattern length for a dash style.
		/// </summary>
		/// <param name="dashStyle">A <see cref="DashStyle"/>.</param>
		/// <returns>An <see cref="int"/>.</returns>
		internal static int GetDashStyleLength(DashStyle dashStyle) {
			// Each value is the sum of the GDI+ dash pattern for that style, in pen widths. Dash
			// is 3 on, 1 off = 4. Dot is 1 + 1 = 2. DashDot is 3 + 1 + 1 + 1 = 6. DashDotDot adds
			// another dot and gap, giving 8.
			switch (dashStyle) {
				case DashStyle.Dash:
					return 4;
				case DashStyle.Dot:
					return 2;
				case DashStyle.DashDot:
					return 6;
				case DashStyle.DashDotDot:
					return 8;
			}
			
			// Solid, Custom and any other value fall back to a pattern length of 1.
			return 1;
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing content dividers.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing content dividers.")
		]
		public Color ContentDividerColor {
			get { return contentDividerColor; }
			set {
				// The equality check keeps repeated assignments, including resets to the current
				// default, from raising PropertyChanged. Every appearance setter below follows the
				// same pattern.
				if (contentDividerColor == value) return;
				contentDividerColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="ContentDividerColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="SystemColors.ControlDark"/>.</remarks>
		public virtual void ResetContentDividerColor() {
			this.ContentDividerColor = SystemColors.ControlDark;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="ContentDividerColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="ContentDividerColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeContentDividerColor() {
			// Color equality also compares the known-colour identity and name, not only ARGB. A
			// plain colour with the same ARGB as SystemColors.ControlDark still counts as
			// non-default and is persisted. The same holds for every comparison against a
			// SystemColors or named Color default below.
			return (this.ContentDividerColor != SystemColors.ControlDark);
		}

		/// <summary>
		/// Gets or sets the <see cref="DashStyle"/> to use when drawing content dividers.
		/// </summary>
		/// <value>A <see cref="DashStyle"/>.</value>
		[
		Category("Appearance"),
		Description("The DashStyle to use when drawing content dividers.")
		]
		public DashStyle ContentDividerDashStyle {
			get { return contentDividerDashStyle; }
			set {
				if (contentDividerDashStyle == value) return;
				contentDividerDashStyle = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="ContentDividerDashStyle"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="DashStyle.Solid"/>.</remarks>
		public virtual void ResetContentDividerDashStyle() {
			this.ContentDividerDashStyle = DashStyle.Solid;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="ContentDividerDashStyle"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="ContentDividerDashStyle"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeContentDividerDashStyle() {
			return (this.ContentDividerDashStyle != DashStyle.Solid);
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the background of the current line.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the background of the current line.")
		]
		public Color CurrentLineHighlightBackColor {
			get { return currentLineHighlightBackColor; }
			set {
				if (currentLineHighlightBackColor == value) return;
				currentLineHighlightBackColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="CurrentLineHighlightBackColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="Color.WhiteSmoke"/>.</remarks>
		public virtual void ResetCurrentLineHighlightBackColor() {
			this.CurrentLineHighlightBackColor = Color.WhiteSmoke;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="CurrentLineHighlightBackColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="CurrentLineHighlightBackColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeCurrentLineHighlightBackColor() {
			return (this.CurrentLineHighlightBackColor != Color.WhiteSmoke);
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the border of the current line highlight.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the border of the current line highlight.")
		]
		public Color CurrentLineHighlightBorderColor {
			get { return currentLineHighlightBorderColor; }
			set {
				if (currentLineHighlightBorderColor == value) return;
				currentLineHighlightBorderColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="CurrentLineHighlightBorderColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="Color.Silver"/>.</remarks>
		public virtual void ResetCurrentLineHighlightBorderColor() {
			this.CurrentLineHighlightBorderColor = Color.Silver;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="CurrentLineHighlightBorderColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="CurrentLineHighlightBorderColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeCurrentLineHighlightBorderColor() {
			return (this.CurrentLineHighlightBorderColor != Color.Silver);
		}

		/// <summary>
		/// Gets or sets whether the current line highlight should extend into the margins.
		/// </summary>
		/// <value><see langword="true"/> if the current line highlight should extend into the margins; otherwise, <see langword="false"/>.</value>
		[
		Category("Appearance"),
		Description("Indicates whether the current line highlight should extend into the margins.")
		]
		public bool CurrentLineHighlightExtendsToMargins {
			get { return currentLineHighlightExtendsToMargins; }
			set {
				if (currentLineHighlightExtendsToMargins == value) return;
				currentLineHighlightExtendsToMargins = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="CurrentLineHighlightExtendsToMargins"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see langword="false"/>.</remarks>
		public virtual void ResetCurrentLineHighlightExtendsToMargins() {
			this.CurrentLineHighlightExtendsToMargins = false;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="CurrentLineHighlightExtendsToMargins"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="CurrentLineHighlightExtendsToMargins"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeCurrentLineHighlightExtendsToMargins() {
			return this.CurrentLineHighlightExtendsToMargins;
		}

		/// <summary>
		/// Gets a default <see cref="SyntaxEditorRenderer"/>.
		/// </summary>
		public static SyntaxEditorRenderer DefaultRenderer {
			// Each read creates a new renderer that subscribes to SystemEvents in its constructor.
			// A caller that reads this property owns the instance and should dispose it.
			get { return new VisualStudio2005SyntaxEditorRenderer(); }
		}

		/// <summary>
		/// Releases the unmanaged resources allocated by the object and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			// SystemEvents is static and keeps a reference to every subscribed handler. Without
			// detaching here, a renderer stays reachable, and keeps reacting to colour changes,
			// for the life of the process.
			base.Dispose(disposing);

			// Detach this instance from system events
			SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(systemEvents_UserPreferenceChanged);
		}

		/// <summary>
		/// Draws a solid color current line highlight background.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		protected virtual void DrawCurrentLineHighlightBackground(PaintEventArgs e, Rectangle bounds) {
			// Color.Empty turns the highlight fill off, so a renderer can show only the border.
			if (this.currentLineHighlightBackColor != Color.Empty) {
				SolidColorBackgroundFill.Draw(e.Graphics, bounds, this.currentLineHighlightBackColor);
			}
		}

		/// <summary>
		/// Draws a current line highlight border.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		protected virtual void DrawCurrentLineHighlightBorder(PaintEventArgs e, Rectangle bounds) {
			// Color.Empty turns the border off.
			if (this.currentLineHighlightBorderColor != Color.Empty) {
				Pen pen = new Pen(this.currentLineHighlightBorderColor);
				// Only the top and bottom edges are drawn. Right - 1 and Bottom - 1 are used
				// because a one-pixel DrawLine includes both end points, so this keeps the lines
				// inside bounds. For bounds 0, 0, 100, 16 the lines are at y 0 and y 15, from x 0
				// to 99.
				e.Graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
				e.Graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
				pen.Dispose();
			}
		}

		/// <summary>
		/// Draws an outlining indicator.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		/// <param name="documentLine">The <see cref="DocumentLine"/> being rendered.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> being rendered.</param>
		public virtual void DrawOutliningIndicator(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine) {
			// The glyph is square and at least 8 pixels, otherwise the smaller of Height - 9 and
			// Width - 6. For a 16 x 12 bounds, min(7, 6) = 6 and the floor lifts it to 8; for 20 x
			// 15, min(11, 9) gives 9. It is computed before the None check, so even lines without
			// a glyph pay for it.
			int indicatorSize = Math.Max(8, Math.Min(bounds.Height - 9, bounds.Width - 6));
			DisplayLineOutliningState state = displayLine.OutliningState;
			if (state == DisplayLineOutliningState.None) return;

			Pen foreColorPen = new Pen(this.outliningIndicatorForeColor);
			SolidBrush backBrush = new SolidBrush(outliningIndicatorBackColor);

			switch (displayLine.OutliningState) {
				case DisplayLineOutliningState.ExpandedBlockStart:
					// The outline below spans indicatorSize + 1 pixels, because a one-pixel
					// DrawRectangle includes both edges. The fill starts one pixel further in and
					// is one pixel smaller, so it covers only the interior. With Left 0 and size
					// 9, the outline sits on x 1 and x 10 and the fill covers x 2 to 9. The
					// vertical offset (Height - size) / 2 centres the box: with Height 20 that is
					// 5, so the outline runs from y 6 to 15.
					e.Graphics.FillRectangle(backBrush, bounds.Left + 2, bounds.Top + (bounds.Height - indicatorSize) / 2 + 2, indicatorSize - 1, indicatorSize - 1);
					e.Graphics.DrawRectangle(foreColorPen, bounds.Left + 1, bounds.Top + (bounds.Height - indicatorSize) / 2 + 1, indicatorSize, indicatorSize);
					// The minus stroke sits on the row Height / 2 + 1 and runs from Left + 3 to
					// Left + size - 1, staying inside the outline on both sides. With Height 20
					// and size 9 it is y 11, x 3 to 8.
					e.Graphics.DrawLine(foreColorPen, bounds.Left + 3, bounds.Top + bounds.Height / 2 + 1, bounds.Left + indicatorSize - 1, bounds.Top + bounds.Height / 2 + 1);
					break;
				case DisplayLineOutliningState.ExpandedSubBlockStart: {
					// Size / 2 + 1 is the box's centre column, so the connector lines above and
					// below meet the box in its middle. With size 9 that is Left + 5.
					int x1 = bounds.Left + indicatorSize / 2 + 1;
					// A sub-block sits inside an enclosing block, so a connector runs from the top
					// of the line down to the box's top edge. An outermost block start has no such
					// line above it.
					e.Graphics.DrawLine(foreColorPen, x1, bounds.Top, x1, bounds.Top + (bounds.Height - indicatorSize) / 2 + 1);

					e.Graphics.FillRectangle(backBrush, bounds.Left + 2, bounds.Top + (bounds.Height - indicatorSize) / 2 + 2, indicatorSize - 1, indicatorSize - 1);
					e.Graphics.DrawRectangle(foreColorPen, bounds.Left + 1, bounds.Top + (bounds.Height - indicatorSize) / 2 + 1, indicatorSize, indicatorSize);
					e.Graphics.DrawLine(foreColorPen, bounds.Left + 3, bounds.Top + bounds.Height / 2 + 1, bounds.Left + indicatorSize - 1, bounds.Top + bounds.Height / 2 + 1);

					// The last display line of the view draws no connector below its box, so the
					// guide does not run off the bottom of the content.
					if (displayLine.Index != view.DisplayLines.Count - 1) {
						e.Graphics.DrawLine(foreColorPen, x1, bounds.Top + (bounds.Height - indicatorSize) / 2 + indicatorSize + 1, x1, bounds.Bottom);
					}
					break;
				}
				case DisplayLineOutliningState.ContractedSubBlock: {
					int x1 = bounds.Left + indicatorSize / 2 + 1;
					e.Graphics.DrawLine(foreColorPen, x1, bounds.Top, x1, bounds.Top + (bounds.Height - indicatorSize) / 2 + 1);

					e.Graphics.FillRectangle(backBrush, bounds.Left + 2, bounds.Top + (bounds.Height - indicatorSize) / 2 + 2, indicatorSize - 1, indicatorSize - 1);
					e.Graphics.DrawRectangle(foreColorPen, bounds.Left + 1, bounds.Top + (bounds.Height - indicatorSize) / 2 + 1, indicatorSize, indicatorSize);
					e.Graphics.DrawLine(foreColorPen, bounds.Left + 3, bounds.Top + bounds.Height / 2 + 1, bounds.Left + indicatorSize - 1, bounds.Top + bounds.Height / 2 + 1);

					// The vertical stroke runs from offset + 3 to offset + size - 1, which turns
					// the minus into a plus for contracted blocks. With offset 5 and size 9 it
					// spans y 8 to 13.
					e.Graphics.DrawLine(foreColorPen, x1, bounds.Top + (bounds.Height - indicatorSize) / 2 + 3, x1, bounds.Top + (bounds.Height - indicatorSize) / 2 + indicatorSize - 1);

					if (displayLine.Index != view.DisplayLines.Count - 1) {
						e.Graphics.DrawLine(foreColorPen, x1, bounds.Top + (bounds.Height - indicatorSize) / 2 + indicatorSize + 1, x1, bounds.Bottom);
					}
					break;
				}
				case DisplayLineOutliningState.ContractedBlock: {
					int x1 = bounds.Left + indicatorSize / 2 + 1;
					e.Graphics.FillRectangle(backBrush, bounds.Left + 2, bounds.Top + (bounds.Height - indicatorSize) / 2 + 2, indicatorSize - 1, indicatorSize - 1);
					e.Graphics.DrawRectangle(foreColorPen, bounds.Left + 1, bounds.Top + (bounds.Height - indicatorSize) / 2 + 1, indicatorSize, indicatorSize);
					e.Graphics.DrawLine(foreColorPen, bounds.Left + 3, bounds.Top + bounds.Height / 2 + 1, bounds.Left + indicatorSize - 1, bounds.Top + bounds.Height / 2 + 1);

					e.Graphics.DrawLine(foreColorPen, x1, bounds.Top + (bounds.Height - indicatorSize) / 2 + 3, x1, bounds.Top + (bounds.Height - indicatorSize) / 2 + indicatorSize - 1);
					break;
				}
				case DisplayLineOutliningState.ExpandedBlockEnd: {
					int x1 = bounds.Left + indicatorSize / 2 + 1;
					// With a content divider after this line, the block end is drawn as a
					// full-height line in the divider's colour and dash. It replaces the usual
					// L-shaped corner, so the divider and the guide do not overlap.
					if (view.SyntaxEditor.ContentDividersVisible && displayLine.HasContentDividerAfter) {
						using (Pen pen = new Pen(this.ContentDividerColor)) {
							// A new Pen is already solid, so the dash style is only assigned when
							// it differs.
							if (this.ContentDividerDashStyle != DashStyle.Solid) pen.DashStyle = this.ContentDividerDashStyle;
							e.Graphics.DrawLine(pen, x1, bounds.Top, x1, bounds.Bottom);
						}
					}
					else {
						// The L-shaped end: down to the middle row, then right to Left + size + 2,
						// just past the right edge of a box of the same size.
						e.Graphics.DrawLine(foreColorPen, x1, bounds.Top, x1, bounds.Top + bounds.Height / 2 + 1);
						e.Graphics.DrawLine(foreColorPen, x1, bounds.Top + bounds.Height / 2 + 1, bounds.Left + indicatorSize + 2, bounds.Top + bounds.Height / 2 + 1);
					}
					break;
				}
				case DisplayLineOutliningState.ExpandedSubBlockEnd: {
					int x1 = bounds.Left + indicatorSize / 2 + 1;
					// An inner block's end keeps the vertical line at full height because the
					// enclosing block continues below it. Only the horizontal tick depends on the
					// content divider.
					e.Graphics.DrawLine(foreColorPen, x1, bounds.Top, x1, bounds.Bottom);
					if (!view.SyntaxEditor.ContentDividersVisible || !displayLine.HasContentDividerAfter) {
						e.Graphics.DrawLine(foreColorPen, x1, bounds.Top + bounds.Height / 2 + 1, bounds.Left + indicatorSize + 2, bounds.Top + bounds.Height / 2 + 1);
					}
					break;
				}
				case DisplayLineOutliningState.InBlock: {
					e.Graphics.DrawLine(foreColorPen, bounds.Left + indicatorSize / 2 + 1, bounds.Top, bounds.Left + indicatorSize / 2 + 1, bounds.Bottom);
					break;
				}
			}

			// The pen and brush are created per call and released here. The early return for None
			// happens before they are created, so nothing leaks on that path.
			foreColorPen.Dispose();
			backBrush.Dispose();
		}

		/// <summary>
		/// Performs the rendering of the background for the scroll bar.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="scrollBar">A <see cref="QuaneniaSoftware.WinUICore.ScrollBar"/>.</param>
		public virtual void DrawScrollBarBackground(PaintEventArgs e, Rectangle bounds, QuaneniaSoftware.WinUICore.ScrollBar scrollBar) {
			// The track is a hatch of the two system colours, so it follows the current system
			// theme without any stored property.
			HatchedBackgroundFill.Draw(e.Graphics, bounds, SystemColors.ControlLightLight, SystemColors.ScrollBar);
		}

		/// <summary>
		/// Performs the rendering of a button on the scroll bar.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="button">A <see cref="ScrollBarButton"/>.</param>
		public virtual void DrawScrollBarButton(PaintEventArgs e, Rectangle bounds, ScrollBarButton button) {
			ButtonState state = ButtonState.Normal;

			UIElementDrawState drawState = button.GetDrawState();
			// Disabled is tested first, so a disabled button never draws as pushed, even while its
			// pressed flag is set.
			if ((drawState & UIElementDrawState.Disabled) == UIElementDrawState.Disabled) state = ButtonState.Inactive;
			else if ((drawState & UIElementDrawState.Pressed) == UIElementDrawState.Pressed) state = ButtonState.Pushed;

			// Only the two small-step commands get an arrow. A button bound to any other command
			// draws nothing here. On a horizontal bar, decrease maps to Left and increase to
			// Right; on a vertical bar they map to Up and Down.
			if (button.CommandLink.Command == button.ScrollBar.DecreaseSmallCommand) 
				System.Windows.Forms.ControlPaint.DrawScrollButton(e.Graphics, bounds, (button.ScrollBar.Orientation == Orientation.Horizontal) ? ScrollButton.Left :ScrollButton.Up, state);
			else if (button.CommandLink.Command == button.ScrollBar.IncreaseSmallCommand) 
				System.Windows.Forms.ControlPaint.DrawScrollButton(e.Graphics, bounds, (button.ScrollBar.Orientation == Orientation.Horizontal) ? ScrollButton.Right :ScrollButton.Down, state);
		}

		/// <summary>
		/// Performs the rendering of the scroll bar thumb.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="thumb">A <see cref="ScrollBarThumb"/>.</param>
		public virtual void DrawScrollBarThumb(PaintEventArgs e, Rectangle bounds, ScrollBarThumb thumb) {
			// A disabled scroll bar gets no thumb at all, leaving only the track background.
			if (thumb.ScrollBar.Enabled) {
				e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
				// This is a two-pixel raised bevel. The outer ring is ControlLight on the top and
				// left edges and ControlDarkDark on the bottom and right edges. The inner ring
				// repeats it one pixel in with ControlLightLight and ControlDark. The - 1 and - 2
				// offsets keep every line inside bounds, because DrawLine includes its end points.
				e.Graphics.DrawLine(SystemPens.ControlLight, bounds.Left, bounds.Bottom - 2, bounds.Left, bounds.Top);
				e.Graphics.DrawLine(SystemPens.ControlLight, bounds.Left, bounds.Top, bounds.Right - 2, bounds.Top);
				e.Graphics.DrawLine(SystemPens.ControlDarkDark, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
				e.Graphics.DrawLine(SystemPens.ControlDarkDark, bounds.Right - 1, bounds.Bottom - 1, bounds.Left, bounds.Bottom - 1);
				e.Graphics.DrawLine(SystemPens.ControlLightLight, bounds.Left + 1, bounds.Bottom - 3, bounds.Left + 1, bounds.Top + 1);
				e.Graphics.DrawLine(SystemPens.ControlLightLight, bounds.Left + 1, bounds.Top + 1, bounds.Right - 3, bounds.Top + 1);
				e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Right - 2, bounds.Top + 1, bounds.Right - 2, bounds.Bottom - 2);
				e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Right - 2, bounds.Bottom - 2, bounds.Left + 1, bounds.Bottom - 2);
			}
		}

		/// <summary>
		/// Performs the rendering of a display line for the editor's text area after all the rendering is complete.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		/// <param name="documentLine">The <see cref="DocumentLine"/> being rendered.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> being rendered.</param>
		public virtual void DrawTextAreaDisplayLinePost(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine) {
		}
		
		/// <summary>
		/// Performs the rendering of a display line for the editor's text area before any other rendering occurs.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="bounds">The bounds in which the rendering will occur.</param>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		/// <param name="documentLine">The <see cref="DocumentLine"/> being rendered.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> being rendered.</param>
		public virtual void DrawTextAreaDisplayLinePre(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine) {
		}
		
		/// <summary>
		/// Determines whether two <see cref="System.Object"/> instances are equal.
		/// </summary>
		/// <param name="obj"> The <see cref="System.Object"/> to compare to the current <see cref="System.Object"/>.</param>
		/// <returns>true if the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>; otherwise, false.</returns>
		public override bool Equals(object obj) {
			return false;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current <see cref="SyntaxEditorRenderer"/>.</returns>
		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing indentation guides.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing indentation guides.")
		]
		public Color IndentationGuideColor {
			get { return indentationGuideColor; }
			set {
				if (indentationGuideColor == value) return;
				indentationGuideColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="IndentationGuideColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="Color.FromArgb"/>(50, <see cref="Color.Silver"/>).</remarks>
		public virtual void ResetIndentationGuideColor() {
			// Alpha 50 makes the guides a faint tint of Silver over whatever background is behind
			// them.
			this.IndentationGuideColor = Color.FromArgb(50, Color.Silver);
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="IndentationGuideColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="IndentationGuideColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeIndentationGuideColor() {
			return (this.IndentationGuideColor != Color.FromArgb(50, Color.Silver));
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use for displaying saved line modification marks.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use for displaying saved line modification marks.")
		]
		public Color LineModificationMarkingSavedColor {
			get { return lineModificationMarkingSavedColor; }
			set {
				if (lineModificationMarkingSavedColor == value) return;
				lineModificationMarkingSavedColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="LineModificationMarkingSavedColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="Color.FromArgb"/>(108, 226, 108).</remarks>
		public virtual void ResetLineModificationMarkingSavedColor() {
			this.LineModificationMarkingSavedColor = Color.FromArgb(108, 226, 108);
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="LineModificationMarkingSavedColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="LineModificationMarkingSavedColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeLineModificationMarkingSavedColor() {
			return (this.LineModificationMarkingSavedColor != Color.FromArgb(108, 226, 108));
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use for displaying unsaved line modification marks.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use for displaying unsaved line modification marks.")
		]
		public Color LineModificationMarkingUnsavedColor {
			get { return lineModificationMarkingUnsavedColor; }
			set {
				if (lineModificationMarkingUnsavedColor == value) return;
				lineModificationMarkingUnsavedColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="LineModificationMarkingUnsavedColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="Color.FromArgb"/>(255, 238, 98).</remarks>
		public virtual void ResetLineModificationMarkingUnsavedColor() {
			this.LineModificationMarkingUnsavedColor = Color.FromArgb(255, 238, 98);
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="LineModificationMarkingUnsavedColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="LineModificationMarkingUnsavedColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeLineModificationMarkingUnsavedColor() {
			return (this.LineModificationMarkingUnsavedColor != Color.FromArgb(255, 238, 98));
		}

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnPropertyChanged(EventArgs e) {
			// Every setter calls this only after the stored value has actually changed, so
			// assigning an equal value never raises the event.
			if (onPropertyChanged != null) onPropertyChanged(this, e);
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use for drawing the background of outlining indicators.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use for drawing the background of outlining indicators.")
		]
		public Color OutliningIndicatorBackColor {
			get { return outliningIndicatorBackColor; }
			set {
				if (outliningIndicatorBackColor == value) return;
				outliningIndicatorBackColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="OutliningIndicatorBackColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="SystemColors.ControlLightLight"/>.</remarks>
		public virtual void ResetOutliningIndicatorBackColor() {
			this.OutliningIndicatorBackColor = SystemColors.ControlLightLight;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="OutliningIndicatorBackColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="OutliningIndicatorBackColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeOutliningIndicatorBackColor() {
			return (this.OutliningIndicatorBackColor != SystemColors.ControlLightLight);
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use for drawing the foreground of outlining indicators.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use for drawing the foreground of outlining indicators.")
		]
		public Color OutliningIndicatorForeColor {
			get { return outliningIndicatorForeColor; }
			set {
				if (outliningIndicatorForeColor == value) return;
				outliningIndicatorForeColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="OutliningIndicatorForeColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="SystemColors.ControlDark"/>.</remarks>
		public virtual void ResetOutliningIndicatorForeColor() {
			this.OutliningIndicatorForeColor = SystemColors.ControlDark;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="OutliningIndicatorForeColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="OutliningIndicatorForeColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeOutliningIndicatorForeColor() {
			return (this.OutliningIndicatorForeColor != SystemColors.ControlDark);
		}

		/// <summary>
		/// Resets all the properties.
		/// </summary>
		/// <param name="force"><see langword="true"/> if all properties should be reset; otherwise, <see langword="false"/> to reset properties that are not persisted.</param>
		protected virtual void ResetAll(bool force) {
			// With force false, only properties still equal to their default are reset. This
			// refreshes defaults that derive from system colours while keeping customised values.
			// The constructor and the colour-change handler both pass true and reset everything.
			if (force || !this.ShouldSerializeContentDividerColor()) this.ResetContentDividerColor();
			if (force || !this.ShouldSerializeContentDividerDashStyle()) this.ResetContentDividerDashStyle();
			if (force || !this.ShouldSerializeCurrentLineHighlightBackColor()) this.ResetCurrentLineHighlightBackColor();
			if (force || !this.ShouldSerializeCurrentLineHighlightBorderColor()) this.ResetCurrentLineHighlightBorderColor();
			// This default is false, so ShouldSerialize returns the value itself, and a value of
			// false is reset again.
			if (force || !this.ShouldSerializeCurrentLineHighlightExtendsToMargins()) this.ResetCurrentLineHighlightExtendsToMargins();
			if (force || !this.ShouldSerializeIndentationGuideColor()) this.ResetIndentationGuideColor();
			if (force || !this.ShouldSerializeLineModificationMarkingSavedColor()) this.ResetLineModificationMarkingSavedColor();
			if (force || !this.ShouldSerializeLineModificationMarkingUnsavedColor()) this.ResetLineModificationMarkingUnsavedColor();
			if (force || !this.ShouldSerializeOutliningIndicatorBackColor()) this.ResetOutliningIndicatorBackColor();
			if (force || !this.ShouldSerializeOutliningIndicatorForeColor()) this.ResetOutliningIndicatorForeColor();
			if (force || !this.ShouldSerializeSelectionFocusedBackColor()) this.ResetSelectionFocusedBackColor();
			if (force || !this.ShouldSerializeSelectionFocusedBorderColor()) this.ResetSelectionFocusedBorderColor();
			if (force || !this.ShouldSerializeSelectionFocusedForeColor()) this.ResetSelectionFocusedForeColor();
			if (force || !this.ShouldSerializeSelectionUnfocusedBackColor()) this.ResetSelectionUnfocusedBackColor();
			if (force || !this.ShouldSerializeSelectionUnfocusedBorderColor()) this.ResetSelectionUnfocusedBorderColor();
			if (force || !this.ShouldSerializeSelectionUnfocusedForeColor()) this.ResetSelectionUnfocusedForeColor();
			if (force || !this.ShouldSerializeWhitespaceSpaceForeColor()) this.ResetWhitespaceSpaceForeColor();
			if (force || !this.ShouldSerializeWhitespaceTabForeColor()) this.ResetWhitespaceTabForeColor();
			if (force || !this.ShouldSerializeWordWrapGlyphColor()) this.ResetWordWrapGlyphColor();
		}

		/// <summary>
		/// Gets or sets whether to reset all properties when a system color change event occurs.
		/// </summary>
		/// <value><see langword="true"/> if all properties should be reset; otherwise, <see langword="false"/>.</value>
		[
		Category("Behavior"),
		DefaultValue(true),
		Description("Whether to reset all properties when a system color change event occurs.")
		]
		public bool ResetAllPropertiesOnSystemColorChange {
			get { return this.resetAllPropertiesOnSystemColorChange; }
			// Unlike the appearance properties, this setter raises no PropertyChanged. It only
			// decides whether later system colour notifications force a full reset.
			set { this.resetAllPropertiesOnSystemColorChange = value; }
		}

		/// <summary>
		/// Resets the <see cref="ResetAllPropertiesOnSystemColorChange"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see langword="false"/>.</remarks>
		public virtual void ResetResetAllPropertiesOnSystemColorChange() {
			this.ResetAllPropertiesOnSystemColorChange = false;
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the background of a focused selection.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the background of a focused selection.")
		]
		public Color SelectionFocusedBackColor {
			get { return selectionFocusedBackColor; }
			set {
				if (selectionFocusedBackColor == value) return;
				selectionFocusedBackColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="SelectionFocusedBackColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="SystemColors.Highlight"/>.</remarks>
		public virtual void ResetSelectionFocusedBackColor() {
			this.SelectionFocusedBackColor = SystemColors.Highlight;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="SelectionFocusedBackColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="SelectionFocusedBackColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeSelectionFocusedBackColor() {
			return (this.SelectionFocusedBackColor != SystemColors.Highlight);
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the border of a focused selection.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the border of a focused selection.")
		]
		public Color SelectionFocusedBorderColor {
			get { return selectionFocusedBorderColor; }
			set {
				if (selectionFocusedBorderColor == value) return;
				selectionFocusedBorderColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="SelectionFocusedBorderColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="Color.Empty"/>.</remarks>
		public virtual void ResetSelectionFocusedBorderColor() {
			// Color.Empty stands for "no border" for a focused selection; only a colour other than
			// Empty is persisted.
			this.SelectionFocusedBorderColor = Color.Empty;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="SelectionFocusedBorderColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="SelectionFocusedBorderColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeSelectionFocusedBorderColor() {
			return (this.SelectionFocusedBorderColor != Color.Empty);
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the foreground of a focused selection.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the foreground of a focused selection.")
		]
		public Color SelectionFocusedForeColor {
			get { return selectionFocusedForeColor; }
			set {
				if (selectionFocusedForeColor == value) return;
				selectionFocusedForeColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="SelectionFocusedForeColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="SystemColors.HighlightText"/>.</remarks>
		public virtual void ResetSelectionFocusedForeColor() {
			this.SelectionFocusedForeColor = SystemColors.HighlightText;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="SelectionFocusedForeColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="SelectionFocusedForeColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeSelectionFocusedForeColor() {
			return (this.SelectionFocusedForeColor != SystemColors.HighlightText);
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the background of a unfocused selection.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the background of a unfocused selection.")
		]
		public Color SelectionUnfocusedBackColor {
			get { return selectionUnfocusedBackColor; }
			set {
				if (selectionUnfocusedBackColor == value) return;
				selectionUnfocusedBackColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="SelectionUnfocusedBackColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="QuaneniaSoftware.Drawing.UIColor.FromMix"/>(<see cref="SystemColors.Highlight"/>, <see cref="SystemColors.HighlightText"/>, 0.3f).</remarks>
		public virtual void ResetSelectionUnfocusedBackColor() {
			// The default is computed from the current system highlight colours on every call, so
			// resetting after a theme change picks up the new mix. The unfocused foreground uses
			// 0.8 instead of 0.3.
			this.SelectionUnfocusedBackColor = QuaneniaSoftware.Drawing.UIColor.FromMix(SystemColors.Highlight, SystemColors.HighlightText, 0.3f).ToColor();
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="SelectionUnfocusedBackColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="SelectionUnfocusedBackColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeSelectionUnfocusedBackColor() {
			// The default is rebuilt from the current system colours for each comparison, so the
			// stored colour is measured against today's mix rather than the one it was created
			// from.
			return (this.SelectionUnfocusedBackColor != QuaneniaSoftware.Drawing.UIColor.FromMix(SystemColors.Highlight, SystemColors.HighlightText, 0.3f).ToColor());
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the border of a unfocused selection.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the border of a unfocused selection.")
		]
		public Color SelectionUnfocusedBorderColor {
			get { return selectionUnfocusedBorderColor; }
			set {
				if (selectionUnfocusedBorderColor == value) return;
				selectionUnfocusedBorderColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="SelectionUnfocusedBorderColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="Color.Empty"/>.</remarks>
		public virtual void ResetSelectionUnfocusedBorderColor() {
			// As with the focused selection, Color.Empty stands for "no border" and is not
			// persisted.
			this.SelectionUnfocusedBorderColor = Color.Empty;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="SelectionUnfocusedBorderColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="SelectionUnfocusedBorderColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeSelectionUnfocusedBorderColor() {
			return (this.SelectionUnfocusedBorderColor != Color.Empty);
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing the foreground of a unfocused selection.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing the foreground of a unfocused selection.")
		]
		public Color SelectionUnfocusedForeColor {
			get { return selectionUnfocusedForeColor; }
			set {
				if (selectionUnfocusedForeColor == value) return;
				selectionUnfocusedForeColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="SelectionUnfocusedForeColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="QuaneniaSoftware.Drawing.UIColor.FromMix"/>(<see cref="SystemColors.Highlight"/>, <see cref="SystemColors.HighlightText"/>, 0.8f).</remarks>
		public virtual void ResetSelectionUnfocusedForeColor() {
			this.SelectionUnfocusedForeColor = QuaneniaSoftware.Drawing.UIColor.FromMix(SystemColors.Highlight, SystemColors.HighlightText, 0.8f).ToColor();
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="SelectionUnfocusedForeColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="SelectionUnfocusedForeColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeSelectionUnfocusedForeColor() {
			return (this.SelectionUnfocusedForeColor != QuaneniaSoftware.Drawing.UIColor.FromMix(SystemColors.Highlight, SystemColors.HighlightText, 0.8f).ToColor());
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing spaces in the text area.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing spaces in the text area.")
		]
		public Color WhitespaceSpaceForeColor {
			get { return whitespaceSpaceForeColor; }
			set {
				if (whitespaceSpaceForeColor == value) return;
				whitespaceSpaceForeColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="WhitespaceSpaceForeColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="Color.Teal"/>.</remarks>
		public virtual void ResetWhitespaceSpaceForeColor() {
			this.WhitespaceSpaceForeColor = Color.Teal;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="WhitespaceSpaceForeColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="WhitespaceSpaceForeColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeWhitespaceSpaceForeColor() {
			return (this.WhitespaceSpaceForeColor != Color.Teal);
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing tabs in the text area.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing tabs in the text area.")
		]
		public Color WhitespaceTabForeColor {
			get { return whitespaceTabForeColor; }
			set {
				if (whitespaceTabForeColor == value) return;
				whitespaceTabForeColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="WhitespaceTabForeColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="Color.Teal"/>.</remarks>
		public virtual void ResetWhitespaceTabForeColor() {
			this.WhitespaceTabForeColor = Color.Teal;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="WhitespaceTabForeColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="WhitespaceTabForeColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeWhitespaceTabForeColor() {
			return (this.WhitespaceTabForeColor != Color.Teal);
		}

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing word wrap glyphs.
		/// </summary>
		/// <value>A <see cref="Color"/>.</value>
		[
		Category("Appearance"),
		Description("The Color to use when drawing word wrap glyphs.")
		]
		public Color WordWrapGlyphColor {
			get { return wordWrapGlyphColor; }
			set {
				if (wordWrapGlyphColor == value) return;
				wordWrapGlyphColor = value;
				this.OnPropertyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resets the <see cref="WordWrapGlyphColor"/> property to its default value.
		/// </summary>
		/// <remarks>The default value is <see cref="Color.Teal"/>.</remarks>
		public virtual void ResetWordWrapGlyphColor() {
			this.WordWrapGlyphColor = Color.Teal;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="WordWrapGlyphColor"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="WordWrapGlyphColor"/> property should be persisted; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeWordWrapGlyphColor() {
			return (this.WordWrapGlyphColor != Color.Teal);
		}
	
	}
}
