using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;
using QuaneniaSoftware.Products.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Commands;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>Represents a syntax editor control.</summary>
	public partial class SyntaxEditor : UIControl, ICommandTarget {
		#region SplitterResizing

		/// <summary>
		/// Begins dragging the splitters.
		/// </summary>
		/// <param name="horizontal">Whether to resize the horizontal splitter.</param>
		/// <param name="vertical">Whether to resize the vertical splitter.</param>
		/// <param name="clickX">The x-coordinate where the click starting resize occurred.</param>
		/// <param name="clickY">The y-coordinate where the click starting resize occurred.</param>
		/// <returns><see langword="true"/> if a splitter drag is in progress; otherwise, <see langword="false"/>.</returns>
		internal bool BeginSplitterDrag(bool horizontal, bool vertical, int clickX, int clickY) {
			// isHoverPending and hasPendingRefresh record which splitter is dragged.
			// lastMouseLocation is the click point in screen coordinates, and mouseHoverTicks is
			// the drag offset from it.
			this.isHoverPending = horizontal;
			this.hasPendingRefresh = vertical;
			this.lastMouseLocation = this.PointToScreen(new Point(clickX, clickY));
			this.mouseHoverTicks = 0;

			Rectangle editorScreenBounds = this.RectangleToScreen(this.ClientRectangle);

			// selectedRange is the allowed offset from the click. Min keeps half the splitter
			// inside the top edge; max leaves a firstVisibleLine margin at the bottom. For
			// example, with top 100, click 300, splitter 5, bottom 500 and margin 51, the range is
			// -197 to 149.
			if (this.isHoverPending)
				this.selectedRange = new Range(editorScreenBounds.Top - this.lastMouseLocation.Y + (int)Math.Ceiling(this.splitPosition / 2d),
					editorScreenBounds.Bottom - this.lastMouseLocation.Y - this.firstVisibleLine);

			if (this.hasPendingRefresh)
				this.selectedRange = new Range(editorScreenBounds.Left - this.lastMouseLocation.X + (int)Math.Ceiling(this.splitPosition / 2d),
					editorScreenBounds.Right - this.lastMouseLocation.X - this.firstVisibleLine);

			// An empty range, such as one in a control too small for a split, does not start a
			// drag.
			if (this.selectedRange.Min < this.selectedRange.Max)
				this.isDragInProgress = true;

			return this.isDragInProgress;
		}

		/// <summary>
		/// Updates the splitters being resized.
		/// </summary>
		/// <param name="screenX">The current x-coordinate of the mouse.</param>
		/// <param name="screenY">The current y-coordinate of the mouse.</param>
		internal void ResizeSplitter(int screenX, int screenY) {
			if (this.isDragInProgress) {
				// Update the UI
				this.SuspendPainting();
				try {
					if (this.isHoverPending) {
						// The mouse offset is clamped into the range, then converted from screen
						// space back to a client coordinate.
						this.mouseHoverTicks = Math.Max(this.selectedRange.Min, Math.Min(this.selectedRange.Max, screenY - this.lastMouseLocation.Y));
						this.HorizontalSplitPosition = this.PointToClient(new Point(0, this.lastMouseLocation.Y)).Y + this.mouseHoverTicks;
					}
					if (this.hasPendingRefresh) {
						this.mouseHoverTicks = Math.Max(this.selectedRange.Min, Math.Min(this.selectedRange.Max, screenX - this.lastMouseLocation.X));
						this.VerticalSplitPosition = this.PointToClient(new Point(this.lastMouseLocation.X, 0)).X + this.mouseHoverTicks;
					}
				}
				finally {
					this.ResumePainting();
				}

				// Update and the scroll bar updates paint synchronously, so the panes follow the
				// mouse during the drag instead of waiting for idle.
				this.Update();
				if (this.horizontalScrollBar != null) { this.horizontalScrollBar.Update(); }
				if (this.horizontalLeftScrollBar != null) { this.horizontalLeftScrollBar.Update(); }
				if (this.splitLeftScrollBar != null) { this.splitLeftScrollBar.Update(); }
				if (this.cornerScrollBar != null) { this.cornerScrollBar.Update(); }
				if (this.rightScrollBar != null) { this.rightScrollBar.Update(); }
				if (this.bottomScrollBar != null) { this.bottomScrollBar.Update(); }
				if (this.splitRightScrollBar != null) { this.splitRightScrollBar.Update(); }
				if (this.splitBottomScrollBar != null) { this.splitBottomScrollBar.Update(); }
			}
		}

		/// <summary>
		/// Stops resizing the splitters.
		/// </summary>
		/// <param name="clear">Whether to clear the splitter position.</param>
		internal void CollapseSplitter(bool clear){
			if (this.isDragInProgress) {
				this.isDragInProgress = false;

				// A splitter released within a sixth of firstVisibleLine from the edge is removed.
				// For example, with a margin of 51, any position under 8 becomes 0.
				if (this.isHoverPending) {
					// Clear if the splitter is very near the edge
					if (this.HorizontalSplitPosition < this.firstVisibleLine / 6)
						this.HorizontalSplitPosition = 0;
				}

				if (this.hasPendingRefresh) {
					// Clear if the splitter is very near the edge
					if (this.VerticalSplitPosition < this.firstVisibleLine / 6)
						this.VerticalSplitPosition = 0;
				}
			}
		}

		/// <summary>Gets a value indicating if a splitter is being resized.</summary>
		internal bool SplitterResizing {
			get { return this.isDragInProgress; }
		}

		/// <summary>Gets the bounds of the vertical splitter.</summary>
		private Rectangle VerticalSplitterBounds {
			get {
				if (this.HasVerticalSplit)
					return new Rectangle(this.ClientRectangle.Left + this.leftPaneWidth - this.splitPosition / 2, this.ClientRectangle.Top, this.splitPosition, this.ClientRectangle.Height);
				else
					return Rectangle.Empty;
			}
		}

		#endregion

		#region HasScrollBar

		/// <summary>
		/// Determines if a view exists at the specified position.
		/// </summary>
		/// <param name="position">The position to examine.</param>
		/// <returns><see langword="true"/> if a view exists; otherwise, <see langword="false"/>.</returns>
		private bool HasScrollBar(DefaultEditorSettings position) {
			return (this.GetViewByKind(position) != null);
		}

		#endregion

		#region AcceptsReturn

		/// <summary>Gets a value indicating if ENTER keypresses are accepted as input.</summary>
		[DefaultValue(true)]
		[Category("Behavior")]
		[Description("Indicates if ENTER keypresses are accepted as input.")]
		internal bool AcceptsReturn {
			get { return this.currentDocument.Multiline; }
		}

		#endregion

		#region PerformAutoReplace

		/// <summary>
		/// Determines if the input character should cause an auto-replace action.
		/// </summary>
		/// <param name="character">The input character.</param>
		private void PerformAutoReplace(char character) {
			if (this.autoReplaceTriggersOn) {
				// Nothing is replaced in a read-only document or when the token at the caret lies
				// in a read-only range.
				if (this.currentDocument.ReadOnly)
					return;

				int caretOffset = this.SelectedView.Selection.FirstOffset;
				int currentTokenIndex = this.currentDocument.Tokens.IndexOf(caretOffset);
				IToken currentToken = this.currentDocument.Tokens[currentTokenIndex];
				if (this.currentDocument.IsTextRangeReadOnly(this.currentDocument.Tokens.GetTokenTextRange(currentTokenIndex)))
					return;

				// A token's own language, such as an embedded language, takes precedence over the
				// document language.
				SyntaxLanguage currentLanguage = (currentToken.Language != null ? currentToken.Language : this.currentDocument.Language);
				ILexicalState currentLexicalState = currentToken.LexicalState;
				foreach (Trigger trigger in currentLanguage.Triggers) {
					if ((trigger is AutoReplaceTrigger)) {
						AutoReplaceTrigger autoReplaceTrigger = (AutoReplaceTrigger)trigger;
						if ((autoReplaceTrigger.Characters.Contains(character)) && (autoReplaceTrigger.ValidLexicalStates.Contains(currentLexicalState))) {
							// The language's entries are searched first. The editor-wide
							// autoReplaceEntries are tried only if the trigger allows global
							// lookup and the language found nothing.
							AutoReplaceEventArgs autoReplaceEventArgs = currentLanguage.AutoReplace.FindMatch(this.currentDocument, caretOffset, character);
							if ((autoReplaceTrigger.AllowGlobalLookup) && (autoReplaceEventArgs == null))
								autoReplaceEventArgs = this.autoReplaceEntries.FindMatch(this.currentDocument, caretOffset, character);

							if (autoReplaceEventArgs != null) {
								this.RaiseTriggerActivated(new TriggerEventArgs(autoReplaceTrigger));

								Selection currentSelection = this.SelectedView.Selection;
								try {
									// Selection events are suspended during the select-and-replace
									// so no intermediate selection changes are raised. They are
									// resumed in finally, even if the replace throws.
									currentSelection.SuspendEvents();
									this.SelectedView.Selection.SelectRange(autoReplaceEventArgs.Offset, autoReplaceEventArgs.Length);
									this.SelectedView.ReplaceSelectedText(DocumentModificationType.AutoReplace, autoReplaceEventArgs.AutoReplaceEntry.ReplaceText, DocumentModificationOptions.CheckReadOnly);
								}
								finally {
									currentSelection.ResumeEvents();
								}

								this.OnAutoReplacePerformed(autoReplaceEventArgs);
							}
						}
					}
				}
			}
		}

		#endregion

		#region UpdateRendererRegistration

		/// <summary>
		/// Realizes/unrealizes the control's renderer.
		/// </summary>
		/// <param name="realize">If <see langword="true"/>, the renderer should be realized; otherwise <see langword="false"/>.</param>
		private void UpdateRendererRegistration(bool realize) {
			lock(this) {
				if (realize) {
					// isDocumentSwitching guards the renderer usage count, so repeated realize or
					// unrealize calls change it only once. The handler is attached after the
					// increment and detached before the decrement.
					if (!this.isDocumentSwitching) {
						this.isDocumentSwitching = true;
						UIRendererManager.IncrementUsageCount(typeof(ISyntaxEditorRenderer), new RendererFactory());

						UIRendererManager.RendererData rendererData = UIRendererManager.GetRendererData(typeof(ISyntaxEditorRenderer));
						if (rendererData != null)
							rendererData.RendererPropertyChanged += new EventHandler(this.HandleCachedLayoutReset);
					}
				}
				else {
					if (this.isDocumentSwitching) {
						this.isDocumentSwitching = false;

						UIRendererManager.RendererData rendererData = UIRendererManager.GetRendererData(typeof(ISyntaxEditorRenderer));
						if (rendererData != null)
							rendererData.RendererPropertyChanged -= new EventHandler(this.HandleCachedLayoutReset);

						UIRendererManager.DecrementUsageCount(typeof(ISyntaxEditorRenderer));
					}
				}
			}
		}

		#endregion

		#region CutOrDragSelection

		/// <summary>
		/// Starts a drag and drop operation for the selected text of the specified view.
		/// </summary>
		/// <param name="view">An <see cref="EditorView"/>.</param>
		internal void CutOrDragSelection(EditorView view) {
			this.activeView = view;
			// The normalized range is kept in dropRange for the whole drag, then reset after
			// DoDragDrop returns.
			this.dropRange = this.activeView.Selection.EditPositionRange.NormalizedEditPositionRange;

			IDataObject dataObject = new DataObject();

			// Block selections are tagged with StateFlags and carry no HTML or RTF. Otherwise HTML
			// is added only when isAutoScrolling is set, and RTF only when isSelectionVisible is
			// set.
			if (this.activeView.Selection.Mode == SelectionModes.Block)
				dataObject.SetData(typeof(StateFlags).FullName, false, new StateFlags(false, true));
			else {
				if (this.isAutoScrolling)
					dataObject.SetData(DataFormats.Html, true, this.currentDocument.GetSubstringAsHtml(HtmlExportType.InlineFragment, this.activeView.Selection.FirstOffset, this.activeView.Selection.Length, LineTerminator.CarriageReturnNewline));

				if (this.isSelectionVisible)
					dataObject.SetData(DataFormats.Rtf, true, this.currentDocument.GetSubstringAsRtf(this.Font, this.activeView.Selection.FirstOffset, this.activeView.Selection.Length, LineTerminator.CarriageReturnNewline));
			}

			// Plain text is always offered in both Unicode and ANSI formats.
			dataObject.SetData(DataFormats.UnicodeText, true, this.activeView.SelectedText);
			dataObject.SetData(DataFormats.Text, true, this.activeView.SelectedText);

			CutCopyDragEventArgs args = new CutCopyDragEventArgs(CutCopyDragSource.Drag, dataObject);
			this.OnCutCopyDrag(args);

			// This data is added after the CutCopyDrag handlers run, on whatever DataObject they
			// left in args.
			args.DataObject.SetData(typeof(ViewDragData).FullName, false, new ViewDragData(this.currentDocument.Guid, this.dropRange, this.activeView.Selection.TextRange.NormalizedTextRange));

			this.ResumePainting();

			// Perform the drag if it isn't readonly
			DragDropEffects resultEffects;
			// A read-only selection may only be copied, never moved.
			if (!this.activeView.Selection.IsReadOnly)
				resultEffects = this.DoDragDrop(args.DataObject, DragDropEffects.Copy | DragDropEffects.Move);
			else
				resultEffects = this.DoDragDrop(args.DataObject, DragDropEffects.Copy);

			switch (resultEffects) {
				// A move deletes the source text after the drop. A cancelled drag scrolls back to
				// the caret.
				case DragDropEffects.Move:
					this.activeView.DeleteSelectedText(DocumentModificationType.DragAndDrop);
					break;
				case DragDropEffects.None:
					this.activeView.ScrollToCaret();
					break;
			}

			this.activeView = null;
			this.dropRange = EditPositionRange.Empty;
		}

		#endregion

		#region TrackFormActivation

		/// <summary>
		/// Ensures that the specified object provides monitoring of the form's activation state.
		/// </summary>
		/// <param name="o">An object.</param>
		internal void TrackFormActivation(ISyntaxEditorListener o) {
			// Duplicate listeners are ignored. The Deactivate hook is installed once, with
			// bracketHighlightingEnabled as its flag, and only for a listener that monitors form
			// deactivation.
			if (!this.pendingNotifications.Contains(o)) {
				this.pendingNotifications.Add(o);

				if ((!this.bracketHighlightingEnabled) && (o.IsFormDeactivationMonitored())) {
					// Find the top-level form
					this.hostForm = this.FindForm();
					// This walks up to the top-level form. An MDI child is replaced by its MDI
					// parent, so the hook is attached to the parent.
					while ((this.hostForm != null) && (!this.hostForm.TopLevel) && (this.hostForm.Parent != null))
						this.hostForm = this.hostForm.Parent.FindForm();

					if (this.hostForm != null) {
						if ((this.hostForm.IsMdiChild) && (this.hostForm.MdiParent != null))
							this.hostForm = this.hostForm.MdiParent;

						this.hostForm.Deactivate += new EventHandler(this.HandleActiveFormChanged);
						this.bracketHighlightingEnabled = true;
					}
				}
			}
		}
		
		#endregion

		#region UntrackFormActivation

		/// <summary>
		/// Releases monitoring of the form's activation state for the specified object.
		/// </summary>
		/// <param name="o">An object.</param>
		internal void UntrackFormActivation(ISyntaxEditorListener o) {
			if (this.pendingNotifications.Contains(o))
				this.pendingNotifications.Remove(o);

			// The Deactivate hook is removed only when the last listener leaves. Exceptions from
			// unhooking are ignored.
			if (this.pendingNotifications.Count == 0) {
				if (this.bracketHighlightingEnabled) {
					this.bracketHighlightingEnabled = false;
					try {
						if (this.hostForm != null)
							this.hostForm.Deactivate -= new EventHandler(this.HandleActiveFormChanged);
					}
					catch {}

					this.hostForm = null;
				}
			}
		}
		
		#endregion

		#region AdjustHeightToMultiline

		/// <summary>
		/// Normalizes the editor's height to an appropriate value.
		/// </summary>
		/// <returns><see langword="false" /> if the height was changed; otherwise, <see langword="true" />.</returns>
		private bool AdjustHeightToMultiline() {
			if ((this.currentDocument != null) && (!this.currentDocument.Multiline)) {
				// A single-line editor is one font line plus 6 px; a 15 px font gives 21 px. The
				// return value is inverted: false means the height was changed.
				int newHeight = this.Font.Height + 6;
				if (this.Height != newHeight) {
					this.Height = newHeight;
					return false;
				}
			}

			return true;
		}

		#endregion

		#region ApplyUpdateFlags

		/// <summary>
		/// Handles viewing settings state changes for the views.
		/// </summary>
		/// <param name="changes">The <see cref="ChangeInfo"/> indicating what changes occurred.</param>
		internal void ApplyUpdateFlags(ChangeInfo changes) {
			// The first five values act only as exact matches. Any combined value falls to the
			// default branch, where each flag is tested independently.
			switch (changes) {
				case ChangeInfo.BeforeCollapse:
					this.SuspendPainting();
					break;
				case ChangeInfo.AfterCollapse:
					this.ResumePainting();
					break;
				case ChangeInfo.SuspendSelectionEvents:
					foreach (EditorView view in this.Views)
						view.Selection.SuspendEvents();
					break;
				case ChangeInfo.ResumeSelectionEvents:
					foreach (EditorView view in this.Views)
						view.Selection.ResumeEvents();
					break;
				case ChangeInfo.ResumeSynchronizedSelection:
					foreach (EditorView view in this.Views)
						view.Selection.ResumeEvents(true);
					break;
				default:
					if ((changes & ChangeInfo.InvalidateDocumentScrollRanges) == ChangeInfo.InvalidateDocumentScrollRanges)
						this.coreState.RebuildAllWidths();

					if ((changes & (ChangeInfo.Layout | ChangeInfo.Margins)) != ChangeInfo.None)
						this.Invalidate(InvalidationLevels.All, InvalidationTypes.OnlyThis);

					if ((changes & (ChangeInfo.SynchronizeScrollBarRanges | ChangeInfo.WordWrap)) != ChangeInfo.None) {
						if (this.bottomRightView != null)
							this.secondaryDisplayLines.SetMaxLineWidth(Math.Max((this.wordWrap != WordWrapType.None) ? ((this.secondaryDisplayLines.WordWrapColumnIndex > 0) ? this.secondaryDisplayLines.WordWrapColumnIndex * this.charWidth + 1 : this.bottomRightView.TextAreaBounds.Width) : int.MaxValue, this.charWidth * 5) - this.charWidth);
						if (this.bottomLeftView != null)
							this.primaryDisplayLines.SetMaxLineWidth(Math.Max((this.wordWrap != WordWrapType.None) ? ((this.primaryDisplayLines.WordWrapColumnIndex > 0) ? this.primaryDisplayLines.WordWrapColumnIndex * this.charWidth + 1 : this.bottomLeftView.TextAreaBounds.Width) : int.MaxValue, this.charWidth * 5) - this.charWidth);

						// A full Rebuild is done only when ToggleDocumentLines returns false.
						if ((this.primaryDisplayLines != null) && (!this.primaryDisplayLines.ToggleDocumentLines()))
							this.primaryDisplayLines.Rebuild();
						if ((this.secondaryDisplayLines != null) && (!this.secondaryDisplayLines.ToggleDocumentLines()))
							this.secondaryDisplayLines.Rebuild();
					}

					if ((changes & ChangeInfo.Content) == ChangeInfo.Content) {
						foreach (EditorView view in this.Views)
							view.InvalidateRect(view.Bounds);
					}

					break;
			}
		}

		#endregion

		#region HighlightingStyleResolver
		
		/// <summary>
		/// Gets the cached highlighting style resolver, creating it when needed.
		/// </summary>
		internal HighlightingStyleResolver HighlightingStyleResolver {
			get {
				// The resolver is cached. HandleCachedLayoutReset and ApplyRendererChanges clear
				// it so it is recreated with the current font and renderer colour.
				if (this.styleResolver == null)
					this.styleResolver = new HighlightingStyleResolver(this.Font, this.RendererResolved.TextAreaBackColor);
				return this.styleResolver;
			}
		}

		#endregion

		#region GetScrollBar

		/// <summary>
		/// Gets the scroll bar for the specified position and orientation, creating it if needed.
		/// </summary>
		/// <param name="position">A <see cref="DefaultEditorSettings"/> value indicating which scroll bar to create.</param>
		/// <param name="orientation">A <see cref="Orientation"/> value.</param>
		/// <returns>An <see cref="QuaneniaSoftware.WinUICore.ScrollBar"/> instance.</returns>
		internal QuaneniaSoftware.WinUICore.ScrollBar GetScrollBar(DefaultEditorSettings position, Orientation orientation) {

			// Each scroll bar is created and added to Controls on first request, then reused. An
			// unknown position returns null.
			if (orientation == Orientation.Horizontal) {

				switch (position) {
					case DefaultEditorSettings.Primary:
						if (this.horizontalScrollBar == null) {
							this.horizontalScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();

							this.horizontalScrollBar.Orientation = Orientation.Horizontal;
							this.horizontalScrollBar.Renderer = this.RendererResolved;

							this.Controls.Add(this.horizontalScrollBar);
						}
						return this.horizontalScrollBar;
					case DefaultEditorSettings.Horizontal2:
						if (this.horizontalLeftScrollBar == null) {
							this.horizontalLeftScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();

							this.horizontalLeftScrollBar.Orientation = Orientation.Horizontal;
							this.horizontalLeftScrollBar.Renderer = this.RendererResolved;

							this.Controls.Add(this.horizontalLeftScrollBar);
						}
						return this.horizontalLeftScrollBar;
					case DefaultEditorSettings.Vertical2:
						if (this.splitLeftScrollBar == null) {
							this.splitLeftScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();

							this.splitLeftScrollBar.Orientation = Orientation.Horizontal;
							this.splitLeftScrollBar.Renderer = this.RendererResolved;

							this.Controls.Add(this.splitLeftScrollBar);
						}
						return this.splitLeftScrollBar;
					case DefaultEditorSettings.Secondary:
						if (this.cornerScrollBar == null) {
							this.cornerScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();

							this.cornerScrollBar.Orientation = Orientation.Horizontal;
							this.cornerScrollBar.Renderer = this.RendererResolved;

							this.Controls.Add(this.cornerScrollBar);
						}
						return this.cornerScrollBar;
				}
			}
			else {

				switch (position) {
					case DefaultEditorSettings.Primary:
						if (this.rightScrollBar == null) {
							this.rightScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();

							this.rightScrollBar.Orientation = Orientation.Vertical;
							this.rightScrollBar.Renderer = this.RendererResolved;

							this.Controls.Add(this.rightScrollBar);
						}
						return this.rightScrollBar;
					case DefaultEditorSettings.Horizontal2:
						if (this.bottomScrollBar == null) {
							this.bottomScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();

							this.bottomScrollBar.Orientation = Orientation.Vertical;
							this.bottomScrollBar.Renderer = this.RendererResolved;

							this.Controls.Add(this.bottomScrollBar);
						}
						return this.bottomScrollBar;
					case DefaultEditorSettings.Vertical2:
						if (this.splitRightScrollBar == null) {
							this.splitRightScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();

							this.splitRightScrollBar.Orientation = Orientation.Vertical;
							this.splitRightScrollBar.Renderer = this.RendererResolved;

							this.Controls.Add(this.splitRightScrollBar);
						}
						return this.splitRightScrollBar;
					case DefaultEditorSettings.Secondary:
						if (this.splitBottomScrollBar == null) {
							this.splitBottomScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();

							this.splitBottomScrollBar.Orientation = Orientation.Vertical;
							this.splitBottomScrollBar.Renderer = this.RendererResolved;

							this.Controls.Add(this.splitBottomScrollBar);
						}
						return this.splitBottomScrollBar;
				}
			}

			return null;
		}

		#endregion

		#region IncrementalSearchBackwardCursor\IncrementalSearchForwardCursor

		/// <summary>Gets the cursor used to advance to the previous incremental search result.</summary>
		internal Cursor IncrementalSearchBackwardCursor {
			get {
				// Each cursor is loaded from resources once and cached.
				if (this.textCursor == null)
					this.textCursor = AssemblyInfo.Instance.Resources.GetCursor(CursorResource.IncrementalSearchBackward);
				return this.textCursor;
			}
		}

		/// <summary>Gets the cursor used to advance to the next incremental search result.</summary>
		internal Cursor IncrementalSearchForwardCursor {
			get {
				if (this.dragCursor == null)
					this.dragCursor = AssemblyInfo.Instance.Resources.GetCursor(CursorResource.IncrementalSearchForward);
				return this.dragCursor;
			}
		}

		#endregion

		#region ReplaceSelectedRanges

		/// <summary>
		/// Updates the scroll bars of the views and adjusts their selections.
		/// </summary>
		/// <param name="invalidateDocumentScrollRanges">Determines if the document scroll ranges are invalidated.</param>
		/// <param name="notifySelections">Determines if the selections are notified of a document modification.</param>
		private void ReplaceSelectedRanges(bool invalidateDocumentScrollRanges, bool notifySelections) {
			foreach (EditorView view in this.Views)
				view.UpdateScrollBarType();

			ChangeInfo changes = ChangeInfo.Layout | ChangeInfo.SynchronizeScrollBarRanges;
			if (invalidateDocumentScrollRanges)
				changes |= ChangeInfo.InvalidateDocumentScrollRanges;
			this.ApplyUpdateFlags(changes);

			foreach (EditorView currentView in this.Views) {
				// Non-empty selections whose mode is no longer enabled are collapsed.
				if ((!currentView.Selection.IsZeroLength) && (!this.IsSelectionModeEnabled(currentView.Selection.Mode)))
					currentView.Selection.Collapse();

				currentView.UpdateScrollBars(true, true);
				// A zero-length programmatic replacement at offset 0 makes each selection
				// revalidate against the document without changing any text.
				if (notifySelections)
					currentView.Selection.OnDocumentModified(new DocumentModificationEventArgs(this.currentDocument, new DocumentModification(this.currentDocument, DocumentModificationType.Typing, 0, string.Empty, string.Empty, DocumentModificationFlags.TextReplacement | DocumentModificationFlags.ProgrammaticTextReplacement)));
			}

			// The repaint is requested after all scroll bars are updated, so it uses the new
			// layout.
			this.ApplyUpdateFlags(ChangeInfo.Content);

			// Update the editor
			this.AdjustHeightToMultiline();
		}

		#endregion

		#region ApplyRendererChanges

		/// <summary>
		/// Revalidates the metrics using the current <see cref="System.Drawing.Font"/>.
		/// </summary>
		private void ApplyRendererChanges() {
			this.coreState.ResetFonts(true);
			// charWidth must be taken after ResetFonts, because the wrap widths in
			// ApplyUpdateFlags multiply by it.
			this.charWidth = this.coreState.GetDefaultFont().CharWidth;

			// Clear the HighlightingStyleResolver so that it is refreshed on next access
			this.styleResolver = null;

			this.ApplyUpdateFlags(ChangeInfo.Margins);

			// Update the editor
			this.AdjustHeightToMultiline();

			// Reading Handle creates the window handle if it does not exist yet.
			NativeGdi.SetupSearchControl(this.Handle, this.Font);

			// Scroll to the caret if appropriate
			if (this.bottomView != null)
				this.bottomView.ScrollToCaret();
		}

		#endregion

		#region UpdateTextRange

		/// <summary>
		/// Updates the specified <see cref="TextRange"/>.
		/// </summary>
		/// <param name="textRange">A <see cref="TextRange"/>.</param>
		internal void UpdateTextRange(TextRange textRange) {
			// Widths are recomputed before the display lines, which are laid out from them.
			this.coreState.UpdateWidths(textRange);

			if (this.primaryDisplayLines != null)
				this.primaryDisplayLines.UpdateRange(textRange);
			if (this.secondaryDisplayLines != null)
				this.secondaryDisplayLines.UpdateRange(textRange);
		}

		#endregion

		#region PanVerticalImage

		/// <summary>
		/// Gets the bitmap used by the pan vertical cursor.
		/// </summary>
		internal Bitmap PanVerticalImage {
			get {
				// The bitmap is created compatible with the control's Graphics, cleared to
				// transparent, then drawn with the cursor image. It is built once and cached.
				if (this.marginImage == null) {
					Graphics g = this.CreateGraphics();
					this.marginImage = new Bitmap(Cursors.NoMoveVert.Size.Width, Cursors.NoMoveVert.Size.Height, g);
					g.Dispose();

					g = Graphics.FromImage(this.marginImage);
					g.Clear(Color.Transparent);

					Cursors.NoMoveVert.Draw(g, new Rectangle(0, 0, this.marginImage.Width, this.marginImage.Height));
					g.Dispose();
				}

				return this.marginImage;
			}
		}

		#endregion

		#region ProcessKeyTyping

		/// <summary>
		/// Processes a key message and generates the appropriate command.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> to process the key message.</param>
		/// <param name="keyData">One of the <see cref="Keys"/> values.</param>
		/// <param name="charValue">Value of the character being processed.</param>
		/// <param name="overwrite">Indicates if the character will be inserted over existing text.</param>
		/// <returns><see langword="true"/> if a command was generated; otherwise, <see langword="false"/>.</returns>
		internal bool ProcessKeyTyping(EditorView view, Keys keyData, char charValue, bool overwrite) {
			KeyTypingEventArgs keyTypingEventArgs = new KeyTypingEventArgs(keyData, charValue, overwrite);

			// Determine the command
			if (keyTypingEventArgs.KeyData == Keys.None)
				keyTypingEventArgs.Command = new TypingCommand(keyTypingEventArgs.KeyChar, keyTypingEventArgs.Overwrite);
			else {
				CommandLink[] commandLinks = this.commandLinks.GetApplicableCommandLinks(keyTypingEventArgs.KeyData);
				if (commandLinks.Length > 0)
					keyTypingEventArgs.Command = commandLinks[0].Command as EditCommand;
			}

			SyntaxLanguage language = this.SelectedView.GetCurrentLanguageForContext();

			// Fire on the language level
			language.OnSyntaxEditorKeyTyping(this, keyTypingEventArgs);
			// Cancellation is checked at the language, the editor and then each listener, newest
			// first. Any of them stops the key before anything is executed.
			if (keyTypingEventArgs.Cancel)
				return false;

			// Fire on the editor level
			this.OnKeyTyping(keyTypingEventArgs);
			if (keyTypingEventArgs.Cancel)
				return false;

			// Fire on the current context
			for (int index = this.pendingNotifications.Count - 1; index >= 0; index--) {
				if (index < this.pendingNotifications.Count) {
					((ISyntaxEditorListener)this.pendingNotifications[index]).OnContextKeyTyping(keyTypingEventArgs);
					if (keyTypingEventArgs.Cancel)
						return false;
				}
			}

			// The offset is captured before the command runs, so the trigger check uses the token
			// at the pre-edit position.
			int offset = view.Selection.FirstOffset;
			charValue = keyTypingEventArgs.KeyChar;
			// Tab and Enter are passed to auto-replace as '\t' and '\r', and auto-replace runs
			// before the command executes.
			switch (keyTypingEventArgs.KeyData) {
				case Keys.None:
					this.PerformAutoReplace(charValue);
					break;
				case Keys.Tab:
					charValue = '\t';
					this.PerformAutoReplace(charValue);
					break;
				case Keys.Enter:
					charValue = '\r';
					this.PerformAutoReplace(charValue);
					break;
			}

			if (keyTypingEventArgs.Command != null)
				view.ExecuteEditCommand(keyTypingEventArgs.Command, true);

			// Check for a trigger match
			if ((charValue != '\0') && (this.isLineHighlighted)) {
				IToken token = this.currentDocument.Tokens[this.currentDocument.Tokens.IndexOf(offset)];
				ILexicalState lexicalState = token.LexicalState;

				// Fire the key press trigger
				foreach (Trigger trigger in language.Triggers) {
					if (trigger is KeyPressTrigger) {
						if ((trigger.AllowInReadOnlyMode) || (!this.currentDocument.IsTextRangeReadOnly(new TextRange(offset)))) {
							KeyPressTrigger keyPressTrigger = (KeyPressTrigger)trigger;
							if ((keyPressTrigger.Character == charValue) && (keyPressTrigger.ValidLexicalStates.Contains(lexicalState)))
								this.RaiseTriggerActivated(new TriggerEventArgs(keyPressTrigger));
						}
					}
				}
			}

			// The typed notifications are sent whether or not a command was found.
			KeyTypedEventArgs keyTypedEventArgs = new KeyTypedEventArgs(keyTypingEventArgs.KeyData, keyTypingEventArgs.KeyChar, keyTypingEventArgs.Overwrite, keyTypingEventArgs.Command);

			// Post to the language level
			language.OnSyntaxEditorKeyTyped(this, keyTypedEventArgs);

			// Post to the editor level
			this.OnKeyTyped(keyTypedEventArgs);

			// This returns true whenever a command was resolved, even if it changed nothing.
			return (keyTypingEventArgs.Command != null);
		}

		#endregion

		#region Print

		/// <summary>
		/// Prints the document.
		/// </summary>
		/// <param name="showDialog">Determines if a dialog is shown indicating the page range and providing access to options.</param>
		public void Print(bool showDialog) {
			if (showDialog) {
				PrintDialog dialog = new PrintDialog();
				dialog.Document = this.printSettings.PrintDocument;
				dialog.AllowSomePages = true;
				dialog.AllowSelection = true;
				// The page range is capped at the current total page count. Only Cancel aborts;
				// any other dialog result prints.
				dialog.PrinterSettings.ToPage = this.printSettings.TotalPageCount;
				if (dialog.ShowDialog() == DialogResult.Cancel)
					return;
			}

			this.printSettings.PrintDocument.Print();
		}

		#endregion
	}
}
