using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.WinUICore.Input;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor
{
    /// <summary>
    /// Represents an adornable style for highlighting text.
    /// </summary>
    public class HighlightingStyle : LogicalTreeNodeBase, IKeyedLogicalTreeNode
	{
		private System.Drawing.Color _backColor = Color.Empty;
		private DefaultableBoolean _bold = DefaultableBoolean.Default;
		private System.Drawing.Color _borderColor = Color.Empty;
		private HighlightingStyleBorderCornerStyle _borderCornerStyle = HighlightingStyleBorderCornerStyle.Square;
		private HighlightingStyleLineStyle _borderStyle = HighlightingStyleLineStyle.Default;
		private Cursor _cursor;
		private ModifierKeys _cursorModifierKeys = ModifierKeys.Other;
		private string _cursorName;
		private string _fontFamilyName;
		private float _fontSize;
		private Color _foreColor = SystemColors.WindowText;
		private bool _hasAdornments;
		private bool _hasFontChange;
		private bool _hasCustomFont;
		private int _index;
		private string _key;
		private DefaultableBoolean _italic = DefaultableBoolean.Default;
		private System.Drawing.Color _strikeOutColor = Color.Empty;
		private HighlightingStyleLineStyle _strikeOutStyle = HighlightingStyleLineStyle.Default;
		private HighlightingStyleLineWeight _strikeOutWeight = HighlightingStyleLineWeight.Single;
		private string _name;
		private object _tag;
		private System.Drawing.Color _underlineColor = Color.Empty;
		private HighlightingStyleLineStyle _underlineStyle = HighlightingStyleLineStyle.Default;
		private HighlightingStyleLineWeight _underlineWeight = HighlightingStyleLineWeight.Single;

		/// <summary>
		/// Initializes a new instance of HighlightingStyle.
		/// </summary>
		/// <param name="key">The unique key of the style.</param>
		/// <param name="name">A user-friendly name of the style.</param>
		/// <param name="foreColor">The foreground color of the style.</param>
		/// <param name="backColor">The background color of the style.</param>
		public HighlightingStyle(string key, string name, Color foreColor, Color backColor) : this(key, name, foreColor, backColor, DefaultableBoolean.Default, DefaultableBoolean.Default, HighlightingStyleLineStyle.Default){}

		/// <summary>
		/// Initializes a new instance of HighlightingStyle.
		/// </summary>
		/// <param name="key">The unique key of the style.</param>
		/// <param name="name">A user-friendly name of the style.</param>
		/// <param name="foreColor">The foreground color of the style.</param>
		/// <param name="backColor">The background color of the style.</param>
		/// <param name="bold">Whether the style is bold.</param>
		/// <param name="italic">Whether the style is italic.</param>
		/// <param name="underlineStyle">The style used for underlining.</param>
		public HighlightingStyle(string key, string name, Color foreColor, Color backColor, DefaultableBoolean bold, DefaultableBoolean italic, HighlightingStyleLineStyle underlineStyle)
		{
			if (key == null)
				throw new ArgumentNullException("key");

			_key = key;
			_name = name;

			ForeColor = foreColor;
			BackColor = backColor;
			Bold = bold;
			Italic = italic;
			UnderlineStyle = underlineStyle;

			UnderlineColor = foreColor;
			BorderColor = foreColor;
			StrikeOutColor = foreColor;

			GenerateFriendlyName();
		}

		/// <summary>
		/// Initializes a new instance of HighlightingStyle.
		/// </summary>
		/// <param name="key">The unique key of the style.</param>
		/// <param name="name">A user-friendly name of the style.</param>
		/// <param name="foreColor">The web color text of the foreground color.</param>
		/// <param name="backColor">The web color text of the background color.</param>
		internal HighlightingStyle(String key, string name, string foreColor, string backColor) : this(key, name, Color.Empty, Color.Empty, DefaultableBoolean.Default, DefaultableBoolean.Default, HighlightingStyleLineStyle.Default)
		{
			if ((foreColor.Length > 0) && (foreColor.ToLower() != "none"))
			{
				UIColor uiColor = UIColor.FromWebColor(foreColor);
				ForeColor = uiColor.ToColor();
			}
			if ((backColor.Length > 0) && (backColor.ToLower() != "none"))
			{
				UIColor uiColor = UIColor.FromWebColor(backColor);
				BackColor = uiColor.ToColor();
			}
		}

		/// <summary>
		/// Generates the friendly name of the style from its key when no name was given.
		/// </summary>
		private void GenerateFriendlyName()
		{
			if (_name != null)
				return;

			_name = string.Empty;

			// Build a friendly name from the key
			bool previousCharWasUpper = false;
			for (int i = 0; i < _key.Length; i++)
			{
				// Check whether a separator goes before an uppercase character
				if (i > 0 && !_name.EndsWith(" ") && Char.IsUpper(_key[i]))
				{
					if (i != _key.Length - 1 && Char.IsLower(_key[i + 1]))
						// If the next letter is lowercase, add a separator
						_name += " ";
					else if (!previousCharWasUpper)
						// Add a separator
						_name += " ";
				}

				// Add the next character
				_name += _key[i];
				previousCharWasUpper = Char.IsUpper(_key[i]);
			}
			
			// Strip the trailing separator
			if (_name.EndsWith(" "))
				_name = _name.Substring(0, _name.Length - 1);
		}

		internal string BuildStyleString(System.Drawing.Color defaultBackColor)
		{
			string result = string.Empty;

			// Background color
			if (_backColor != Color.Empty)
				result = result + Module.DecodeString("", 15) + string.Format(Module.DecodeString("", 15), _backColor.R, _backColor.G, _backColor.B) + Module.DecodeString("", 15);
			else if (defaultBackColor != Color.Empty)
				result = result + Module.DecodeString("", 15) + string.Format(Module.DecodeString("", 15), defaultBackColor.R, defaultBackColor.G, defaultBackColor.B) + Module.DecodeString("", 15);

			// Foreground color
			if (_foreColor != Color.Empty)
				result = result + Module.DecodeString("", 15) + string.Format(Module.DecodeString("", 15), _foreColor.R, _foreColor.G, _foreColor.B) + Module.DecodeString("", 15);

			// Bold and italic
			if (_bold == DefaultableBoolean.True)
				result += Module.DecodeString("", 15);

			if (_italic == DefaultableBoolean.True)
				result += Module.DecodeString("", 15);

			// Add an underline if needed
			if (_underlineStyle != HighlightingStyleLineStyle.Default && _underlineStyle != HighlightingStyleLineStyle.None)
				result += Module.DecodeString("", 15);
			
			// Get the border style
			string borderStyleValue;
				
			switch (_borderStyle)
			{
				case HighlightingStyleLineStyle.Dash:
					borderStyleValue = Module.DecodeString("", 15);
					break;
				case HighlightingStyleLineStyle.DashDot:
					borderStyleValue = Module.DecodeString("", 15);
					break;
				case HighlightingStyleLineStyle.Dot:
					borderStyleValue = Module.DecodeString("", 15);
					break;
				case HighlightingStyleLineStyle.Solid:
				case HighlightingStyleLineStyle.Wave:
					borderStyleValue = Module.DecodeString("", 15);
					break;
				default:
					borderStyleValue = null;
					break;
			}

			// Add a border
			if (borderStyleValue != null)
			{
				result += string.Format(Module.DecodeString("", 15), borderStyleValue);

				if (_borderColor != Color.Empty)
					result += string.Format(Module.DecodeString("", 15), _borderColor.R, _borderColor.G, _borderColor.B);
			}
			
			return result.Trim();
		}

		/// <summary>
		/// Gets or sets the index of the highlighting style in the repository.
		/// </summary>
		internal int Index {
			get => _index;
			set => _index = value;
		}

		/// <summary>
		/// Updates whether highlighting styles have adornments and custom font settings.
		/// </summary>
		private void UpdateFlags()
		{
			// Update font change flag
			_hasFontChange = _bold != DefaultableBoolean.Default || _italic != DefaultableBoolean.Default;
			
			// Update using font flag
			_hasCustomFont = _fontSize != 0 || _fontFamilyName != null;

			// Update the adornments flag
			_hasAdornments =
				(_borderStyle != HighlightingStyleLineStyle.Default ||
				_strikeOutStyle != HighlightingStyleLineStyle.Default ||
				_underlineStyle != HighlightingStyleLineStyle.Default);
		}
		
		/// <summary>
		/// Merges the style adornments into the specified highlighting style resolver.
		/// </summary>
		/// <param name="highlightingStyleResolver">The highlighting style resolver that will have the adornments merged into it.</param>
		internal void ApplyAdornments(HighlightingStyleResolver highlightingStyleResolver)
		{
			if (_hasAdornments)
			{
				// Merge custom border
				if (_borderStyle != HighlightingStyleLineStyle.Default)
					highlightingStyleResolver.ApplyBorder((_borderColor != Color.Empty) ? _borderColor : this._foreColor, _borderStyle, _borderCornerStyle);

				// Merge custom strike outs
				if (_strikeOutStyle != HighlightingStyleLineStyle.Default)
					highlightingStyleResolver.ApplyStrikeOut((_strikeOutColor != Color.Empty) ? _strikeOutColor : this._foreColor, _strikeOutStyle, _strikeOutWeight);

				// Merge custom underlines
				if (_underlineStyle != HighlightingStyleLineStyle.Default)
					highlightingStyleResolver.ApplyUnderline((this._underlineColor != Color.Empty) ? this._underlineColor : this._foreColor, _underlineStyle, _underlineWeight);
			}
		}

		/// <summary>
		/// Merges the colors into the specified highlighting style resolver.
		/// </summary>
		/// <param name="highlightingStyleResolver">The highlighting style resolver that will have the colors merged into it.</param>
		internal void ApplyColors(HighlightingStyleResolver highlightingStyleResolver)
		{
			// Merge back and fore color
			if (this._foreColor != Color.Empty)
				highlightingStyleResolver.SetForeColor(this._foreColor);
			if (_backColor != Color.Empty)
				highlightingStyleResolver.SetBackColor(_backColor);
		}
		
		/// <summary>
		/// Merges the font into the specified highlighting style resolver.
		/// </summary>
		/// <param name="highlightingStyleResolver">The highlighting style resolver that will have the font merged into it.</param>
		internal void ApplyFont(HighlightingStyleResolver highlightingStyleResolver)
		{
			// Change font
			if (_hasFontChange)
			{
				// Merge bold property
				if (_bold != DefaultableBoolean.Default)
					highlightingStyleResolver.SetBold(_bold == DefaultableBoolean.True);
				
				// Merge italic property
				if (_italic != DefaultableBoolean.Default)
					highlightingStyleResolver.SetItalic(_italic == DefaultableBoolean.True);
			}

			// Change font size and face
			if (_hasCustomFont)
			{
				if (_fontFamilyName != null)
					highlightingStyleResolver.SetFontFamilyName(_fontFamilyName);
				if (_fontSize != 0)
					highlightingStyleResolver.SetFontSize(_fontSize);
			}
		}

		/// <summary>
		/// Gets or sets the style's background <see cref="Color"/>.
		/// </summary>
		public System.Drawing.Color BackColor
        {
            get => _backColor;
            set
            {
                _backColor = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether the text is drawn with the <see cref="Font.Bold"/> style applied.
		/// </summary>
		public DefaultableBoolean Bold
		{
			get => _bold;
            set
            {
                _bold = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Gets or sets the style's border <see cref="Color"/>.
		/// </summary>
		public System.Drawing.Color BorderColor
		{
			get => _borderColor;
            set
            {
                _borderColor = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Gets or sets the style's border <see cref="HighlightingStyleBorderCornerStyle"/>.
		/// </summary>
		public HighlightingStyleBorderCornerStyle BorderCornerStyle
		{
			get => _borderCornerStyle;
            set
            {
                _borderCornerStyle = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Gets or sets the style's <see cref="HighlightingStyleLineStyle"/> used for borders.
		/// </summary>
		public HighlightingStyleLineStyle BorderStyle
		{
			get => _borderStyle;
            set
            {
                _borderStyle = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Creates a clone of the instance.
		/// </summary>
		/// <returns>A clone of the instance.</returns>
		public virtual HighlightingStyle Clone()
		{
			HighlightingStyle clone = new HighlightingStyle(_key, Name, _foreColor, _backColor);
			this.CopyTo(clone);
			return clone;
		}
		
		/// <summary>
		/// Copies the settings from the instance to the specified <see cref="HighlightingStyle"/>.
		/// </summary>
		/// <param name="highlightingStyle">The <see cref="HighlightingStyle"/> that will receive the copied settings.</param>
		public void CopyTo(HighlightingStyle highlightingStyle)
		{
			highlightingStyle._backColor = this._backColor;
			highlightingStyle._bold = this._bold;
			highlightingStyle._borderColor = this._borderColor;
			highlightingStyle._borderCornerStyle = this._borderCornerStyle;
			highlightingStyle._borderStyle = this._borderStyle;
			highlightingStyle._cursor = this._cursor;
			highlightingStyle._cursorModifierKeys = this._cursorModifierKeys;
			highlightingStyle._cursorName = this._cursorName;
			highlightingStyle._fontFamilyName = this._fontFamilyName;
			highlightingStyle._fontSize = this._fontSize;
			highlightingStyle._foreColor = this._foreColor;
			highlightingStyle._italic = this._italic;
			highlightingStyle._strikeOutColor = this._strikeOutColor;
			highlightingStyle._strikeOutStyle = this._strikeOutStyle;
			highlightingStyle._strikeOutWeight = this._strikeOutWeight;
			highlightingStyle._tag = this._tag;
			highlightingStyle._underlineColor = this._underlineColor;
			highlightingStyle._underlineStyle = this._underlineStyle;
			highlightingStyle._underlineWeight = this._underlineWeight;

			highlightingStyle.UpdateFlags();
		}

		/// <summary>
		/// Gets or sets the style's <see cref="Cursor"/>.
		/// </summary>
		public Cursor Cursor
		{
			get => _cursor;
            set
            {
                _cursor = value;
                _cursorName = null;
            }
        }

		/// <summary>
		/// Gets or sets the style's <see cref="ModifierKeys"/> that are used for the <see cref="Cursor"/>.
		/// </summary>
		public ModifierKeys CursorModifierKeys
		{
			get => _cursorModifierKeys;
			set => _cursorModifierKeys = value;
		}
		
		/// <summary>
		/// Gets or sets the name of the style's <see cref="Cursor"/>.  This value will be resolved into a cached <see cref="Cursor"/> once the
		/// style is made available to a display.
		/// </summary>
		public string CursorName {
			get => _cursorName;
			set
			{
				Cursor entryCursor = null;

				// Ensure a cursor name was specified
				if (value != null && value.Trim().Length > 0)
				{
					// Use .NET reflection to resolve the cursor from its name
					PropertyInfo propertyInfo = typeof(Cursors).GetProperty(value);
					if (propertyInfo != null)
						entryCursor = propertyInfo.GetValue(typeof(Cursors), null) as Cursor;
					
					// Throw an exception if the cursor could not be found
					if (entryCursor == null)
						throw new ApplicationException(string.Format(Module.DecodeString("", 9), value));
				}
				else
				{
					// Handle a blank or null cursor name
					_cursorName = null;
				}
				
				_cursor = entryCursor;
				_cursorName = value;
			}
		}

		/// <summary>
		/// Releases all resources.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && _cursor != null)
				_cursor = null;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets whether logically equivalent.
		/// </summary>
		public override bool Equals(object obj) => obj is HighlightingStyle highlightingStyle && Key == highlightingStyle.Key && _foreColor == highlightingStyle._foreColor && _backColor == highlightingStyle._backColor && _bold == highlightingStyle._bold && (_borderColor == highlightingStyle._borderColor && _borderCornerStyle == highlightingStyle._borderCornerStyle) && _borderStyle == highlightingStyle._borderStyle && _fontFamilyName == highlightingStyle._fontFamilyName && _fontSize == highlightingStyle._fontSize && _italic == highlightingStyle._italic && _strikeOutColor == highlightingStyle._strikeOutColor && _strikeOutStyle == highlightingStyle._strikeOutStyle && _strikeOutWeight == highlightingStyle._strikeOutWeight && _underlineColor == highlightingStyle._underlineColor && _underlineStyle == highlightingStyle._underlineStyle && _underlineWeight == highlightingStyle._underlineWeight && _cursor == highlightingStyle._cursor && _cursorModifierKeys == highlightingStyle._cursorModifierKeys && _cursorName == highlightingStyle._cursorName && _name == highlightingStyle._name;

		/// <summary>
		/// Gets or sets the style's font face name.
		/// </summary>
		public string FontFamilyName
		{
			get => _fontFamilyName;
            set
            {
                _fontFamilyName = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Gets or sets the style's font size.
		/// </summary>
		public float FontSize
		{
			get => _fontSize;
            set
            {
                _fontSize = value;
                UpdateFlags();
            }
        }
		
		/// <summary>
		/// Gets or sets the style's <see cref="Color"/> for the text.
		/// </summary>
		public Color ForeColor
		{
			get => _foreColor;
            set
            {
                _foreColor = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Gets get the hash code for the instance.
		/// </summary>
		public override int GetHashCode()
		{
			if (_key != null)
				return _key.GetHashCode();
			else
				return base.GetHashCode();
		}

		/// <summary>
		/// Gets whether the style has adornments to merge.
		/// </summary>
		public bool HasAdornments => _hasAdornments;

		/// <summary>
		/// Gets whether the style has custom font settings.
		/// </summary>
		public bool HasFontChange => _hasFontChange || _hasCustomFont;

		/// <summary>
		/// Gets or sets a value indicating whether the text is drawn with the <see cref="Font.Italic"/> style applied.
		/// </summary>
		public DefaultableBoolean Italic
		{
			get => _italic;
            set
            {
                _italic = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Gets the unique key of the style.
		/// </summary>
		public string Key => _key;

		/// <summary>
		/// Gets or sets a user-friendly name of the style.
		/// </summary>
		public string Name
		{
			get => _name;
			set => _name = value;
		}

		/// <summary>
		/// Gets or sets the style's strike out <see cref="Color"/>.
		/// </summary>
		public System.Drawing.Color StrikeOutColor
		{
			get => _strikeOutColor;
            set
            {
                _strikeOutColor = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Gets or sets the style's <see cref="HighlightingStyleLineStyle"/> used to strike out text.
		/// </summary>
		public HighlightingStyleLineStyle StrikeOutStyle
		{
			get => _strikeOutStyle;
            set
            {
                _strikeOutStyle = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Gets or sets the style's <see cref="HighlightingStyleLineWeight"/> used to strike out text.
		/// </summary>
		public HighlightingStyleLineWeight StrikeOutWeight
		{
			get => _strikeOutWeight;
            set
            {
                _strikeOutWeight = value;
                UpdateFlags();
            }
        }
		
		/// <summary>
		/// Gets or sets an object that tags the highlighting style.
		/// </summary>
		public object Tag {
			get => _tag;
			set => _tag = value;
		}

		/// <summary>
		/// Gets or sets the style's underline <see cref="Color"/>.
		/// </summary>
		public System.Drawing.Color UnderlineColor
		{
			get => _underlineColor;
            set
            {
                _underlineColor = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Gets or sets the style's <see cref="HighlightingStyleLineStyle"/> used to underline text.
		/// </summary>
		public HighlightingStyleLineStyle UnderlineStyle
		{
			get => _underlineStyle;
            set
            {
                _underlineStyle = value;
                UpdateFlags();
            }
        }

		/// <summary>
		/// Gets or sets the style's <see cref="HighlightingStyleLineWeight"/> used to underline text.
		/// </summary>
		public HighlightingStyleLineWeight UnderlineWeight
		{
			get => _underlineWeight;
            set
            {
                _underlineWeight = value;
                UpdateFlags();
            }
        }
	}
}
