using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides support for document smart tags.
	/// </summary>
	[TypeConverter(typeof(ExpandableNullableObjectConverter))]
	public partial class IntelliPromptSmartTag : DisposableObject, ISyntaxEditorListener {

		private SmartTag activeSmartTag;
		private bool               clearOnDocumentModification  = false;
		private IntelliPrompt      intelliPrompt                = null;
		private SmartTagPopup      popup;
		private object             tag = null;
		private int                timeout = 5000;
		private bool               multipleSmartTagsEnabled = true;

		/// <summary>
		/// An internal constructor used to instantiate a <see cref="IntelliPromptSmartTag"/> instance.
		/// </summary>
		/// <param name="intelliPrompt">The <see cref="IntelliPrompt"/> that owns the smart tag manager.</param>
		internal IntelliPromptSmartTag(IntelliPrompt intelliPrompt) {
			// Cache values
			this.intelliPrompt = intelliPrompt;
			// Register the update callback
			intelliPrompt.SyntaxEditor.SetUpdateCallback(5, new SyntaxEditor.SyntaxEditorAction(OnPropertyChanged));
		}

		/// <summary>
		/// Gets whether to ignore mouse events.
		/// </summary>
		bool ISyntaxEditorListener.OnViewMouseHover(EditorViewMouseEventArgs e) {
			return false;
		}

		/// <summary>
		/// Occurs when a key is typed.
		/// </summary>
		void ISyntaxEditorListener.OnContextKeyTyping(KeyTypingEventArgs e) {
			if (this.Visible)
				this.Hide();
		}

		/// <summary>
		/// Occurs after the mouse has been captured by the control.
		/// </summary>
		/// <param name="e">An <b>EventArgs</b> that contains the event data.</param>
		void ISyntaxEditorListener.HandleLostFocus(EventArgs e) {
			// Hide when the editor has lost focus while its form is still active
			if (!this.intelliPrompt.SyntaxEditor.ContainsFocus && Form.ActiveForm == this.intelliPrompt.SyntaxEditor.FindForm()) {
				if (this.Visible)
					this.Hide();
			}
		}

		/// <summary>
		/// Occurs when the mouse has entered a control.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		bool ISyntaxEditorListener.HandleMouseDown(MouseEventArgs e) {
			if (this.Visible)
				this.Hide();
			return false;
		}

		/// <summary>
		/// Occurs when the mouse has left a control.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		bool ISyntaxEditorListener.HandleMouseWheel(MouseEventArgs e) {
			if (this.Visible)
				this.Hide();
			return false;
		}

		/// <summary>
		/// Occurs when mouse focus is removed from a control.
		/// </summary>
		/// <param name="e">An <b>EventArgs</b> that contains the event data.</param>
		void ISyntaxEditorListener.OnSelectedViewChanged(EventArgs e) {
			if (this.Visible)
				this.Hide();
		}

		/// <summary>
		/// Occurs when the current selection context is modified.
		/// </summary>
		/// <param name="e">A <see cref="SelectionEventArgs"/> that contains the event data.</param>
		void ISyntaxEditorListener.OnSelectionChanged(SelectionEventArgs e) {
			if (this.Visible)
				this.Hide();
		}

		/// <summary>
		/// Occurs when the document is modified in some way.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		void ISyntaxEditorListener.OnDocumentTextChanging(DocumentModificationEventArgs e) {
			if (this.Visible)
				this.Hide();
		}

		/// <summary>
		/// Occurs when the language is changed.
		/// </summary>
		void ISyntaxEditorListener.Deactivate(){
			if (this.Visible)
				this.Hide();
		}

		/// <summary>
		/// Gets whether to use other popups in the mouse focus chain.
		/// </summary>
		bool ISyntaxEditorListener.IsFormDeactivationMonitored() {
			return true;
		}

		/// <summary>
		/// Gets whether the smart tag is shown.
		/// </summary>
		bool ISyntaxEditorListener.IsActive() {
			return this.Visible;
		}

		/// <summary>
		/// Creates the popup if it has not been created yet.
		/// </summary>
		private void CreatePopup() {
			if (this.popup == null) {
				this.popup = new SmartTagPopup(this.intelliPrompt);
				this.popup.DropShadowEnabled = this.intelliPrompt.DropShadowEnabled;
			}
		}

		/// <summary>
		/// Occurs when the <see cref="SyntaxEditor"/> raises the registered update.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that raised the update.</param>
		private void OnPropertyChanged(SyntaxEditor syntaxEditor) {
			if (this.Visible)
				this.Hide();
		}

		/// <summary>
		/// Sets whether to enable the drop shadow effect for this smart tag.
		/// </summary>
		/// <param name="value">A Boolean value.</param>
		internal void SetDropShadow(bool value) {
			if (this.popup != null)
				this.popup.DropShadowEnabled = value;
		}

		
		#region IntelliPromptSmartTag Members

		/// <summary>
		/// Gets the active <see cref="SmartTag"/> or <b>null</b>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SmartTag ActiveSmartTag {
			get { return this.activeSmartTag; }
		}

		/// <summary>
		/// Adds a <see cref="SmartTag"/> to the list of tracked smart tags.
		/// </summary>
		/// <param name="smartTag">A <see cref="SmartTag"/>.  It cannot be <b>null</b>.</param>
		/// <param name="textRange">A <see cref="TextRange"/>.</param>
		/// <exception cref="ArgumentNullException">The <i>textRange</i> is <b>null</b>.</exception>
		public void Add(SmartTag smartTag, TextRange textRange) {
			this.Add(smartTag, textRange, new SmartTagSpanIndicator(smartTag));
		}

		/// <summary>
		/// Adds a <see cref="SmartTag"/> to the list of tracked smart tags.
		/// </summary>
		/// <param name="smartTag">A <see cref="SmartTag"/>.  It cannot be <b>null</b>.</param>
		/// <param name="textRange">A <see cref="TextRange"/>.</param>
		/// <param name="indicator">A <see cref="SmartTagSpanIndicator"/> that objects used to indicate a span in a document.  It cannot be <b>null</b>.</param>
		/// <exception cref="ArgumentNullException">The <i>textRange</i> is <b>null</b>.</exception>
		public void Add(SmartTag smartTag, TextRange textRange, SmartTagSpanIndicator indicator) {
			// Normalize the text range
			textRange.Normalize();
			lock (this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {

				// Attempt to use the existing layer
				SpanIndicatorLayer layer = this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers[SpanIndicatorLayerID];
				if (layer == null) {
					layer = new SpanIndicatorLayer(SpanIndicatorLayerID, 800);
					this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.Add(layer);
				}
				else {

					// Clear if only supporting a single smart tag
					if (!this.multipleSmartTagsEnabled) {
						layer.Clear();
					}
					else {

						// Remove intersecting indicators
						int intersectIndex = layer.BinarySearch(textRange.StartOffset);
						if (intersectIndex < 0) intersectIndex = ~intersectIndex;
						while (intersectIndex < layer.Count) {
							TextRange layerRange = layer[intersectIndex].TextRange;

							// Stop once layer range starts after this range
							if (layerRange.StartOffset >= textRange.EndOffset) {
								break;
							}

							// If the layer range overlaps this text range, remove it
							else if (layerRange.OverlapsWith(textRange)) {
								layer.RemoveAt(intersectIndex);
							}
							else {
								intersectIndex++;
							}
						}
					}
				}

				// Add the span
				layer.Add(indicator, textRange);

			}
		}
		
		/// <summary>
		/// Gets or sets the timeout, in milliseconds, before a visible smart tag popup auto-hides if the mouse is not over it.
		/// </summary>
		[DefaultValue(5000), Category("Behavior"), Description("The timeout, in milliseconds, before a visible smart tag popup auto-hides if the mouse is not over it.")]
		public int AutoHideTimeout {
			get { return this.timeout; }
			set { if ((value < 0) || (value > 60000)) throw new ArgumentOutOfRangeException("AutoHideTimeout"); this.timeout = value; }
		}

		/// <summary>
		/// Gets the bounds of the active <see cref="SmartTag"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Rectangle Bounds {
			get { return (this.popup != null) ? this.popup.Bounds : System.Drawing.Rectangle.Empty; }
		}

		/// <summary>
		/// Clears the <see cref="SmartTag"/> collection.
		/// </summary>
		public void Clear() {
			lock (this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {

				// Remove the indicator layer
				SpanIndicatorLayer layer = this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers[SpanIndicatorLayerID];
				if (layer != null)
					this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.Remove(layer);

			}
		}

		/// <summary>
		/// Gets or sets whether to clear any tracked smart tags from the document when a document modification occurs.
		/// </summary>
		[DefaultValue(false), Category("Behavior"), Description("Whether to clear any tracked smart tags from the document when a document modification occurs.")]
		public bool ClearOnDocumentModification {
			get { return this.clearOnDocumentModification; }
			set { this.clearOnDocumentModification = value; }
		}

		/// <summary>
		/// Gets the number of tracked smart tags in the document.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Count {
			get {
				lock (this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {
					SpanIndicatorLayer layer = this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers[SpanIndicatorLayerID];
					return (layer != null) ? layer.Count : 0;
				}
			}
		}

		/// <summary>
		/// Gets the bounds of the smart tag in desktop coordinates.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Rectangle DesktopBounds {
			get { return (this.popup != null) ? this.popup.DesktopBounds : System.Drawing.Rectangle.Empty; }
		}

		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before the <see cref="IntelliPromptSmartTag"/> is 
		/// reclaimed by garbage collection.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (this.intelliPrompt != null)
					this.intelliPrompt.SyntaxEditor.SetUpdateCallback(5, null);
				this.Hide();
				if (this.popup != null) {
					((IDisposable)this.popup).Dispose();
					this.popup = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Hides the <see cref="SmartTag"/> popup if it is visible.
		/// </summary>
		public void Hide() {
			this.intelliPrompt.SyntaxEditor.CancelUpdate(5);
			this.intelliPrompt.SyntaxEditor.UntrackFormActivation(this);
			if (this.popup != null)
				if (this.popup.Visible)
					this.popup.HidePopup();
			this.activeSmartTag = null;
		}

		/// <summary>
		/// Gets or sets whether to allow multiple smart tags to be tracked in a document.
		/// </summary>
		[DefaultValue(true), Category("Behavior"), Description("Whether to allow multiple smart tags to be tracked in a document.")]
		public bool MultipleSmartTagsEnabled {
			get { return this.multipleSmartTagsEnabled; }
			set {
				if (this.multipleSmartTagsEnabled != value) {
					this.multipleSmartTagsEnabled = value;
					if (!value) {
						while (this.Count > 1) {
							this.Clear();
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes an existing <see cref="SmartTag"/> from the list of tracked smart tags.
		/// </summary>
		/// <param name="smartTag">The <see cref="SmartTag"/> to remove.  It cannot be <b>null</b>.</param>
		public void Remove(SmartTag smartTag) {
			lock (this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {

				// Remove the last matching tag
				SpanIndicatorLayer layer = this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers[SpanIndicatorLayerID];
				if (layer != null) {
					for (int i = layer.Count - 1; i >= 0; i--) {
						SmartTagSpanIndicator tagIndicator = layer[i] as SmartTagSpanIndicator;
						if ((tagIndicator != null) && (tagIndicator.SmartTag == smartTag)) {
							layer.RemoveAt(i);
							break;
						}
					}

					// Remove layer if no more items
					if (layer.Count == 0)
						this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.Remove(layer);

				}

			}
		}

		/// <summary>
		/// Shows the <see cref="SmartTag"/> popup if it is not already showing.
		/// </summary>
		/// <param name="offset">The offset in the document to attach the smart tag to.</param>
		/// <param name="smartTag">A <see cref="SmartTag"/> to show.</param>
		public void Show(int offset, SmartTag smartTag) {
			// Hide any active smart tags
			this.Hide();

			// Cache values
			this.CreatePopup();
			this.activeSmartTag = smartTag;

			// Update the popup size
			this.popup.UpdateSize();

			// Determine the bounds of the text to anchor against
			offset = Math.Max(0, Math.Min(this.intelliPrompt.SyntaxEditor.Document.Length - 1, offset));
			System.Drawing.Rectangle bounds = this.intelliPrompt.SyntaxEditor.SelectedView.GetCharacterBounds(offset);

			// Show the popup, leaving the focus with the editor
			bool wasFocused = this.intelliPrompt.SyntaxEditor.Focused;
			this.popup.Location = this.intelliPrompt.SyntaxEditor.PointToScreen(new System.Drawing.Point(bounds.Right - this.popup.Width, bounds.Bottom - 3));
			this.popup.ShowPopup(this.intelliPrompt.SyntaxEditor, false);
			if (wasFocused)
				this.intelliPrompt.SyntaxEditor.Focus();

			this.intelliPrompt.SyntaxEditor.TrackFormActivation(this);
			if (this.timeout > 0)
				this.intelliPrompt.SyntaxEditor.ScheduleUpdate(5, this.timeout);
		}

		/// <summary>
		/// Gets or sets an optional object that contains data to associate with this object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public object Tag {
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// Gets whether the <see cref="SmartTag"/> popup is visible.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Visible {
			get { return (this.popup != null) ? this.popup.Visible : false; }
		}
		#endregion
	}
}
