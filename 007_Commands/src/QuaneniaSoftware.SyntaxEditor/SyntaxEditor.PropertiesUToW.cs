using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>Displays a T:Document and enables end-users to edit it.</summary>
	public partial class SyntaxEditor : UIControl, QuaneniaSoftware.WinUICore.Commands.ICommandTarget {

		/// <summary>
		/// Represents a method that takes a T:TextRange.
		/// </summary>
		/// <param name="textRange">The T:TextRange.</param>
		private delegate void TextRangeAction(TextRange textRange);

		/// <summary>
		/// Represents a method that takes a T:ChangeInfo value.
		/// </summary>
		/// <param name="changes">The T:ChangeInfo value.</param>
		private delegate void RefreshFlagsAction(ChangeInfo changes);

		/// <summary>
		/// Represents a method that takes event data.
		/// </summary>
		/// <param name="e">An T:EventArgs containing event data.</param>
		private delegate void EventArgsAction(EventArgs e);

		/// <summary>
		/// Represents a method that acts on a control.
		/// </summary>
		/// <param name="editor">The control the method acts on.</param>
		internal delegate void SyntaxEditorAction(SyntaxEditor editor);

		/// <summary>
		/// Holds a set of T:TimestampedEntry items and a timer.
		/// </summary>
		internal class SplitterHelper {

			internal const int Idle = 0;

			internal const int Starting = 1;

			internal const int Running = 2;

			internal const int Pausing = 3;

			internal const int Stopping = 4;

			internal const int Stopped = 5;

			internal SyntaxEditor.TimestampedEntry[] entries;
			internal int activeIndex;
			internal System.Windows.Forms.Timer repaintTimer;
		}

		/// <summary>
		/// Represents an entry in T:SplitterHelper.
		/// </summary>
		internal class TimestampedEntry {
			internal SyntaxEditor.SyntaxEditorAction handler;
			internal short startColumn;
			internal short endColumn;
			internal System.DateTime timestamp;
		}

		/// <summary>
		/// Gets or sets whether to show the user margin.
		/// </summary>
		/// <value>
		/// <strong>True</strong> to show the user margin; otherwise, <strong>false</strong>.
		/// </value>
		[Category("Appearance")]
		[Description("Whether to show the user margin.")]
		[DefaultValue(false)]
		public bool UserMarginVisible {
			get {
				return this.hasPendingUpdate;
			}
			set {
				if (this.hasPendingUpdate != value) {
					this.hasPendingUpdate = value;
					this.ApplyUpdateFlags(ChangeInfo.Margins);
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of the user margin.
		/// </summary>
		/// <value>
		/// An <see cref="T:System.Int32" /> specifying the user margin width.
		/// The default value is 75.
		/// </value>
		[DefaultValue(75)]
		[Category("Appearance")]
		[Description("The width of the user margin.")]
		public int UserMarginWidth {
			get {
				return this.cachedWidth;
			}
			set {
				if (this.cachedWidth != value) {
					this.cachedWidth = value;
					this.ApplyUpdateFlags(ChangeInfo.Margins);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether a variable width font is being used to display visible document lines.
		/// </summary>
		/// <value>
		/// <strong>True</strong> if a variable width font is being used; otherwise, <strong>false</strong>.
		/// </value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool VariableWidthFont {
			get {
				return this.isCaretVisible;
			}
		}

		/// <summary>
		/// Gets or sets the default text to display as a vertical scrollbar hint.
		/// </summary>
		/// <value>
		/// The default text to display as a vertical scrollbar hint.
		/// The default value is "Line <b>{0}</b> of <b>{1}</b>".
		/// </value>
		[Category("Behavior")]
		[Description("The default text to display as a vertical scrollbar hint.")]
		[DefaultValue("Line <b>{0}</b> of <b>{1}</b>")]
		public string VerticalScrollBarHintDefaultText {
			get {
				return this.PropertyKeys;
			}
			set {
				this.PropertyKeys = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to display a popup scrollbar hint when scrolling the vertical scrollbar.
		/// </summary>
		/// <value>
		/// <strong>True</strong> if the vertical popup scrollbar hint is displayed; otherwise, <strong>false</strong>.
		/// The default value is <strong>false</strong>.
		/// </value>
		[Category("Behavior")]
		[Description("Whether to display a popup scrollbar hint when scrolling the vertical scrollbar.")]
		[DefaultValue(false)]
		public bool VerticalScrollBarHintEnabled {
			get {
				return this.isTextModified;
			}
			set {
				this.isTextModified = value;
			}
		}

		/// <summary>
		/// Gets or sets the vertical split position.
		/// </summary>
		/// <value>
		/// The vertical split position.
		/// The default value is 0.
		/// </value>
		[Category("Appearance")]
		[Description("The vertical split position.")]
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.All)]
		public int VerticalSplitPosition {
			get {
				return this.leftPaneWidth;
			}
			set {
				bool dualMode = false;
				bool splitModeExpanded = false;
				bool splitModeCollapsed = false;

				if (value < 0)
					value = 0;
				if (this.leftPaneWidth == value)
					return;
				if (!this.HasViews)
					return;

				if (value == 0) {
					// Split mode - collapse
					splitModeCollapsed = true;
					if (this.Views.Count == 2)
						this.RemoveView(DefaultEditorSettings.Vertical2);
					else {
						this.RemoveView(DefaultEditorSettings.Secondary);
						this.RemoveView(DefaultEditorSettings.Vertical2);
					}

					this.leftPaneWidth = value;
				}
				else {
					// A vertical split is not allowed with word wrap or with these split types
					if (this.wordWrap != WordWrapType.None)
						throw new ApplicationException();
					if ((this.splitType == SyntaxEditorSplitType.None) || (this.splitType == SyntaxEditorSplitType.DualHorizontal))
						throw new ApplicationException();

					if (this.leftPaneWidth == 0) {
						// Split mode - expand
						splitModeExpanded = true;
						if (this.Views.Count == 1)
							this.AddView(DefaultEditorSettings.Vertical2);
						else {
							this.AddView(DefaultEditorSettings.Vertical2);
							this.AddView(DefaultEditorSettings.Secondary);
						}
					}
					else {
						// Dual mode
						dualMode = true;
					}

					// Assign new split position
					this.leftPaneWidth = value;
					if (this.leftPaneWidth > this.ClientRectangle.Width - this.firstVisibleLine)
						this.leftPaneWidth = Math.Max(0, this.ClientRectangle.Width - this.firstVisibleLine);
				}

				int clientWidth = this.ClientRectangle.Width;
				this.splitRatio = (float)this.leftPaneWidth / (clientWidth == 0 ? 1 : clientWidth);

				if (this.wordWrap == WordWrapType.None)
					this.ApplyUpdateFlags(ChangeInfo.Layout | ChangeInfo.Content);
				else
					this.ApplyUpdateFlags(ChangeInfo.Margins);

				if (splitModeExpanded) {
					// Synchronize the new views with the existing scroll position
					if ((this.bottomView != null) && (this.bottomView.FirstVisibleDisplayLineIndex != 0)) {
						switch (this.Views.Count) {
							case 4:
								this.GetViewByKind(DefaultEditorSettings.Vertical2).FirstVisibleDisplayLineIndex = this.bottomView.FirstVisibleDisplayLineIndex;
								this.GetViewByKind(DefaultEditorSettings.Secondary).FirstVisibleDisplayLineIndex = this.bottomView.FirstVisibleDisplayLineIndex;
								break;
							case 2:
								this.GetViewByKind(DefaultEditorSettings.Vertical2).FirstVisibleDisplayLineIndex = this.bottomView.FirstVisibleDisplayLineIndex;
								break;
						}
					}
					this.OnViewSplitAdded(new SyntaxEditorSplitEventArgs(Orientation.Vertical));
				}
				else if (dualMode)
					this.OnViewSplitMoved(new SyntaxEditorSplitEventArgs(Orientation.Vertical));
				else if (splitModeCollapsed)
					this.OnViewSplitRemoved(new SyntaxEditorSplitEventArgs(Orientation.Vertical));
			}
		}

		/// <summary>
		/// Gets an T:EditorViewCollection containing all views.
		/// </summary>
		/// <value>A T:EditorViewCollection containing the T:EditorViews.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public EditorViewCollection Views {
			get {
				return (EditorViewCollection)((ILogicalTreeNode)this).Children;
			}
		}

		/// <summary>
		/// Resets the split views of the T:SyntaxEditor.
		/// </summary>
		public void ResetViews() {
			if (this.HasViews) {
				if (this.HasScrollBar(DefaultEditorSettings.Horizontal2))
					this.RemoveView(DefaultEditorSettings.Horizontal2);

				if (this.HasScrollBar(DefaultEditorSettings.Vertical2))
					this.RemoveView(DefaultEditorSettings.Vertical2);

				if (this.HasScrollBar(DefaultEditorSettings.Secondary))
					this.RemoveView(DefaultEditorSettings.Secondary);
			}
			else
				this.AddView(DefaultEditorSettings.Primary);

			this.ApplyUpdateFlags(ChangeInfo.Margins);
		}

		/// <summary>
		/// Gets or sets whether virtual space at the end of a T:Document is enabled.
		/// </summary>
		/// <value>
		/// <strong>True</strong> if virtual space at the end of a T:Document is enabled; otherwise, <strong>false</strong>.
		/// The default value is <see langword="false" />.
		/// </value>
		[Category("Appearance")]
		[Description("Whether virtual space at the end of a Document is enabled.")]
		[DefaultValue(false)]
		public bool VirtualSpaceAtDocumentEndEnabled {
			get {
				return isAutoReplaceEnabled;
			}
			set {
				if (isAutoReplaceEnabled == value)
					return;
				isAutoReplaceEnabled = value;
				if (isAutoReplaceEnabled == false) {
					foreach (EditorView view in this.Views) {
						// Update start selection offset, if needed
						if ((view.IsEditPositionVirtual(view.Selection.EndEditPosition, false)) || (view.IsEditPositionVirtual(view.Selection.StartEditPosition, false)))
							view.Selection.StartOffset = view.Selection.EndOffset;
					}
				}
				this.ApplyUpdateFlags(ChangeInfo.Margins);
			}
		}

		/// <summary>
		/// Gets or sets whether virtual space at the end of lines is enabled.
		/// </summary>
		/// <value>
		/// <strong>True</strong> if virtual space at the end of lines is enabled; otherwise, <strong>false</strong>.
		/// The default value is <see langword="false" />.
		/// </value>
		[Category("Appearance")]
		[Description("Whether virtual space at the end of lines is enabled.")]
		[DefaultValue(false)]
		public bool VirtualSpaceAtLineEndEnabled {
			get {
				return isSnippetActive;
			}
			set {
				if (this.isSnippetActive == value)
					return;
				this.isSnippetActive = value;
				if (this.wordWrap != WordWrapType.None)
					this.WordWrap = WordWrapType.None;
				if (this.isSnippetActive == false) {
					foreach (EditorView view in this.Views) {
						// Update start selection offset, if needed
						if ((view.IsEditPositionVirtual(view.Selection.EndEditPosition, false)) || (view.IsEditPositionVirtual(view.Selection.StartEditPosition, false)))
							view.Selection.StartOffset = view.Selection.EndOffset;
					}
				}
				this.ApplyUpdateFlags(ChangeInfo.Margins);
			}
		}

		/// <summary>
		/// Gets or sets the character to use when drawing a hard end-of-line character in place of line feeds.
		/// </summary>
		/// <value>
		/// The character to use when drawing a hard end-of-line character in place of line feeds.
		/// The default value is '¶'.
		/// </value>
		[Category("Appearance")]
		[Description("The character to use when drawing a hard end-of-line character in place of line feeds.")]
		[DefaultValue('¶')]
		public char WhitespaceHardLineEndCharacter {
			get{ return lastTypedChar; }
			set {
				if (lastTypedChar == value)
					return;

				lastTypedChar = value;
				this.ApplyRendererChanges();
			}
		}

		/// <summary>
		/// Gets or sets whether to show an end-of-line character in place of line feeds.
		/// </summary>
		/// <value>
		/// <strong>True</strong> to show an end-of-line character; otherwise, <strong>false</strong>.
		/// </value>
		[Category("Appearance")]
		[Description("Whether to show an end-of-line character in place of line feeds.")]
		[DefaultValue(false)]
		public bool WhitespaceLineEndsVisible {
			get {
				return isKeyRepeating;
			}
			set {
				if (isKeyRepeating == value)
					return;

				isKeyRepeating = value;
				this.ApplyUpdateFlags(ChangeInfo.Content);
			}
		}

		/// <summary>
		/// Gets or sets the character to use when drawing a soft end-of-line character in place of line feeds.
		/// </summary>
		/// <value>
		/// The character to use when drawing a soft end-of-line character in place of line feeds.
		/// The default value is '¶'.
		/// </value>
		[Category("Appearance")]
		[Description("The character to use when drawing a soft end-of-line character in place of line feeds.")]
		[DefaultValue('¶')]
		public char WhitespaceSoftLineEndCharacter {
			get{ return lastCompositionChar; }
			set {
				if (lastCompositionChar == value)
					return;

				lastCompositionChar = value;
				this.ApplyRendererChanges();
			}
		}

		/// <summary>
		/// Gets or sets whether to display a space glyph in place of spaces.
		/// </summary>
		/// <value>
		/// <strong>True</strong> to display a space glyph; otherwise, <strong>false</strong>.
		/// </value>
		[Category("Appearance")]
		[Description("Whether to display a space glyph in place of spaces.")]
		[DefaultValue(false)]
		public bool WhitespaceSpacesVisible {
			get {
				return isComposing;
			}
			set {
				if (isComposing == value)
					return;

				isComposing = value;
				this.ApplyUpdateFlags(ChangeInfo.Content);
			}
		}

		/// <summary>
		/// Gets or sets whether to display a tab glyph in place of tabs.
		/// </summary>
		/// <value>
		/// <strong>True</strong> to display a tab glyph; otherwise, <strong>false</strong>.
		/// </value>
		[Category("Appearance")]
		[Description("Whether to display a tab glyph in place of tabs.")]
		[DefaultValue(false)]
		public bool WhitespaceTabsVisible {
			get {
				return isTooltipVisible;
			}
			set {
				if (isTooltipVisible == value)
					return;

				isTooltipVisible = value;
				this.ApplyUpdateFlags(ChangeInfo.Content);
			}
		}

		/// <summary>See the <see cref="M:Control.WndProc"/> documentation.</summary>
		protected override void WndProc(ref Message m) {
			base.WndProc(ref m);

			// WM_CONTEXTMENU
			if (m.Msg == 0x007B) {
				// Leave the message to any visible child control under the mouse
				Point mousePosition = this.PointToClient(Control.MousePosition);
				foreach (Control ctl in this.Controls) {
					if (ctl.Bounds.Contains(mousePosition) && ctl.Visible) {
						return;
					}
				}
				this.ShowContextMenu(m.LParam.ToInt32() != -1);
			}
		}

		/// <summary>
		/// Gets or sets the type of word wrapping to perform.
		/// </summary>
		/// <value>
		/// A T:WordWrapType describing the type of word wrapping to perform.
		/// The default value is T:WordWrapType.None.
		/// </value>
		[Category("Appearance")]
		[Description("The type of word wrapping to perform.")]
		[DefaultValue(WordWrapType.None)]
		public WordWrapType WordWrap {
			get{ return wordWrap; }
			set {
				if (wordWrap == value)
					return;

				if (value != WordWrapType.None) {
					this.isSnippetActive = false;
					if (this.VerticalSplitPosition > 0)
						this.VerticalSplitPosition = 0; // Remove vertical split
				}

				wordWrap = value;
				this.ReplaceSelectedRanges(false, false);
				this.OnWordWrapChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the index of the column at which word wrapping should be performed.  A value of -1 indicates to wrap at the right side of the control.
		/// </summary>
		/// <value>The index of the column at which word wrapping should be performed.  A value of -1 indicates to wrap at the right side of the control, and is the default value.</value>
		[Category("Appearance")]
		[Description("The index of the column at which word wrapping should be performed.  A value of -1 indicates to wrap at the right side of the control.")]
		[DefaultValue(-1)]
		public int WordWrapColumnIndex {
			get {
				return wordWrapColumnIndex;
			}
			set {
				if (wordWrapColumnIndex == value)
					return;

				wordWrapColumnIndex = value;
				this.ReplaceSelectedRanges(false, false);
			}
		}


		/// <summary>
		/// Gets or sets whether to draw a word wrap glyph along the right side of lines with soft line breaks.
		/// </summary>
		/// <value>
		/// <strong>True</strong> to draw a word wrap glyph; otherwise, <strong>false</strong>.
		/// </value>
		[Category("Appearance")]
		[Description("Whether to draw a word wrap glyph along the right side of lines with soft line breaks.")]
		[DefaultValue(false)]
		public bool WordWrapGlyphVisible {
			get {
				return isIndentGuideVisible;
			}
			set {
				if (isIndentGuideVisible == value)
					return;

				isIndentGuideVisible = value;
				this.ApplyUpdateFlags(ChangeInfo.Content);
			}
		}
	}

}
