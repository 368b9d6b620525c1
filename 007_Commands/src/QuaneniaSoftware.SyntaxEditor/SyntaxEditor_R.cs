/*
 * Holds part of the SyntaxEditor control: designer-visible appearance and behavior properties, the
 * protected methods that raise its events, and its overrides of WinForms input, focus, layout and
 * paint handling. Keyboard input is split so that OnKeyDown handles non-character keys and
 * OnKeyPress handles printable characters, and both hand off to ProcessKeyTyping on the selected
 * view. Mouse input first goes to the listeners in pendingNotifications, then drives splitter
 * removal, dragging, resizing and wheel scrolling. A drag-and-drop runs OnDragEnter, then repeated
 * OnDragOver, then OnDragDrop or OnDragLeave, and these share the isActiveViewChanging,
 * dropTargetView and anchorPosition fields, which both ending handlers reset. RaiseCommand sends
 * commands to a parent command target when one is set, and otherwise sends edit commands to the
 * selected view.
 */
namespace QuaneniaSoftware.SyntaxEditor {
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using QuaneniaSoftware.SyntaxEditor.Commands;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using QuaneniaSoftware.WinUICore;
    using QuaneniaSoftware.WinUICore.Commands;
    using QuaneniaSoftware.Shared;
    /// <summary>
    /// The primary control which displays a programmable syntax editor with support for colorization, smart indenting, brace matching, outlining, and many other development conveniences.
    /// </summary>
    public partial class SyntaxEditor : UIControl, ICommandTarget {

        /// <summary>
        /// Backed by the isMultiSelectEnabled field; the margins are refreshed through
        /// ApplyUpdateFlags only when the value actually changes, so assigning the current value
        /// costs nothing.
        /// </summary>
        [DefaultValue(false)]
        [Category("Appearance")]
        [Description("Whether to show the line number margin.")]
        public bool LineNumberMarginVisible {
            get {
                return isMultiSelectEnabled;
            }
            set {
                if (isMultiSelectEnabled == value)
                    return;
                isMultiSelectEnabled = value;
                ApplyUpdateFlags(ChangeInfo.Margins);
            }
        }

        /// <summary>
        /// Backed by the lineHeight field and not range-checked here; a new value triggers a margin
        /// update, while assigning the same value is ignored.
        /// </summary>
        [Description("The width of the line number margin.")]
        [Category("Appearance")]
        [DefaultValue(42)]
        public int LineNumberMarginWidth {
            get {
                return lineHeight;
            }
            set {
                if (lineHeight == value)
                    return;
                lineHeight = value;
                ApplyUpdateFlags(ChangeInfo.Margins);
            }
        }

        /// <summary>
        /// Read-only and hidden from the designer and code serialization, so a form never persists
        /// the macro recorder; it only exposes the macroRecorder instance.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MacroRecording MacroRecording {
            get {
                return macroRecorder;
            }
        }

        /// <summary>
        /// A changed value goes through ApplyRendererChanges rather than a margin update, because
        /// line height affects how the whole renderer lays out display lines.
        /// </summary>
        [Description("The minimum height of a display line.")]
        [DefaultValue(17)]
        [Category("Appearance")]
        public int MinimumDisplayLineHeight {
            get {
                return minimumDisplayLineHeight;
            }
            set {
                if (minimumDisplayLineHeight == value)
                    return;
                minimumDisplayLineHeight = value;
                ApplyRendererChanges();
            }
        }

