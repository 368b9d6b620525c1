using System;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Implements an IntelliPrompt QuickInfo object, which generically handles the display of QuickInfo elements.
	/// </summary>
	[TypeConverter(typeof(ExpandableNullableObjectConverter))]
	public class IntelliPromptQuickInfo : DisposableObject, ISyntaxEditorListener
	{

		private bool hideOnParentFormDeactivate = false;		// Whether to hide the quick info when the parent form is deactivated
		private bool hideOnMouseMove = true;					// Whether to hide the quick info immediately when the mouse moves outside the target context
		private string contextKey = null;						// The context key to which the QuickInfo window is supposed to apply
		private IntelliPrompt ownerIntelliPrompt;				// The IntelliPrompt which instantiated the class
		private Point lastMousePosition = Point.Empty;			// The position of the mouse when the Infotip was shown

		private int collapsedOutliningNodeMaximumCharacterCount = 300;	// The maximum number of characters that can appear in an auto-generated collapsed node tooltip
		private bool collapsedOutliningNodeSyntaxHighlightingEnabled = true;	// Whether to enable syntax highlighting for collapsed outlining node quick info
		private QuickInfoPopup complexPopup = null;				// The QuickInfo popup window
		private object tag = null;								// User definable object reference

		/// <summary>
		/// Initializes a new instance of the IntelliPromptQuickinfo class.
		/// </summary>
		internal IntelliPromptQuickInfo(IntelliPrompt ownerIntelliPrompt)
		{
			this.ownerIntelliPrompt = ownerIntelliPrompt;
		}

		bool ISyntaxEditorListener.OnViewMouseHover(EditorViewMouseEventArgs e)
		{
			// This method is ignored
			return false;
		}

		void ISyntaxEditorListener.OnContextKeyTyping(KeyTypingEventArgs e)
		{
			if (Visible)
				// Was the escape key pressed
				if ((e.KeyData & Keys.KeyCode) == Keys.Escape)
					// Close the window
					Hide();
		}

		void ISyntaxEditorListener.OnSelectedViewChanged(EventArgs e)
		{
			if (hideOnMouseMove)
			{
				// Keep the popup if it has the focus
				if ((complexPopup != null) && (complexPopup.ContainsFocus))
					return;

				// Keep the popup if the editor has the focus
				if (ownerIntelliPrompt.SyntaxEditor.ContainsFocus)
					return;

				// Hide
				if (this.Visible)
					Hide();
			}
		}

		bool ISyntaxEditorListener.HandleMouseDown(MouseEventArgs e)
		{
			// This method is ignored
			return false;
		}

		bool ISyntaxEditorListener.HandleMouseWheel(MouseEventArgs e)
		{
			// This method is ignored
			return false;
		}

		void ISyntaxEditorListener.HandleLostFocus(EventArgs e)
		{
			// Was the infotip already shown
			if (this.Visible)
				// Hide
				this.Hide();
		}

		void ISyntaxEditorListener.OnSelectionChanged(SelectionEventArgs e)
		{
			// Was the infotip already shown
			if (this.Visible)
				// Hide
				this.Hide();
		}

		void ISyntaxEditorListener.OnDocumentTextChanging(DocumentModificationEventArgs e)
		{
		}

		void ISyntaxEditorListener.Deactivate()
		{
			if (this.Visible)
				this.Hide();
		}

		bool ISyntaxEditorListener.IsActive()
		{
			return this.Visible;
		}

		bool ISyntaxEditorListener.IsFormDeactivationMonitored()
		{
			return this.hideOnParentFormDeactivate;
		}

		/// <summary>
		/// Occurs when the mouse leaves the quick info popup window.
		/// </summary>
		private void PopupLeave(object sender, EventArgs e)
		{
			if (!this.ownerIntelliPrompt.SyntaxEditor.RectangleToScreen(this.ownerIntelliPrompt.SyntaxEditor.ClientRectangle).Contains(Control.MousePosition))
				// Hide
				this.Hide();
		}

		/// <summary>
		/// Gets the QuickInfo context key.
		/// </summary>
		/// <value>
		/// The QuickInfo context key.
		/// </value>
		internal string ContextKey
		{
			get
			{
				return this.contextKey;
			}
			set
			{
				this.contextKey = value;
			}
		}
		
		/// <summary>
		/// Lazy initializes the popup window.
		/// </summary>
		private void CreatePopup()
		{
			if (this.complexPopup == null)
			{
				// Create popup
				this.complexPopup = new QuickInfoPopup(ownerIntelliPrompt);
				// Set drop shadow
				complexPopup.DropShadowEnabled = ownerIntelliPrompt.DropShadowEnabled;
				// Assign a MouseLeave event handler
				this.complexPopup.Controls[0].MouseLeave += new EventHandler(PopupLeave);
			}
		}
		
		internal string GetHitTestMarkup(SyntaxEditorHitTestResult hitTestResult)
		{
			return hitTestResult.Target.ToString() + " @ Line " + hitTestResult.DisplayLineIndex + " Token = " + (hitTestResult.Token == null ? String.Empty : hitTestResult.Token.Key + this.ownerIntelliPrompt.SyntaxEditor.Document.Tokens.GetTokenTextRange(hitTestResult.TokenIndex)) + (hitTestResult.Target == SyntaxEditorHitTestTarget.EditorViewButtonLink ? " Element = " + ((EditorViewButtonLink)hitTestResult.Element).Command.Name : "");
		}
		
		/// <summary>
		/// Builds the markup text that displays the specified range of collapsed outlining text.
		/// </summary>
		/// <param name="startIndex">The offset at which the text starts.</param>
		/// <param name="charCount">The number of characters to include.</param>
		/// <returns>The markup text.</returns>
		internal string BuildCollapsedOutliningText(int startIndex, int charCount)
		{
			// Create starting string with tab expansions
			string tabReplaceString = string.Empty;
			int tabLoop = 0;
			while (tabLoop < ownerIntelliPrompt.SyntaxEditor.Document.TabSize)
			{
				// Add space
				tabReplaceString += "&#160;";
				// Increment loop
				tabLoop++;
			}

			HighlightingStyle currentStyle = null;

			SyntaxLanguage syntaxLanguage = ownerIntelliPrompt.SyntaxEditor.Document.Language;
			bool hitMaximumCharacterCount = false;
			TextStream textStream = ownerIntelliPrompt.SyntaxEditor.Document.GetTextStream(startIndex);

			// Create string builder
			StringBuilder sb = new StringBuilder();

			// Loop through all tokens in the range
			int lineTabStops = ownerIntelliPrompt.SyntaxEditor.Document.Lines[ownerIntelliPrompt.SyntaxEditor.Document.Lines.IndexOf(startIndex)].TabStopLevel;
			int currentLineLength = -1;
			while ((!hitMaximumCharacterCount) && (charCount > 0) && (!textStream.IsAtDocumentEnd))
			{
				// Update current style?
				if ((collapsedOutliningNodeSyntaxHighlightingEnabled) && (!syntaxLanguage.ResolveHighlightingStyle(textStream.Token).Equals(currentStyle)))
				{
					// Close the previous style
					if (currentStyle != null)
						sb.Append("</FORMAT>");

					// Set new style
					currentStyle = syntaxLanguage.ResolveHighlightingStyle(textStream.Token);
					sb.Append(string.Format("<FORMAT COLOR=\"{0}\">", currentStyle.BuildStyleString(Color.Empty)));
				}

				// Grab characters from source string
				string sourceString = textStream.TokenText;
				charCount -= sourceString.Length;

				// Loop through all characters
				for (int thisChar = 0; thisChar < sourceString.Length; thisChar++)
				{
					switch (sourceString[thisChar])
					{
						case '\n' :
							// Add line break
							sb.Append("<BR RETAINLEADINGSPACE>");
							// Start counting the leading tabs of the new line
							currentLineLength = 0;
							break;
						case '\t' :
							// Skip leading tabs up to the tab stop level of the first line
							if ((currentLineLength != -1) && (currentLineLength < lineTabStops))
								currentLineLength++;
							else
							{
								// Expand tab
								sb.Append(tabReplaceString);
								// Reset current line length
								currentLineLength = -1;
							}
							break;
						// Replace &
						case '&' :
							sb.Append("&amp;");
							// Reset current line length
							currentLineLength = -1;
							break;
						// Replace >
						case '>' :
							sb.Append("&gt;");
							// Reset current line length
							currentLineLength = -1;
							break;
						// Replace <
						case '<' :
							sb.Append("&lt;");
							// Reset current line length
							currentLineLength = -1;
							break;
						default :
							// Add regular character
							sb.Append(sourceString[thisChar]);
							// Reset current line length
							currentLineLength = -1;
							break;
					}

					// Is the character count greater than the maximum
					if (textStream.Offset - startIndex >= this.collapsedOutliningNodeMaximumCharacterCount)
					{
						// Stop if much of the token remains
						if (sourceString.Length - thisChar > 15)
						{
							hitMaximumCharacterCount = true;
							break;
						}

						// Stop after the last character of the token
						if (thisChar == sourceString.Length - 1)
						{
							hitMaximumCharacterCount = (charCount > 0);
							break;
						}
					}
				}

				// Move next
				textStream.GoToNextToken();
			}

			// Close the last style
			if (currentStyle != null)
				sb.Append("</FORMAT>");

			// Indicate that text was cut off
			if (hitMaximumCharacterCount)
				sb.Append("...");

			return sb.ToString();
		}
		
		/// <summary>
		/// Hides the quick info if the popup does not contain the mouse.
		/// </summary>
		internal void HideIfMouseOutsidePopup()
		{
			if (this.complexPopup != null && !this.complexPopup.Bounds.Contains(Control.MousePosition))
				// Hide
				this.Hide();
		}

		/// <summary>
		/// Gets the last position of the mouse when the quick info was shown.
		/// </summary>
		/// <value>
		/// The <see cref="Point"/> of the last mouse position.
		/// </value>
		internal Point LastMousePosition
		{
			get
			{
				return this.lastMousePosition;
			}
		}
		
		/// <summary>
		/// Sets whether the popup window should display with a shadow.
		/// </summary>
		/// <param name="value">If <b>true</b>, the popup window will display with a shadow; otherwise, <b>false</b>.</param>
		internal void SetDropShadow(bool value)
		{
			if (this.complexPopup != null)
				this.complexPopup.DropShadowEnabled = value;
		}
		
		/// <summary>
		/// Gets a System.Drawing.Rectangle that specifies the size and location of the quick info popup, in screen coordinates.
		/// </summary>
		/// <value>
		/// The <see cref="Rectangle"/> that represents the bounds of the control, in screen coordinates.
		/// </value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle Bounds
		{
			get
			{
				if (this.complexPopup != null)
					return this.complexPopup.Bounds;
				else
					return Rectangle.Empty;
			}
		}
		
		/// <summary>
		/// Gets and sets the maximum number of characters that will appear in a collapsed outlining node tooltip.
		/// </summary>
		/// <value>
		/// The number of characters that will appear in a collapsed node tooltip.  The default is 300.
		/// </value>
		[
		Category("Appearance"),
		Description("The maximum number of characters that can appear in an auto-generated collapsed node tooltip."),
		DefaultValue(300)
		]
		public int CollapsedOutliningNodeMaximumCharacterCount
		{
			get
			{
				return collapsedOutliningNodeMaximumCharacterCount;
			}
			set
			{
				collapsedOutliningNodeMaximumCharacterCount = value;
			}
		}

		/// <summary>
		/// Gets and sets whether to enable syntax highlighting for collapsed outlining node quick info.
		/// </summary>
		/// <value>
		/// <b>true</b> to enable syntax highlighting for collapsed outlining node quick info; <b>false</b> to disable syntax highlighting for collapsed outlining node quick info.  The default is <b>true</b>.
		/// </value>
		[
		Category("Behavior"),
		Description("Whether to enable syntax highlighting for collapsed outlining node quick info."),
		DefaultValue(true)
		]
		public bool CollapsedOutliningNodeSyntaxHighlightingEnabled
		{
			get
			{
				return collapsedOutliningNodeSyntaxHighlightingEnabled;
			}
			set
			{
				collapsedOutliningNodeSyntaxHighlightingEnabled = value;
			}
		}

		/// <summary>
		/// Disposes of the resources used by the object.
		/// </summary>
		/// <param name="disposing">true if disposing programmatically; otherwise false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (this.complexPopup != null)
				{
					// Remove MouseLeave event handler
					this.complexPopup.Controls[0].MouseLeave -= new EventHandler(PopupLeave);

					// Dispose
					this.complexPopup.Dispose();
					// Clear reference
					this.complexPopup = null;
				}
			// Call base method
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Gets or sets the <see cref="Font"/> used to display the quick info text.
		/// </summary>
		/// <value>The <see cref="Font"/> object that contains information about the text font, such as size and name.</value>
		/// <remarks>
		/// If this property is not specified, the <see cref="Control.Font"/> used for the popup window will be used.
		/// </remarks>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Font Font
		{
			get
			{
				// Lazy initialize if needed
				CreatePopup();
				
				// Return font
				return complexPopup.Font;
			}
			set
			{
				// Lazy initialize if needed
				CreatePopup();
				
				// Set font
				complexPopup.Font = value;
			}
		}
		
		/// <summary>
		/// Hides the QuickInfo window.
		/// </summary>
		public void Hide()
		{
			// Clear the context key
			this.contextKey = null;

			// Reset handler state
			ownerIntelliPrompt.SyntaxEditor.UntrackFormActivation(this);

			if (this.complexPopup != null && complexPopup.Visible)
				this.complexPopup.HidePopup();
		}
		
		/// <summary>
		/// Gets or sets whether to hide the quick info immediately when the mouse moves outside the target context.
		/// </summary>
		/// <value>
		/// <b>true</b> if the quick info should be hidden when the mouse moves outside of the target context; otherwise <b>false</b>.  The default is <b>true</b>.
		/// </value>
		[
		Category("Behavior"),
		Description("Whether to hide the quick info immediately when the mouse moves outside the target context."),
		DefaultValue(true)
		]
		public bool HideOnMouseMove
		{
			get
			{
				return hideOnMouseMove;
			}
			set
			{
				hideOnMouseMove = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to hide the quick info when the parent form is deactivated.
		/// </summary>
		/// <value>
		/// <b>true</b> if the quick info should be hidden when the parent form is deactivated; otherwise <b>false</b>.  The default is <b>false</b>.
		/// </value>
		[
		Category("Behavior"),
		Description("Whether to hide the quick info when the parent form is deactivated."),
		DefaultValue(false)
		]
		public bool HideOnParentFormDeactivate
		{
			get
			{
				return this.hideOnParentFormDeactivate;
			}
			set
			{
				this.hideOnParentFormDeactivate = value;
			}
		}

		/// <summary>
		/// Shows the quick info for the specified offset and text.
		/// </summary>
		/// <param name="offset">The offset to display the quick info at.</param>
		/// <param name="markupText">The markup text to display.</param>
		/// <remarks>This method assumes the auto complete markup syntax.</remarks>
		public void Show(int offset, string markupText)
		{
			// Get the bottom, left point of the character's bounds
			Rectangle bounds = this.ownerIntelliPrompt.SyntaxEditor.SelectedView.GetCharacterBounds(offset);

			// Show
			this.Show(new Point(bounds.Left, bounds.Bottom), markupText);
		}

		/// <summary>
		/// Shows the quick info for the specified location and text.
		/// </summary>
		/// <param name="location">The location to display the quick info.</param>
		/// <param name="markupText">The markup text to display.</param>
		/// <remarks>
		/// The text will be displayed with the upper-left corner of the text at the specified location.
		/// This method assumes the auto complete markup syntax.
		/// </remarks>
		public void Show(Point location, string markupText)
		{
			// Hide existing QuickInfo
			this.Hide();

			// Lazy initialize if needed
			this.CreatePopup();

			// Determine whether the document has the focus
			bool documentHadFocus = ownerIntelliPrompt.SyntaxEditor.Focused;

			// Cache mouse position
			this.lastMousePosition = Control.MousePosition;

			// Adjust position relative to screen
			location = ownerIntelliPrompt.SyntaxEditor.PointToScreen(location);

			// Set maximum width
			this.complexPopup.SetMaximumWidth(Screen.FromPoint(location).WorkingArea.Width);

			// Set the markup text
			complexPopup.SetMarkupText(markupText);

			// Arrange the controls
			complexPopup.ArrangeControls();

			// Set popup position
			complexPopup.Location = location;

			// Show popup
			complexPopup.ShowPopup(ownerIntelliPrompt.SyntaxEditor, false);

			// Refocus the document?
			if (documentHadFocus)
				ownerIntelliPrompt.SyntaxEditor.Focus();

			// Reset handler state
			ownerIntelliPrompt.SyntaxEditor.TrackFormActivation(this);
		}

		/// <summary>
		/// Gets or sets an <see cref="Object"/> that contains any arbitrary user-defined data.
		/// </summary>
		/// <value>An <see cref="Object"/> that contains data.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Tag
		{
			get
			{
				return this.tag;
			}
			set
			{
				this.tag = value;
			}
		}
		
		/// <summary>
		/// Gets whether the QuickInfo is visible.
		/// </summary>
		/// <value>Whether the QuickInfo is visible.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool Visible
		{
			get
			{
				if (this.complexPopup != null)
					return this.complexPopup.Visible;
				else
					return false;
			}
		}
		
	}
}
