/*
 * Builds the editor control's default state, exposes its public events and routes document
 * notifications to the display line collections, the views and the listener list. Notifications
 * that can arrive from another thread are passed to the UI thread with Invoke or BeginInvoke. A
 * six-slot table of timestamped entries, driven by one Windows Forms timer, runs delayed
 * callbacks: ScheduleUpdate records a delay and a start time, and ProcessUpdateQueue runs each
 * entry whose delay has passed and then sets the timer for the soonest entry still waiting. The
 * rest handles clipboard and undo commands, shows the context menu and adds or removes split
 * views, which share two display line collections in pairs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;
namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents the SyntaxEditor control.
	/// </summary>
	public partial class SyntaxEditor : UIControl, ICommandTarget
	{
		/// <summary>
		/// Occurs after a delay following the raising of the <see cref="DocumentTextChanged"/> and <see cref="DocumentSemanticParseDataChanged"/> events, allowing for updating of user interface controls external to SyntaxEditor.
		/// </summary>
		[Category("Action")]
		[Description("Occurs after a delay following the raising of the DocumentTextChanged and DocumentSemanticParseDataChanged events, allowing for updating of user interface controls external to SyntaxEditor.")]
		public event EventHandler UserInterfaceUpdate
		{
			// The Synchronized attribute makes add and remove lock the control instance, so
			// subscriptions made at the same time from several threads cannot lose a handler; the
			// other events below follow the same pattern.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				userInterfaceUpdateHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				userInterfaceUpdateHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a user margin display line needs painting.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when a user margin display line needs painting.")]
		public event UserMarginPaintEventHandler UserMarginPaint
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				userMarginPaintHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				userMarginPaintHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when an <see cref="EditorView"/> is about to update its <see cref="EditorView.BracketHighlighting"/> tokens.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when an EditorView is about to update its BracketHighlighting tokens.")]
		public event EditorViewBracketHighlightingEventHandler ViewBracketHighlightingUpdate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				bracketHighlightingHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				bracketHighlightingHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when an <see cref="EditorView"/> is scrolled horizontally.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when an EditorView is scrolled horizontally.")]
		public event EditorViewEventHandler ViewHorizontalScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				editorViewEventHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				editorViewEventHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a mouse button is pressed over an <see cref="EditorView"/>.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when a mouse button is pressed over an EditorView.")]
		public event EditorViewMouseEventHandler ViewMouseDown
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				viewMouseDownHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				viewMouseDownHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the mouse is hovered over an <see cref="EditorView"/>.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when the mouse is hovered over an EditorView.")]
		public event EditorViewMouseEventHandler ViewMouseHover
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				viewMouseHoverHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				viewMouseHoverHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a view split is added.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when a view split is added.")]
		public event SyntaxEditorSplitEventHandler ViewSplitAdded
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				splitStartedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				splitStartedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a view split is moved.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when a view split is moved.")]
		public event SyntaxEditorSplitEventHandler ViewSplitMoved
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				splitChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				splitChangedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a view split is removed.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when a view split is removed.")]
		public event SyntaxEditorSplitEventHandler ViewSplitRemoved
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				splitEndedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				splitEndedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when an <see cref="EditorView"/> is scrolled vertically.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when an EditorView is scrolled vertically.")]
		public event EditorViewEventHandler ViewVerticalScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				viewEventHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				viewEventHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the <see cref="WordWrap"/> property is changed.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when the WordWrap property is changed.")]
		public event EventHandler WordWrapChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				focusChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				focusChangedHandler -= value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxEditor"/> class.
		/// </summary>
		public SyntaxEditor()
		{
			// Default settings are set first, before any helper object is created in the later
			// part of this constructor.
			this.acceptsTab = true;
			this.allowDrag = true;
			this.AllowDrop = true;
			this.autoReplaceTriggersOn = true;
			this.bracketInclusive = false;
			this.bracketVisible = false;
			this.charWidth = 12;
			this.commandLinks = new CommandLinkCollection();
			this.contentDividersVisible = false;
			this.currentLineHighlightingVisible = false;
			this.cutCopyBlankLineWhenNoSelection = true;
			this.isAutoScrolling = false;
			this.isSelectionVisible = true;
			this.isKeyboardLocked = true;
			this.isRecordingKeys = false;
			this.pendingNotifications = new ArrayList();
			this.isInitialized = false;
			this.isInitialized2 = true;
			this.indentStyle = IndentType.Smart;
			this.isTabKeyCaptured = true;
			this.tabSize = 18;
			this.isMultiSelectEnabled = false;
			this.lineHeight = 42;
			this.isLineHighlighted = true;
			this.minimumDisplayLineHeight = 17;
			this.isSplitterActive = true;
			this.isSplitRefreshPending = true;
			this.scrollBarMode = ScrollBarType.ForcedBoth;
			this.isHorizontalScrollVisible = false;
			this.isVerticalScrollVisible = false;
			this.isCapturing = false;
			this.selectionAnchorOffset = 14;
			this.selectionMode = SelectionModes.ContinuousStream | SelectionModes.Block;
			this.isDirty = true;
			this.syncObject = new object();
			this.isSyntaxLoaded = true;
			this.isBatchUpdating = false;
			this.hasPendingUpdate = false;
			this.cachedWidth = 75;
			this.isCaretVisible = false;
			this.PropertyKeys = "";
			this.isTextModified = false;
			this.isAutoReplaceEnabled = false;
			this.isSnippetActive = false;
			this.lastTypedChar = '¶';
			this.isKeyRepeating = false;
			this.lastCompositionChar = '¶';
			this.isComposing = false;
			this.isTooltipVisible = false;
			this.wordWrap = WordWrapType.None;
			this.wordWrapColumnIndex = -1;
			this.isIndentGuideVisible = false;
			this.verticalSplitRatio = 0f;
			this.lastSplitPosition = 0;
			// The starting value comes from a system metric, so it depends on the machine: with a
			// 17-pixel horizontal scroll bar it is 51.
			this.firstVisibleLine = SystemInformation.HorizontalScrollBarHeight * 3;
			this.splitType = SyntaxEditorSplitType.FourWay;
			this.splitPosition = 5;
			this.splitRatio = 0f;
			this.leftPaneWidth = 0;
			// Opaque tells Windows Forms not to paint the background first, so the control's own
			// painting must cover its whole client area.
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.Opaque, true);
			// The license provider is registered before Validate runs, so validation uses it;
			// LicenseManager.Validate throws LicenseException when no valid license is granted,
			// and the "as" cast leaves the field null for a license of any other type.
			QuaneniaLicenseProvider.EnsureLicenseProvider(this, typeof(SyntaxEditorLicenseProvider));
			this.license = LicenseManager.Validate(GetType(), this) as QuaneniaLicense;
			this.coreState = new EditorTextMetrics(this);
			this.ResetCommandLinks();
			this.ResetFont();
			this.ResetLineNumberMarginFont();
			this.ResetUserMarginFont();
			this.SetDocument(new Document());
			this.autoReplaceEntries = new AutoReplaceEntryCollection();
			// The caret must exist before InitializeUpdateTimers runs, because that method binds
			// caret.Refresh into slot 0 and creating the delegate would fail with no caret.
			this.caret = new Caret(this);
			this.columnGuides = new ColumnGuideCollection(this);
			this.intelliPrompt = new IntelliPrompt(this);
			this.macroRecorder = new MacroRecording(this);
			this.printSettings = new PrintSettings(this);
			this.leftViewButtonCommands = new EditorViewButtonCommandCollection(this, Sides.Left);
			this.rightViewButtonCommands = new EditorViewButtonCommandCollection(this, Sides.Right);
			this.scrollBarRightButtons = new EditorViewButtonCommandCollection(this, Sides.Bottom);
			this.bottomViewButtonCommands = new EditorViewButtonCommandCollection(this, Sides.Top);
			// The timer table is built before ResetViews so that anything in view setup that
			// schedules an update finds the entries already in place.
			this.InitializeUpdateTimers();
			this.ResetViews();
		}
		private void HandleDocumentModificationDeleted(object sender, DocumentModificationEventArgs e)
		{
			// A dirty range equal to the TextRange.Deleted value means there is nothing to update,
			// so neither the display lines nor the event are touched.
			if (e.DirtyTextRange == TextRange.Deleted)
				return;
			if (this.InvokeRequired)
			{
				// Invoke is synchronous, so the calling thread waits until the display lines have
				// been updated on the UI thread.
				DocumentModificationEventHandler delegateEvent = new DocumentModificationEventHandler(this.HandleAutomaticOutliningComplete);
				this.Invoke(delegateEvent, new object[] { sender, e });
			}
			else
				this.HandleAutomaticOutliningComplete(sender, e);
		}
		private void HandleAutomaticOutliningComplete(object sender, DocumentModificationEventArgs e)
		{
			// Each display line collection is refreshed only for the dirty range, then the event
			// is raised and the whole control is repainted.
			if (primaryDisplayLines != null)
				primaryDisplayLines.UpdateRange(e.DirtyTextRange);
			if (secondaryDisplayLines != null)
				secondaryDisplayLines.UpdateRange(e.DirtyTextRange);
			this.OnDocumentAutomaticOutliningComplete(e);
			this.Invalidate();
		}
		private void HandleDocumentIndicatorAdded(object sender, IndicatorEventArgs e)
		{
			// Only a span indicator that changes the font alters character widths, so widths are
			// measured again just for its range before both display line collections are told
			// about it.
			if (e.Indicator.HasFontChange && e.Indicator is SpanIndicator)
			{
				this.coreState.UpdateWidths(((SpanIndicator)e.Indicator).TextRange);
				if (primaryDisplayLines != null)
					primaryDisplayLines.OnSpanIndicatorChanged((SpanIndicator)e.Indicator);
				if (secondaryDisplayLines != null)
					secondaryDisplayLines.OnSpanIndicatorChanged((SpanIndicator)e.Indicator);
			}
			// Code snippet indicators still get the width update above, but they trigger no
			// repaint and no public event.
			if (e.Indicator is CodeSnippetIndicator)
				return;
			this.Invalidate();
			this.OnDocumentIndicatorAdded(e);
		}
		private void HandleDocumentIndicatorRemoved(object sender, IndicatorEventArgs e)
		{
			if (e.Indicator.HasFontChange && e.Indicator is SpanIndicator)
			{
				this.coreState.UpdateWidths(((SpanIndicator)e.Indicator).TextRange);
				if (primaryDisplayLines != null)
					primaryDisplayLines.OnSpanIndicatorChanged((SpanIndicator)e.Indicator);
				if (secondaryDisplayLines != null)
					secondaryDisplayLines.OnSpanIndicatorChanged((SpanIndicator)e.Indicator);
			}
			if (e.Indicator is CodeSnippetIndicator)
				return;
			this.Invalidate();
			this.OnDocumentIndicatorRemoved(e);
		}
		private void HandleDocumentIndicatorResized(object sender, IndicatorEventArgs e)
		{
			// A resize raises the event only, with no repaint, and code snippet indicators are
			// skipped as in the add and remove handlers.
			if (e.Indicator is CodeSnippetIndicator)
				return;
			this.OnDocumentIndicatorResized(e);
		}
		private void HandleDocumentModifiedChanged(object sender, EventArgs e)
		{
			OnDocumentModifiedChanged(e);
		}
		private void HandleRefreshRequested(object sender, EventArgs e)
		{
			this.ReplaceSelectedRanges(false, false);
		}
		private void HandleDefaultRefreshRequested(object sender, EventArgs e)
		{
			// Both display line collections toggle their document lines, and the Margins flag is
			// then applied so the margins redraw for the new layout.
			if (primaryDisplayLines != null)
				primaryDisplayLines.ToggleDocumentLines();
			if (secondaryDisplayLines != null)
				secondaryDisplayLines.ToggleDocumentLines();
			this.ApplyUpdateFlags(ChangeInfo.Margins);
		}
		private void HandleOutliningNodeExpandedChanged(object sender, OutliningNodeEventArgs e)
		{
			if (this.InvokeRequired)
			{
				// The outlining node's start and end offsets become the range to refresh, and
				// Invoke waits for that refresh on the UI thread.
				TextRangeAction delegateEvent = new TextRangeAction(this.RefreshOutlining);
				TextRange textRange = new TextRange(e.OutliningNode.StartOffset, e.OutliningNode.EndOffset);
				this.Invoke(delegateEvent, new object[] { textRange });
			}
			else
			{
				TextRange textRange = new TextRange(e.OutliningNode.StartOffset, e.OutliningNode.EndOffset);
				this.RefreshOutlining(textRange);
			}
			// The public event is raised on the thread that sent the notification in both
			// branches, after the refresh has finished.
			this.OnDocumentOutliningNodeExpandedChanged(e);
		}
		private void HandleDocumentModificationViews(object sender, DocumentModificationEventArgs e)
		{
			// Text metrics are updated before the display lines and views so that they work from
			// current widths.
			this.coreState.OnDocumentModified(e);
			if (primaryDisplayLines != null)
				primaryDisplayLines.OnDocumentModified(e);
			if (secondaryDisplayLines != null)
				secondaryDisplayLines.OnDocumentModified(e);
			// The last line number is compared before and after the change to see whether the line
			// number margin needs a different digit count. Example: numbering base 1 with 8 lines
			// and one line added gives 1+9=10 now but 1+8=9 before, so 2 digits against 1 and the
			// layout and content are refreshed.
			if (this.isMultiSelectEnabled)
			{
				int lineNumber = this.currentDocument.AutoLineNumberingBase + this.currentDocument.Lines.Count;
				int digitCount = lineNumber.ToString().Length;
				lineNumber = this.currentDocument.AutoLineNumberingBase + this.currentDocument.Lines.Count - e.Modification.LinesDelta;
				if (digitCount != lineNumber.ToString().Length)
					this.ApplyUpdateFlags(ChangeInfo.Layout | ChangeInfo.Content);
			}
			// Every view resizes its scroll bars to the new document length and moves its
			// selection to match the change.
			foreach (EditorView view in this.Views)
			{
				view.UpdateScrollBars(true, true);
				view.Selection.OnDocumentModified(e);
			}
			if (this.intelliPrompt.SmartTag.ClearOnDocumentModification)
				this.intelliPrompt.SmartTag.Clear();
		}
		private void HandleDocumentPreTextChanging(object sender, DocumentModificationEventArgs e)
		{
			this.OnDocumentPreTextChanging(e);
		}
		private void HandleDocumentStateChanged(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				// The method returns right after Invoke so the handler does not run a second time
				// on the calling thread.
				EventArgsAction delegateEvent = new EventArgsAction(this.HandleSemanticParseDataChanged);
				this.Invoke(delegateEvent, new object[] { e });
				return;
			}
			this.HandleSemanticParseDataChanged(e);
		}
		private void RefreshSyntaxLanguageState(object sender, SyntaxLanguageEventArgs e)
		{
			this.coreState.ResetFonts(true);
		}
		private void HandleSyntaxLanguageLoaded(object sender, SyntaxLanguageEventArgs e)
		{
			this.RefreshSyntaxLanguageState(sender, e);
			this.OnDocumentSyntaxLanguageLoaded(e);
		}
		private void HandleSyntaxLanguageLoading(object sender, SyntaxLanguageEventArgs e)
		{
			this.OnDocumentSyntaxLanguageLoading(e);
		}
		private void HandleDocumentTextChanged(object sender, DocumentModificationEventArgs e)
		{
			this.OnDocumentTextChanged(e);
			// The public event is raised first, then every view applies the change.
			foreach (EditorView view in this.Views)
				view.HandleDocumentModified(e);
			// Each collapsed outlining node containing the change's start offset is expanded,
			// working up to the root but not including it, so the edited text stays visible. A
			// node is left collapsed only when it starts exactly at that offset and the change is
			// a text replacement.
			OutliningNode node = this.currentDocument.Outlining.RootNode.FindNodeRecursive(e.Modification.StartOffset);
			if (node != null)
			{
				while (!node.IsRoot)
				{
					if (!node.Expanded && (node.StartOffset != e.Modification.StartOffset || !e.Modification.HasFlag(DocumentModificationFlags.TextReplacement)))
						node.Expanded = true;
					node = node.ParentNode;
				}
			}
			// ScheduleUpdate cancels any pending slot 4 entry before setting a new one, so a burst
			// of edits produces one user interface update, fired after the language's delay
			// following the last edit; with no delay the update runs at once.
			if (this.currentDocument.Language.UserInterfaceUpdateDelay > 0)
				this.ScheduleUpdate(4, this.currentDocument.Language.UserInterfaceUpdateDelay);
			else
				this.RaiseUserInterfaceUpdateNow(this);
		}
		private void HandleDocumentTextChanging(object sender, DocumentModificationEventArgs e)
		{
			// Listeners are walked from the end with an index check, so a listener that removes
			// itself or others during the callback causes no skipped entries and no out-of-range
			// access.
			for (int index = pendingNotifications.Count - 1; index >= 0; index--)
			{
				if (index < pendingNotifications.Count)
					((ISyntaxEditorListener)pendingNotifications[index]).OnDocumentTextChanging(e);
			}
			OnDocumentTextChanging(e);
		}
		private void HandleUndoRedoStateChanged(object sender, UndoRedoStateChangedEventArgs e)
		{
			OnDocumentUndoRedoStateChanged(e);
		}
		private void HandleMarshaledStateChange(object sender, ItemEventArgs e)
		{
			if (this.InvokeRequired)
			{
				// Changes to content alone are posted with BeginInvoke and do not block the
				// sender; any other change uses Invoke and waits until the flags are applied on
				// the UI thread.
				if (e.Change() == ChangeInfo.Content)
				{
					RefreshFlagsAction delegateEvent = new RefreshFlagsAction(this.ApplyUpdateFlags);
					this.BeginInvoke(delegateEvent, new object[] { e.Change() });
				}
				else
				{
					RefreshFlagsAction delegateEvent = new RefreshFlagsAction(this.ApplyUpdateFlags);
					this.Invoke(delegateEvent, new object[] { e.Change() });
				}
				return;
			}
			this.ApplyUpdateFlags(e.Change());
		}
		private void HandleActiveFormChanged(object sender, EventArgs e)
		{
			// Nothing happens when there is no host form or when the host form itself became
			// active; otherwise each active listener is deactivated, walking backwards for the
			// same reason as in HandleDocumentTextChanging.
			if (this.hostForm == null || Form.ActiveForm == this.hostForm)
				return;
			for (int index = this.pendingNotifications.Count - 1; index >= 0; index--)
			{
				if (index < this.pendingNotifications.Count && ((ISyntaxEditorListener)this.pendingNotifications[index]).IsActive())
					((ISyntaxEditorListener)this.pendingNotifications[index]).Deactivate();
			}
		}
		private void HandleCachedLayoutReset(object sender, EventArgs e)
		{
			// The cached style resolver is dropped so that it is built again on the next use, and
			// the geometry, render and layout levels are invalidated.
			this.styleResolver = null;
			this.Invalidate(InvalidationLevels.GeometryRenderLayout, InvalidationTypes.ObjectModel | InvalidationTypes.Structural);
		}
		private void HandleUpdateTimerTick(object sender, EventArgs e)
		{
			this.ProcessUpdateQueue();
		}
		/// <summary>
		/// There are six slots: slot 0 refreshes the caret, slot 4 raises the user interface
		/// update, and the others have no callback until SetUpdateCallback gives them one. In each
		/// entry startColumn holds the waiting delay in milliseconds (more than zero means
		/// pending), endColumn keeps the last delay for ScheduleUpdateWithDefaultDelay, and
		/// timestamp is the scheduling time.
		/// </summary>
		private void InitializeUpdateTimers()
		{
			splitterHelper = new SplitterHelper();
			splitterHelper.repaintTimer = new System.Windows.Forms.Timer();
			// The timer starts disabled; ProcessUpdateQueue turns it on only while some entry is
			// waiting.
			splitterHelper.repaintTimer.Enabled = false;
			splitterHelper.repaintTimer.Tick += new EventHandler(this.HandleUpdateTimerTick);
			splitterHelper.entries = new TimestampedEntry[6];
			TimestampedEntry entry = new TimestampedEntry();
			entry.handler = new SyntaxEditorAction(this.caret.Refresh);
			splitterHelper.entries[0] = entry;
			entry = new TimestampedEntry();
			splitterHelper.entries[1] = entry;
			entry = new TimestampedEntry();
			splitterHelper.entries[2] = entry;
			entry = new TimestampedEntry();
			splitterHelper.entries[3] = entry;
			entry = new TimestampedEntry();
			entry.handler = new SyntaxEditorAction(this.RaiseUserInterfaceUpdateNow);
			splitterHelper.entries[4] = entry;
			entry = new TimestampedEntry();
			splitterHelper.entries[5] = entry;
		}
		private void DisposeUpdateTimers()
		{
			// Setting entries to null makes IsUpdatePending return false from then on; the Tick
			// handler is removed before the timer is disposed.
			splitterHelper.entries = null;
			if (splitterHelper.repaintTimer != null)
			{
				splitterHelper.repaintTimer.Tick -= new EventHandler(this.HandleUpdateTimerTick);
				splitterHelper.repaintTimer.Enabled = false;
				splitterHelper.repaintTimer.Dispose();
				splitterHelper.repaintTimer = null;
			}
		}
		internal bool IsUpdatePending(int index)
		{
			if (splitterHelper.entries != null)
				return splitterHelper.entries[index].startColumn > 0;
			return false;
		}
		private void RaiseUserInterfaceUpdateNow(SyntaxEditor editor)
		{
			this.currentDocument.Language.HandleSyntaxEditorUserInterfaceUpdate(this, EventArgs.Empty);
			this.OnUserInterfaceUpdate(EventArgs.Empty);
		}
		private void ProcessUpdateQueue()
		{
			// activeIndex counts nested runs; ScheduleUpdate and CancelUpdate call this method
			// only when it is zero, so a callback that schedules or cancels a slot does not
			// re-enter the loop.
			splitterHelper.activeIndex++;
			try
			{
				int nextInterval = int.MaxValue;
				for (int index = 0; index < splitterHelper.entries.Length; index++)
				{
					TimestampedEntry entry = splitterHelper.entries[index];
					if (entry.startColumn <= 0)
						continue;
					// Elapsed milliseconds are measured against the wall clock from the moment the
					// entry was scheduled.
					int elapsed = (int)DateTime.Now.Subtract(entry.timestamp).TotalMilliseconds;
					if (elapsed >= entry.startColumn)
					{
						// The entry is cleared before its callback runs, so a callback that
						// schedules its own slot again leaves it pending with a fresh time.
						entry.startColumn = 0;
						if (entry.handler != null)
							entry.handler(this);
					}
					// This is checked again because the callback may have just rescheduled the
					// entry and reset its timestamp.
					if (entry.startColumn > 0)
					{
						elapsed = (int)DateTime.Now.Subtract(entry.timestamp).TotalMilliseconds;
						// The next tick is the shortest remaining delay, but never less than 50
						// ms. Example: 300 ms scheduled 280 ms ago leaves 20, raised to 50; 1000
						// ms scheduled 100 ms ago leaves 900; the interval becomes 50.
						nextInterval = Math.Min(nextInterval, Math.Max(50, entry.startColumn - elapsed));
					}
				}
				// int.MaxValue means no entry is still waiting, so the interval stays as it was
				// and the timer is stopped below.
				if (nextInterval > 0 && nextInterval != int.MaxValue)
					splitterHelper.repaintTimer.Interval = nextInterval;
				try
				{
					// Any exception from starting or stopping the timer is swallowed by the empty
					// catch, and activeIndex is still restored in the finally block.
					if (nextInterval > 0 && nextInterval != int.MaxValue)
					{
						if (!splitterHelper.repaintTimer.Enabled)
							splitterHelper.repaintTimer.Start();
					}
					else if (splitterHelper.repaintTimer.Enabled)
						splitterHelper.repaintTimer.Stop();
				}
				catch
				{
				}
			}
			finally
			{
				splitterHelper.activeIndex--;
			}
		}
		internal void SetUpdateCallback(int index, SyntaxEditorAction action)
		{
			// Nothing happens before the table is built or after DisposeUpdateTimers has cleared
			// it.
			if (splitterHelper != null && splitterHelper.entries != null)
				splitterHelper.entries[index].handler = action;
		}
		internal void ScheduleUpdateWithDefaultDelay(int index)
		{
			// The delay used last time for this slot is reused, as kept in endColumn by
			// ScheduleUpdate.
			this.ScheduleUpdate(index, (int)splitterHelper.entries[index].endColumn);
		}
		internal void ScheduleUpdate(int index, int delay)
		{
			this.CancelUpdate(index);
			// The delay is stored as a short and capped at 32767 ms, so 40000 becomes 32767; a
			// delay of zero or less leaves the slot not pending, and its callback never runs.
			splitterHelper.entries[index].startColumn = (short)Math.Min(32767, delay);
			splitterHelper.entries[index].endColumn = splitterHelper.entries[index].startColumn;
			splitterHelper.entries[index].timestamp = DateTime.Now;
			if (splitterHelper.activeIndex == 0)
				this.ProcessUpdateQueue();
		}
		internal void CancelUpdate(int index)
		{
			// A slot that is not waiting is left alone; otherwise it is cleared and the queue runs
			// again so the timer can stop if nothing else waits.
			if (!this.IsUpdatePending(index))
				return;
			splitterHelper.entries[index].startColumn = 0;
			if (splitterHelper.activeIndex == 0)
				this.ProcessUpdateQueue();
		}
		private void HandleCopyCommand(object sender, System.EventArgs e)
		{
			this.SelectedView.CopyToClipboard();
		}
		private void HandleCutCommand(object sender, System.EventArgs e)
		{
			this.SelectedView.CutToClipboard();
		}
		private void HandleDeleteCommand(object sender, System.EventArgs e)
		{
			this.SelectedView.Delete();
		}
		private void HandlePasteCommand(object sender, System.EventArgs e)
		{
			this.SelectedView.PasteFromClipboard();
		}
		/// <summary>
		/// Undo and redo act on the document's shared history, not on one view, while the clipboard
		/// and selection commands act on SelectedView.
		/// </summary>
		private void HandleRedoCommand(object sender, System.EventArgs e)
		{
			this.currentDocument.UndoRedo.Redo();
		}
		private void HandleSelectAllCommand(object sender, System.EventArgs e)
		{
			this.SelectedView.Selection.SelectAll();
		}
		private void HandleUndoCommand(object sender, System.EventArgs e)
		{
			this.currentDocument.UndoRedo.Undo();
		}
		private void ShowContextMenu(bool fromMouse)
		{
			Point mouseLocation = this.PointToClient(Control.MousePosition);
			Point location = mouseLocation;
			if (!fromMouse)
			{
				// For a keyboard request the menu is placed at the bottom left of the character at
				// the selection's end edit position, clamped into the client area. Example: a left
				// edge of 500 in a client area whose right edge is 400 gives x = 399.
				Rectangle bounds = this.SelectedView.GetCharacterBounds(this.SelectedView.Selection.EndEditPosition);
				location = new Point(Math.Max(this.ClientRectangle.Left, Math.Min(this.ClientRectangle.Right - 1, bounds.Left)), Math.Max(this.ClientRectangle.Top, Math.Min(this.ClientRectangle.Bottom - 1, bounds.Bottom)));
			}
			// The event is always raised first; the default menu is shown afterwards only when
			// isKeyboardLocked is set and no ContextMenu has been assigned.
			this.OnContextMenuRequested(new ContextMenuRequestEventArgs(location, mouseLocation, fromMouse));
			if (!this.isKeyboardLocked)
				return;
			if (this.ContextMenu != null)
				return;
			ContextMenu contextMenu = this.GetDefaultContextMenu();
			contextMenu.Show(this, location);
		}
		internal void SetSelectedView(EditorView view)
		{
			// A null view or the one already stored in bottomView is ignored, so focus handlers
			// and events do not fire again for it.
			if (view == null || view == this.bottomView)
				return;
			EditorView oldView = this.bottomView;
			this.bottomView = view;
			// The old view loses focus before the new one gains it.
			if (oldView != null)
				oldView.HandleLostFocus();
			this.SelectedView.HandleGotFocus();
			EventArgs e = EventArgs.Empty;
			// Listeners are always told, walking backwards as elsewhere, while the public event
			// and the IntelliPrompt update are skipped when isRecordingKeys is set.
			for (int index = this.pendingNotifications.Count - 1; index >= 0; index--)
			{
				if (index < this.pendingNotifications.Count)
					((ISyntaxEditorListener)this.pendingNotifications[index]).OnSelectedViewChanged(e);
			}
			if (this.isRecordingKeys)
				return;
			this.OnSelectedViewChanged(e);
			this.intelliPrompt.HandleSelectedViewChanged();
		}
		private void AddView(DefaultEditorSettings kind)
		{
			// Nothing is added when HasScrollBar reports true for this kind.
			if (this.HasScrollBar(kind))
				return;
			EditorView view = new EditorView(this, kind);
			DisplayLineCollection displayLines;
			// Vertical2 and Secondary share primaryDisplayLines, while Primary and Horizontal2
			// share secondaryDisplayLines; each collection is created when the first view of its
			// pair needs it.
			if (kind == DefaultEditorSettings.Vertical2 || kind == DefaultEditorSettings.Secondary)
			{
				if (this.primaryDisplayLines == null)
					this.primaryDisplayLines = new DisplayLineCollection(this, false);
				displayLines = this.primaryDisplayLines;
			}
			else
			{
				if (this.secondaryDisplayLines == null)
					this.secondaryDisplayLines = new DisplayLineCollection(this, false);
				displayLines = this.secondaryDisplayLines;
			}
			view.SetDisplayLines(displayLines);
			view.UpdateScrollBarType();
			this.Views.AddView(view);
			switch (kind)
			{
				case DefaultEditorSettings.Primary:
					this.bottomRightView = view;
					break;
				case DefaultEditorSettings.Secondary:
					this.topLeftView = view;
					break;
				case DefaultEditorSettings.Horizontal2:
					this.leftView = view;
					break;
				case DefaultEditorSettings.Vertical2:
					this.bottomLeftView = view;
					break;
			}
			// The new view starts with the same selection range and mode as the view in
			// bottomView.
			if (this.bottomView != null)
				view.Selection.SelectRange(this.bottomView.Selection.StartEditPosition, this.bottomView.Selection.EndEditPosition, this.bottomView.Selection.Mode);
		}
		private void RemoveView(DefaultEditorSettings kind)
		{
			if (!this.HasScrollBar(kind))
				return;
			EditorView viewToRemove = GetViewByKind(kind);
			switch (kind)
			{
				case DefaultEditorSettings.Primary:
					this.bottomRightView = null;
					break;
				case DefaultEditorSettings.Secondary:
					this.topLeftView = null;
					break;
				case DefaultEditorSettings.Horizontal2:
					this.leftView = null;
					break;
				case DefaultEditorSettings.Vertical2:
					this.bottomLeftView = null;
					break;
			}
			// When the view being removed is first in Views, bottomView is just cleared; otherwise
			// the first view becomes the selected view before the removal.
			if (this.Views.IndexOf(viewToRemove) == 0)
				this.bottomView = null;
			else
				this.SetSelectedView(this.Views[0]);
			this.Views.RemoveView(viewToRemove);
			viewToRemove.Dispose();
			// A display line collection is dropped only once both views of its pair are gone,
			// matching how AddView shares them.
			if (this.primaryDisplayLines != null && this.bottomLeftView == null && this.topLeftView == null)
				this.primaryDisplayLines = null;
			if (this.secondaryDisplayLines != null && this.bottomRightView == null && this.leftView == null)
				this.secondaryDisplayLines = null;
		}
		private EditorView GetViewByKind(DefaultEditorSettings kind)
		{
			switch (kind)
			{
				case DefaultEditorSettings.Vertical2:
					return this.bottomLeftView;
				case DefaultEditorSettings.Horizontal2:
					return this.leftView;
				case DefaultEditorSettings.Secondary:
					return this.topLeftView;
				case DefaultEditorSettings.Primary:
					return this.bottomRightView;
			}
			// Any kind other than the four split views maps to no view.
			return null;
		}
		private bool HasViews
		{
			get
			{
				return ((this.bottomRightView != null) || (this.leftView != null) || (this.bottomLeftView != null) || (this.topLeftView != null));
			}
		}
		private Rectangle HorizontalSplitterBounds
		{
			get
			{
				// The splitter bar is centred on lastSplitPosition and is splitPosition pixels
				// thick, with integer division. Example: a position of 200 and a thickness of 5
				// give a top of 198 and a height of 5.
				if (HasHorizontalSplit)
					return new Rectangle(ClientRectangle.Left, ClientRectangle.Top + this.lastSplitPosition - this.splitPosition / 2, ClientRectangle.Width, this.splitPosition);
				else
					return Rectangle.Empty;
			}
		}
	}
}
