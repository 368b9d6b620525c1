using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
    /// <summary>
    /// Builds the style of a drawn item in two stages. Setters write to the result data for the
    /// current item, and ApplyCacheLine copies it into the merged data, which TryMergeCharacter
    /// extends while later characters share the same colors, white-space state and font settings.
    /// </summary>
    public class HighlightingStyleResolver {
		/// <summary>
		/// Capacity of the run-style buffer. AddRunStyle ignores any entry after the 20th until
		/// ResetLineCount sets the count back to zero.
		/// </summary>
		private const int kMaxLines = 20;
		private bool _defaultBold;
		private string _defaultFontFamilyName;
		private bool _defaultItalic;
		private float _defaultFontSize;
		private StyleData _resultHighlightingStyleData;
		private StyleData _mergedHighlightingStyleData;
		private bool _isStyleMerged;
		private bool _isCurrentDataRequested;
		/// <summary>
		/// The array is allocated once and reused. ResetLineCount only resets the count, so slots
		/// at or beyond LineCount keep stale values, and GetRunStyle does not check the index
		/// against LineCount.
		/// </summary>
		private StyleRun[] _mergedLines = new StyleRun[kMaxLines];
		private int _mergedLineCount;
		
		/// <summary>
		/// Both data objects start from the default font, so the rule that a clear boldSet or
		/// fontSet flag means the fields hold the defaults holds from construction on. The reset
		/// methods depend on it.
		/// </summary>
		internal HighlightingStyleResolver(Font defaultFont, Color defaultBackColor)
		{
			// Cache default settings
			_defaultBold = defaultFont.Bold;
			_defaultFontFamilyName = defaultFont.FontFamily.Name;
			_defaultItalic = defaultFont.Italic;
			_defaultFontSize = defaultFont.SizeInPoints;

			_resultHighlightingStyleData = new StyleData();
			_resultHighlightingStyleData.defaultBackColor = defaultBackColor;
			_resultHighlightingStyleData.fontSize = _defaultFontSize;
			_resultHighlightingStyleData.fontFamilyName = _defaultFontFamilyName;
			_resultHighlightingStyleData.bold = _defaultBold;
			_resultHighlightingStyleData.italic = _defaultItalic;

			_mergedHighlightingStyleData = new StyleData();
			_mergedHighlightingStyleData.defaultBackColor = defaultBackColor;
			_mergedHighlightingStyleData.fontSize = _defaultFontSize;
			_mergedHighlightingStyleData.fontFamilyName = _defaultFontFamilyName;
			_mergedHighlightingStyleData.bold = _defaultBold;
			_mergedHighlightingStyleData.italic = _defaultItalic;
		}

		/// <summary>
		/// Gets the merged <see cref="Color"/> of the style.
		/// </summary>
		internal Color BackColor => _mergedHighlightingStyleData.backColor;

		/// <summary>
		/// Gets the merged value of whether the text is drawn with the <see cref="Font.Bold"/> style.
		/// </summary>
		internal bool Bold => _isCurrentDataRequested ? _resultHighlightingStyleData.bold : _mergedHighlightingStyleData.bold;

		/// <summary>
		/// Gets the merged font face name the text is drawn with when it is drawn at its full scale.
		/// </summary>
		internal string FontFamilyName => _isCurrentDataRequested ? _resultHighlightingStyleData.fontFamilyName : _mergedHighlightingStyleData.fontFamilyName;

		/// <summary>
		/// Gets a hash code for the merged font of the style.
		/// </summary>
		internal int FontHash => _isCurrentDataRequested ? EditorTextMetrics.ComputeFontHash(_resultHighlightingStyleData.fontFamilyName, _resultHighlightingStyleData.fontSize, _resultHighlightingStyleData.bold, _resultHighlightingStyleData.italic) : EditorTextMetrics.ComputeFontHash(_mergedHighlightingStyleData.fontFamilyName, _mergedHighlightingStyleData.fontSize, _mergedHighlightingStyleData.bold, _mergedHighlightingStyleData.italic);

		/// <summary>
		/// Gets the merged font size of the style.
		/// </summary>
		internal float FontSize => _isCurrentDataRequested ? _resultHighlightingStyleData.fontSize : _mergedHighlightingStyleData.fontSize;

		/// <summary>
		/// Gets the merged <see cref="Color"/> the text is drawn with.
		/// </summary>
		internal Color ForeColor => _mergedHighlightingStyleData.foreColor;

		/// <summary>
		/// Gets a line's highlighting information from the cache of calculated information.
		/// </summary>
		internal StyleRun GetRunStyle(int index) => _mergedLines[index];

		/// <summary>
		/// Gets the merged value of whether the text is drawn with the <see cref="Font.Italic"/> style.
		/// </summary>
		internal bool Italic => _isCurrentDataRequested ? _resultHighlightingStyleData.italic : _mergedHighlightingStyleData.italic;

		/// <summary>
		/// Gets the number of cached <see cref="StyleRun"/> structures used by the resolver.
		/// </summary>
		internal int LineCount => _mergedLineCount;

		/// <summary>
		/// Changes the location and text of the current item.
		/// </summary>
		/// <param name="text">The text for the item.</param>
		/// <param name="left">The left location of the item.</param>
		/// <param name="right">The right location of the item.</param>
		internal void SetCurrentText(string text, int left, int right)
		{
			// Text set here is never treated as white space, unlike single characters passed to
			// TryMergeCharacter.
			_resultHighlightingStyleData.isWhitespace = false;
			_resultHighlightingStyleData.text = text;
			_resultHighlightingStyleData.left = left;
			_resultHighlightingStyleData.right = right;

			// With no open merge this item starts one. Otherwise it stays in the result data only
			// and the merged data is left as is.
			if(!_isStyleMerged)
				ApplyCacheLine();
		}

		/// <summary>
		/// Merges an additional character of text into the current line buffer.
		/// </summary>
		/// <param name="character">The character to merge.</param>
		/// <param name="left">The location to be the left side of the character.</param>
		/// <param name="right">The location to be the right side of the character.</param>
		/// <param name="canMerge">Whether the character may be merged into the open item.</param>
		/// <returns><b>true</b> if the character was merged; otherwise, <b>false</b> if a new item should be started.</returns>
		internal bool TryMergeCharacter(char character, int left, int right, bool canMerge)
		{
			// Record the character as the current item
			_resultHighlightingStyleData.isWhitespace = (character == ' ') || (character == '\t');
			// The result data is overwritten even when false is returned, so a caller can start
			// the next item from it with ResetMergedData(false).
			_resultHighlightingStyleData.text = character.ToString();
			_resultHighlightingStyleData.left = left;
			_resultHighlightingStyleData.right = right;

			// The first character after a reset opens the merge and always counts as merged,
			// whatever canMerge says.
			if (!_isStyleMerged)
			{
				ApplyCacheLine();
				return true;
			}

			// From here on a false return leaves the merged data untouched.
			if (!canMerge)
				return false;

			// If any of the information is different, return false
			if (_resultHighlightingStyleData.isWhitespace != _mergedHighlightingStyleData.isWhitespace)
				return false;
			else if (_resultHighlightingStyleData.foreColor != _mergedHighlightingStyleData.foreColor)
				return false;
			else if (_resultHighlightingStyleData.backColor != _mergedHighlightingStyleData.backColor)
				return false;
			else if (_resultHighlightingStyleData.boldSet != _mergedHighlightingStyleData.boldSet)
				return false;
			else if (_resultHighlightingStyleData.fontSet != _mergedHighlightingStyleData.fontSet)
				return false;

			// The set flags were found equal above, so the values are compared only when they were
			// explicitly set; unset values hold the defaults on both sides. Italic shares the
			// boldSet flag with Bold.
			if (_resultHighlightingStyleData.boldSet)
			{
				if (_resultHighlightingStyleData.bold != _mergedHighlightingStyleData.bold)
					return false;
				else if (_resultHighlightingStyleData.italic != _mergedHighlightingStyleData.italic)
					return false;
			}

			// Family names compare by string value. On success the character is appended and only
			// the right edge moves, so the left edge stays at the first merged character.
			if (_resultHighlightingStyleData.fontSet)
			{
				if (_resultHighlightingStyleData.fontSize != _mergedHighlightingStyleData.fontSize)
					return false;
				else if (_resultHighlightingStyleData.fontFamilyName != _mergedHighlightingStyleData.fontFamilyName)
					return false;
			}

			// Merge new character into current buffer
			_mergedHighlightingStyleData.text = _mergedHighlightingStyleData.text + character;

			// Update right edge of merged text
			_mergedHighlightingStyleData.right  = right;

			// Return true, merged character into current buffer
			return true;
		}

		/// <summary>
		/// Gets whether the merged item is white space.
		/// </summary>
		internal bool MergedIsWhitespace => _mergedHighlightingStyleData.isWhitespace;

		/// <summary>
		/// Gets the merged left location after a call to <see cref="TryMergeCharacter"/>.
		/// </summary>
		internal int MergedLeft => _mergedHighlightingStyleData.left;

		/// <summary>
		/// Gets the merged text after a call to <see cref="TryMergeCharacter"/>.
		/// </summary>
		internal string MergedText => _mergedHighlightingStyleData.text;

		/// <summary>
		/// Gets the merged right location after a call to <see cref="TryMergeCharacter"/>.
		/// </summary>
		internal int MergedRight => _mergedHighlightingStyleData.right;

		/// <summary>
		/// Gets the merged width of the line.
		/// </summary>
		internal int MergedWidth => _mergedHighlightingStyleData.right - _mergedHighlightingStyleData.left;

		/// <summary>
		/// Adds a border of the merged highlighting style.
		/// </summary>
		internal void ApplyBorder(Color color, HighlightingStyleLineStyle borderStyle, HighlightingStyleBorderCornerStyle borderCornerStyle) => AddRunStyle(new StyleRun(color, borderStyle, borderCornerStyle));

		/// <summary>
		/// Adds a strike-out line of the merged highlighting style.
		/// </summary>
		internal void ApplyStrikeOut(Color color, HighlightingStyleLineStyle lineStyle, HighlightingStyleLineWeight lineWeight) => AddRunStyle(new StyleRun(color, lineStyle, lineWeight, false));

		/// <summary>
		/// Adds an underline of the merged highlighting style.
		/// </summary>
		internal void ApplyUnderline(Color color, HighlightingStyleLineStyle lineStyle, HighlightingStyleLineWeight lineWeight) => AddRunStyle(new StyleRun(color, lineStyle, lineWeight, true));

		private void AddRunStyle(StyleRun styleRun)
		{
			if (_mergedLineCount < kMaxLines)
				_mergedLines[_mergedLineCount++] = styleRun;
		}

		/// <summary>
		/// Applies the result data line
		/// </summary>
		private void ApplyCacheLine()
		{
			// Copy result settings to merged settings
			_mergedHighlightingStyleData.foreColor = _resultHighlightingStyleData.foreColor;
			// Colors are always copied, even when empty, so the merged item never keeps a color
			// from the previous item.
			_mergedHighlightingStyleData.backColor = _resultHighlightingStyleData.backColor;

			// Only override font information if these settings affect the display
			if (_resultHighlightingStyleData.boldSet)
			{
				// Font fields are copied only while their flag is set; otherwise the merged data
				// keeps its values, which are the defaults after a ResetMergedData.
				_mergedHighlightingStyleData.bold = _resultHighlightingStyleData.bold;
				_mergedHighlightingStyleData.italic = _resultHighlightingStyleData.italic;
				_mergedHighlightingStyleData.boldSet = _resultHighlightingStyleData.boldSet;
			}
			if (_resultHighlightingStyleData.fontSet)
			{
				_mergedHighlightingStyleData.fontSize = _resultHighlightingStyleData.fontSize;
				_mergedHighlightingStyleData.fontFamilyName = _resultHighlightingStyleData.fontFamilyName;
				_mergedHighlightingStyleData.fontSet = _resultHighlightingStyleData.fontSet;
			}

			// Copy result text information
			_mergedHighlightingStyleData.left = _resultHighlightingStyleData.left;
			_mergedHighlightingStyleData.right = _resultHighlightingStyleData.right;
			_mergedHighlightingStyleData.text = _resultHighlightingStyleData.text;
			_mergedHighlightingStyleData.isWhitespace = _resultHighlightingStyleData.isWhitespace;
			// Marks the merge as open; only ResetMergedData clears it.
			_isStyleMerged = true;
		}

		/// <summary>
		/// Resets the current highlighting style data.
		/// </summary>
		internal void ResetCurrentData()
		{
			_resultHighlightingStyleData.text = string.Empty;
			_resultHighlightingStyleData.foreColor = Color.Empty;
			_resultHighlightingStyleData.backColor = Color.Empty;

			// Defaults are restored only when a flag is set. While a flag is clear the fields
			// already hold the defaults, because only the setters that raise the flag change them.
			if (_resultHighlightingStyleData.boldSet)
			{
				_resultHighlightingStyleData.bold = _defaultBold;
				_resultHighlightingStyleData.italic = _defaultItalic;
				_resultHighlightingStyleData.boldSet = false;
			}
			if (_resultHighlightingStyleData.fontSet)
			{
				_resultHighlightingStyleData.fontFamilyName = _defaultFontFamilyName;
				_resultHighlightingStyleData.fontSize = _defaultFontSize;
				_resultHighlightingStyleData.fontSet = false;
			}
		}

		/// <summary>
		/// Resets the current item font information.
		/// </summary>
		internal void ResetCurrentFont()
		{
			if (_resultHighlightingStyleData.boldSet)
			{
				_resultHighlightingStyleData.bold = _defaultBold;
				_resultHighlightingStyleData.italic = _defaultItalic;
				_resultHighlightingStyleData.boldSet = false;
			}
			if (_resultHighlightingStyleData.fontSet)
			{
				_resultHighlightingStyleData.fontFamilyName = _defaultFontFamilyName;
				_resultHighlightingStyleData.fontSize = _defaultFontSize;
				_resultHighlightingStyleData.fontSet = false;
			}
		}
		
		/// <summary>
		/// Resets the cache line registers
		/// </summary>
		internal void ResetLineCount() => _mergedLineCount = 0;

		/// <summary>
		/// Resets the merged data and optionally applies the current result data to it.
		/// </summary>
		/// <param name="resultOnly">Indicates whether only the reset should be performed.</param>
		internal void ResetMergedData(bool resultOnly)
		{
			// The fore color is not cleared here, because ApplyCacheLine always overwrites it when
			// the next merge opens.
			_mergedHighlightingStyleData.text = string.Empty;
			_mergedHighlightingStyleData.backColor = Color.Empty;

			// Same rule as in ResetCurrentData: ApplyCacheLine copies font fields only together
			// with their set flag.
			if (_mergedHighlightingStyleData.boldSet)
			{
				_mergedHighlightingStyleData.bold = _defaultBold;
				_mergedHighlightingStyleData.italic = _defaultItalic;
				_mergedHighlightingStyleData.boldSet = false;
			}
			if (_mergedHighlightingStyleData.fontSet)
			{
				_mergedHighlightingStyleData.fontFamilyName = _defaultFontFamilyName;
				_mergedHighlightingStyleData.fontSize = _defaultFontSize;
				_mergedHighlightingStyleData.fontSet = false;
			}

			// Check if we are done
			_isStyleMerged = false;		
			// With resultOnly true the merge stays closed, and the next SetCurrentText or
			// TryMergeCharacter opens it. With false the merge reopens at once from the current
			// result data.
			if (resultOnly)
				return;
				
			// Apply result data line to cache line
			ApplyCacheLine();
		}

		/// <summary>
		/// Gets or sets whether to use the current data.
		/// </summary>
		internal bool UseCurrentData {
			// When true, Bold, Italic, FontFamilyName, FontSize and FontHash read the result data
			// of the current item instead of the merged data. BackColor and ForeColor always read
			// the merged data.
			get => _isCurrentDataRequested;
			set => _isCurrentDataRequested = value;
		}
		
		/// <summary>
		/// Applies the style adornments of the style.
		/// </summary>
		/// <param name="highlightingStyle">The highlighting style whose adornment data is to be merged.</param>
		public void ApplyHighlightingStyleAdornments(HighlightingStyle highlightingStyle) => highlightingStyle.ApplyAdornments(this);

		/// <summary>
		/// Merges the style's colors into the current instance.
		/// </summary>
		/// <param name="highlightingStyle">The highlighting style whose colors are to be merged.</param>
		public void ApplyHighlightingStyleColors(HighlightingStyle highlightingStyle) => highlightingStyle.ApplyColors(this);

		/// <summary>
		/// Merges the style's font settings into the current instance.
		/// </summary>
		/// <param name="highlightingStyle">The highlighting style whose font settings are to be merged.</param>
		public void ApplyHighlightingStyleFont(HighlightingStyle highlightingStyle) => highlightingStyle.ApplyFont(this);

		/// <summary>
		/// Sets the background color of the highlighting style.  This will be transparent blended if the
		/// value's alpha component is less than 255 (e.g. Color.FromArgb(64, 0, 0, 255)).
		/// </summary>
		public void SetBackColor(Color value)
		{
			// Only Color.Empty itself is skipped. Color.Transparent or FromArgb with alpha 0 is a
			// different value and blends with a weight of 0.
			if (value == Color.Empty)
				// Empty;
				return;
			else if (value.A == 255)
				// Don't transparent blend opaque colors
				_resultHighlightingStyleData.backColor = value;
			else
				// Transparent blend with existing back color if already set
				if (_resultHighlightingStyleData.backColor != Color.Empty)
				{
					// Example: a value of (64, 0, 0, 255) over white gives a blend of about 0.25,
					// so R and G become about 255 × (1 − 0.25), roughly 191, and B stays 255, each
					// truncated by the int cast. The result is opaque, so a later translucent
					// color blends over it.
					float blend = value.A / 255.0f;

					_resultHighlightingStyleData.backColor
						= Color.FromArgb((int)(value.R * blend + _resultHighlightingStyleData.backColor.R * (1 - blend)),
						(int)(value.G * blend + _resultHighlightingStyleData.backColor.G * (1 - blend)),
						(int)(value.B * blend + _resultHighlightingStyleData.backColor.B * (1 - blend)));
				}
				// Transparent blend with window color if back color is not yet set
				else if (_resultHighlightingStyleData.defaultBackColor != Color.Empty)
				{
					// Same blend, but against the window color passed to the constructor, used
					// when no back color was set for this item.
					float blend = value.A / 255.0f;

					_resultHighlightingStyleData.backColor
						= Color.FromArgb((int)(value.R * blend + _resultHighlightingStyleData.defaultBackColor.R * (1 - blend)),
						(int)(value.G * blend + _resultHighlightingStyleData.defaultBackColor.G * (1 - blend)),
						(int)(value.B * blend + _resultHighlightingStyleData.defaultBackColor.B * (1 - blend)));
				}
				else
					// Use exact color
					_resultHighlightingStyleData.backColor = value;
		}

		/// <summary>
		/// Sets the value that indicates whether the text is drawn with the <see cref="Font.Bold"/> style.
		/// </summary>
		public void SetBold(bool value)
		{
			_resultHighlightingStyleData.boldSet = true;
			_resultHighlightingStyleData.bold = value;
		}

		/// <summary>
		/// Sets the font face name the text is drawn with when it is drawn at its full scale.
		/// </summary>
		public void SetFontFamilyName(string value)
		{
			// Family name and size share fontSet, so setting either one marks both for copying,
			// and the other keeps whatever it held, which is the default after a reset.
			_resultHighlightingStyleData.fontSet = true;
			_resultHighlightingStyleData.fontFamilyName = value;
		}

		/// <summary>
		/// Sets the font size the text is drawn with, in points, when it is drawn at its full scale.
		/// </summary>
		public void SetFontSize(float value)
		{
			_resultHighlightingStyleData.fontSet = true;
			_resultHighlightingStyleData.fontSize = value;
		}

		/// <summary>
		/// Merges the foreground color of the style.
		/// </summary>
		public void SetForeColor(Color value)
		{
			// Empty;
			if (value != Color.Empty)
				_resultHighlightingStyleData.foreColor = value;
		}

		/// <summary>
		/// Sets the value that indicates whether the text is drawn with the <see cref="Font.Italic"/> style.
		/// </summary>
		public void SetItalic(bool value)
		{
			// There is no separate italic flag; Italic and Bold share boldSet.
			_resultHighlightingStyleData.boldSet = true;
			_resultHighlightingStyleData.italic = value;
		}

		private class StyleData
		{
			internal Color backColor = Color.Empty;
			internal Color defaultBackColor = Color.Empty;
			internal bool bold;
			internal string fontFamilyName;
			internal float fontSize;
			internal Color foreColor = Color.Empty;
			internal bool italic;
			internal bool isWhitespace;
			internal int left;
			internal int right;
			internal bool boldSet;
			internal bool fontSet;
			internal string text = string.Empty;
		}

		/// <summary>
		/// Cached information on a line.
		/// </summary>
		internal struct StyleRun
		{
			/// <summary>
			/// Bits 0-7 hold R, 8-15 G and 16-23 B, so alpha is not kept, and bits 24-26 hold the
			/// line style. Bit 27 set marks a border from the first constructor, with the corner
			/// style from bit 28 up. With bit 27 clear, bit 28 is the isBox flag and the line
			/// weight starts at bit 29. GetColor reads the low 24 bits as a Win32 0x00BBGGRR value,
			/// which matches this order: R 0x12, G 0x34 and B 0x56 pack to 0x563412. The masks
			/// after each right shift keep the results small even when bit 31 makes the value
			/// negative.
			/// </summary>
			internal int packedValue;

			/// <summary>
			/// Initializes a new instance of the StyleRun struct.
			/// </summary>
			internal StyleRun(Color backColor, HighlightingStyleLineStyle borderStyle, HighlightingStyleBorderCornerStyle borderCornerStyle)
			{
				// Line weight is not stored for borders, and bit 28 here belongs to the corner
				// style. This is why HasAlternateFlag reads bit 28 only when bit 27 is clear.
				packedValue = ((backColor.R) | (backColor.G << 8) | (backColor.B << 16) | ((int)borderStyle << 24) | (0x8000000) | ((int)borderCornerStyle << 28));
			}

			/// <summary>
			/// Initializes a new instance of the StyleRun struct.
			/// </summary>
			internal StyleRun(Color backColor, HighlightingStyleLineStyle borderStyle, HighlightingStyleLineWeight borderWeight, bool isBox)
			{
				// Line style values up to 6 fit the 3 bits that GetLineStyle reads back. Double
				// (2) puts the weight at bit 30.
				packedValue = (backColor.R) | (backColor.G << 8) | (backColor.B << 16) | ((int)borderStyle << 24) |
					(isBox ? 0x10000000 : 0) | ((int)borderWeight << 29);
			}

			/// <summary>
			/// Gets the color for the StyleRun.
			/// </summary>
			internal Color GetColor() => ColorTranslator.FromWin32(0x00FFFFFF & packedValue);

			/// <summary>
			/// Gets the border corner style for the StyleRun.
			/// </summary>
			internal HighlightingStyleBorderCornerStyle GetCornerStyle() => (HighlightingStyleBorderCornerStyle)((packedValue >> 28) & 0x0F);
		
			/// <summary>
			/// Gets whether the flag at bit 27 is set.
			/// </summary>
			internal bool HasNoLine() => ((packedValue >> 27) & 0x01) == 0x1;
		
			/// <summary>
			/// Gets whether neither of the flags is set.
			/// </summary>
			internal bool ShowsLine() => !HasNoLine() && !HasAlternateFlag();
		
			/// <summary>
			/// Gets whether the flag at bit 28 is set while the flag at bit 27 is not.
			/// </summary>
			internal bool HasAlternateFlag() => !HasNoLine() && ((packedValue >> 28) & 0x01) == 0x1;

			/// <summary>
			/// Gets the style for the line.
			/// </summary>
			internal HighlightingStyleLineStyle GetLineStyle() => (HighlightingStyleLineStyle)((packedValue >> 24) & 0x07);
		
			/// <summary>
			/// Gets the weight for the line.
			/// </summary>
			internal HighlightingStyleLineWeight GetLineWeight() => (HighlightingStyleLineWeight)((packedValue >> 29) & 0x07);
		}
	}
}
