using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor
{


	/// <summary>
	/// A display, which displays a text document.
	/// </summary>
	public partial class SyntaxEditor : UIControl, ICommandTarget
	{
		#region Public Properties

		/// <summary>
		/// Displays a print preview of the current text.
		/// </summary>
		public void PrintPreview()
		{
			// Show a print preview
			PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
			printPreviewDialog.Document = this.printSettings.PrintDocument;
			// Captured before ShowDialog so it can be restored afterwards.
			System.Drawing.Printing.PrintController printController = this.printSettings.PrintDocument.PrintController;
			printPreviewDialog.ShowDialog();
			// Mono's preview leaves its controller on the document, which would print into the preview from then on
			this.printSettings.PrintDocument.PrintController = printController;
		}

		/// <summary>
		/// Gets or sets the settings used for controlling print output.
		/// </summary>
		/// <returns>A <see cref="PrintSettings"/> instance that contains settings for controlling print output.</returns>
		[
		Category("Behavior"),
		Description("Provides settings for controlling printer output."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		]
		public PrintSettings PrintSettings
		{
			get { return printSettings; }
		}

		/// <summary>
		/// Determines whether the <see cref="PrintSettings"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <b>true</b> to persist the <see cref="PrintSettings"/> property; otherwise, <b>false</b>.
		/// </returns>
		public virtual bool ShouldSerializePrintSettings() { return !(this.PrintSettings.Equals(new PrintSettings(this))); }

		#endregion

		#region Internal Methods
		private void HandleSemanticParseDataChanged(System.EventArgs e)
		{
			OnDocumentSemanticParseDataChanged(e);

			// Delay the user interface update only while the same document is still loaded
			if ((currentDocument.Language.UserInterfaceUpdateDelay > 0) && (documentGuid == currentDocument.Guid))
				ScheduleUpdate(4, currentDocument.Language.UserInterfaceUpdateDelay);
			else
				RaiseUserInterfaceUpdateNow(this);

			// This is recorded after the check, so the comparison above always sees the document
			// from the previous call.
			documentGuid = currentDocument.Guid;
		}

		internal void RaiseIntelliPromptMemberListClosed(System.ComponentModel.CancelEventArgs e)
		{
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = SelectedView.GetCurrentLanguageForContext();
			// The language handler runs before the control event. Any change it makes to e, such
			// as setting Cancel, is already visible to control handlers.
			codeSyntaxLanguage.OnSyntaxEditorIntelliPromptMemberListClosed(this, e);

			// Perform control code
			OnIntelliPromptMemberListClosed(e);
		}

		internal void RaiseIntelliPromptMemberListClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = SelectedView.GetCurrentLanguageForContext();
			codeSyntaxLanguage.OnSyntaxEditorIntelliPromptMemberListClosing(this, e);
			
			// Perform control code
			OnIntelliPromptMemberListClosing(e);
		}

		internal void RaiseMemberListItemDescriptionRequested(System.EventArgs e)
		{
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = SelectedView.GetCurrentLanguageForContext();
			codeSyntaxLanguage.OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(this, e);
			
			// Perform control code
			OnIntelliPromptMemberListItemDescriptionRequested(e);
		}

		internal void RaiseParameterInfoIndexChanged(System.EventArgs e)
		{
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = SelectedView.GetCurrentLanguageForContext();
			codeSyntaxLanguage.OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(this, e);
			
			// Perform control code
			OnIntelliPromptParameterInfoParameterIndexChanged(e);
		}

		internal void RaiseParameterInfoSelectedIndexChanged(System.EventArgs e)
		{
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = SelectedView.GetCurrentLanguageForContext();
			codeSyntaxLanguage.OnSyntaxEditorIntelliPromptParameterInfoSelectedIndexChanged(this, e);
			
			// Perform control code
			OnIntelliPromptParameterInfoSelectedIndexChanged(e);
		}

		internal void RaiseTipImageRequested(IntelliPromptTipImageRequestedEventArgs e)
		{
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = SelectedView.GetCurrentLanguageForContext();
			codeSyntaxLanguage.OnSyntaxEditorIntelliPromptTipImageRequested(this, e);
			
			// Perform control code
			OnIntelliPromptTipImageRequested(e);
		}

		internal void RaiseTipLinkClick(IntelliPromptTipLinkClickEventArgs e)
		{
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = SelectedView.GetCurrentLanguageForContext();
			codeSyntaxLanguage.OnSyntaxEditorIntelliPromptTipLinkClick(this, e);
			
			// Perform control code
			OnIntelliPromptTipLinkClick(e);
		}

		internal void HandleSelectionChanged(SelectionEventArgs e)
		{
			// Notify the listeners
			for (int index = pendingNotifications.Count - 1; index >= 0; index--)
			{
				// Listeners may unregister during the callback. Walking backwards with this bound
				// check skips slots that have moved past the end, and no exception is thrown.
				if (index < pendingNotifications.Count)
				{
					((ISyntaxEditorListener)pendingNotifications[index]).OnSelectionChanged(e);
				}
			}

			OnSelectionChanged(e);
			// Only a selection change in the focused view closes the member list.
			if (e.Selection.View.HasFocus)
				intelliPrompt.HideMemberList();
		}

		internal void RaiseSmartIndent(SmartIndentEventArgs e)
		{
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = SelectedView.GetCurrentLanguageForContext();
			codeSyntaxLanguage.OnSyntaxEditorSmartIndent(this, e);
			
			// Perform control code
			OnSmartIndent(e);
		}

		internal void RaiseTriggerActivated(TriggerEventArgs e)
		{
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = SelectedView.GetCurrentLanguageForContext();
			codeSyntaxLanguage.OnSyntaxEditorTriggerActivated(this, e);

			// Perform control code
			OnTriggerActivated(e);
		}

		internal void RaiseBracketHighlightingUpdate(EditorViewBracketHighlightingEventArgs e)
		{
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = e.View.GetCurrentLanguageForContext();
			// The language comes from the view in the event, which need not be the selected view.
			codeSyntaxLanguage.OnSyntaxEditorViewBracketHighlightingUpdate(this, e);

			// Perform control code
			OnViewBracketHighlightingUpdate(e);
		}

		internal void HandleViewHorizontalScroll(EditorViewEventArgs e)
		{
			// Perform control code
			OnViewHorizontalScroll(e);
			// Scrolling closes the member list only for the view that has focus.
			if (e.View.HasFocus) intelliPrompt.HideMemberList();
		}

		internal void RaiseViewMouseDown(EditorViewMouseEventArgs e)
		{
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = SelectedView.GetCurrentLanguageForContext();
			codeSyntaxLanguage.OnSyntaxEditorViewMouseDown(this, e);

			// Perform control code
			OnViewMouseDown(e);
		}

		internal void RaiseViewMouseHover(EditorViewMouseEventArgs e)
		{
			// Fire the view mouse hover event
			for (int index = pendingNotifications.Count - 1; index >= 0; index--)
			{
				if (index < pendingNotifications.Count)
				{
					// The first listener that returns true consumes the hover. The language and
					// control handlers are then not called.
					if (((ISyntaxEditorListener)pendingNotifications[index]).OnViewMouseHover(e))
						return;
				}
			}
			
			// Perform language code
			SyntaxLanguage codeSyntaxLanguage = SelectedView.GetCurrentLanguageForContext();
			codeSyntaxLanguage.HandleSyntaxEditorViewMouseHover(this, e);

			// Perform control code
			OnViewMouseHover(e);
		}

		internal void HandleViewVerticalScroll(EditorViewEventArgs e)
		{
			// Perform control code
			OnViewVerticalScroll(e);
			if (e.View.HasFocus) intelliPrompt.HideMemberList();
		}

		internal EditorTextMetrics RenderingCache
		{
			get { return this.coreState; }
		}

		internal Cursor ReverseArrowCursor
		{
			get
			{
				// Loaded once on first use and reused after that.
				if (this.overwriteCursor == null) 
					this.overwriteCursor = QuaneniaSoftware.Products.WinUICore.AssemblyInfo.Instance.Resources.GetCursor(QuaneniaSoftware.Products.WinUICore.CursorResource.ReverseArrow);
				return this.overwriteCursor;
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Sets the data source for the editor.
		/// </summary>
		/// <param name="value">The <see cref="Document"/> that should be used as the data source.</param>
		private void SetDocument(Document value)
		{
			// Ensure the document objects are different
			if (currentDocument != value)
			{
				// Deactivate events on the old document
				if (currentDocument != null)
				{
					currentDocument.AutomaticOutliningComplete -= new DocumentModificationEventHandler(this.HandleDocumentModificationDeleted);
					currentDocument.IndicatorAdded -= new IndicatorEventHandler(this.HandleDocumentIndicatorAdded);
					currentDocument.IndicatorRemoved -= new IndicatorEventHandler(this.HandleDocumentIndicatorRemoved);
					currentDocument.IndicatorResized -= new IndicatorEventHandler(this.HandleDocumentIndicatorResized);
					currentDocument.ModifiedChanged -= new System.EventHandler(this.HandleDocumentModifiedChanged);
					currentDocument.MultilineChanged -= new System.EventHandler(this.HandleRefreshRequested);
					currentDocument.OutliningModeChanged -= new System.EventHandler(this.HandleDefaultRefreshRequested);
					currentDocument.OutliningNodeExpandedChanged -= new OutliningNodeEventHandler(this.HandleOutliningNodeExpandedChanged);
					// This list must mirror the subscriptions below exactly. A handler left
					// attached would keep the old document calling into this editor. Removal works
					// with new delegates because delegates compare equal by target and method.
					currentDocument.PreTextChanged -= new DocumentModificationEventHandler(this.HandleDocumentModificationViews);
					currentDocument.PreTextChanging -= new DocumentModificationEventHandler(this.HandleDocumentPreTextChanging);
					currentDocument.SemanticParseDataChanged -= new System.EventHandler(this.HandleDocumentStateChanged);
					currentDocument.SyntaxLanguageChanged -= new SyntaxLanguageEventHandler(RefreshSyntaxLanguageState);
					currentDocument.SyntaxLanguageLoaded -= new SyntaxLanguageEventHandler(HandleSyntaxLanguageLoaded);
					currentDocument.SyntaxLanguageLoading -= new SyntaxLanguageEventHandler(HandleSyntaxLanguageLoading);
					currentDocument.TextChanged -= new DocumentModificationEventHandler(this.HandleDocumentTextChanged);
					currentDocument.TextChanging -= new DocumentModificationEventHandler(this.HandleDocumentTextChanging);
					currentDocument.UndoRedoStateChanged -= new UndoRedoStateChangedEventHandler(HandleUndoRedoStateChanged);
					currentDocument.UserInterfaceCommand -= new UserInterfaceCommandEventHandler(HandleMarshaledStateChange);
				}

				// Set the document
				currentDocument = value;

				// Activate events on the new doc
				if (currentDocument != null)
				{
					currentDocument.AutomaticOutliningComplete += new DocumentModificationEventHandler(this.HandleDocumentModificationDeleted);
					currentDocument.IndicatorAdded += new IndicatorEventHandler(this.HandleDocumentIndicatorAdded);
					currentDocument.IndicatorRemoved += new IndicatorEventHandler(this.HandleDocumentIndicatorRemoved);
					currentDocument.IndicatorResized += new IndicatorEventHandler(this.HandleDocumentIndicatorResized);
					currentDocument.ModifiedChanged += new System.EventHandler(this.HandleDocumentModifiedChanged);
					currentDocument.MultilineChanged += new System.EventHandler(this.HandleRefreshRequested);
					currentDocument.OutliningModeChanged += new System.EventHandler(this.HandleDefaultRefreshRequested);
					currentDocument.OutliningNodeExpandedChanged += new OutliningNodeEventHandler(this.HandleOutliningNodeExpandedChanged);
					currentDocument.PreTextChanged += new DocumentModificationEventHandler(this.HandleDocumentModificationViews);
					currentDocument.PreTextChanging += new DocumentModificationEventHandler(this.HandleDocumentPreTextChanging);
					currentDocument.SemanticParseDataChanged += new System.EventHandler(this.HandleDocumentStateChanged);
					currentDocument.SyntaxLanguageChanged += new SyntaxLanguageEventHandler(RefreshSyntaxLanguageState);
					currentDocument.SyntaxLanguageLoaded += new SyntaxLanguageEventHandler(HandleSyntaxLanguageLoaded);
					currentDocument.SyntaxLanguageLoading += new SyntaxLanguageEventHandler(HandleSyntaxLanguageLoading);
					currentDocument.TextChanged += new DocumentModificationEventHandler(this.HandleDocumentTextChanged);
					currentDocument.TextChanging += new DocumentModificationEventHandler(this.HandleDocumentTextChanging);
					currentDocument.UndoRedoStateChanged += new UndoRedoStateChangedEventHandler(HandleUndoRedoStateChanged);
					currentDocument.UserInterfaceCommand += new UserInterfaceCommandEventHandler(HandleMarshaledStateChange);

					// Update the rendering cache
					coreState.ResetFonts(true);
					coreState.RebuildAllWidths();
					ApplyUpdateFlags(ChangeInfo.Margins);
				}

				// Fire event
				if (currentDocument != null)
					this.OnDocumentChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Redraws each of the views in the syntax editor.
		/// </summary>
		internal void InvalidateViews()
		{
			if (bottomRightView != null)
				bottomRightView.RedrawCaret();
			if (leftView != null)
				leftView.RedrawCaret();
			if (bottomLeftView != null)
				bottomLeftView.RedrawCaret();
			if (topLeftView != null)
				topLeftView.RedrawCaret();
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the underlying <see cref="Document"/>.
		/// </summary>
		/// <returns>
		/// An <see cref="Object"/> that can be used to synchronize access to the underlying <see cref="Document"/>.
		/// </returns>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal object SyncRoot
		{
			get { return this.syncObject; }
		}

		/// <summary>
		/// Updates the syntax editor's cursor by hit testing to determine the UI element at the current cursor position.
		/// </summary>
		internal void UpdateCursor()
		{
			Point mousePoint = this.PointToClient(MousePosition);
			// Points outside the client area leave the cursor unchanged.
			if (this.ClientRectangle.Contains(mousePoint)) 
			{
				PointHitTestResult hitTestResult = (PointHitTestResult)((IUIElement)this).HitTest(new PointHitTestParameters(mousePoint));
				if ((hitTestResult != null) && (hitTestResult.Element is EditorView))
				{
					Cursor cursor = ((EditorView)hitTestResult.Element).GetCursor(mousePoint);
					// A cursor set on this.cursor takes precedence; hit-tested cursors are applied
					// only when it is null.
					if (this.cursor == null)
					{
						// The cursor is assigned only on change, which avoids redundant
						// assignments on every mouse move.
						if (base.Cursor != cursor)
							base.Cursor = cursor;
					}
				}
			}
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets a value indicating whether tab characters are accepted as input.
		/// </summary>
		/// <returns><b>true</b> if tab characters are accepted as input; otherwise, <b>false</b>.</returns>
		[
		Category("Behavior"),
		DefaultValue(true),
		Description("Indicates if tab characters are accepted as input."),
		]
		public bool AcceptsTab
		{
			get { return acceptsTab; }
			set { acceptsTab = value; }
		}

		/// <summary>
		/// Gets or sets whether text can be dragged such to start a drag/drop operation.
		/// </summary>
		/// <returns><b>true</b> to allow text to be dragged to start a drag/drop operation; otherwise, <b>false</b>.</returns>
		[
		Category("Behavior"),
		DefaultValue(true),
		Description("Whether to allow text to be dragged to start a drag/drop operation."),
		]
		public bool AllowDrag
		{
			get { return allowDrag; }
			set { allowDrag = value; }
		}

		/// <inheritdoc />
		protected override void ArrangeCore()
		{
			// There can only be a split view if at least one pane is open...
			if (this.HasViews)
			{
				// Initialize
				this.lastSplitPosition = (int)Math.Max(0, Math.Min(verticalSplitRatio * this.ClientRectangle.Height, this.ClientRectangle.Height - this.firstVisibleLine));
				this.leftPaneWidth = (int)Math.Max(0, Math.Min(splitRatio * this.ClientRectangle.Width, this.ClientRectangle.Width - this.firstVisibleLine));

				// Split view above
				if (this.lastSplitPosition >= 1)
				{
					// Split view left
					if (this.leftPaneWidth >= 1)
					{
						if (topLeftView != null)
							this.topLeftView.Arrange(new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.leftPaneWidth - (this.splitPosition / 2), this.lastSplitPosition - (this.splitPosition / 2)));
						if (bottomLeftView != null)
							this.bottomLeftView.Arrange(new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top + this.lastSplitPosition + (this.splitPosition / 2), this.leftPaneWidth - (this.splitPosition / 2), this.ClientRectangle.Height - this.lastSplitPosition - (this.splitPosition / 2)));
						if (leftView != null)
							this.leftView.Arrange(new Rectangle(this.ClientRectangle.Left + this.leftPaneWidth + (this.splitPosition / 2), this.ClientRectangle.Top, this.ClientRectangle.Width - this.leftPaneWidth - (this.splitPosition / 2), this.lastSplitPosition - (this.splitPosition / 2)));
						if (bottomRightView != null)
							this.bottomRightView.Arrange(new Rectangle(this.ClientRectangle.Left + this.leftPaneWidth + (this.splitPosition / 2), this.ClientRectangle.Top + this.lastSplitPosition + (this.splitPosition / 2), this.ClientRectangle.Width - this.leftPaneWidth - (this.splitPosition / 2), this.ClientRectangle.Height - this.lastSplitPosition - (this.splitPosition / 2)));
					}    
					else
					{
						if (leftView != null)
							this.leftView.Arrange(new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width, this.lastSplitPosition - (this.splitPosition / 2)));
						if (bottomRightView != null)
							this.bottomRightView.Arrange(new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top + this.lastSplitPosition + (this.splitPosition / 2), this.ClientRectangle.Width, this.ClientRectangle.Height - this.lastSplitPosition - (this.splitPosition / 2)));
					}    
				}     
				else
				{
					// Split view left
					if (this.leftPaneWidth >= 1)
					{
						if (bottomLeftView != null)
							this.bottomLeftView.Arrange(new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.leftPaneWidth - (this.splitPosition / 2), this.ClientRectangle.Height));
						if (bottomRightView != null)
							this.bottomRightView.Arrange(new Rectangle(this.ClientRectangle.Left + this.leftPaneWidth + (this.splitPosition / 2), this.ClientRectangle.Top, this.ClientRectangle.Width - this.leftPaneWidth - (this.splitPosition / 2), this.ClientRectangle.Height));
					}
					else
					{
						if (bottomRightView != null)
							this.bottomRightView.Arrange(this.ClientRectangle);
					}
				}
			}
		}

		/// <summary>
		/// Gets the management object for automatically replacing typed text.
		/// </summary>
		/// <returns>An <see cref="AutoReplaceEntryCollection"/> that represents the management object for automatically replacing typed text.</returns>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		,Browsable(false)
		]
		public AutoReplaceEntryCollection AutoReplace
		{
			get { return autoReplaceEntries; } 
			set 
			{ 
				// Null is rejected, so a successful set never stores null.
				if (value == null)
					throw new NullReferenceException("AutoReplace");
				autoReplaceEntries = value; 
			}
		}

		/// <summary>
		/// Gets or sets whether auto-replace triggers are enabled.
		/// </summary>
		/// <returns><b>true</b> if auto-replace triggers are enabled; otherwise, <b>false</b>.</returns>
		[
		Category("Behavior"),
		DefaultValue(true),
		Description("Whether auto-replace triggers are enabled."),
		]
		public bool AutoReplaceTriggersEnabled
		{
			get { return autoReplaceTriggersOn; }
			set { autoReplaceTriggersOn = value; }
		}

		/// <inheritdoc />
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		/// <inheritdoc />
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public override Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}

		/// <summary>
		/// Gets or sets whether to highlight brackets whenever the caret is anywhere next to a bracket.
		/// </summary>
		/// <returns><b>true</b> to highlight brackets whenever the caret is anywhere next to a bracket; otherwise, <b>false</b>.</returns>
		[
		Category("Appearance"),
		DefaultValue(false),
		Description("Whether to highlight brackets whenever the caret is anywhere next to a bracket."),
		]
		public bool BracketHighlightingInclusive
		{
			get { return this.bracketInclusive; }
			set
			{
				// Content is invalidated only on an actual change.
				if (this.bracketInclusive != value)
				{
					this.bracketInclusive = value;
					ApplyUpdateFlags(ChangeInfo.Content);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to highlight brackets.
		/// </summary>
		/// <returns><b>true</b> to highlight brackets; otherwise, <b>false</b>.</returns>
		[
		Category("Appearance"),
		DefaultValue(false),
		Description("Whether to highlight brackets."),
		]
		public bool BracketHighlightingVisible
		{
			get { return this.bracketVisible; }
			set
			{
				if (this.bracketVisible != value)
				{
					this.bracketVisible = value;
					// Switching the value on or off updates or clears highlights in every view
					// immediately. Setting the same value does nothing.
					foreach (EditorView view in Views)
					{
						if (this.bracketVisible)
							view.BracketHighlighting.UpdateHighlight();
						else
							view.BracketHighlighting.ClearHighlights();
					}
				}
			}
		}

		/// <inheritdoc />
		protected override bool CaptureMouseWhenPressed
		{
			// The mouse stays captured while a button is pressed, so drags continue outside the
			// control.
			get { return true; }
		}

		/// <summary>
		/// Gets the caret used in the editor.
		/// </summary>
		/// <returns>The <see cref="Caret"/> used in the editor.</returns>
		[
		Category("Behavior"),
		Description("The caret used in the editor."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		]
		public Caret Caret
		{
			get { return this.caret; }
		}

		/// <summary>
		/// Determines whether the <see cref="Caret"/> property should be persisted.
		/// </summary>
		/// <returns>
		/// <b>true</b> to persist the <see cref="Caret"/> property; otherwise, <b>false</b>.
		/// </returns>
		public virtual bool ShouldSerializeCaret() { return !this.Caret.Equals(new Caret(this)); }

		/// <summary>
		/// Gets the width of a character in the current font.
		/// </summary>
		/// <returns>A <see cref="Byte"/> indicating the width of a character in the current font.</returns>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public byte CharacterWidth
		{
			get { return this.charWidth; }
		}

		/// <summary>
		/// Gets an <see cref="System.Windows.Forms.ImageList"/> filled with images that can be used to indicate a code snippet.
		/// </summary>
		/// <returns>A filled <see cref="System.Windows.Forms.ImageList"/> with images that can be used to indicate a code snippet.</returns>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ImageList CodeSnippetImageList
		{
			get
			{
				// Each get builds a new ImageList that the caller owns and must dispose. Image 0
				// is the folder and image 1 is the code snippet.
				ImageList imageList = new ImageList();
				imageList.ColorDepth = ColorDepth.Depth16Bit;

				System.Drawing.Icon imageIcon = QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(QuaneniaSoftware.Products.SyntaxEditor.IconResource.Folder);
				imageList.Images.Add(imageIcon);
				// The list keeps its own copy of the icon, so the icon can be disposed right after
				// Add.
				imageIcon.Dispose();

				imageIcon = QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(QuaneniaSoftware.Products.SyntaxEditor.IconResource.CodeSnippet);
				imageList.Images.Add(imageIcon);
				imageIcon.Dispose();

				return imageList;
			}
		}

		/// <summary>
		/// Gets the link collection where command links are stored.
		/// </summary>
		/// <returns>A <see cref="CommandLinkCollection"/> that represents the link collection where command links are stored.</returns>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public CommandLinkCollection CommandLinks
		{
			get { return this.commandLinks; }
		}
		#endregion
	}
}
