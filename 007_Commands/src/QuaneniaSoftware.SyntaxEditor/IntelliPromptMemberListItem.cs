using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents an individual item in an IntelliPrompt member list.
	/// </summary>
	[Serializable()]
	public class IntelliPromptMemberListItem
	{
		
		// Private variables
		private bool visible = true;							// Whether the item is visible
		private int imageIndex = -1;							// The ImageList image index
		private string autoCompletePostText = null;				// The text to automatically insert after the caret
		private string autoCompletePreText = null;				// The text to automatically insert before the caret
		private string description = null;						// An item description
		private object tag = null;								// The object containging data about the item
		private string text = null;								// The text to display in the list
		
		/// <summary>
		/// Initializes a new instance of the IntelliPromptMemberListItem class.
		/// </summary>
		/// <param name="text">The text to display in the list.</param>
		/// <param name="imageIndex">The <b>ImageList</b> image index.</param>
		public IntelliPromptMemberListItem(string text, int imageIndex)
			: this(text,
				imageIndex,
				null,
				text,
				null,
				null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the IntelliPromptMemberListItem class.
		/// </summary>
		/// <param name="text">The text to display in the list.</param>
		/// <param name="imageIndex">The <b>ImageList</b> image index.</param>
		/// <param name="tag">The object containging data about the item.</param>
		public IntelliPromptMemberListItem(string text, int imageIndex, object tag)
			: this(
				text,
				imageIndex,
				null,
				text,
				null,
				tag)
		{
		}

		/// <summary>
		/// Initializes a new instance of the IntelliPromptMemberListItem class.
		/// </summary>
		/// <param name="text">The text to display in the list.</param>
		/// <param name="imageIndex">The <b>ImageList</b> image index.</param>
		/// <param name="description">An item description.</param>
		public IntelliPromptMemberListItem(string text, int imageIndex, string description)
			: this(
				text,
				imageIndex,
				description,
				text,
				null,
				null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the IntelliPromptMemberListItem class.
		/// </summary>
		/// <param name="text">The text to display in the list.</param>
		/// <param name="imageIndex">The <b>ImageList</b> image index.</param>
		/// <param name="description">An item description.</param>
		/// <param name="autoCompletePreText">The pre-auto complete text.</param>
		/// <param name="autoCompletePostText">The post-auto complete text.</param>
		public IntelliPromptMemberListItem(string text, int imageIndex, string description, string autoCompletePreText, string autoCompletePostText)
			: this(
				text,
				imageIndex,
				description,
				autoCompletePreText,
				autoCompletePostText,
				null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the IntelliPromptMemberListItem class.
		/// </summary>
		/// <param name="text">The text to display in the list.</param>
		/// <param name="imageIndex">The <b>ImageList</b> image index.</param>
		/// <param name="description">An item description.</param>
		/// <param name="autoCompletePreText">The pre-auto complete text.</param>
		/// <param name="autoCompletePostText">The post-auto complete text.</param>
		/// <param name="tag">The object containing data about the item.</param>
		public IntelliPromptMemberListItem(string text, int imageIndex, string description, string autoCompletePreText, string autoCompletePostText, object tag)
		{
			this.text = text;
			this.imageIndex = imageIndex;
			this.description = description;
			this.autoCompletePostText = autoCompletePostText;
			this.autoCompletePreText = autoCompletePreText;
			this.tag = tag;
		}
		
		/// <summary>
		/// Gets or sets whether the item is visible in the list or has been filtered out.
		/// </summary>
		/// <value>
		/// <b>true</b> if the item is visible in the list; <b>false</b> if the item has been filtered out.
		/// </value>
		[
		Category("Appearance"),
		Description("Whether the item is visible in the list or has been filtered out."),
		DefaultValue(true)
		]
		internal bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				this.visible = value;
			}
		}

		/// <summary>
		/// Gets or sets the pre-auto complete text.
		/// </summary>
		/// <value>
		/// The text that is inserted into the document before the caret when auto-complete is executed.
		/// </value>
		[
		Category("Behavior"),
		Description("The text that is inserted into the document before the caret when auto-complete is executed."),
		DefaultValue(null)
		]
		public string AutoCompletePreText
		{
			get
			{
				return autoCompletePreText;
			}
			set
			{
				autoCompletePreText = value;
			}
		}

		/// <summary>
		/// Gets or sets the post-auto complete text.
		/// </summary>
		/// <value>
		/// The text that is inserted into the document after the caret when auto-complete is executed.
		/// </value>
		[
		Category("Behavior"),
		Description("The text that is inserted into the document after the caret when auto-complete is executed."),
		DefaultValue(null)
		]
		public string AutoCompletePostText
		{
			get
			{
				return autoCompletePostText;
			}
			set
			{
				autoCompletePostText = value;
			}
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The item description.
		/// </value>
		[
		Category("Behavior"),
		Description("A verbose description of the item."),
		DefaultValue(null)
		]
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		/// <summary>
		/// Returns the desired width of the item, given the specified graphics and control.
		/// </summary>
		internal protected virtual int GetDesiredWidth(Graphics g, IntelliPromptMemberListBox listBox)
		{
			return (int)g.MeasureString(
				this.text,
				listBox.Font).Width;
		}

		/// <summary>
		/// Gets or sets the <b>ImageList</b> image index.
		/// </summary>
		/// <value>
		/// The zero-based index of an image within the <b>ImageList</b> control to be displayed in the member list.
		/// </value>
		[
		Category("Appearance"),
		Description("The index of an image within the ImageList to be displayed in the member list."),
		DefaultValue(-1)
		]
		public int ImageIndex
		{
			get
			{
				return imageIndex;
			}
			set
			{
				imageIndex = value;
			}
		}

		/// <summary>
		/// Renders the item.
		/// </summary>
		/// <param name="e">The rendering event args.</param>
		/// <param name="listBox">The owner control.</param>
		internal protected virtual void OnRender(DrawItemEventArgs e, IntelliPromptMemberListBox listBox)
		{
			// Was an image list assigned
			if ((listBox.ImageList != null) && (this.imageIndex != -1))
				// Draw an image
				listBox.ImageList.Draw(e.Graphics, e.Bounds.Left + 1, e.Bounds.Top, this.imageIndex);
			
			// Create a string formatter
			StringFormat stringFormat = DrawingHelper.GetStringFormat(StringAlignment.Near, StringAlignment.Center, StringTrimming.None, false, false);
			
			// Is the item currently selected
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && listBox.IsSelectionVirtual == false)
				// Draw selected text
				DrawingHelper.DrawString(e.Graphics, this.text, listBox.Font, SystemColors.HighlightText, new Rectangle(e.Bounds.Left + (listBox.ImageList == null ? 1 : e.Bounds.Height + 5), e.Bounds.Top, e.Bounds.Width, e.Bounds.Height), stringFormat);
			else
				// Draw black text
				DrawingHelper.DrawString(e.Graphics, this.text, listBox.Font, SystemColors.WindowText, new Rectangle(e.Bounds.Left + (listBox.ImageList == null ? 1 : e.Bounds.Height + 5), e.Bounds.Top, e.Bounds.Width, e.Bounds.Height), stringFormat);
			
			// Dispose of the string formatter
			stringFormat.Dispose();

		}
		
		/// <summary>
		/// Gets or sets the <see cref="System.Object"/> that contains data about the item.
		/// </summary>
		/// <value>
		/// An <see cref="System.Object"/> that contains data about this item.  The default is <see langword="null"/>.
		/// </value>
		[
		Category("Data"),
		Description("The object that contains data about the item."),
		DefaultValue(null),
		TypeConverter(typeof(StringConverter))
		]
		public object Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the text displayed in the member list.
		/// </summary>
		/// <value>
		/// The text displayed in the member list.
		/// </value>
		[
		Category("Appearance"),
		Description("The text displayed in the member list."),
		DefaultValue(null)
		]
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}
		
		/// <summary>
		/// Returns a <see cref="string"/> that represents the <see cref="IntelliPromptMemberListItem"/> object.
		/// </summary>
		/// <returns>A <see cref="string"/> that represents the <see cref="IntelliPromptMemberListItem"/> object.</returns>
		public override string ToString()
		{
			return text;
		}
		
	}
	
}
