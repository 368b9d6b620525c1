using System;
using System.Collections.Generic;
using System.Xml;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.WinUICore.Input;

namespace QuaneniaSoftware.SyntaxEditor {
	#region HighlightingStyleCollection

	/// <summary>
	/// Represents a collection of <see cref="HighlightingStyle"/> objects.
	/// </summary>
	public class HighlightingStyleCollection : KeyedLogicalTreeNodeCollection {
	
		/// <summary>
		/// Initializes a new instance of <c>HighlightingStyleCollection</c>.
		/// </summary>
		public HighlightingStyleCollection() :
			this(null) {
		}
		
		/// <summary>
		/// Initializes a new instance of <c>HighlightingStyleCollection</c>.
		/// </summary>
		/// <param name="owner">The owner of the collection.</param>
		public HighlightingStyleCollection(ILogicalTreeNode owner) :
			base(owner) {

			// Add default highlighting style
			Add(new HighlightingStyle(KeyStrings.NormalText, KeyStrings.NormalText, System.Drawing.Color.Black, System.Drawing.Color.Empty));
		}
	
		/// <summary>
		/// Adds a <see cref="HighlightingStyle"/> to the <c>HighlightingStyleCollection</c>.
		/// </summary>
		/// <param name="style">The <see cref="HighlightingStyle"/> to be added to the <c>HighlightingStyleCollection</c>.</param>
		/// <returns>The <c>HighlightingStyleCollection</c> index at which the value has been added (and therefore, can be used to access the item).</returns>
		public int Add(HighlightingStyle style) {
			// Seek existing
			int index = IndexOf(style.Key);
			if (index != -1) {
				// Update with new attributes
				style.CopyTo(this[index]);
				return index;
			}

			// Add new
			index = this.Count;
			InsertCore(index, style);
			return index;
		}

		/// <summary>
		/// Handles when an object has been added to the collection.
		/// </summary>
		/// <param name="index">The index of the object.</param>
		/// <param name="value">The object.</param>
		protected override void OnObjectAdded(int index, ILogicalTreeNode value) {
			base.OnObjectAdded(index, value);
			((HighlightingStyle)value).Index = IndexOf(value);
		}

		/// <summary>
		/// Returns an <b>XmlNode</b> that represents this <c>HighlightingStyleCollection</c>.
		/// </summary>
		/// <returns>An <b>XmlNode</b> that represents this <c>HighlightingStyleCollection</c>.</returns>
		public XmlNode ExportStyleSettings() {
			XmlDocument xmlDoc = new XmlDocument();
			XmlElement styles = xmlDoc.CreateElement(KeyStrings.Element_Styles);

				foreach (HighlightingStyle style in this) {
					XmlElement styleElement = xmlDoc.CreateElement(KeyStrings.Element_Style);
					styleElement.SetAttribute(KeyStrings.Attribute_Key, style.Key);
					styleElement.SetAttribute(KeyStrings.Attribute_Name, style.Name);
					styleElement.SetAttribute(KeyStrings.Attribute_Color, string.Format(KeyStrings.WebColorFormat, style.ForeColor.R, style.ForeColor.G, style.ForeColor.B));
					if (style.BackColor != System.Drawing.Color.Empty)
						styleElement.SetAttribute(KeyStrings.Attribute_BackColor, string.Format(KeyStrings.WebColorFormat, style.BackColor.R, style.BackColor.G, style.BackColor.B));
					else
						styleElement.SetAttribute(KeyStrings.Attribute_BackColor, KeyStrings.ValueNone);

					// Write border
					if (style.BorderStyle != HighlightingStyleLineStyle.Default) {
						styleElement.SetAttribute(KeyStrings.Attribute_BorderStyle, style.BorderStyle.ToString());
						if (style.BorderCornerStyle != HighlightingStyleBorderCornerStyle.Default)
							styleElement.SetAttribute(KeyStrings.Attribute_BorderCornerStyle, style.BorderCornerStyle.ToString());
						if (style.BorderColor != System.Drawing.Color.Empty)
							styleElement.SetAttribute(KeyStrings.Attribute_BorderColor, string.Format(KeyStrings.WebColorFormat, style.BorderColor.R, style.BorderColor.G, style.BorderColor.B));
					}

					// Write bold
					if (style.Bold != DefaultableBoolean.Default)
						styleElement.SetAttribute(KeyStrings.Attribute_Bold, style.Bold.ToString());

					// Write cursor
					if (style.CursorName != null)
						styleElement.SetAttribute(KeyStrings.Attribute_Cursor, style.CursorName);
					if (style.CursorModifierKeys != ModifierKeys.None)
						styleElement.SetAttribute(KeyStrings.Attribute_CursorModifier, style.CursorModifierKeys.ToString());

					// Write font  overrides
					if (style.FontFamilyName != null)
						styleElement.SetAttribute(KeyStrings.Attribute_FontFamilyName, style.FontFamilyName);
					if (style.FontSize != 0f)
						styleElement.SetAttribute(KeyStrings.Attribute_FontSize, style.FontSize.ToString());

					// Write italic
					if (style.Italic != DefaultableBoolean.Default)
						styleElement.SetAttribute(KeyStrings.Attribute_Italic, style.Italic.ToString());

					// Write strikeout
					if (style.StrikeOutStyle != HighlightingStyleLineStyle.Default) {
						styleElement.SetAttribute(KeyStrings.Attribute_StrikeOutStyle, style.StrikeOutStyle.ToString());
						if (style.StrikeOutWeight != HighlightingStyleLineWeight.Default)
							styleElement.SetAttribute(KeyStrings.Attribute_StrikeOutWeight, style.StrikeOutWeight.ToString());
						if (style.StrikeOutColor != System.Drawing.Color.Empty)
							styleElement.SetAttribute(KeyStrings.Attribute_StrikeOutColor, string.Format(KeyStrings.WebColorFormat, style.StrikeOutColor.R, style.StrikeOutColor.G, style.StrikeOutColor.B));
					}

					// Write underline
					if (style.UnderlineStyle != HighlightingStyleLineStyle.Default) {
						styleElement.SetAttribute(KeyStrings.Attribute_UnderlineStyle, style.UnderlineStyle.ToString());
						if (style.UnderlineWeight != HighlightingStyleLineWeight.Default)
							styleElement.SetAttribute(KeyStrings.Attribute_UnderlineWeight, style.UnderlineWeight.ToString());
						if (style.UnderlineColor != System.Drawing.Color.Empty)
							styleElement.SetAttribute(KeyStrings.Attribute_UnderlineColor, string.Format(KeyStrings.WebColorFormat, style.UnderlineColor.R, style.UnderlineColor.G, style.UnderlineColor.B));
					}
					styles.AppendChild(styleElement);
				}

			return styles;
		}
	
