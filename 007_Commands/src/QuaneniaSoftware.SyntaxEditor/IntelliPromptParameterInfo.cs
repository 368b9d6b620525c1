using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Provides parameter information with completion functionality.
	/// </summary>
	[TypeConverter(typeof(QuaneniaSoftware.ComponentModel.ExpandableNullableObjectConverter))]
	public class IntelliPromptParameterInfo : QuaneniaSoftware.ComponentModel.DisposableObject, ISyntaxEditorListener
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptParameterInfo"/> class.
		/// </summary>
		/// <param name="intelliPrompt">The <see cref="IntelliPrompt"/> that created and owns this instance.</param>
		internal IntelliPromptParameterInfo(IntelliPrompt intelliPrompt)
		{
			this.intelliPrompt = intelliPrompt;
			// Info is created here and never replaced, so it is never null.
			this.texts = new StringCollection();
		}

		#region ISyntaxEditorListener Implementation

		/// <summary>
		/// Processes the specified mouse event.
		/// </summary>
		/// <param name="e">A <see cref="EditorViewMouseEventArgs"/> that contains event data.</param>
		/// <returns><c>true</c> if the event was handled; otherwise, <c>false</c>.</returns>
		bool ISyntaxEditorListener.OnViewMouseHover(EditorViewMouseEventArgs e)
		{
			return false;
		}

		/// <summary>
		/// Occurs when a key is pressed.
		/// </summary>
		/// <param name="e">A <see cref="KeyTypingEventArgs"/> that contains event data.</param>
		void ISyntaxEditorListener.OnContextKeyTyping(KeyTypingEventArgs e)
		{
			if (this.Visible)
			{
				if (e.KeyData == Keys.Escape)
					this.Hide();
				else if ((this.arrowKeySelectionEnabled) && (e.KeyData == Keys.Down))
				{
					// With one or no overloads the arrow key is left to the editor. Otherwise
					// cancelling it keeps the caret from moving while cycling overloads.
					if (this.texts.Count > 1)
					{
						this.SelectNext();
						e.Cancel = true;
					}
				}
				else if ((this.arrowKeySelectionEnabled) && (e.KeyData == Keys.Up))
				{
					if (this.texts.Count > 1)
					{
						this.SelectPrevious();
						e.Cancel = true;
					}
				}
			}
		}

		/// <summary>
		/// Processes the specified event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains event data.</param>
		void ISyntaxEditorListener.HandleLostFocus(EventArgs e)
		{
		}

		/// <summary>
		/// Processes the specified mouse event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains event data.</param>
		/// <returns><c>true</c> if the event was handled; otherwise, <c>false</c>.</returns>
		bool ISyntaxEditorListener.HandleMouseDown(MouseEventArgs e)
		{
			if (this.Visible)
			{
				// Hide when there is no valid range or the mouse is clicked outside a visible text area
				SyntaxEditorHitTestResult hitTestResult = this.intelliPrompt.SyntaxEditor.HitTest(new Point(e.X, e.Y));
				// A deleted range means the context can no longer be tracked, so any click hides.
				if ((this.validTextRange.IsDeleted) || (hitTestResult.Target != SyntaxEditorHitTestTarget.TextArea))
					this.Hide();
			}

			// The click is never consumed, so the editor still handles it.
			return false;
		}

		/// <summary>
		/// Processes the specified mouse event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains event data.</param>
		/// <returns><c>true</c> if the event was handled; otherwise, <c>false</c>.</returns>
		bool ISyntaxEditorListener.HandleMouseWheel(MouseEventArgs e)
		{
			return false;
		}

		/// <summary>
		/// Processes the specified event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains event data.</param>
		void ISyntaxEditorListener.OnSelectedViewChanged(EventArgs e)
		{
			if (this.Visible)
				this.Hide();
		}

		/// <summary>
		/// Processes the specified selection event.
		/// </summary>
		/// <param name="e">A <see cref="SelectionEventArgs"/> that contains event data.</param>
		void ISyntaxEditorListener.OnSelectionChanged(SelectionEventArgs e)
		{
			if (!this.validTextRange.IsDeleted)
			{
				// Selection changes in a view without focus neither hide nor update.
				if (!e.Selection.View.HasFocus) return;
				// Leaving the range with the caret closes the info. Inside the range the parameter
				// index follows the caret.
				if (!this.validTextRange.Contains(e.Selection.EndOffset))
				{
					this.Hide();
					return;
				}

				this.UpdateParameterIndex();
			}
		}

		/// <summary>
		/// Processes the specified document modification event.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains event data.</param>
		void ISyntaxEditorListener.OnDocumentTextChanging(DocumentModificationEventArgs e)
		{
			if (!this.validTextRange.IsDeleted)
			{
				// An edit before the range start moves the call out of the tracked context, so the
				// info is hidden instead of adjusted.
				if (e.Modification.StartOffset < this.validTextRange.StartOffset)
					this.Hide();
				else if (this.validTextRange.ProcessDocumentModification(e.Modification, true, true, true))
				{
					// The range keeps following edits even while hidden. It only forces a hide
					// when the edit removes it.
					if ((this.validTextRange.IsDeleted) && (this.Visible))
						this.Hide();
				}
			}
		}

		/// <summary>
		/// Processes the specified event.
		/// </summary>
		void ISyntaxEditorListener.Deactivate()
		{
			if (this.Visible)
				this.Hide();
		}

		/// <summary>
		/// Gets a value indicating whether this processor blocks inferior processing of events.
		/// </summary>
		/// <value><c>true</c> if this processor blocks inferior processing of events; otherwise, <c>false</c>.</value>
		bool ISyntaxEditorListener.IsFormDeactivationMonitored()
		{
			// Form deactivation is watched only when HideOnParentFormDeactivate is set. Deactivate
			// then hides the info.
			return this.hideOnParentFormDeactivate;
		}

		/// <summary>
		/// Gets whether the parameter info is shown.
		/// </summary>
		/// <returns><c>true</c> if the parameter info is shown; otherwise, <c>false</c>.</returns>
		bool ISyntaxEditorListener.IsActive()
		{
			return this.Visible;
		}
		#endregion

		private void CreatePopup()
		{
			if (this.popup == null)
			{
				// The drop shadow setting is copied at creation. Later changes arrive through
				// SetDropShadow.
				this.popup = new QuickInfoPopup(this.intelliPrompt);
				this.popup.DropShadowEnabled = this.intelliPrompt.DropShadowEnabled;
			}
		}

		/// <summary>
		/// Sets whether drop shadows are enabled.
		/// </summary>
		/// <param name="enabled">If <c>true</c>, drop shadows are enabled; otherwise, <c>false</c>.</param>
		internal void SetDropShadow(bool enabled)
		{
			// Without a popup there is nothing to update, because CreatePopup reads the current
			// setting when it runs.
			if (this.popup != null)
				this.popup.DropShadowEnabled = enabled;
		}

		/// <summary>
		/// Gets or sets whether keyboard arrow key selection is enabled while parameter info is visible.
		/// </summary>
		/// <value>
		/// <c>true</c> to enable keyboard arrow key selection; otherwise, <c>false</c>.
		/// </value>
		[Description("Whether arrow key selection is enabled.")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool ArrowKeySelectionEnabled
		{
			get { return this.arrowKeySelectionEnabled; }
			set { this.arrowKeySelectionEnabled = value; }
		}

		/// <summary>
		/// Gets the bounding rectangle of the parameter info.
		/// </summary>
		/// <value>The bounding <see cref="Rectangle"/> of the parameter info.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle Bounds
		{
			get
			{
				// Rectangle.Empty is returned until a popup has been created.
				if (this.popup != null)
					return this.popup.Bounds;
				return Rectangle.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the character that flags the close of the parameter info context.
		/// </summary>
		/// <value>The character that flags the close of the parameter info context.</value>
		[Description("The character that flags the close of the parameter info context.")]
		[Category("Behavior")]
		[DefaultValue(')')]
		public char CloseDelimiterCharacter
		{
			get { return this.closeDelimiterCharacter; }
			set { closeDelimiterCharacter = value; }
		}

		/// <summary>
		/// Gets or sets the context of the parameter info.
		/// </summary>
		/// <value>The context of the parameter info.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Context
		{
			get { return this.context; }
			set { this.context = value; }
		}

		/// <summary>
		/// Gets the desktop bounds of the parameter info.
		/// </summary>
		/// <value>The desktop bounds <see cref="Rectangle"/> of the parameter info.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle DesktopBounds
		{
			get
			{
				if (this.popup != null)
					return this.popup.DesktopBounds;
				return Rectangle.Empty;
			}
		}

		/// <summary>
		/// When overridden in a derived class, releases the unmanaged resources used by the <see cref="DisposableObject"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.popup != null)
				{
					this.popup.Dispose();
					// Clearing the reference makes Visible report false after disposal.
					this.popup = null;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets or sets the <see cref="Font"/> of the parameter info.
		/// </summary>
		/// <value>The <see cref="Font"/> of the parameter info.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Font Font
		{
			get
			{
				// Reading or setting the font creates the popup even if it has never been shown.
				CreatePopup();
				return this.popup.Font;
			}
			set
			{
				CreatePopup();
				this.popup.Font = value;
			}
		}

		/// <summary>
		/// Hides the <see cref="IntelliPromptParameterInfo"/>.
		/// </summary>
		public void Hide()
		{
			// Untracking runs on every call, even when nothing is shown.
			this.intelliPrompt.SyntaxEditor.UntrackFormActivation(this);

			if (this.popup != null)
			{
				// State is reset only when a visible popup is hidden. A Hide on a hidden popup
				// keeps Context and ValidTextRange.
				if (this.popup.Visible)
				{
					this.popup.HidePopup();

					this.context = null;
					this.parameterIndex = 0;
					this.validTextRange = TextRange.Deleted;
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to hide the parameter info when the parent form is deactivated.
		/// </summary>
		/// <value>
		/// <c>true</c> to hide the parameter info when the parent form is deactivated; otherwise, <c>false</c>.
		/// </value>
		[Description("Whether to hide the parameter info when the parent form is deactivated.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool HideOnParentFormDeactivate
		{
			get { return this.hideOnParentFormDeactivate; }
			set { this.hideOnParentFormDeactivate = value; }
		}

		/// <summary>
		/// Gets the collection of info strings for each parameter index.
		/// </summary>
		/// <value>The <see cref="StringCollection"/> of info strings for each parameter index.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public StringCollection Info
		{
			get { return this.texts; }
		}

		/// <summary>
		/// Measures and resizes the <see cref="Bounds"/> according to the currently selected info text.
		/// </summary>
		/// <param name="location">The Point to which to move the top-left corner of the <see cref="Bounds"/>.</param>
		/// <returns><c>true</c> if the child control was resized; otherwise, <c>false</c>.</returns>
		public bool MeasureAndResize(Point location)
		{
			const string c_showOrdinal = "Overload {0} of {1}: {2}";

			// Returns before creating the popup, so a show with no texts never creates a window.
			if (this.texts.Count == 0)
				return false;
			this.CreatePopup();
			this.selectedIndex = Math.Max(0, Math.Min(this.texts.Count - 1, this.selectedIndex));
			string displayText = this.texts[this.selectedIndex];

			// Add a numeric "n of N" notation if multiple overloads exist
			if (this.texts.Count > 1)
				displayText = string.Format(c_showOrdinal, this.selectedIndex + 1, this.texts.Count, displayText);

			// Text wider than the working area of the screen holding the location is limited to
			// that width.
			this.popup.SetMaxContentWidth(Screen.FromPoint(location).WorkingArea.Width);
			this.popup.SetText(displayText);
			this.popup.CalculateSize();
			this.popup.Invalidate();
			return true;
		}

		/// <summary>
		/// Gets or sets the character that separates parameters for automated ParameterIndex updating.
		/// </summary>
		/// <value>The character that separates parameters for automated ParameterIndex updating.</value>
		[Category("Behavior")]
		[Description("The character that separates parameters for automated ParameterIndex updating.")]
		[DefaultValue(',')]
		public char ParameterDelimiterCharacter
		{
			get { return this.parameterDelimiterCharacter; }
			set { this.parameterDelimiterCharacter = value; }
		}

		/// <summary>
		/// Gets or sets the current parameter index being displayed in the parameter info.
		/// </summary>
		/// <value>
		/// The current parameter index being displayed in the parameter info.  The valid range is between 0 and the count of params in the method signature.
		/// </value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int ParameterIndex
		{
			get { return this.parameterIndex; }
			set 
			{
				if (this.parameterIndex != value)
				{
					this.parameterIndex = value;
					// The event is raised only while shown. Changes made before Show stay silent.
					if (this.Visible)
					{
						// Fire this event in case the status area wants to update itself
						this.intelliPrompt.SyntaxEditor.RaiseParameterInfoIndexChanged(EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the index of the selected text in <see cref="Info"/>.
		/// </summary>
		/// <value>The index of the selected text in <see cref="Info"/>.  The valid range is between 0 and <see cref="Info"/>.Count.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int SelectedIndex
		{
			get { return this.selectedIndex; }
			set 
			{
				if (this.selectedIndex != value)
				{
					this.selectedIndex = value;

					if (this.Visible)
					{
						// Fire this event in case the status area wants to update itself
						this.intelliPrompt.SyntaxEditor.RaiseParameterInfoSelectedIndexChanged(EventArgs.Empty);
					}

					// The popup is re-measured at its current location whenever it exists, visible
					// or not.
					if (this.popup != null)
					{
						this.MeasureAndResize(this.popup.Location);
						this.popup.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Selects the next info text, if available.
		/// </summary>
		public void SelectNext()
		{
			// At the last text this wraps to the first.
			if (this.SelectedIndex < this.texts.Count - 1)
				this.SelectedIndex++;
			else
				this.SelectedIndex = 0;
		}

		/// <summary>
		/// Selects the previous info text, if available.
		/// </summary>
		public void SelectPrevious()
		{
			// At the first text this wraps to the last.
			if (this.SelectedIndex > 0)
				this.SelectedIndex--;
			else
				this.SelectedIndex = this.texts.Count - 1;
		}

		/// <summary>
		/// Shows a floating parameter info window near the specific offset where the left side is aligned to the offset's X position and the window is below the view character bounds.
		/// </summary>
		/// <param name="offset">The 0-based character offset within <see cref="Document.Text"/>.</param>
		public void Show(int offset)
		{
			// The offset is clamped to the last character. For an empty document Length - 1 is -1,
			// so the offset becomes 0.
			offset = Math.Max(0, Math.Min(this.intelliPrompt.SyntaxEditor.Document.Length - 1, offset));
			Rectangle bounds = this.intelliPrompt.SyntaxEditor.SelectedView.GetCharacterBounds(offset);
			// The bottom-left of the character places the window just below the text line.
			Point location = this.intelliPrompt.SyntaxEditor.PointToScreen(new Point(bounds.Left, bounds.Bottom));

			this.Show(location);
		}

		/// <summary>
		/// Shows a floating parameter info window at the specified location.
		/// </summary>
		/// <param name="location">The <see cref="Point"/> at which to show the window.</param>
		public void Show(Point location)
		{
			// If the popup is already visible, Hide resets Context, ParameterIndex and
			// ValidTextRange, so values set before this call are lost in that case.
			this.Hide();
			this.CreatePopup();
			// The focus state is read before the popup is shown so focus can be given back to the
			// editor afterwards.
			bool hasFocus = this.intelliPrompt.SyntaxEditor.Focused;

			// The field is clamped directly so that no selection event or resize is triggered.
			// With an empty Info the result is 0.
			this.selectedIndex = Math.Max(0, Math.Min(this.texts.Count - 1, this.selectedIndex));
			if (this.MeasureAndResize(location))
			{
				this.popup.Location = location;
				this.popup.ShowPopup(this.intelliPrompt.SyntaxEditor, false);

				if (hasFocus)
					this.intelliPrompt.SyntaxEditor.Focus();
			}
			else
				return;

			// This is reached only when the popup was actually shown. With an empty Info the early
			// return skips tracking.
			this.intelliPrompt.SyntaxEditor.TrackFormActivation(this);
		}

		/// <summary>
		/// Gets or sets user-defined data associated with the form data.
		/// </summary>
		/// <value>The user-defined data associated with the form data.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// Updates the parameter index as long as the caret is within <see cref="ValidTextRange"/>.
		/// </summary>
		/// <returns><c>true</c> if the parameter index was updated; otherwise, <c>false</c>.</returns>
		public bool UpdateParameterIndex()
		{
			if (this.validTextRange.IsDeleted)
				return false;
			// A zero delimiter character turns off automatic index tracking.
			if (this.parameterDelimiterCharacter == 0)
				return false;

			int parameterIndex = 0;
			// Only delimiters before the caret count, so the index is the parameter the caret sits
			// in. For example, with the range starting just after the "(" of "f(a, g(b, c), d" and
			// the caret at the end, the result is 2: the comma inside "g(...)" is skipped.
			int endOffset = Math.Min(this.intelliPrompt.SyntaxEditor.Caret.Offset, this.validTextRange.EndOffset);

			TextStream stream = this.intelliPrompt.SyntaxEditor.Document.GetTextStream(this.validTextRange.StartOffset);
			while (stream.Offset < endOffset)
			{
				if (stream.IsAtTokenStart)
				{
					int depth;
					switch (stream.Character)
					{
						case '(':
							// Skip over the nested parenthesis block
							depth = 0;
							while (stream.Offset < endOffset)
							{
								if (stream.Character == ')')
								{
									if (--depth == 0)
										break;
								}
								else if (stream.Character == '(')
									depth++;
								stream.ReadCharacter();
							}
							break;
						case '[':
							// Skip over the nested bracket block
							depth = 0;
							while (stream.Offset < endOffset)
							{
								if (stream.Character == ']')
								{
									if (--depth == 0)
										break;
								}
								else if (stream.Character == '[')
									depth++;
								stream.ReadCharacter();
							}
							break;
						case '{':
							// Skip over the nested brace block
							depth = 0;
							while (stream.Offset < endOffset)
							{
								if (stream.Character == '}')
								{
									if (--depth == 0)
										break;
								}
								else if (stream.Character == '{')
									depth++;
								stream.ReadCharacter();
							}
							break;
						default:
							// The close delimiter is only recognized at nesting level zero,
							// because closers of skipped blocks are consumed by the inner loops.
							// Returning here leaves ParameterIndex at its previous value.
							if (stream.Character == this.closeDelimiterCharacter)
							{
								// Close the info if we reach the end of the method invocation
								if (this.Visible)
									this.Hide();

								// Return
								return true;
							}
							if (stream.Character == this.parameterDelimiterCharacter)
								parameterIndex++;
							break;
					}
				}
				stream.ReadCharacter();
			}

			this.ParameterIndex = parameterIndex;

			return true;
		}

		/// <summary>
		/// Gets or sets the <see cref="TextRange"/> of which the specified <see cref="Document"/>
		/// must only contain (start-to-start and end-to-end).
		/// </summary>
		/// <value>
		/// The <see cref="TextRange"/> of which the specified <see cref="Document"/>
		/// must only contain (start-to-start and end-to-end).  If a <see cref="TextRange"/> is
		/// <see cref="TextRange.Deleted"/>, it indicates the parameter info will be automatically hidden
		/// on any document modification.
		/// </value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TextRange ValidTextRange
		{
			get { return this.validTextRange; }
			set { this.validTextRange = value; }
		}

		/// <summary>
		/// Gets whether the parameter info is visible.
		/// </summary>
		/// <value><c>true</c> if the parameter info is visible; otherwise, <c>false</c>.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Visible
		{
			get
			{
				if (this.popup != null)
					return this.popup.Visible;
				return false;
			}
		}

		// Fields
		private object context;
		private bool hideOnParentFormDeactivate = false;
		private StringCollection texts;
		private IntelliPrompt intelliPrompt;
		private int parameterIndex = 0;
		private QuickInfoPopup popup;
		private int selectedIndex = 0;
		private object tag;
		private bool arrowKeySelectionEnabled = true;
		private char closeDelimiterCharacter = ')';
		private char parameterDelimiterCharacter = ',';
		/// <summary>
		/// Deleted means no range is tracked until ValidTextRange is set. Document edits and
		/// selection changes are ignored until then.
		/// </summary>
		private TextRange validTextRange = TextRange.Deleted;
	}
}