        /// <summary>
        /// Backed by isSplitterActive; the setter stores the value without a change check and
        /// requests no update, since the flag is only read when the caret moves.
        /// </summary>
        [Description("Whether to move the caret to the next line when pressing the right-arrow key at the end of a line.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool MoveCaretToNextLineAtLineEnd {
            get {
                return isSplitterActive;
            }
            set {
                isSplitterActive = value;
            }
        }

        /// <summary>
        /// Backed by isSplitRefreshPending and, like the property above, stored directly with no
        /// update request or change check.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Whether to move the caret to the previous line when pressing the left-arrow key at the start of a line.")]
        public bool MoveCaretToPreviousLineAtLineStart {
            get {
                return isSplitRefreshPending;
            }
            set {
                isSplitRefreshPending = value;
            }
        }

        /// <summary>
        /// Each event raiser in this file follows one pattern: it invokes the stored handler
        /// delegate only when one is attached, passing this control as sender. A subclass can
        /// override the raiser to act before, after or instead of the attached handlers.
        /// </summary>
        protected internal virtual void OnAutoReplacePerformed(AutoReplaceEventArgs e) {
            if (autoReplaceHandler != null)
                autoReplaceHandler(this, e);
        }

        protected internal virtual void OnCodeSnippetActivating(CodeSnippetEventArgs e) {
            if (codeSnippetActivatingHandler != null)
                codeSnippetActivatingHandler(this, e);
        }

        protected internal virtual void OnCodeSnippetDeactivated(CodeSnippetEventArgs e) {
            if (codeSnippetDeactivatedHandler != null)
                codeSnippetDeactivatedHandler(this, e);
        }

        protected internal virtual void OnCodeSnippetFieldActivated(CodeSnippetFieldEventArgs e) {
            if (codeSnippetFieldActivatedHandler != null)
                codeSnippetFieldActivatedHandler(this, e);
        }

        protected internal virtual void OnCodeSnippetFieldDeactivating(CodeSnippetFieldEventArgs e) {
            if (codeSnippetFieldDeactivatingHandler != null)
                codeSnippetFieldDeactivatingHandler(this, e);
        }

        protected internal virtual void OnCodeSnippetFieldModified(CodeSnippetFieldEventArgs e) {
            if (codeSnippetFieldModifiedHandler != null)
                codeSnippetFieldModifiedHandler(this, e);
        }

        /// <summary>
        /// Protected rather than protected internal, so only this control and its subclasses can
        /// raise the context menu request.
        /// </summary>
        protected virtual void OnContextMenuRequested(ContextMenuRequestEventArgs e) {
            if (contextMenuRequestedHandler != null)
                contextMenuRequestedHandler(this, e);
        }

        protected internal virtual void OnCutCopyDrag(CutCopyDragEventArgs e) {
            if (cutCopyDragHandler != null)
                cutCopyDragHandler(this, e);
        }

        protected virtual void OnDocumentAutomaticOutliningComplete(DocumentModificationEventArgs e) {
            if (automaticOutliningCompleteHandler != null)
                automaticOutliningCompleteHandler(this, e);
        }

        protected virtual void OnDocumentChanged(EventArgs e) {
            if (documentChangedHandler != null)
                documentChangedHandler(this, e);
        }

        protected virtual void OnDocumentIndicatorAdded(IndicatorEventArgs e) {
            if (documentIndicatorAddedHandler != null)
                documentIndicatorAddedHandler(this, e);
        }

        protected virtual void OnDocumentIndicatorRemoved(IndicatorEventArgs e) {
            if (documentIndicatorRemovedHandler != null)
                documentIndicatorRemovedHandler(this, e);
        }

        protected virtual void OnDocumentIndicatorResized(IndicatorEventArgs e) {
            if (documentIndicatorResizedHandler != null)
                documentIndicatorResizedHandler(this, e);
        }

        protected virtual void OnDocumentModifiedChanged(EventArgs e) {
            if (documentModifiedChangedHandler != null)
                documentModifiedChangedHandler(this, e);
        }

        protected virtual void OnDocumentOutliningNodeExpandedChanged(OutliningNodeEventArgs e) {
            if (documentOutliningNodeExpandedChangedHandler != null)
                documentOutliningNodeExpandedChangedHandler(this, e);
        }

        protected virtual void OnDocumentPreTextChanging(DocumentModificationEventArgs e) {
            if (documentPreTextChangingHandler != null)
                documentPreTextChangingHandler(this, e);
        }

        protected virtual void OnDocumentSemanticParseDataChanged(EventArgs e) {
            if (documentSemanticParseDataChangedHandler != null)
                documentSemanticParseDataChangedHandler(this, e);
        }

        protected virtual void OnDocumentSyntaxLanguageLoaded(SyntaxLanguageEventArgs e) {
            if (documentSyntaxLanguageLoadedHandler != null)
                documentSyntaxLanguageLoadedHandler(this, e);
        }

        protected virtual void OnDocumentSyntaxLanguageLoading(SyntaxLanguageEventArgs e) {
            if (documentSyntaxLanguageLoadingHandler != null)
                documentSyntaxLanguageLoadingHandler(this, e);
        }

        protected virtual void OnDocumentTextChanged(DocumentModificationEventArgs e) {
            if (documentTextChangedHandler != null)
                documentTextChangedHandler(this, e);
        }

        protected virtual void OnDocumentTextChanging(DocumentModificationEventArgs e) {
            if (documentTextChangingHandler != null)
                documentTextChangingHandler(this, e);
        }

        protected virtual void OnDocumentUndoRedoStateChanged(UndoRedoStateChangedEventArgs e) {
            if (documentUndoRedoStateChangedHandler != null)
                documentUndoRedoStateChangedHandler(this, e);
        }

        /// <summary>
        /// A left double-click on a splitter removes that split by setting its position to 0. The
        /// spot where both splitters cross is checked first so that one double-click there removes
        /// both splits; with the single checks first, only the horizontal one would go. Any other
        /// double-click falls through to the base handling.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e) {
            if (LastMouseUpButton == MouseButtons.Left) {
                // Reads the current cursor position because EventArgs carries no coordinates.
                Point location = PointToClient(Control.MousePosition);
                if (HasHorizontalSplit && HasVerticalSplit
                    && HorizontalSplitterBounds.Contains(location) && VerticalSplitterBounds.Contains(location)) {
                    HorizontalSplitPosition = 0;
                    VerticalSplitPosition = 0;
                    return;
                }
                if (HasHorizontalSplit && HorizontalSplitterBounds.Contains(location)) {
                    HorizontalSplitPosition = 0;
                    return;
                }
                if (HasVerticalSplit && VerticalSplitterBounds.Contains(location)) {
                    VerticalSplitPosition = 0;
                    return;
                }
            }
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Completes a drop. A drop back into the active view inside dropRange (the dragged text)
        /// is refused with DragDropEffects.None. A drag from within the editor carries
        /// ViewDragData, and the document Guid tells whether it came from this document; it then
        /// goes through DropText as a move or copy. Plain text from elsewhere goes through the
        /// PasteDragDrop event, whose handler may change or clear the text before it is inserted.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e) {
            if (dropTargetView != null) {
                if (dropTargetView == activeView && dropRange.Contains(anchorPosition)) {
                    e.Effect = DragDropEffects.None;
                }
                else {
                    bool isSameDocument = false;
                    ViewDragData dragData = null;
                    if (e.Data.GetDataPresent(typeof(ViewDragData).FullName)) {
                        dragData = (ViewDragData)e.Data.GetData(typeof(ViewDragData).FullName);
                        if (dragData.GetDocumentGuid() == currentDocument.Guid)
                            isSameDocument = true;
                    }

                    bool isBlockSelection = false;
                    // A StateFlags entry in the data object tells whether the dragged text was a
                    // block (rectangular) selection, via IsSecondary.
                    if (e.Data.GetDataPresent(typeof(StateFlags).FullName))
                        isBlockSelection = ((StateFlags)e.Data.GetData(typeof(StateFlags).FullName)).IsSecondary;

                    // Internal drops are handled by the target view itself; the move flag decides
                    // whether the source text is removed.
                    if ((e.Effect == DragDropEffects.Move || e.Effect == DragDropEffects.Copy)
                        && (isSameDocument || activeView != null)) {
                        dropTargetView.DropText(activeView, dragData.GetTextRange(), anchorPosition,
                            e.Effect == DragDropEffects.Move, isBlockSelection);
                        // Copy is reported back to the drag source even when the text was moved.
                        e.Effect = DragDropEffects.Copy;
                    }
                    else if (e.Effect != DragDropEffects.None) {
                        string text = null;
                        // UnicodeText is preferred over the ANSI Text format, so for data offering
                        // both the Unicode string is used.
                        if (e.Data.GetDataPresent(DataFormats.UnicodeText))
                            text = e.Data.GetData(DataFormats.UnicodeText) as string;
                        else if (e.Data.GetDataPresent(DataFormats.Text))
                            text = e.Data.GetData(DataFormats.Text) as string;

                        PasteDragDropEventArgs args = new PasteDragDropEventArgs(PasteDragDropSource.DragDrop, e, text);
                        OnPasteDragDrop(args);
                        // A handler can cancel the insertion by setting Text to null; otherwise
                        // the text replaces the selection starting at the drop anchor, and
                        // CheckReadOnly keeps read-only text from being edited.
                        if (args.Text != null) {
                            dropTargetView.Selection.StartEditPosition = anchorPosition;
                            dropTargetView.ReplaceSelectedText(DocumentModificationType.DragAndDrop, args.Text, DocumentModificationOptions.CheckReadOnly);
                        }
                    }
                }
            }

            // The same cleanup as OnDragLeave: the caret returns to its normal state only if the
            // control has focus, and all drag tracking state is cleared so the next drag starts
            // fresh.
            if (Focused)
                caret.Restore();
            else
                caret.SetVisible(false);

            if (dropTargetView != null)
                dropTargetView.IsDropSite = false;

            isActiveViewChanging = false;
            anchorPosition = EditPosition.Empty;
            dropTargetView = null;
        }

