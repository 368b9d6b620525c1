/*
 * Implements a WinForms syntax editor's designer-visible properties, disposal, default context
 * menu, input-key filtering and hit testing. Many properties only store a value in a shared
 * private field. Others call ApplyUpdateFlags when the value actually changes, which schedules
 * layout, content or margin refreshes. The split properties add and remove editor views and keep a
 * split ratio that HasHorizontalSplit and HasVerticalSplit read back. HitTest and GetCursor both
 * check the splitter bounds, and the margin checks in HitTest are gated by the same fields that
 * the margin-visibility properties set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor {
    public partial class SyntaxEditor : UIControl, ICommandTarget {
        /// <summary>
        /// The flag is stored in isAutoScrolling, so any code reading that field sees this setting.
        /// Setting it triggers no refresh.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Whether the cutting and copying of text to the clipboard or dragging text also copies the text in HTML format, which retains syntax highlighting.")]
        public bool CutCopyDragWithHtml {
            get {
                return isAutoScrolling;
            }
            set { isAutoScrolling = value; }
        }
        /// <summary>
        /// The flag is kept in isSelectionVisible and is stored without any refresh.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Whether the cutting and copying of text to the clipboard or dragging text also copies the text in RTF format, which retains syntax highlighting.")]
        public bool CutCopyDragWithRtf {
            get {
                return isSelectionVisible;
            }
            set { isSelectionVisible = value; }
        }
        /// <summary>
        /// The flag is kept in isKeyboardLocked. The setter only stores it; GetDefaultContextMenu
        /// does not read it.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Whether a default context menu should be enabled.")]
        public bool DefaultContextMenuEnabled {
            get {
                return isKeyboardLocked;
            }
            set { isKeyboardLocked = value; }
        }
        /// <summary>
        /// WinForms uses this size when the control is created without an explicit size.
        /// </summary>
        protected override Size DefaultSize {
            get {
                return new Size(300, 300);
            }
        }
        /// <summary>
        /// Tears down the control in a fixed order: timers and listeners first, then the editor
        /// views, the IntelliPrompt object, the document, the child scroll bars and the owned
        /// resources. Renderer unhooking and licence disposal run only after base.Dispose. Every
        /// owned field is nulled after disposal, so a second call finds nothing to dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // The flag is raised before anything else is torn down, so code that checks it
                // during the steps below sees it already set.
                isRecordingKeys = true;
                this.DisposeUpdateTimers();
                if (pendingNotifications != null) {
                    // The loop walks backwards and re-checks the count on each pass because
                    // untracking a listener may remove it from pendingNotifications. That would
                    // shift the later indexes and could otherwise go past the end of the list.
                    for (int index = pendingNotifications.Count - 1; index >= 0; index--) {
                        if (index < pendingNotifications.Count) {
                            this.UntrackFormActivation((ISyntaxEditorListener)pendingNotifications[index]);
                        }
                    }
                }
                // Views are removed in the order Secondary, Vertical2, Horizontal2, Primary, and
                // each only when HasScrollBar reports it present. The split views therefore go
                // before the primary view.
                if (this.HasScrollBar(DefaultEditorSettings.Secondary)) {
                    this.RemoveView(DefaultEditorSettings.Secondary);
                }
                if (this.HasScrollBar(DefaultEditorSettings.Vertical2)) {
                    this.RemoveView(DefaultEditorSettings.Vertical2);
                }
                if (this.HasScrollBar(DefaultEditorSettings.Horizontal2)) {
                    this.RemoveView(DefaultEditorSettings.Horizontal2);
                }
                if (this.HasScrollBar(DefaultEditorSettings.Primary)) {
                    this.RemoveView(DefaultEditorSettings.Primary);
                }
                if (this.intelliPrompt != null) {
                    this.intelliPrompt.Dispose();
                    this.intelliPrompt = null;
                }
                // Detaching the document here, before the scroll bars and core state are disposed,
                // lets the views and scroll bars still exist while the document is being released.
                this.SetDocument(null);
                if (horizontalScrollBar != null) {
                    // Each scroll bar is taken out of the Controls collection before it is
                    // disposed, so the base control's own disposal of its children will not reach
                    // it again.
                    this.Controls.Remove(horizontalScrollBar);
                    horizontalScrollBar.Dispose();
                    horizontalScrollBar = null;
                }
                if (rightScrollBar != null) {
                    this.Controls.Remove(rightScrollBar);
                    rightScrollBar.Dispose();
                    rightScrollBar = null;
                }
                if (this.horizontalLeftScrollBar != null) {
                    this.Controls.Remove(this.horizontalLeftScrollBar);
                    this.horizontalLeftScrollBar.Dispose();
                    this.horizontalLeftScrollBar = null;
                }
                if (this.bottomScrollBar != null) {
                    this.Controls.Remove(this.bottomScrollBar);
                    this.bottomScrollBar.Dispose();
                    this.bottomScrollBar = null;
                }
                if (splitLeftScrollBar != null) {
                    this.Controls.Remove(splitLeftScrollBar);
                    splitLeftScrollBar.Dispose();
                    splitLeftScrollBar = null;
                }
                if (this.splitRightScrollBar != null) {
                    this.Controls.Remove(this.splitRightScrollBar);
                    this.splitRightScrollBar.Dispose();
                    this.splitRightScrollBar = null;
                }
                if (cornerScrollBar != null) {
                    this.Controls.Remove(cornerScrollBar);
                    cornerScrollBar.Dispose();
                    cornerScrollBar = null;
                }
                if (splitBottomScrollBar != null) {
                    this.Controls.Remove(splitBottomScrollBar);
                    splitBottomScrollBar.Dispose();
                    splitBottomScrollBar = null;
                }
                if (this.coreState != null) {
                    this.coreState.Dispose();
                    this.coreState = null;
                }
                this.styleResolver = null;
                if (columnGuides != null) {
                    columnGuides.Dispose();
                    columnGuides = null;
                }
                if (macroRecorder != null) {
                    macroRecorder.Dispose();
                    macroRecorder = null;
                }
                if (printSettings != null) {
                    printSettings.Dispose();
                    printSettings = null;
                }
                if (this.leftViewButtonCommands != null) {
                    this.leftViewButtonCommands.Dispose();
                    this.leftViewButtonCommands = null;
                }
                if (this.rightViewButtonCommands != null) {
                    this.rightViewButtonCommands.Dispose();
                    this.rightViewButtonCommands = null;
                }
                if (this.scrollBarRightButtons != null) {
                    this.scrollBarRightButtons.Dispose();
                    this.scrollBarRightButtons = null;
                }
                if (bottomViewButtonCommands != null) {
                    bottomViewButtonCommands.Dispose();
                    bottomViewButtonCommands = null;
                }
                if (textCursor != null) {
                    textCursor.Dispose();
                    textCursor = null;
                }
                if (this.dragCursor != null) {
                    this.dragCursor.Dispose();
                    this.dragCursor = null;
                }
                if (marginImage != null) {
                    marginImage.Dispose();
                    marginImage = null;
                }
                if (overwriteCursor != null) {
                    overwriteCursor.Dispose();
                    overwriteCursor = null;
                }
            }
            // The base disposal runs between the two disposing blocks. The renderer event, the
            // licence and the renderer registration are therefore released only after the base
            // control and its children have been torn down.
            base.Dispose(disposing);
            if (disposing) {
                if (this.renderer != null) {
                    ((IUIRenderer)this.RendererResolved).PropertyChanged -= new EventHandler(this.HandleCachedLayoutReset);
                    this.renderer = null;
                }
                if (license != null) {
                    license.Dispose();
                    license = null;
                }
                this.UpdateRendererRegistration(false);
            }
        }
        /// <summary>
        /// Returns the current document, which Dispose clears through SetDocument(null).
        /// </summary>
        [Category("Data")]
        [Description("The Document being edited by the control.")]
        public Document Document {
            get {
                return this.currentDocument;
            }
            set {
                // A null assignment is replaced with a fresh empty Document, so the setter itself
                // never installs null.
                if (value == null) value = new Document();
                this.SetDocument(value);
                // Runs after SetDocument so that it acts on the newly installed document.
                this.ReplaceSelectedRanges(true, true);
            }
        }
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override Font Font {
            get {
                return base.Font;
            }
            set {
                base.Font = value;
            }
        }
        /// <summary>
        /// Designer reset for Font: restores Courier New at 10 points, the same value that
        /// ShouldSerializeFont treats as the default.
        /// </summary>
        public override void ResetFont() {
            int stringId = 5;
            this.Font = new Font("Courier New", 10F);
        }
        /// <summary>
        /// The designer writes Font to generated code only when this returns true. Font.Equals
        /// compares the font's values, so any font other than Courier New at 10 points is
        /// serialized.
        /// </summary>
        public bool ShouldSerializeFont() {
            int stringId = 10;
            return !this.Font.Equals(new Font("Courier New", 10F));
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor {
            get {
                return base.ForeColor;
            }
            set {
                base.ForeColor = value;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICommandTarget ForwardCommandsTo {
            get {
                return this.parentCommandTarget;
            }
            set { this.parentCommandTarget = value; }
        }
        /// <summary>
        /// The overlap test runs first, so a point on both splitters gets the four-way SizeAll
        /// cursor rather than a one-direction cursor. Points outside the splitters return null.
        /// </summary>
        public override Cursor GetCursor(Point point) {
            if (this.HasHorizontalSplit && this.HasVerticalSplit && this.HorizontalSplitterBounds.Contains(point) && this.VerticalSplitterBounds.Contains(point)) return Cursors.SizeAll;
            if (this.HasHorizontalSplit && this.HorizontalSplitterBounds.Contains(point)) return Cursors.HSplit;
            if (this.HasVerticalSplit && this.VerticalSplitterBounds.Contains(point)) return Cursors.VSplit;
            return null;
        }
        /// <summary>
        /// Builds a new menu on every call, so each item's Enabled state reflects the document and
        /// selection at the moment the menu is requested. All item captions come from the same
        /// DecodeString call with one id. The items at the fourth and eighth positions have no
        /// click handler.
        /// </summary>
        public ContextMenu GetDefaultContextMenu() {
            ContextMenu menu = new ContextMenu();
            int stringId = 7;
            MenuItem item = new MenuItem(Module.DecodeString("", stringId), new EventHandler(this.HandleUndoCommand));
            // Undo and Redo are disabled on a read-only document even when the undo history has
            // entries.
            item.Enabled = (!this.currentDocument.ReadOnly && this.currentDocument.UndoRedo.CanUndo);
            menu.MenuItems.Add(item);
            item = new MenuItem(Module.DecodeString("", stringId), new EventHandler(this.HandleRedoCommand));
            item.Enabled = (!this.currentDocument.ReadOnly && this.currentDocument.UndoRedo.CanRedo);
            menu.MenuItems.Add(item);
            menu.MenuItems.Add(new MenuItem(Module.DecodeString("", stringId)));
            item = new MenuItem(Module.DecodeString("", stringId), new EventHandler(this.HandleCutCommand));
            // Cut needs a writable selection and a non-empty document. Copy below needs only a
            // non-empty document, so it stays enabled on read-only text.
            item.Enabled = (!this.SelectedView.Selection.IsReadOnly && this.currentDocument.Length > 0);
            menu.MenuItems.Add(item);
            item = new MenuItem(Module.DecodeString("", stringId), new EventHandler(this.HandleCopyCommand));
            item.Enabled = (this.currentDocument.Length > 0);
            menu.MenuItems.Add(item);
            item = new MenuItem(Module.DecodeString("", stringId), new EventHandler(this.HandlePasteCommand));
            // Paste and Delete depend on the selected view's CanPaste and CanDelete checks, not on
            // the document length.
            item.Enabled = (!this.SelectedView.Selection.IsReadOnly && this.SelectedView.CanPaste);
            menu.MenuItems.Add(item);
            item = new MenuItem(Module.DecodeString("", stringId), new EventHandler(this.HandleDeleteCommand));
            item.Enabled = (!this.SelectedView.Selection.IsReadOnly && this.SelectedView.CanDelete);
            menu.MenuItems.Add(item);
            menu.MenuItems.Add(new MenuItem(Module.DecodeString("", stringId)));
            item = new MenuItem(Module.DecodeString("", stringId), new EventHandler(this.HandleSelectAllCommand));
            // Select All also requires the ContinuousStream selection mode to be enabled in full;
            // see IsSelectionModeEnabled.
            item.Enabled = (this.currentDocument.Length > 0 && this.IsSelectionModeEnabled(SelectionModes.ContinuousStream));
            menu.MenuItems.Add(item);
            return menu;
        }
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Whether there currently is a horizontal split.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool HasHorizontalSplit {
            get {
                // The horizontal split exists whenever verticalSplitRatio, which
                // HorizontalSplitPosition maintains, is non-zero.
                return (this.verticalSplitRatio != 0);
            }
            set {
                // Setting the current state again does nothing. Turning the split on places it at
                // half the client height, for example 150 for a height of 300. For a height of 0
                // or 1 the half is 0, which takes the removal path, so the split stays off.
                // Turning it off passes 0, which removes the split views.
                if (this.HasHorizontalSplit == value) return;
                this.HorizontalSplitPosition = (value ? this.ClientRectangle.Height / 2 : 0);
            }
        }
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Whether there currently is a vertical split.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool HasVerticalSplit {
            get {
                // The vertical split exists whenever splitRatio is non-zero.
                return (this.splitRatio != 0);
            }
            set {
                if (this.HasVerticalSplit == value) return;
                // Works the same way as HasHorizontalSplit, using half the client width and
                // VerticalSplitPosition.
                this.VerticalSplitPosition = (value ? this.ClientRectangle.Width / 2 : 0);
            }
        }
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Whether to hide the selection when the control loses focus.")]
        public bool HideSelection {
            get {
                return isInitialized;
            }
            set {
                if (isInitialized == value) return;
                isInitialized = value;
                ApplyUpdateFlags(ChangeInfo.Content);
            }
        }
        /// <summary>
        /// Finds the editor view under the point through the element tree, then narrows the target
        /// in priority order. Visible child scroll bars come first, then button links, splitter
        /// buttons and scroll bar blocks, and then the margins and the text area. Where bounds
        /// overlap, the earlier check wins. A point outside every view is tested against the
        /// splitters instead.
        /// </summary>
        public SyntaxEditorHitTestResult HitTest(Point point) {
            EditorView view = ((IUIElement)this).HitTest(new PointHitTestParameters(point)).Element as EditorView;
            if (view != null) {
                // Only visible scroll bars whose bounds contain the point count. The bar's
                // Orientation picks the horizontal or the vertical scroll bar target.
                foreach (Control control in this.Controls) {
                    if (control is QuaneniaSoftware.WinUICore.ScrollBar) {
                        if (control.Visible && control.Bounds.Contains(point)) {
                            QuaneniaSoftware.WinUICore.ScrollBar scrollBar = (QuaneniaSoftware.WinUICore.ScrollBar)control;
                            if (scrollBar.Orientation == Orientation.Horizontal) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.HorizontalScrollBar, view, (IUIElement)scrollBar, point);
                            else return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.VerticalScrollBar, view, (IUIElement)scrollBar, point);
                        }
                    }
                }
                // The second hit test runs inside the found view, to identify the sub-element
                // under the point.
                IUIElement element = ((IUIElement)view).HitTest(new PointHitTestParameters(point)).Element;
                if (element is EditorViewButtonLink) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.EditorViewButtonLink, view, element, point);
                if (element is SplitterElement) {
                    if (((SplitterElement)element).Orientation == Orientation.Horizontal) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.HorizontalSplitterButton, view, element, point);
                    else return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.VerticalSplitterButton, view, element, point);
                }
                if (element is ScrollBarBlock) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.ScrollBarBlock, view, element, point);
                // The margin checks are gated by flags: isTabKeyCaptured is the field behind
                // IndicatorMarginVisible. isMultiSelectEnabled gates the line number margin and
                // hasPendingUpdate gates the user margin. A hidden margin's bounds are never
                // matched, even if they contain the point.
                if (this.isTabKeyCaptured && view.IndicatorMarginBounds.Contains(point)) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.IndicatorMargin, view, (IUIElement)view, point);
                if (this.isMultiSelectEnabled && view.LineNumberMarginBounds.Contains(point)) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.LineNumberMargin, view, (IUIElement)view, point);
                if (this.hasPendingUpdate && view.UserMarginBounds.Contains(point)) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.UserMargin, view, (IUIElement)view, point);
                // The selection margin is tested before the text area. The word wrap margin is
                // tested only when wordWrapColumnIndex is not -1. Anything left over in the view
                // is Unknown.
                if (view.SelectionMarginBounds.Contains(point)) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.SelectionMargin, view, (IUIElement)view, point);
                else if (view.TextAreaBounds.Contains(point)) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.TextArea, view, (IUIElement)view, point);
                else if (this.wordWrapColumnIndex != -1 && view.WordWrapMarginBounds.Contains(point)) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.WordWrapMargin, view, (IUIElement)view, point);
                else return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.Unknown, view, (IUIElement)view, point);
            }
            else {
                // As in GetCursor, the point where both splitters cross is reported as
                // FourWaySplitter before either single splitter is tested.
                if (this.HasHorizontalSplit && this.HasVerticalSplit && this.HorizontalSplitterBounds.Contains(point) && this.VerticalSplitterBounds.Contains(point)) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.FourWaySplitter, point);
                if (this.HasHorizontalSplit && this.HorizontalSplitterBounds.Contains(point)) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.HorizontalSplitter, point);
                if (this.HasVerticalSplit && this.VerticalSplitterBounds.Contains(point)) return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.VerticalSplitter, point);
                return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.Unknown, view, (IUIElement)view, point);
            }
        }
        [Category("Appearance")]
        [DefaultValue(0)]
        [Description("The horizontal split position.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int HorizontalSplitPosition {
            get {
                return this.lastSplitPosition;
            }
            set {
                bool added = false, moved = false, removed = false;
                int stringId = 5;
                // Negative input becomes 0. Assigning the current value, or any value while the
                // control has no views, returns with no change and raises no event.
                value = System.Math.Max(0, value);
                if (this.lastSplitPosition == value) return;
                if (!this.HasViews) return;
                if (value == 0) {
                    removed = true;
                    // Removal with two views drops only Horizontal2. Any other count also drops
                    // Secondary, collapsing a four-way split back to the two views of the vertical
                    // split.
                    if (Views.Count == 2) {
                        this.RemoveView(DefaultEditorSettings.Horizontal2);
                    }
                    else {
                        this.RemoveView(DefaultEditorSettings.Secondary);
                        this.RemoveView(DefaultEditorSettings.Horizontal2);
                    }
                    this.lastSplitPosition = value;
                }
                else {
                    // A non-zero position is rejected with an ApplicationException when splitType
                    // is None or DualVertical, since those split types allow no horizontal split.
                    if (this.splitType == SyntaxEditorSplitType.None || this.splitType == SyntaxEditorSplitType.DualVertical) {
                        throw new ApplicationException(Module.DecodeString("", stringId));
                    }
                    // A split that already exists is only moved. Otherwise the views are added:
                    // one view gains Horizontal2, and a vertically split control gains both
                    // Horizontal2 and Secondary.
                    if (this.lastSplitPosition != 0) {
                        moved = true;
                    }
                    else {
                        added = true;
                        if (Views.Count == 1) {
                            this.AddView(DefaultEditorSettings.Horizontal2);
                        }
                        else {
                            this.AddView(DefaultEditorSettings.Horizontal2);
                            this.AddView(DefaultEditorSettings.Secondary);
                        }
                    }
                    this.lastSplitPosition = value;
                    // The position is capped at the client height minus firstVisibleLine. For
                    // example, with a height of 300, firstVisibleLine 20 and a value of 290, the
                    // position becomes 280. The inner Max keeps the result at 0 or above.
                    if (this.lastSplitPosition > this.ClientRectangle.Height - this.firstVisibleLine) {
                        this.lastSplitPosition = System.Math.Max(0, this.ClientRectangle.Height - this.firstVisibleLine);
                    }
                }
                int height = this.ClientRectangle.Height;
                // The ratio is what HasHorizontalSplit reads, so it must be non-zero whenever a
                // split exists. For 280 of 300 it is about 0.933. A height of 0 divides by 1 so
                // that no division by zero occurs.
                this.verticalSplitRatio = (float)this.lastSplitPosition / (float)(height == 0 ? 1 : height);
                // The refresh is requested before any event handler runs, so handlers see the new
                // layout pending.
                this.ApplyUpdateFlags(ChangeInfo.Layout | ChangeInfo.Content);
                if (added) {
                    // New panes are scrolled to bottomView's first visible display line, but only
                    // when that line is not 0. Two views copy it to Horizontal2, four views to
                    // Horizontal2 and Secondary, and other counts copy nothing.
                    if (this.bottomView != null && this.bottomView.FirstVisibleDisplayLineIndex != 0) {
                        switch (this.Views.Count) {
                            case 2:
                                this.GetViewByKind(DefaultEditorSettings.Horizontal2).FirstVisibleDisplayLineIndex = this.bottomView.FirstVisibleDisplayLineIndex;
                                break;
                            case 4:
                                this.GetViewByKind(DefaultEditorSettings.Horizontal2).FirstVisibleDisplayLineIndex = this.bottomView.FirstVisibleDisplayLineIndex;
                                this.GetViewByKind(DefaultEditorSettings.Secondary).FirstVisibleDisplayLineIndex = this.bottomView.FirstVisibleDisplayLineIndex;
                                break;
                        }
                    }
                    // Exactly one event is raised per effective change: added, moved or removed,
                    // checked in that order.
                    this.OnViewSplitAdded(new SyntaxEditorSplitEventArgs(Orientation.Horizontal));
                    return;
                }
                if (moved) {
                    this.OnViewSplitMoved(new SyntaxEditorSplitEventArgs(Orientation.Horizontal));
                    return;
                }
                if (removed) {
                    this.OnViewSplitRemoved(new SyntaxEditorSplitEventArgs(Orientation.Horizontal));
                }
            }
        }
        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Whether to show indentation guides.")]
        public bool IndentationGuidesVisible {
            get {
                return isInitialized2;
            }
            set {
                if (isInitialized2 == value) return;
                isInitialized2 = value;
                ApplyUpdateFlags(ChangeInfo.Content);
            }
        }
        [Category("Behavior")]
        [DefaultValue(IndentType.Smart)]
        [Description("The type of indentation to perform when the ENTER key is pressed.")]
        public IndentType IndentType {
            get {
                return this.indentStyle;
            }
            set { this.indentStyle = value; }
        }
        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Whether to show the indicator margin.")]
        public bool IndicatorMarginVisible {
            get {
                return isTabKeyCaptured;
            }
            set {
                if (isTabKeyCaptured == value) return;
                isTabKeyCaptured = value;
                ApplyUpdateFlags(ChangeInfo.Margins);
            }
        }
        [Category("Appearance")]
        [DefaultValue(18)]
        [Description("The width of the indicator margin.")]
        public int IndicatorMarginWidth {
            get {
                return tabSize;
            }
            set {
                if (tabSize == value) return;
                tabSize = value;
                ApplyUpdateFlags(ChangeInfo.Margins);
            }
        }
        [Category("Behavior")]
        [Description("The object that provides access to all IntelliPrompt features.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public IntelliPrompt IntelliPrompt {
            get {
                return this.intelliPrompt;
            }
        }
        /// <summary>
        /// Returning true for every character makes WinForms pass all characters to the control's
        /// key handling instead of treating them as dialog characters.
        /// </summary>
        protected override bool IsInputChar(char charCode) {
            return true;
        }
        protected override bool IsInputKey(Keys keyData) {
            // Masking with KeyCode drops the modifier bits, so Shift+Tab or Ctrl+Return follows
            // the same acceptsTab or AcceptsReturn rule as the plain key.
            switch (keyData & Keys.KeyCode) {
                case Keys.Tab:
                    return acceptsTab;
                case Keys.Return:
                    return AcceptsReturn;
                case Keys.Escape:
                // Escape and the navigation keys are always claimed as input, so the form does not
                // use them for focus movement or dialog handling.
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }
        /// <summary>
        /// All bits of mode must be set in selectionMode. A combined value is true only when every
        /// flag in it is enabled, and a value with no bits set is always true.
        /// </summary>
        public bool IsSelectionModeEnabled(SelectionModes mode) {
            if ((this.selectionMode & mode) != mode) return false;
            return true;
        }
        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Whether keypress triggers are enabled.")]
        public bool KeyPressTriggersEnabled {
            get {
                return this.isLineHighlighted;
            }
            set { this.isLineHighlighted = value; }
        }
        [Category("Appearance")]
        [Description("The font used to draw text in the line number margin.")]
        public Font LineNumberMarginFont {
            // Kept in editorFont2. Assigning the same value again skips the margin refresh.
            get {
                return this.editorFont2;
            }
            set {
                if (this.editorFont2 == value) return;
                this.editorFont2 = value;
                ApplyUpdateFlags(ChangeInfo.Margins);
            }
        }
        /// <summary>
        /// Designer reset for LineNumberMarginFont: restores Courier New at 10 points, matching
        /// ShouldSerializeLineNumberMarginFont.
        /// </summary>
        public void ResetLineNumberMarginFont() {
            int stringId = 19;
            this.LineNumberMarginFont = new Font("Courier New", 10F);
        }
        /// <summary>
        /// The designer writes the margin font only when it differs by value from Courier New at 10
        /// points.
        /// </summary>
        public bool ShouldSerializeLineNumberMarginFont() {
            int stringId = 9;
            return !this.LineNumberMarginFont.Equals(new Font("Courier New", 10F));
        }
    }
}