		/// <summary>
		/// Imports a <b>XmlNode</b> style settings.
		/// </summary>
		/// <param name="node">The <b>XmlNode</b> to import.</param>
		public void ImportStyleSettings(XmlNode node) {
			// Temporarily suspend updating if the language is the owner
			//	This prevents an unnecessary delay
			if (OwnerCore is SyntaxLanguage)
				((SyntaxLanguage)OwnerCore).IsUpdating = true;

			try {
				foreach (XmlNode childNode in node.ChildNodes) {
					if (childNode is XmlElement) {
						XmlElement styleElement = (XmlElement)childNode;
						if (styleElement.HasAttribute(KeyStrings.Attribute_Key)) {
							string key2 = styleElement.GetAttribute(KeyStrings.Attribute_Key);
							if (Contains(key2)) {
								string name = styleElement.GetAttribute(KeyStrings.Attribute_Name);
								string colorString = styleElement.GetAttribute(KeyStrings.Attribute_Color);
								if (colorString == null)
									colorString = KeyStrings.Attribute_Underline;
								string backColorString = styleElement.GetAttribute(KeyStrings.Attribute_BackColor);
								if (backColorString == null)
									backColorString = KeyStrings.Attribute_Underline;
								HighlightingStyle style = new HighlightingStyle(key2, name, colorString, backColorString);
								
								// Set border
								string boolString = styleElement.GetAttribute(KeyStrings.Attribute_BorderStyle);
								if ((boolString != null) && (boolString.Trim().Length > 0))
									style.BorderStyle = (HighlightingStyleLineStyle)Enum.Parse(typeof(HighlightingStyleLineStyle), boolString, true);
								boolString = styleElement.GetAttribute(KeyStrings.Attribute_BorderCornerStyle);
								if ((boolString != null) && (boolString.Trim().Length > 0))
									style.BorderCornerStyle = (HighlightingStyleBorderCornerStyle)Enum.Parse(typeof(HighlightingStyleBorderCornerStyle), boolString, true);
								string borderColor = styleElement.GetAttribute(KeyStrings.Attribute_BorderColor);
								if (borderColor.Length > 0)									
									style.BorderColor = UIColor.FromWebColor(borderColor).ToColor();
								
								// Set bold
								string boldString = styleElement.GetAttribute(KeyStrings.Attribute_Bold);
								if ((boldString != null) && (boldString.Trim().Length > 0))
									style.Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), boldString, true);

								// Set cursor
								style.CursorName = styleElement.GetAttribute(KeyStrings.Attribute_Cursor);
								string boolString2 = styleElement.GetAttribute(KeyStrings.Attribute_CursorModifier);
								if ((boolString2 != null) && (boolString2.Trim().Length > 0))
									try {
										style.CursorModifierKeys = (ModifierKeys)Enum.Parse(typeof(ModifierKeys), boolString2);
									}
									catch {}
								
								// Set font family name and size overrides
								string fontFamilyName = styleElement.GetAttribute(KeyStrings.Attribute_FontFamilyName);
								if ((fontFamilyName != null) && (fontFamilyName.Trim().Length > 0))
									style.FontFamilyName = fontFamilyName;
								string sizeString = styleElement.GetAttribute(KeyStrings.Attribute_FontSize);
								if ((sizeString != null) && (sizeString.Trim().Length > 0))
									style.FontSize = float.Parse(sizeString);
								
								// Set italic
								boolString = styleElement.GetAttribute(KeyStrings.Attribute_Italic);
								if ((boolString != null) && (boolString.Trim().Length > 0))
									style.Italic = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), boolString, true);
							
								// Set strikeout
								boolString = styleElement.GetAttribute(KeyStrings.Attribute_StrikeOutStyle);
								if ((boolString != null) && (boolString.Trim().Length > 0))
									style.StrikeOutStyle = (HighlightingStyleLineStyle)Enum.Parse(typeof(HighlightingStyleLineStyle), boolString, true);
								boolString = styleElement.GetAttribute(KeyStrings.Attribute_StrikeOutWeight);
								if ((boolString != null) && (boolString.Trim().Length > 0))
									style.StrikeOutWeight = (HighlightingStyleLineWeight)Enum.Parse(typeof(HighlightingStyleLineWeight), boolString, true);
								borderColor = styleElement.GetAttribute(KeyStrings.Attribute_StrikeOutColor);
								if (borderColor.Length > 0)									
									style.StrikeOutColor = UIColor.FromWebColor(borderColor).ToColor();

								// Set underline, mapping the older underline attribute values
								boolString = styleElement.GetAttribute(KeyStrings.Attribute_UnderlineStyle);
								if (boolString.Length == 0)
									boolString = styleElement.GetAttribute(KeyStrings.Attribute_Underline);
								string underlineValue = boolString.ToLower();
								if (underlineValue == KeyStrings.ValueTrue)
									boolString = KeyStrings.ValueSolid;
								else if (underlineValue == KeyStrings.ValueFalse)
									boolString = KeyStrings.ValueNone;
								if ((boolString != null) && (boolString.Trim().Length > 0))
									style.UnderlineStyle = (HighlightingStyleLineStyle)Enum.Parse(typeof(HighlightingStyleLineStyle), boolString, true);
								boolString = styleElement.GetAttribute(KeyStrings.Attribute_UnderlineWeight);
								if ((boolString != null) && (boolString.Trim().Length > 0))
									style.UnderlineWeight = (HighlightingStyleLineWeight)Enum.Parse(typeof(HighlightingStyleLineWeight), boolString, true);
								borderColor = styleElement.GetAttribute(KeyStrings.Attribute_UnderlineColor);
								if (borderColor.Length > 0)									
									style.UnderlineColor = UIColor.FromWebColor(borderColor).ToColor();
							
								// Check for existing style
								HighlightingStyle highlightingStyle = this[key2];
								if (highlightingStyle != null)
									style.CopyTo(highlightingStyle);
								else
									Add(style);
							}
						}
						else
							throw new ApplicationException(KeyStrings.Exception_Message_ElementMissingRequiredAttribute);
					}
				}
			}
			finally {
				// Update the language if the language is the owner
				if (OwnerCore is SyntaxLanguage)
					((SyntaxLanguage)OwnerCore).IsUpdating = false;
			}
		}

		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get.</param>
		/// <returns>The element at the specified index.</returns>
		public HighlightingStyle this[int index] {
			get { return (HighlightingStyle)List[index]; } 
		}

		/// <summary>
		/// Returns the <see cref="HighlightingStyle"/> with the specified key.
		/// </summary>
		public HighlightingStyle this[string key] {
			get {
				int index = IndexOf(key);
				if (index != -1)
					return this[index];
				return null;
			}
		}

	}

	#endregion

}