        /// <summary>
        /// Decides once per drag whether the drop can be accepted, storing the answer in
        /// isActiveViewChanging, which OnDragOver checks before tracking any target. It is true
        /// only when the document is not read-only and the PasteDragDrop handler, raised with
        /// DragEnter as source, leaves the text non-null. Data with no text format starts with null
        /// text and is refused unless a handler supplies some.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e) {
            isActiveViewChanging = !currentDocument.ReadOnly;

            string text = null;
            if (e.Data.GetDataPresent(DataFormats.UnicodeText))
                text = e.Data.GetData(DataFormats.UnicodeText) as string;
            else if (e.Data.GetDataPresent(DataFormats.Text))
                text = e.Data.GetData(DataFormats.Text) as string;

            PasteDragDropEventArgs args = new PasteDragDropEventArgs(PasteDragDropSource.DragEnter, e, text);
            OnPasteDragDrop(args);
            isActiveViewChanging &= args.Text != null;

            // Clears any stale target so OnDragOver finds the view under the cursor afresh.
            anchorPosition = EditPosition.Empty;
            dropTargetView = null;
            caret.SetVisible(true);
        }

        /// <summary>
        /// Called when the drag leaves the control or is cancelled; the target view's caret is
        /// moved back to its selection end, replacing the drop-position caret that OnDragOver drew.
        /// </summary>
        protected override void OnDragLeave(EventArgs e) {
            if (dropTargetView != null)
                dropTargetView.UpdateCaretBounds(dropTargetView.Selection.EndEditPosition);

            if (Focused)
                caret.Restore();
            else
                caret.SetVisible(false);

            if (dropTargetView != null)
                dropTargetView.IsDropSite = false;

            isActiveViewChanging = false;
            anchorPosition = EditPosition.Empty;
            dropTargetView = null;
        }

        /// <summary>
        /// Runs repeatedly while the cursor moves over the control. When the drag was accepted, the
        /// view under the cursor becomes the drop site, gets focus and shows the caret at the
        /// nearest text position. When it was refused, or no view is under the cursor, the caret is
        /// hidden and the effect is None.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e) {
            if (isActiveViewChanging) {
                // DragEventArgs gives screen coordinates, so they are converted to client
                // coordinates before hit testing.
                Point location = PointToClient(new Point(e.X, e.Y));
                EditorView previousView = dropTargetView;
                // The previous drop site is cleared first so that at most one view is marked as
                // the drop site when the cursor crosses from one split view to another.
                if (previousView != null)
                    dropTargetView.IsDropSite = false;

                HitTestResult result = (HitTestResult)((IUIElement)this).HitTest(new PointHitTestParameters(location));
                dropTargetView = (EditorView)result.Element;
                if (dropTargetView != null) {
                    dropTargetView.IsDropSite = true;
                    dropTargetView.Focus();
                    if (!caret.Visible)
                        caret.SetVisible(true);

                    // BestFit maps a point between characters or past a line end to the nearest
                    // valid edit position, which becomes the drop anchor used by OnDragDrop.
                    anchorPosition = dropTargetView.LocationToPosition(location, LocationToPositionAlgorithm.BestFit);
                    dropTargetView.UpdateCaretBounds(anchorPosition);

                    // Bit 8 of KeyState is the Ctrl key, so holding Ctrl, or a source that does
                    // not allow Move, makes the drop a copy; otherwise the default is move.
                    if ((e.AllowedEffect & DragDropEffects.Move) != DragDropEffects.Move || (e.KeyState & 8) == 8)
                        e.Effect = DragDropEffects.Copy;
                    else
                        e.Effect = DragDropEffects.Move;
                    return;
                }

                // Reached only when the hit test found no view: the view that was the drop site
                // gets its caret put back at its selection end.
                if (previousView != null)
                    previousView.UpdateCaretBounds(previousView.Selection.EndEditPosition);
            }

            if (caret.Visible)
                caret.SetVisible(false);

            anchorPosition = EditPosition.Empty;
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Sealed so subclasses cannot skip the font measurement. Measures "i" and "W" with the
        /// typographic format and stores in isCaretVisible whether their widths differ, that is
        /// whether the new font is proportional; for a monospaced font both widths match and the
        /// flag is false. The renderer is then updated for the new font metrics.
        /// </summary>
        protected sealed override void OnFontChanged(EventArgs e) {
            base.OnFontChanged(e);

            Graphics graphics = CreateGraphics();
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            SizeF size = graphics.MeasureString("i", Font, 1024, format);
            float firstWidth = size.Width;
            size = graphics.MeasureString("W", Font, 1024, format);
            isCaretVisible = firstWidth != size.Width;
            // The StringFormat and the Graphics from CreateGraphics hold GDI resources, so both
            // are disposed at once instead of waiting for finalization.
            format.Dispose();
            graphics.Dispose();

            ApplyRendererChanges();
        }

        /// <summary>
        /// The base handling runs first, then the selected view is told it has focus; the caret is
        /// checked for null because focus can arrive before it exists.
        /// </summary>
        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);
            SelectedView.HandleGotFocus();
            if (caret != null)
                caret.Restore();
        }

        protected internal virtual void OnIncrementalSearch(IncrementalSearchEventArgs e) {
            if (incrementalSearchHandler != null)
                incrementalSearchHandler(this, e);
        }

        protected virtual void OnIntelliPromptMemberListClosed(CancelEventArgs e) {
            if (memberListClosedHandler != null)
                memberListClosedHandler(this, e);
        }

        protected virtual void OnIntelliPromptMemberListClosing(CancelEventArgs e) {
            if (memberListClosingHandler != null)
                memberListClosingHandler(this, e);
        }

        protected virtual void OnIntelliPromptMemberListItemDescriptionRequested(EventArgs e) {
            if (memberListItemDescriptionRequestedHandler != null)
                memberListItemDescriptionRequestedHandler(this, e);
        }

        protected internal virtual void OnIntelliPromptMemberListSelectedItemChanged(EventArgs e) {
            if (memberListSelectedItemChangedHandler != null)
                memberListSelectedItemChangedHandler(this, e);
        }

        protected virtual void OnIntelliPromptParameterInfoParameterIndexChanged(EventArgs e) {
            if (parameterIndexChangedHandler != null)
                parameterIndexChangedHandler(this, e);
        }

        protected virtual void OnIntelliPromptParameterInfoSelectedIndexChanged(EventArgs e) {
            if (parameterInfoSelectedIndexChangedHandler != null)
                parameterInfoSelectedIndexChangedHandler(this, e);
        }

        protected internal virtual void OnIntelliPromptSmartTagClicked(EventArgs e) {
            if (smartTagClickedHandler != null)
                smartTagClickedHandler(this, e);
        }

        protected virtual void OnIntelliPromptTipImageRequested(IntelliPromptTipImageRequestedEventArgs e) {
            if (tipImageRequestedHandler != null)
                tipImageRequestedHandler(this, e);
        }

        protected virtual void OnIntelliPromptTipLinkClick(IntelliPromptTipLinkClickEventArgs e) {
            if (tipLinkClickHandler != null)
                tipLinkClickHandler(this, e);
        }

        /// <summary>
        /// Separates character keys from command keys. MapVirtualKey with map type 2 turns the
        /// virtual key code, masked to 0xFFFF to drop the modifier bits of Keys, into its unshifted
        /// character. A printable character typed without Alt or Ctrl is left for OnKeyPress; every
        /// other key, such as arrows, Delete or Ctrl+letter, is processed here with no character.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
            if (e.Handled)
                return;

            char character = (char)NativeGdi.MapVirtualKey((uint)e.KeyData & 0xFFFF, 2);
            bool isCharacterKey = false;
            if (!char.IsControl(character) && character != '\0' && !e.Alt)
                isCharacterKey = !e.Control;

            if (isCharacterKey)
                return;

            // Passing '\0' as the character tells ProcessKeyTyping that only the key data matters.
            e.Handled = ProcessKeyTyping(SelectedView, e.KeyData, '\0', OverwriteMode);
        }

        /// <summary>
        /// Processes characters that OnKeyDown left alone. Control characters, the null character
        /// and Ctrl+Space are skipped because their key presses were already handled in OnKeyDown
        /// as key data; a second run here would apply them twice.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e) {
            base.OnKeyPress(e);
            if (e.Handled)
                return;
            if (char.IsControl(e.KeyChar))
                return;
            if (e.KeyChar == '\0')
                return;

            switch (e.KeyChar) {
                case '\b':
                case '\t':
                case '\n':
                    return;
            }

            if (e.KeyChar == ' ' && (Control.ModifierKeys & Keys.Control) == Keys.Control)
                return;

            // Keys.None is passed with the actual character, the reverse of the call in OnKeyDown.
            e.Handled = ProcessKeyTyping(SelectedView, Keys.None, e.KeyChar, OverwriteMode);
        }

        protected virtual void OnKeyTyped(KeyTypedEventArgs e) {
            if (keyTypedHandler != null)
                keyTypedHandler(this, e);
        }

        protected virtual void OnKeyTyping(KeyTypingEventArgs e) {
            if (keyTypingHandler != null)
                keyTypingHandler(this, e);
        }

        /// <summary>
        /// The caret is hidden before the base handling runs, then the selected view and every
        /// listener are told about the focus loss, and the control is repainted so focus-dependent
        /// visuals update.
        /// </summary>
        protected override void OnLostFocus(EventArgs e) {
            if (caret != null)
                caret.SetVisible(false);

            base.OnLostFocus(e);

            if (SelectedView != null)
                SelectedView.HandleLostFocus();

            // The list is walked from the end, and the index is checked against the current count
            // on each step, because a listener may remove itself or others while handling the
            // notification, which would otherwise skip items or overrun the list.
            for (int index = pendingNotifications.Count - 1; index >= 0; index--) {
                if (index < pendingNotifications.Count)
                    ((ISyntaxEditorListener)pendingNotifications[index]).HandleLostFocus(e);
            }

            Invalidate();
        }

        protected internal virtual void OnMacroRecordingStateChanged(EventArgs e) {
            if (macroRecordingStateChangedHandler != null)
                macroRecordingStateChangedHandler(this, e);
        }

        /// <summary>
        /// Each listener in pendingNotifications gets the mouse-down first, and the results are
        /// OR'd, so every listener is called even after one reports it handled the event. Only when
        /// none handled it can a press on a splitter start a drag; the crossing of both splitters
        /// starts a two-way drag. The base handling and Focus run in every case.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            bool handled = false;
            for (int index = pendingNotifications.Count - 1; index >= 0; index--) {
                if (index < pendingNotifications.Count)
                    handled |= ((ISyntaxEditorListener)pendingNotifications[index]).HandleMouseDown(e);
            }

            if (!handled) {
                if (HasHorizontalSplit && HasVerticalSplit
                    && HorizontalSplitterBounds.Contains(e.X, e.Y) && VerticalSplitterBounds.Contains(e.X, e.Y)) {
                    BeginSplitterDrag(true, true, e.X, e.Y);
                }
                else if (HasHorizontalSplit && HorizontalSplitterBounds.Contains(e.X, e.Y)) {
                    BeginSplitterDrag(true, false, e.X, e.Y);
                }
                else if (HasVerticalSplit && VerticalSplitterBounds.Contains(e.X, e.Y)) {
                    BeginSplitterDrag(false, true, e.X, e.Y);
                }
            }

            base.OnMouseDown(e);
            Focus();
        }

        /// <summary>
        /// On hover over a view, a hit test builds view mouse arguments with no button and no
        /// clicks; if a hover handler sets ToolTipText, quick info shows it half a cursor height
        /// below the pointer so the tip does not sit under the cursor.
        /// </summary>
        protected override void OnMouseHover(EventArgs e) {
            base.OnMouseHover(e);
            Point location = PointToClient(Control.MousePosition);
            SyntaxEditorHitTestResult hitTestResult = HitTest(location);
            if (hitTestResult.View != null) {
                EditorViewMouseEventArgs args = new EditorViewMouseEventArgs(hitTestResult, MouseButtons.None, 0, location.X, location.Y, 0);
                RaiseViewMouseHover(args);
                if (args.ToolTipText != null)
                    intelliPrompt.QuickInfo.Show(new Point(location.X, location.Y + Cursor.Size.Height / 2), args.ToolTipText);
            }
            // Hover again once the mouse has moved and rests
            ResetMouseEventArgs();
        }

        /// <summary>
        /// While a splitter drag is in progress, the position is converted to screen coordinates
        /// before ResizeSplitter is called; the mouse event itself still goes to the base handling.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            if (isDragInProgress) {
                Point screenLocation = PointToScreen(new Point(e.X, e.Y));
                ResizeSplitter(screenLocation.X, screenLocation.Y);
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// CollapseSplitter(false) runs on every mouse-up, whether or not a splitter drag was
        /// active, before the base handling.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            CollapseSplitter(false);
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Views are invalidated first, then listeners get the wheel event with the same backward
        /// walk as OnMouseDown. If none handled it, the selected view scrolls three display lines
        /// per 120-unit wheel notch: a Delta of 240 gives 240 / 120 * 3 = 6, so the first visible
        /// line moves up by 6, and a Delta of -120 moves it down by 3.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e) {
            InvalidateViews();

            bool handled = false;
            for (int index = pendingNotifications.Count - 1; index >= 0; index--) {
                if (index < pendingNotifications.Count)
                    handled |= ((ISyntaxEditorListener)pendingNotifications[index]).HandleMouseWheel(e);
            }

            // Integer division truncates, so a high-resolution wheel step such as 60 gives 0 and
            // scrolls nothing.
            int lineDelta = e.Delta / 120 * 3;
            if (!handled) {
                EditorView view = SelectedView;
                // The new first visible line is clamped between 0 and VerticalScrollBarMaximum, so
                // scrolling cannot run past either end of the document.
                view.FirstVisibleDisplayLineIndex = Math.Max(0, Math.Min(view.VerticalScrollBarMaximum, view.FirstVisibleDisplayLineIndex - lineDelta));
            }

            base.OnMouseWheel(e);
        }

        protected virtual void OnOverwriteModeChanged(EventArgs e) {
            if (overwriteModeChangedHandler != null)
                overwriteModeChangedHandler(this, e);
        }

        /// <summary>
        /// When bracketHighlightingEnabled is set, the flag is cleared and the Deactivate handler
        /// is detached from the old host form before the parent changes, so the old form no longer
        /// holds this control through that event. Any exception from detaching is swallowed so the
        /// parent change can continue, and hostForm is cleared either way.
        /// </summary>
        protected override void OnParentChanged(EventArgs e) {
            if (bracketHighlightingEnabled) {
                bracketHighlightingEnabled = false;
                try {
                    if (hostForm != null)
                        hostForm.Deactivate -= new EventHandler(HandleActiveFormChanged);
                }
                catch {
                }
                hostForm = null;
            }
            base.OnParentChanged(e);
        }

        /// <summary>
        /// Raised from OnDragEnter and OnDragDrop; handlers may replace or null out the Text on the
        /// arguments, and the callers act on the value left there.
        /// </summary>
        protected internal virtual void OnPasteDragDrop(PasteDragDropEventArgs e) {
            if (pasteDragDropHandler != null)
                pasteDragDropHandler(this, e);
        }

        /// <summary>
        /// Paints only the splitters. Each is drawn only if its bounds intersect the clip rectangle
        /// with nonzero width and height, so repaints of other regions skip the splitter drawing.
        /// </summary>
        protected override void OnRender(PaintEventArgs e) {
            if (HasHorizontalSplit) {
                Rectangle horizontalClip = Rectangle.Intersect(HorizontalSplitterBounds, e.ClipRectangle);
                if (horizontalClip.Width != 0 && horizontalClip.Height != 0)
                    RendererResolved.DrawSplitter(e, HorizontalSplitterBounds, this, Orientation.Horizontal);
            }

            if (HasVerticalSplit) {
                Rectangle verticalClip = Rectangle.Intersect(VerticalSplitterBounds, e.ClipRectangle);
                if (verticalClip.Width != 0 && verticalClip.Height != 0)
                    RendererResolved.DrawSplitter(e, VerticalSplitterBounds, this, Orientation.Vertical);
            }
        }

        /// <summary>
        /// If AdjustHeightToMultiline returns false, the method returns before the base resize
        /// handling and any layout update. Otherwise, with word wrap on, the wrap, layout and
        /// content are recomputed, because where lines wrap depends on the new width. The
        /// IntelliPrompt popups are then repositioned to follow the control.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            if (!AdjustHeightToMultiline())
                return;

            base.OnResize(e);

            if (wordWrap != WordWrapType.None) {
                ApplyUpdateFlags(ChangeInfo.WordWrap);
                ApplyUpdateFlags(ChangeInfo.Layout | ChangeInfo.Content);
            }

            intelliPrompt.UpdatePosition();
        }

        protected virtual void OnSelectedViewChanged(EventArgs e) {
            if (selectedViewChangedHandler != null)
                selectedViewChangedHandler(this, e);
        }

        protected virtual void OnSelectionChanged(SelectionEventArgs e) {
            if (selectionChangedHandler != null)
                selectionChangedHandler(this, e);
        }

        protected virtual void OnSmartIndent(SmartIndentEventArgs e) {
            if (smartIndentHandler != null)
                smartIndentHandler(this, e);
        }

        protected internal virtual void OnTokenMouseEnter(EditorViewMouseEventArgs e) {
            if (tokenMouseEnterHandler != null)
                tokenMouseEnterHandler(this, e);
        }

        protected internal virtual void OnTokenMouseLeave(EditorViewMouseEventArgs e) {
            if (tokenMouseLeaveHandler != null)
                tokenMouseLeaveHandler(this, e);
        }

        protected virtual void OnTriggerActivated(TriggerEventArgs e) {
            if (triggerActivatedHandler != null)
                triggerActivatedHandler(this, e);
        }

        protected virtual void OnUserInterfaceUpdate(EventArgs e) {
            if (userInterfaceUpdateHandler != null)
                userInterfaceUpdateHandler(this, e);
        }

        protected internal virtual void OnUserMarginPaint(UserMarginPaintEventArgs e) {
            if (userMarginPaintHandler != null)
                userMarginPaintHandler(this, e);
        }

        protected virtual void OnViewBracketHighlightingUpdate(EditorViewBracketHighlightingEventArgs e) {
            if (bracketHighlightingHandler != null)
                bracketHighlightingHandler(this, e);
        }

        protected internal virtual void OnViewButtonLinkClicked(EditorViewButtonLinkEventArgs e) {
            if (viewButtonLinkClickedHandler != null)
                viewButtonLinkClickedHandler(this, e);
        }

        protected virtual void OnViewHorizontalScroll(EditorViewEventArgs e) {
            if (editorViewEventHandler != null)
                editorViewEventHandler(this, e);
        }

        protected virtual void OnViewMouseDown(EditorViewMouseEventArgs e) {
            if (viewMouseDownHandler != null)
                viewMouseDownHandler(this, e);
        }

        protected virtual void OnViewMouseHover(EditorViewMouseEventArgs e) {
            if (viewMouseHoverHandler != null)
                viewMouseHoverHandler(this, e);
        }

        protected virtual void OnViewSplitAdded(SyntaxEditorSplitEventArgs e) {
            if (splitStartedHandler != null)
                splitStartedHandler(this, e);
        }

        protected virtual void OnViewSplitMoved(SyntaxEditorSplitEventArgs e) {
            if (splitChangedHandler != null)
                splitChangedHandler(this, e);
        }

        protected virtual void OnViewSplitRemoved(SyntaxEditorSplitEventArgs e) {
            if (splitEndedHandler != null)
                splitEndedHandler(this, e);
        }

        protected virtual void OnViewVerticalScroll(EditorViewEventArgs e) {
            if (viewEventHandler != null)
                viewEventHandler(this, e);
        }

        /// <summary>
        /// Raised through the focusChangedHandler delegate.
        /// </summary>
        protected virtual void OnWordWrapChanged(EventArgs e) {
            if (focusChangedHandler != null)
                focusChangedHandler(this, e);
        }

        /// <summary>
        /// Kept on the caret rather than in a field of its own; OverwriteModeChanged is raised only
        /// when the value actually changes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool OverwriteMode {
            get {
                return caret.OverwriteMode;
            }
            set {
                if (caret.OverwriteMode == value)
                    return;
                caret.OverwriteMode = value;
                OnOverwriteModeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// A parent command target, when set, takes every command and its result is returned, so
        /// this control never handles commands itself in that case. Otherwise an EditCommand is
        /// carried out by the selected view and reported as handled; any other command returns
        /// false.
        /// </summary>
        public virtual bool RaiseCommand(Command command) {
            if (parentCommandTarget != null)
                return parentCommandTarget.RaiseCommand(command);

            if (command is EditCommand) {
                SelectedView.RaiseEditCommand((EditCommand)command);
                return true;
            }
            return false;
        }
    }
}
