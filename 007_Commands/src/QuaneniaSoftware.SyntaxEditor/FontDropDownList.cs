namespace QuaneniaSoftware.SyntaxEditor
{

	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using QuaneniaSoftware.Drawing;

/// <summary>
/// Represents a list of fonts that can be selected from a drop-down list.
/// </summary>
	[ToolboxBitmap(typeof(FontDropDownList))]
	[ToolboxItem(true)]
	public class FontDropDownList : ComboBox
	{
	
	/// <summary>
	/// Initializes a new instance of the FontDropDownList class.
	/// </summary>
		public FontDropDownList() : base()
		{
			// Base reset
			ResetFont();

			// Set defaults
			this.DisplayMember = "Name";
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			this.MaxDropDownItems = 30;
			this.ValueMember = "Name";

			// Add all font families
			Items.Clear();
			Graphics g = this.CreateGraphics();
			FontFamily[] families = FontFamily.GetFamilies(g);
			foreach (FontFamily family in families)
			{
			
				// Make sure regular style is available
				if (!family.IsStyleAvailable(FontStyle.Regular))
					continue;
				
				// Get a font
				Font font = new Font(family.Name, 10);
				
				// Make sure we can use this font
				if (!NativeMethods.IsFontUnusable(font))
				{
					Items.Add(new FontFamilyData(family.Name, (g.MeasureString("WWW", font).Width == g.MeasureString("...", font).Width)));
				}
				
				// Clean up
				font.Dispose();
			
			}

			g.Dispose();
		}

	/// <summary>
	/// Gets or sets the property that provides the display value.
	/// </summary>
		[DefaultValue("Name")]
		public new string DisplayMember 
		{
			get {return base.DisplayMember;}
			set {base.DisplayMember = value;}
		}

	/// <summary>
	/// Gets or sets a value indicating whether you are drawing the items in the
	/// list (with the OS drawing the fonts) or having them drawn for you.
	/// </summary>
		[DefaultValue(DrawMode.OwnerDrawFixed)]
		public new DrawMode DrawMode 
		{
			get {return base.DrawMode;}
			set {base.DrawMode = value;}
		}
	
	/// <summary>
	/// Gets or sets the drop-down style.
	/// </summary>
		[DefaultValue(ComboBoxStyle.DropDownList)]
		public new ComboBoxStyle DropDownStyle 
		{
			get {return base.DropDownStyle;}
			set {base.DropDownStyle = value;}
		}
	
	/// <summary>
	/// Gets the collection representing the fonts that can be selected from the list.
	/// </summary>
	/// <returns>A ComboBox.ObjectCollection holding the fonts in the combo box.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ComboBox.ObjectCollection Items 
		{
			get {return base.Items;}
		}

	/// <summary>
	/// Gets or sets the maximum number of items to be shown in the drop-down portion of the FontDropDownList.
	/// </summary>
		[DefaultValue(30)]
		public new int MaxDropDownItems 
		{
			get {return base.MaxDropDownItems;}
			set {base.MaxDropDownItems = value;}
		}
	
	/// <summary>
	/// Raises the DrawItem event.
	/// </summary>
	/// <param name="e">An DrawItemEventArgs that contains the event data.</param>
		override protected void OnDrawItem(DrawItemEventArgs e) 
		{
			bool isSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
		
			// Fill the background and then draw the highlight rectangle if necessary
			SimpleBorder.Draw(e.Graphics, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height), SimpleBorderStyle.ThinRaised3D, SystemColors.Window);
			SolidColorBackgroundFill.Draw(e.Graphics, new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 1, e.Bounds.Width - 2, e.Bounds.Height - 2), (isSelected ? SystemColors.Highlight: SystemColors.Window));

			// The item could be -1 when changing the DrawMode property
			if (e.Index == -1)
				return;

			// Draw the focus rectangle
			if (isSelected)
				ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height));

			// Get the FontFamilyData item
			FontFamilyData fontFamilyData = (FontFamilyData)this.Items[e.Index];

			// Setup the font to use
			Font font = this.Font;
			if (fontFamilyData.IsFixedWidth)
				font = new Font(font, FontStyle.Bold);
			
			// Draw the item
			StringFormat format = DrawingHelper.GetStringFormat(StringAlignment.Near, StringAlignment.Center, StringTrimming.Character, false, false);
			DrawingHelper.DrawString(e.Graphics, fontFamilyData.Name, font, (isSelected ? SystemColors.HighlightText: SystemColors.ControlText), new Rectangle(e.Bounds.Left + 2, e.Bounds.Top, e.Bounds.Width - 3, e.Bounds.Height), format);
			format.Dispose();
			
			// Clean up
			if (fontFamilyData.IsFixedWidth)
				font.Dispose();

		}

	/// <summary>
	/// Gets or sets the property that provides the actual value of the FontDropDownList items.
	/// </summary>
		[DefaultValue("Name")]
		public new string ValueMember 
		{
			get {return base.ValueMember;}
			set {base.ValueMember = value;}
		}


		//*************************************************************
		//
		// Public Class Members
		//
		//*************************************************************


		/// <summary>
		/// Represents data about a font family.
		/// </summary>
		public class FontFamilyData
		{
		
			/// <summary>
			/// Contains the value of the IsFixedWidth property.
			/// </summary>
			private bool _isFixedWidth;
		
			/// <summary>
			/// Contains the value of the Name property.
			/// </summary>
			private string _name;
		
			/// <summary>
			/// Initializes a new instance of the FontFamilyData class.
			/// </summary>
			/// <param name="name">The name of the font family.</param>
			/// <param name="isFixedWidth">True if the font family is fixed width; otherwise, false.</param>
			public FontFamilyData(string name, bool isFixedWidth)
			{
				_name = name;
				_isFixedWidth = isFixedWidth;
			}

		/// <summary>
		/// Gets a value indicating whether the font is fixed width.
		/// </summary>
			public bool IsFixedWidth {get {return _isFixedWidth;}}
			
		/// <summary>
		/// Gets the font name.
		/// </summary>
			public string Name {get {return _name;}}
			
		}


	}

}
