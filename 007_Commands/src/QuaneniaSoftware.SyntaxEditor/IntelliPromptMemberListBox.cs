using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// The control used to display a list of members for the IntelliPrompt member list feature.
	/// </summary>
	public class IntelliPromptMemberListBox : ListBox
	{
		
		// Private variables
		private ImageList imageList = null;					// ImageList
		private bool updateSelectedIndexManually = false;	// Whether to update the SelectedIndex manually when nothing is selected
		private bool caseSensitiveMatch = true;				// Whether to match items using case sensitive comparisons
		private EventHandler eventHandlerScroll = null;		// EventHandler for the Scroll event

		/// <summary>
		/// Occurs when the list is scrolled via the mouse or keyboard.
		/// </summary>
		public event EventHandler Scroll
		{
			add
			{
				eventHandlerScroll += value;
			}
			remove
			{
				eventHandlerScroll -= value;
			}
		}

		/// <summary>
		/// Returns the ideal width of the list box based on its contents.
		/// </summary>
		internal int IdealWidth
		{
			get
			{
				int width = 0;
				// Create graphics
				Graphics g = this.CreateGraphics();
				foreach (IntelliPromptMemberListItem item in this.Items)
					width = Math.Max(width, item.GetDesiredWidth(g, this));
				// Dispose of fonts and graphics
				g.Dispose();
				width += this.ItemHeight + 8;
				return width;
			}
		}
		
		/// <summary>
		/// Initializes a new instance of IntelliPromptMemberListBox.
		/// </summary>
		public IntelliPromptMemberListBox()
		{
			// Set draw mode
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.Font = SystemInformation.MenuFont;
			this.ItemHeight = base.FontHeight + 2;
		}

		/// <summary>
		/// Scrolls down.
		/// </summary>
		internal void ScrollDown()
		{
			// Scroll down
			SetTopIndex(Math.Min(this.Items.Count - 1, this.TopIndex + 3));
		}
		
		/// <summary>
		/// Scrolls up.
		/// </summary>
		internal void ScrollUp()
		{
			// Scroll up
			SetTopIndex(Math.Max(0, this.TopIndex - 3));
		}
		
		/// <summary>
		/// Sets the selected index based on the specified search text.
		/// </summary>
		/// <param name="applySearchToPreText">Whether to apply the search against the text before the caret which will be auto-completed.</param>
		/// <param name="itemsVisible">The number of items that fit in the visible window of the list.</param>
		/// <param name="searchText">The text to search on.</param>
		internal void SelectMatchingItem(bool applySearchToPreText, int itemsVisible, string searchText)
		{
			// Store the current selection state
			int oldSelectedIndex = this.SelectedIndex;
			bool wasSelectionVirtual = this.IsSelectionVirtual;
			ObjectCollection itemCollection = this.Items;

			// Search the pre-text properties if specified
			if (applySearchToPreText)
			{
				//
				// Partial match
				//
				int index = -1;
				int testStringLength = searchText.Length;
				if (testStringLength > 0)
				{
					for (int indexTemp = 0; indexTemp < itemCollection.Count; indexTemp++)
					{
						// Define string to test for
						string testString = ((IntelliPromptMemberListItem)itemCollection[indexTemp]).AutoCompletePreText;
						if (testString == null)
							testString = ((IntelliPromptMemberListItem)itemCollection[indexTemp]).Text;

						// Can the text be found
						if (string.Compare(searchText, 0, testString, 0, testStringLength, true) == 0)
						{
							// Remember the first case insensitive match
							if (index == -1)
								index = indexTemp;
							// Stop if no case sensitive match is needed
							if (!this.caseSensitiveMatch)
								break;
							// Stop at a case sensitive match
							if (string.Compare(searchText, 0, testString, 0, testStringLength, false) == 0)
							{
								index = indexTemp;
								break;
							}
						}
						else if (index != -1)
							break;
					}
				}

				// Found?
				if (index != -1)
				{
					// Attempt to put the item in the middle of the selection
					SetTopIndex(Math.Max(0, index - Math.Min(Items.Count, itemsVisible) / 2));
					// Select the item
					this.SelectedIndex = index;
					// Redraw items if the selection changed
					if ((index != oldSelectedIndex) || (wasSelectionVirtual))
						this.Invalidate();
					// Exit the sub routine
					return;
				}

				//
				// Recursive partial match
				//
				while (searchText.Length > 0)
				{
					// Remove last letter
					searchText = searchText.Substring(0, searchText.Length - 1);
					testStringLength = searchText.Length;
					for (int indexTemp = 0; indexTemp < itemCollection.Count; indexTemp++)
					{
						// Define string to test for
						string testString = ((IntelliPromptMemberListItem)itemCollection[indexTemp]).AutoCompletePreText;
						if (testString == null)
							testString = ((IntelliPromptMemberListItem)itemCollection[indexTemp]).Text;

						// Can the text be found
						if (string.Compare(searchText, 0, testString, 0, testStringLength, true) == 0)
						{
							this.VirtualSelectedIndex = indexTemp;
							// Redraw items if the selection changed
							if ((indexTemp != oldSelectedIndex) || (!wasSelectionVirtual))
								this.Invalidate();
							// Exit the sub routine
							return;
						}
					}
				}
			}
			else
			{
				//
				// Partial match
				//
				int index2 = -1;
				int searchTextLength = searchText.Length;
				if (searchTextLength > 0)
					index2 = this.FindString(searchText);

				// Found?
				if (index2 != -1)
				{
					// Look for a case sensitive match if needed
					if (this.caseSensitiveMatch)
					{
						for (int indexTemp = index2; indexTemp < itemCollection.Count; indexTemp++)
						{
							// Define string to test for
							string testString = ((IntelliPromptMemberListItem)itemCollection[indexTemp]).Text;
							if (string.Compare(searchText, 0, testString, 0, searchTextLength, true) != 0)
								break;
							if (string.Compare(searchText, 0, testString, 0, searchTextLength, false) == 0)
							{
								// Set index
								index2 = indexTemp;
								break;
							}
						}
					}

					// Attempt to put the item in the middle of the selection
					SetTopIndex(Math.Max(0, index2 - Math.Min(Items.Count, itemsVisible) / 2));
					// Select the item
					this.SelectedIndex = index2;
					// Redraw items if the selection changed
					if ((index2 != oldSelectedIndex) || (wasSelectionVirtual))
						this.Invalidate();
					// Exit the sub routine
					return;
				}

				//
				// Recursive partial match
				//
				while (searchText.Length > 0)
				{
					// Remove last letter
					searchText = searchText.Substring(0, searchText.Length - 1);
					// Recursively search for items
					int itemIndex = this.FindString(searchText);
					// Found?
					if (itemIndex != -1)
					{
						this.VirtualSelectedIndex = itemIndex;
						// Redraw items if the selection changed
						if ((itemIndex != oldSelectedIndex) || (!wasSelectionVirtual))
							this.Invalidate();
						// Exit the sub routine
						return;
					}
				}
			}

			//
			// Default to first item
			//
			this.VirtualSelectedIndex = 0;
			if ((oldSelectedIndex != 0) || (!wasSelectionVirtual))
				// Redraw items
				this.Invalidate();
		}
		
		/// <summary>
		/// Sets the index of the item displayed at the top of the list.
		/// </summary>
		/// <param name="topIndex">The zero-based index of the item to set at the top.</param>
		private void SetTopIndex(int topIndex)
		{
			// Set the top index
			if (this.TopIndex != topIndex)
				this.TopIndex = topIndex;
		}
		
		/// <summary>
		/// Gets or sets the index specifying the currently selected item when <see cref="IsSelectionVirtual"/> is <see langword="true"/>.
		/// </summary>
		internal int VirtualSelectedIndex
		{
			get
			{
				return this.SelectedIndex;
			}
			set
			{
				this.updateSelectedIndexManually = true;
				base.SelectedIndex = value;
			}
		}
		
		/// <summary>
		/// Gets or sets whether to match items using case sensitive comparisons.
		/// </summary>
		/// <value>
		/// <b>true</b> to match items using case sensitive comparisons; otherwise <b>false</b>.  The default is <b>true</b>.
		/// </value>
		[
		Category("Behavior"),
		Description("Whether to match items using case sensitive comparisons."),
		DefaultValue(true)
		]
		public bool CaseSensitiveMatch
		{
			get
			{
				return this.caseSensitiveMatch;
			}
			set
			{
				this.caseSensitiveMatch = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ImageList control used for the <see cref="IntelliPromptMemberListBox"/> control.
		/// </summary>
		/// <value>
		/// The <see cref="ImageList"/> control used to display images for the <see cref="IntelliPromptMemberListBox"/> control.
		/// </value>
		[
		Category("Behavior"),
		Description("The ImageList control used by the control."),
		DefaultValue(null)
		]
		public ImageList ImageList
		{
			get
			{
				return this.imageList;
			}
			set
			{
				this.imageList = value;
				if (this.imageList != null)
					ItemHeight = Math.Max(imageList.ImageSize.Height, base.FontHeight + 2);
			}
		}

		/// <summary>
		/// Gets whether the selection is virtual.
		/// </summary>
		/// <value>
		/// <b>true</b> if the selection is virtual; otherwise <b>false</b>.
		/// </value>
		public bool IsSelectionVirtual
		{
			get
			{
				return this.updateSelectedIndexManually;
			}
		}

		/// <summary>
		/// Gets the number of items that fit into the visible window.
		/// </summary>
		/// <value>The number of items that fit into the visible window.</value>
		public int ItemsVisible
		{
			get
			{
				return ClientSize.Height / this.ItemHeight;
			}
		}

		/// <summary>
		/// Ensures the virtual selection works as expected.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnClick(EventArgs e)
		{
			// Was the selection virtual
			if (this.updateSelectedIndexManually)
			{
				// Make the item itself selected
				this.SelectedIndex = this.SelectedIndex;
				// Redraw control
				this.Invalidate();
			}

			base.OnClick(e);
		}

		/// <summary>
		/// Raises the <see cref="ListBox.DrawItem"/> event.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// Get Graphics reference
			Graphics g = e.Graphics;

			// Was the item never added
			if (e.Index == -1)
			{
				// The control is empty
				g.FillRectangle(SystemBrushes.Window, e.Bounds);
				return;
			}

			// Create a reference to the item being drawn
			IntelliPromptMemberListItem item = (IntelliPromptMemberListItem)Items[e.Index];

			// Is the item currently selected
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				// Was the selection virtual
				if (updateSelectedIndexManually)
				{
					// Paint the item background, the selection is virtual
					g.FillRectangle(SystemBrushes.Window, e.Bounds);
				}
				else
				{
					// no image
					if (this.imageList == null)
					{
						// Draw a solid blue background for the item
						g.FillRectangle(SystemBrushes.Highlight, new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 1, e.Bounds.Width - 2, e.Bounds.Height - 2));
						// Create pen for white border
						Pen whitePen = new Pen(SystemColors.Window);
						// Draw a white border around the item
						g.DrawRectangle(whitePen, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1));
						// Dispose of pen
						whitePen.Dispose();
					}
					else
					{
						//
						//  Draw image highlight selection
						//

						// Draw a border around the item
						g.FillRectangle(SystemBrushes.Window, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Height + 3, e.Bounds.Height));
						g.FillRectangle(SystemBrushes.Highlight, new Rectangle(e.Bounds.Left + e.Bounds.Height + 4, e.Bounds.Top + 1, e.Bounds.Width - (e.Bounds.Left + e.Bounds.Height) - 5, e.Bounds.Height - 2));
						g.DrawRectangle(new Pen(SystemColors.Window), new Rectangle(e.Bounds.Left + e.Bounds.Height + 3, e.Bounds.Top, e.Bounds.Width - e.Bounds.Height - 4, e.Bounds.Height - 1));
					}
				}

				// Create pen for the dotted selection border
				Pen unfocusedSelectionPen = new Pen(SystemColors.WindowText)
				{
					DashStyle = DashStyle.Dot
				};

				// Draw a border around the item
				if (this.imageList == null)
					g.DrawRectangle(unfocusedSelectionPen, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1));
				else
					g.DrawRectangle(unfocusedSelectionPen, new Rectangle(e.Bounds.Left + e.Bounds.Height + 3, e.Bounds.Top, e.Bounds.Width - (e.Bounds.Left + e.Bounds.Height) - 4, e.Bounds.Height - 1));

				// Dispose of pen
				unfocusedSelectionPen.Dispose();
			}
			else
			{
				// Paint the control white for the item, nothing is selected
				g.FillRectangle(SystemBrushes.Window, e.Bounds);
			}

			// Render the item
			item.OnRender(e, this);
		}
		
		/// <summary>
		/// Gets or sets the index specifying the currently selected item.
		/// </summary>
		/// <value>
		/// The zero-based index of the currently selected item.  A value of negative one (-1) is returned if no item is selected.
		/// </value>
		public override int SelectedIndex
		{
			get
			{
				return base.SelectedIndex;
			}
			set
			{
				this.updateSelectedIndexManually = false;
				base.SelectedIndex = value;
			}
		}

		/// <summary>
		/// Processes Windows messages.
		/// </summary>
		/// <param name="m">The Windows <see cref="Message"/> to process.</param>
		protected override void WndProc(ref Message m)
		{
			// Cancel the print message and redraw instead
			if (m.Msg == 791) // WM_PRINT
			{
				m.Result = new IntPtr(1);
				this.Invalidate();
				return;
			}

			base.WndProc(ref m);

			switch (m.Msg)
			{
				// Detect scrolling
				case 277 : // WM_VSCROLL
				case 407 : // LB_SETTOPINDEX
				{
					// Raise the Scroll event
					EventHandler eventHandlerTemp = eventHandlerScroll;
					if (eventHandlerTemp != null)
						eventHandlerTemp(this, System.EventArgs.Empty);
					break;
				}
			}
		}
		
	}
	
}
