/*
 * Measures and caches per-font text metrics and GDI objects for a SyntaxEditor, and keeps a
 * per-offset table of character widths for the document. GetOrCreateFont is the hub: each distinct
 * family, size, bold and italic combination gets a GDI font handle and a FontMetrics record, and
 * adding a font can change the shared uniformCharWidth. While every font agrees on one width,
 * GetCharWidth answers from that single value. Otherwise charWidths holds one byte per offset,
 * filled by MeasureCharWidths and patched on each edit by OnDocumentModified. ResetFonts and
 * Dispose release the cached font handles, and Dispose also frees the cached brushes and pens.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor;

internal class EditorTextMetrics : DisposableObject
{
	/// <summary>
	/// Cached measurements for one font combination, stored in fonts or scaledFonts under Hash.
	/// </summary>
	internal class FontMetrics
	{
		/// <summary>
		/// 256-entry width table indexed by character code; allocated only when IsUniform is false,
		/// otherwise left null.
		/// </summary>
		internal byte[] Widths;

		internal byte CharWidth;

		internal byte Descent;

		/// <summary>
		/// Descent minus the smallest descent in the same dictionary minus one, recomputed for
		/// every cached font whenever a font is added.
		/// </summary>
		internal int LineOffset;

		internal bool Bold;

		internal string FamilyName;

		internal int Hash;

		internal bool Italic;

		internal float Size;

		internal byte HardLineEndWidth;

		/// <summary>
		/// GDI font handle owned by this cache and deleted in ResetFonts.
		/// </summary>
		internal IntPtr Hfont;

		internal byte Height;

		/// <summary>
		/// True only when Unicode is off and the values read after the "W" and "i" calls match, so
		/// CharWidth can stand in for every character below 256.
		/// </summary>
		internal bool IsUniform;

		internal byte SoftLineEndWidth;

		internal byte TabWidth;
	}

	/// <summary>
	/// Captures the editor font's family, size and style at construction; the public fields stay
	/// unset until Apply copies the saved values into them.
	/// </summary>
	private class FontSnapshot
	{
		private bool savedBold;

		private string savedFamilyName;

		private bool savedItalic;

		private float savedSize;

		internal bool Bold;

		internal string FamilyName;

		internal float Size;

		internal bool Italic;

		internal FontSnapshot(Font font)
		{
			savedBold = font.Bold;
			savedFamilyName = font.FontFamily.Name;
			savedItalic = font.Italic;
			savedSize = font.SizeInPoints;
		}

		/// <summary>
		/// Restores the captured values, so overrides made for one highlighting style don't carry
		/// over to the next.
		/// </summary>
		internal void Apply()
		{
			Bold = savedBold;
			Italic = savedItalic;
			FamilyName = savedFamilyName;
			Size = savedSize;
		}
	}

	private const byte NonUniformWidth = byte.MaxValue;

	private const int CharTableSize = 256;

	private const int MeasureTextFlags = 3104;

	private HybridDictionary brushes;

	/// <summary>
	/// Holds one width byte per document offset plus one trailing byte, because every rebuild
	/// starts from a one-byte buffer and inserts the measured widths before it.
	/// </summary>
	private ByteBuffer charWidths = new ByteBuffer(1);

	/// <summary>
	/// Smallest nonzero descent among the unscaled fonts; 0 means none measured yet.
	/// </summary>
	private int minDescent;

	/// <summary>
	/// Three states: 0 means no font measured since the last reset, 1 to 254 is the width every
	/// font shares, and byte.MaxValue marks mixed widths.
	/// </summary>
	private byte uniformCharWidth;

	private HybridDictionary fonts;

	/// <summary>
	/// Set while ResetFonts builds its batch of fonts, so GetOrCreateFont skips the full width
	/// rebuild it would otherwise trigger.
	/// </summary>
	private bool isResettingFonts;

	private HybridDictionary pens;

	private int scaledMinDescent;

	/// <summary>
	/// Fonts created with a scale other than 1, kept apart from fonts because the hash key ignores
	/// scale.
	/// </summary>
	private HybridDictionary scaledFonts;

	private SyntaxEditor editor;

	private HighlightingStyle gutterStyle;

	private HighlightingStyle marginStyle;

	private HighlightingStyle defaultGutterStyle;

	private HighlightingStyle defaultMarginStyle;

	/// <summary>
	/// Allocates the empty caches and the fallback gutter and collapsed-outlining styles that are
	/// used when the language defines neither style.
	/// </summary>
	internal EditorTextMetrics(SyntaxEditor editor)
	{
		int stringId = 18;
		this.editor = editor;
		brushes = new HybridDictionary();
		fonts = new HybridDictionary();
		pens = new HybridDictionary();
		scaledFonts = new HybridDictionary();
		defaultGutterStyle = new HighlightingStyle("LineNumberMarginStyle", null, Color.Empty, Color.Silver);
		defaultMarginStyle = new HighlightingStyle("OutliningCollapsedTextStyle", null, Color.Gray, Color.Empty);
		defaultMarginStyle.BorderStyle = HighlightingStyleLineStyle.Solid;
		defaultMarginStyle.BorderCornerStyle = HighlightingStyleBorderCornerStyle.SinglePixelRounded;
	}

	/// <summary>
	/// Resolved lazily and cached until ResetFonts clears it; a language style is cloned, so
	/// changes to the cached copy don't reach the language. Reading it requires editor.Document to
	/// be set.
	/// </summary>
	internal HighlightingStyle GutterStyle()
	{
		int stringId = 11;
		if (gutterStyle == null)
		{
			HighlightingStyle style = editor.Document.Language.HighlightingStyles["LineNumberMarginStyle"];
			if (style != null)
			{
				gutterStyle = style.Clone();
				return gutterStyle;
			}
			gutterStyle = defaultGutterStyle;
			return gutterStyle;
		}
		return gutterStyle;
	}

	internal HighlightingStyle MarginStyle()
	{
		int stringId = 7;
		if (marginStyle == null)
		{
			HighlightingStyle style = editor.Document.Language.HighlightingStyles["OutliningCollapsedTextStyle"];
			if (style != null)
			{
				marginStyle = style.Clone();
				return marginStyle;
			}
			marginStyle = defaultMarginStyle;
			return marginStyle;
		}
		return marginStyle;
	}

	/// <summary>
	/// Covers only unscaled fonts and returns 0 when none are cached.
	/// </summary>
	internal int MaxFontHeight()
	{
		int maxHeight = 0;
		foreach (FontMetrics metrics in fonts.Values)
		{
			maxHeight = Math.Max(metrics.Height, maxHeight);
		}
		return maxHeight;
	}

	/// <summary>
	/// Adds one pixel to the tallest font and never goes below the editor's minimum. Example:
	/// heights 15 and 17 with a minimum of 20 give max(20, 18) = 20.
	/// </summary>
	internal int LineHeight()
	{
		return Math.Max(editor.MinimumDisplayLineHeight, MaxFontHeight() + 1);
	}

	private void DeleteBrushes()
	{
		foreach (IntPtr brush in brushes.Values)
		{
			NativeGdi.DeleteObject(brush);
		}
		brushes.Clear();
	}

	/// <summary>
	/// Drops the cached styles and all font handles; resetting uniformCharWidth to 0 lets the first
	/// font created afterwards set the shared width again.
	/// </summary>
	internal void ResetFonts(bool createFonts)
	{
		gutterStyle = null;
		marginStyle = null;
		foreach (FontMetrics metrics in fonts.Values)
		{
			NativeGdi.DeleteObject(metrics.Hfont);
		}
		foreach (FontMetrics item in scaledFonts.Values)
		{
			NativeGdi.DeleteObject(item.Hfont);
		}
		fonts.Clear();
		scaledFonts.Clear();
		uniformCharWidth = 0;
		if (createFonts)
		{
			isResettingFonts = true;
			try
			{
				// The default font is created first, so it seeds uniformCharWidth and minDescent
				// before any style font.
				GetDefaultFont();
				if (editor.Document != null)
				{
					FontSnapshot snapshot = new FontSnapshot(editor.Font);
					// The extra slot holds the gutter style, so its font is created along with the
					// language styles.
					HighlightingStyle[] highlightingStyles = new HighlightingStyle[editor.Document.Language.HighlightingStyles.Count + 1];
					if (editor.Document.Language.HighlightingStyles.Count > 0)
					{
						((System.Collections.ICollection)editor.Document.Language.HighlightingStyles).CopyTo(highlightingStyles, 0);
					}
					highlightingStyles[highlightingStyles.Length - 1] = GutterStyle();
					foreach (HighlightingStyle highlightingStyle in highlightingStyles)
					{
						snapshot.Apply();
						if (highlightingStyle.HasFontChange)
						{
							if (highlightingStyle.FontFamilyName != null)
							{
								snapshot.FamilyName = highlightingStyle.FontFamilyName;
							}
							// A size of 0 and DefaultableBoolean.Default both mean the editor
							// font's value is kept.
							if (highlightingStyle.FontSize != 0f)
							{
								snapshot.Size = highlightingStyle.FontSize;
							}
							if (highlightingStyle.Bold != DefaultableBoolean.Default)
							{
								snapshot.Bold = (highlightingStyle.Bold == DefaultableBoolean.True);
							}
							if (highlightingStyle.Italic != DefaultableBoolean.Default)
							{
								snapshot.Italic = (highlightingStyle.Italic == DefaultableBoolean.True);
							}
							GetOrCreateFont(snapshot.FamilyName, snapshot.Size, snapshot.Bold, snapshot.Italic, 1f, 1f);
						}
					}
				}
			}
			finally
			{
				isResettingFonts = false;
			}
		}
	}

	private void DeletePens()
	{
		foreach (IntPtr pen in pens.Values)
		{
			NativeGdi.DeleteObject(pen);
		}
		pens.Clear();
	}

	/// <summary>
	/// Brushes are cached by color and stay owned here until DeleteBrushes runs in Dispose.
	/// </summary>
	internal IntPtr GetBrush(Color color)
	{
		object cached = brushes[color];
		if (cached != null)
		{
			return (IntPtr)cached;
		}
		IntPtr intPtr = NativeGdi.CreateSolidBrush(ColorTranslator.ToWin32(color));
		brushes.Add(color, intPtr);
		return intPtr;
	}

	/// <summary>
	/// Assumes offset indexes charWidths whenever widths are not uniform.
	/// </summary>
	internal byte GetCharWidth(int offset)
	{
		if (uniformCharWidth != byte.MaxValue)
		{
			return uniformCharWidth;
		}
		return charWidths[offset];
	}

	internal FontMetrics GetDefaultFont()
	{
		return GetOrCreateFont(editor.Font.FontFamily.Name, editor.Font.SizeInPoints, editor.Font.Bold, editor.Font.Italic, 1f, 1f);
	}

	/// <summary>
	/// Because + binds tighter than ^, the bold and italic bits are added to the scaled size before
	/// the XOR. Example: size 10.5 bold gives 1050 + 536870912 = 536871962, which is then XORed
	/// with the family hash. Scale takes no part in the hash.
	/// </summary>
	internal static int ComputeFontHash(string familyName, float size, bool bold, bool italic)
	{
		return familyName.GetHashCode() ^ (int)(size * 100f) + (bold ? 536870912 : 0) + (italic ? 268435456 : 0);
	}

	/// <summary>
	/// Returns the cached record if the hash is present; otherwise it builds the GDI font, records
	/// height and descent, reads the width values, updates the shared uniform width, stores the
	/// record and recomputes every LineOffset.
	/// </summary>
	internal FontMetrics GetOrCreateFont(string familyName, float size, bool bold, bool italic, float scaleX, float scaleY)
	{
		int stringId = 10;
		FontMetrics metrics;
		if (scaleX != 1f)
		{
			metrics = (FontMetrics)scaledFonts[ComputeFontHash(familyName, size, bold, italic)];
		}
		else
		{
			metrics = (FontMetrics)fonts[ComputeFontHash(familyName, size, bold, italic)];
		}
		if (metrics != null)
		{
			return metrics;
		}
		metrics = new FontMetrics();
		metrics.Hash = ComputeFontHash(familyName, size, bold, italic);
		metrics.FamilyName = familyName;
		metrics.Size = size;
		metrics.Bold = bold;
		metrics.Italic = italic;
		FontStyle fontStyle = FontStyle.Regular;
		if (bold)
		{
			fontStyle |= FontStyle.Bold;
		}
		if (italic)
		{
			fontStyle |= FontStyle.Italic;
		}
		// Scaled fonts treat size as pixels; unscaled fonts use the Font constructor's default
		// unit.
		Font font = (scaleX != 1f) ? new Font(familyName, size, fontStyle, GraphicsUnit.Pixel) : new Font(familyName, size, fontStyle);
		int emHeight = font.FontFamily.GetEmHeight(font.Style);
		int cellDescent = font.FontFamily.GetCellDescent(font.Style);
		// Converts design units to the font's size unit. Example: em height 2048, cell descent 434
		// and size 16 give 434 * 16 / 2048 ≈ 3.39, stored as 3.
		float unitScale = font.Size / (float)emHeight;
		metrics.Height = (byte)Math.Min(255L, font.Height);
		metrics.Descent = (byte)Math.Min(255L, Math.Round(cellDescent * unitScale));
		if (scaleX != 1f)
		{
			// A stored value of 0 means no minimum yet, so the first font's descent is taken as it
			// is.
			scaledMinDescent = ((scaledMinDescent > 0) ? Math.Min((int)metrics.Descent, scaledMinDescent) : metrics.Descent);
		}
		else
		{
			minDescent = ((minDescent > 0) ? Math.Min((int)metrics.Descent, minDescent) : metrics.Descent);
		}
		metrics.Hfont = NativeGdi.CreateFont(font);
		font.Dispose();
		NativeGdi.GdiRectangle textSize = new NativeGdi.GdiRectangle(0, 0, 0, 0);
		Graphics graphics = editor.CreateGraphics();
		IntPtr dc = graphics.GetHdc();
		// The previous font is kept so it can be selected back before the device context is
		// released.
		IntPtr previousFont = NativeGdi.SelectObject(dc, metrics.Hfont);
		NativeGdi.a(dc, "W", 1, textSize, 3104, scaleX, scaleY);
		metrics.CharWidth = (byte)Math.Min(255L, textSize.sk);
		NativeGdi.a(dc, "i", 1, textSize, 3104, scaleX, scaleY);
		metrics.IsUniform = (!editor.UnicodeEnabled && metrics.CharWidth == (byte)Math.Min(255L, textSize.sk));
		NativeGdi.a(dc, " ", 1, textSize, 3104, scaleX, scaleY);
		metrics.TabWidth = (byte)Math.Min(255L, textSize.sk);
		metrics.CharWidth = (byte)Math.Min(255L, textSize.sk);
		NativeGdi.a(dc, editor.WhitespaceHardLineEndCharacter.ToString(), 1, textSize, 3104, scaleX, scaleY);
		metrics.HardLineEndWidth = (byte)Math.Min(255L, textSize.sk);
		NativeGdi.a(dc, editor.WhitespaceSoftLineEndCharacter.ToString(), 1, textSize, 3104, scaleX, scaleY);
		metrics.SoftLineEndWidth = (byte)Math.Min(255L, textSize.sk);
		// Captured before this font changes uniformCharWidth, so the code below can tell whether
		// adding it switched the cache to mixed widths.
		bool wasUniform = HasUniformWidth();
		if (metrics.IsUniform)
		{
			if (uniformCharWidth == 0)
			{
				// Capped at 254 so a real width never equals the byte.MaxValue marker.
				uniformCharWidth = Math.Min(metrics.CharWidth, (byte)254);
			}
			else if (uniformCharWidth != metrics.CharWidth)
			{
				uniformCharWidth = byte.MaxValue;
			}
		}
		else
		{
			uniformCharWidth = byte.MaxValue;
			// A non-uniform font switches the whole cache to mixed widths and gets a full
			// 256-entry table.
			metrics.Widths = new byte[256];
			for (int i = 0; i < 256; i++)
			{
				NativeGdi.a(dc, ((char)i).ToString(), 1, textSize, 3104, scaleX, scaleY);
				metrics.Widths[i] = (byte)Math.Min(255L, textSize.sk);
				// A zero value from the call falls back to CharWidth, so no table entry is left at
				// zero.
				if (metrics.Widths[i] == 0)
				{
					metrics.Widths[i] = metrics.CharWidth;
				}
			}
			// Tab (9) and line feed (10) take the tab and hard line end widths instead of the
			// per-character values.
			metrics.Widths[9] = metrics.TabWidth;
			metrics.Widths[10] = metrics.HardLineEndWidth;
		}
		NativeGdi.SelectObject(dc, previousFont);
		graphics.ReleaseHdc(dc);
		graphics.Dispose();
		if (scaleX != 1f)
		{
			scaledFonts.Add(metrics.Hash, metrics);
			foreach (FontMetrics item in scaledFonts.Values)
			{
				// Every LineOffset is recomputed because the new font may have lowered the shared
				// minimum descent.
				item.LineOffset = item.Descent - scaledMinDescent - 1;
			}
		}
		else
		{
			fonts.Add(metrics.Hash, metrics);
			foreach (FontMetrics item2 in fonts.Values)
			{
				item2.LineOffset = item2.Descent - minDescent - 1;
			}
			// Rebuilds only when this font turned the cache from uniform to mixed widths, since
			// the per-offset buffer then has to be filled in.
			if (!isResettingFonts && wasUniform != HasUniformWidth() && !HasUniformWidth())
			{
				RebuildAllWidths();
			}
		}
		return metrics;
	}

	/// <summary>
	/// Starts from the resolver's reset font, applies the token's style, then applies each visible
	/// span indicator that covers the offset and changes the font. A lineIndex of -1 skips the
	/// indicators.
	/// </summary>
	internal FontMetrics GetFontAt(int lineIndex, int offset)
	{
		HighlightingStyleResolver highlightingStyleResolver = editor.HighlightingStyleResolver;
		highlightingStyleResolver.UseCurrentData = true;
		highlightingStyleResolver.ResetCurrentFont();
		int tokenIndex = editor.Document.Tokens.IndexOf(offset);
		HighlightingStyle highlightingStyle = editor.Document.Language.ResolveHighlightingStyle(editor.Document.Tokens[tokenIndex]);
		if (highlightingStyle.HasFontChange)
		{
			highlightingStyle.ApplyFont(highlightingStyleResolver);
		}
		if (editor.Document.SpanIndicatorLayers.HasFontChange && lineIndex != -1)
		{
			DocumentLineSpanIndicatorCollection spanIndicators = editor.Document.Lines[lineIndex].SpanIndicators;
			if (spanIndicators.Count > 0)
			{
				foreach (SpanIndicator item in spanIndicators)
				{
					if (item.Layer.Visible && item.TextRange.Contains(offset) && item.HasFontChange)
					{
						item.ApplyHighlightingStyleFont(highlightingStyleResolver);
					}
				}
			}
		}
		return GetOrCreateFont(highlightingStyleResolver.FontFamilyName, highlightingStyleResolver.FontSize, highlightingStyleResolver.Bold, highlightingStyleResolver.Italic, 1f, 1f);
	}

	internal IntPtr GetPen(Color color)
	{
		object cached = pens[color];
		if (cached != null)
		{
			return (IntPtr)cached;
		}
		IntPtr intPtr = NativeGdi.CreatePen(0, 1, ColorTranslator.ToWin32(color));
		pens.Add(color, intPtr);
		return intPtr;
	}

	/// <summary>
	/// With uniform widths this returns the shared width directly. Otherwise it resolves the font
	/// at the offset from the token style and the line's span indicators, creating the font if
	/// needed, and returns a width from that font's metrics.
	/// </summary>
	internal byte GetCharWidthAt(int lineIndex, int offset)
	{
		if (!HasUniformWidth())
		{
			int tokenIndex = editor.Document.Tokens.IndexOf(offset);
			HighlightingStyle highlightingStyle = editor.Document.Language.ResolveHighlightingStyle(editor.Document.Tokens[tokenIndex]);
			DocumentLineSpanIndicatorCollection spanIndicators = editor.Document.Lines[lineIndex].SpanIndicators;
			HighlightingStyleResolver highlightingStyleResolver = editor.HighlightingStyleResolver;
			highlightingStyleResolver.UseCurrentData = true;
			highlightingStyleResolver.ResetCurrentFont();
			if (highlightingStyle.HasFontChange)
			{
				highlightingStyle.ApplyFont(highlightingStyleResolver);
			}
			if (spanIndicators.Count > 0)
			{
				foreach (SpanIndicator item in spanIndicators)
				{
					if ((item.Layer == null || item.Layer.Visible) && item.TextRange.Contains(offset))
					{
						item.ApplyHighlightingStyleFont(highlightingStyleResolver);
					}
				}
			}
			return GetOrCreateFont(highlightingStyleResolver.FontFamilyName, highlightingStyleResolver.FontSize, highlightingStyleResolver.Bold, highlightingStyleResolver.Italic, 1f, 1f).TabWidth;
		}
		return uniformCharWidth;
	}

	/// <summary>
	/// Uses the default font unless the style changes the font; the previously selected GDI object
	/// is restored only if the first SelectObject returned a handle.
	/// </summary>
	internal int MeasureTextWidth(string text, HighlightingStyle style)
	{
		Graphics graphics = editor.CreateGraphics();
		IntPtr dc = graphics.GetHdc();
		FontMetrics defaultFont = GetDefaultFont();
		IntPtr handle = NativeGdi.SelectObject(dc, defaultFont.Hfont);
		HighlightingStyleResolver highlightingStyleResolver = editor.HighlightingStyleResolver;
		highlightingStyleResolver.UseCurrentData = true;
		highlightingStyleResolver.ResetCurrentFont();
		if (style.HasFontChange)
		{
			style.ApplyFont(highlightingStyleResolver);
			NativeGdi.SelectObject(dc, GetOrCreateFont(highlightingStyleResolver.FontFamilyName, highlightingStyleResolver.FontSize, highlightingStyleResolver.Bold, highlightingStyleResolver.Italic, 1f, 1f).Hfont);
		}
		NativeGdi.GdiRectangle textSize = new NativeGdi.GdiRectangle(0, 0, 0, 0);
		NativeGdi.a(dc, text, text.Length, textSize, 3104, 1f, 1f);
		if (handle != IntPtr.Zero)
		{
			NativeGdi.SelectObject(dc, handle);
		}
		graphics.ReleaseHdc(dc);
		graphics.Dispose();
		return textSize.sk;
	}

	/// <summary>
	/// Walks the range one offset at a time while tracking the current token and line, and resolves
	/// the font for each character through the shared resolver. It returns one byte per offset, so
	/// the result lines up with charWidths.
	/// </summary>
	private byte[] MeasureCharWidths(Document document, int lineIndex, TextRange textRange)
	{
		byte[] widths = new byte[textRange.Length];
		DocumentLineCollection lines = document.Lines;
		int lineEndOffset = lines.GetLineEndOffset(lineIndex);
		DocumentLineSpanIndicatorCollection spanIndicators = null;
		bool hasFontChange = document.SpanIndicatorLayers.HasFontChange;
		if (hasFontChange)
		{
			spanIndicators = document.Lines[lineIndex].SpanIndicators;
		}
		TokenCollection tokens = editor.Document.Tokens;
		int tokenCount = tokens.Count;
		int tokenIndex = tokens.IndexOf(textRange.StartOffset);
		int nextTokenOffset = -1;
		// The start offset of the next token triggers a style change; -1 means the range starts in
		// the last token and no change comes.
		if (tokenIndex < tokenCount - 1)
		{
			nextTokenOffset = tokens[tokenIndex + 1].StartOffset;
		}
		HighlightingStyle highlightingStyle = editor.Document.Language.ResolveHighlightingStyle(tokens[tokenIndex]);
		Graphics graphics = editor.CreateGraphics();
		IntPtr dc = graphics.GetHdc();
		FontMetrics defaultFont = GetDefaultFont();
		FontMetrics currentFont = null;
		int widthIndex = 0;
		IntPtr originalFont = IntPtr.Zero;
		bool fontChanged = true;
		StringBuilder coreTextBuffer = document.GetCoreTextBuffer();
		// Records whether the resolver holds anything other than the reset font, so it is reset
		// only after a character actually changed it.
		bool resolverChanged = false;
		HighlightingStyleResolver highlightingStyleResolver = editor.HighlightingStyleResolver;
		highlightingStyleResolver.UseCurrentData = true;
		highlightingStyleResolver.ResetCurrentFont();
		NativeGdi.GdiRectangle textSize = new NativeGdi.GdiRectangle(0, 0, 0, 0);
		for (int offset = textRange.StartOffset; offset < textRange.EndOffset; offset++)
		{
			if (resolverChanged)
			{
				highlightingStyleResolver.ResetCurrentFont();
				resolverChanged = false;
			}
			// The tokenCount - 2 bound keeps tokenIndex + 1 a valid index when the next start
			// offset is read.
			if (offset == nextTokenOffset && tokenIndex < tokenCount - 2)
			{
				tokenIndex++;
				nextTokenOffset = tokens[tokenIndex + 1].StartOffset;
				highlightingStyle = editor.Document.Language.ResolveHighlightingStyle(tokens[tokenIndex]);
			}
			if (highlightingStyle.HasFontChange)
			{
				highlightingStyle.ApplyFont(highlightingStyleResolver);
				resolverChanged = true;
			}
			// Lines are tracked only when span indicators can change fonts; the range may run past
			// the starting line.
			if (hasFontChange && offset > lineEndOffset)
			{
				lineIndex++;
				lineEndOffset = lines.GetLineEndOffset(lineIndex);
				spanIndicators = lines[lineIndex].SpanIndicators;
			}
			if (spanIndicators != null && spanIndicators.Count > 0)
			{
				foreach (SpanIndicator item in spanIndicators)
				{
					if (item.Layer.Visible && item.TextRange.Contains(offset) && item.HasFontChange)
					{
						item.ApplyHighlightingStyleFont(highlightingStyleResolver);
						resolverChanged = true;
					}
				}
			}
			// Characters that no style or indicator changed use the default font without a hash
			// lookup.
			if (!resolverChanged)
			{
				currentFont = defaultFont;
			}
			else
			{
				int fontHash = highlightingStyleResolver.FontHash;
				if (currentFont == null || currentFont.Hash != fontHash)
				{
					currentFont = GetOrCreateFont(highlightingStyleResolver.FontFamilyName, highlightingStyleResolver.FontSize, highlightingStyleResolver.Bold, highlightingStyleResolver.Italic, 1f, 1f);
					fontChanged = true;
				}
			}
			// Offsets past the text buffer are skipped without advancing widthIndex, so their
			// entries stay 0.
			if (offset >= coreTextBuffer.Length)
			{
				continue;
			}
			char ch = coreTextBuffer[offset];
			// Characters outside the 256-entry tables are measured one by one with the resolved
			// font selected into the context.
			if (ch >= 256)
			{
				if (fontChanged)
				{
					if (originalFont != IntPtr.Zero)
					{
						NativeGdi.SelectObject(dc, currentFont.Hfont);
					}
					else
					{
						// The first selection saves the context's original font so it can be
						// restored after the loop.
						originalFont = NativeGdi.SelectObject(dc, currentFont.Hfont);
					}
					fontChanged = false;
				}
				NativeGdi.a(dc, ch.ToString(), 1, textSize, 3104, 1f, 1f);
				widths[widthIndex++] = (byte)Math.Min(255L, textSize.sk);
			}
			else if (currentFont.IsUniform)
			{
				// Characters below 256 are looked up from the font's cached metrics without
				// another GDI call.
				widths[widthIndex++] = currentFont.CharWidth;
			}
			else
			{
				widths[widthIndex++] = currentFont.Widths[ch];
			}
		}
		if (originalFont != IntPtr.Zero)
		{
			NativeGdi.SelectObject(dc, originalFont);
		}
		graphics.ReleaseHdc(dc);
		graphics.Dispose();
		return widths;
	}

	/// <summary>
	/// With uniform widths the buffer collapses to the single shared byte. Otherwise the bytes for
	/// the dirty span are removed and replaced with new measurements.
	/// </summary>
	internal void OnDocumentModified(DocumentModificationEventArgs e)
	{
		if (HasUniformWidth())
		{
			charWidths = new ByteBuffer(1);
			charWidths.AppendBytes(new byte[1] { uniformCharWidth });
			return;
		}
		// Covers both the dirty range and the edited text, clipped to the new document length.
		int startOffset = Math.Min(e.DirtyTextRange.StartOffset, e.Modification.StartOffset);
		int endOffset = Math.Min(e.Document.Length, Math.Max(e.DirtyTextRange.EndOffset, e.Modification.InsertionEndOffset));
		// A full text replacement restarts the buffer from a single default-width byte.
		if (e.Modification.HasFlag(DocumentModificationFlags.TextReplacement))
		{
			charWidths = new ByteBuffer(1);
			charWidths.AppendBytes(new byte[1] { GetDefaultFont().CharWidth });
		}
		else
		{
			// Old bytes to remove: the part before the edit, the deleted text and the part after
			// the insertion. Example: dirty range 10 to 20, edit at 12 deleting 3 and inserting 5
			// (insertion end 17) gives 2 + 3 + 3 = 8 removed, then 10 inserted, a net gain of 2.
			int removedLength = Math.Max(0, e.Modification.StartOffset - startOffset) + e.Modification.DeletedText.Length + Math.Max(0, endOffset - e.Modification.InsertionEndOffset);
			if (removedLength > 0)
			{
				charWidths.RemoveRange(startOffset, removedLength);
			}
		}
		if (endOffset - startOffset > 0)
		{
			// Falls back to a line search when the edit's start line doesn't contain the widened
			// start offset.
			int lineIndex = e.Modification.StartLineIndex;
			if (!e.Document.Lines[lineIndex].Contains(startOffset))
			{
				lineIndex = e.Document.Lines.IndexOf(startOffset);
			}
			charWidths.InsertBytes(startOffset, MeasureCharWidths(e.Document, lineIndex, new TextRange(startOffset, endOffset)));
		}
	}

	/// <summary>
	/// Rebuilds the whole per-offset buffer; mixed widths measure the full document ahead of a
	/// trailing default-width byte.
	/// </summary>
	internal void RebuildAllWidths()
	{
		if (HasUniformWidth())
		{
			charWidths = new ByteBuffer(1);
			charWidths.AppendBytes(new byte[1] { uniformCharWidth });
		}
		else
		{
			charWidths = new ByteBuffer(1);
			charWidths.AppendBytes(new byte[1] { GetDefaultFont().CharWidth });
			if (editor != null && editor.Document != null)
			{
				if (editor.Document.HasContent)
				{
					charWidths.InsertBytes(0, MeasureCharWidths(editor.Document, 0, new TextRange(0, editor.Document.Length)));
				}
			}
		}
	}

	/// <summary>
	/// Remeasures one range in place, keeping the buffer's length.
	/// </summary>
	internal void UpdateWidths(TextRange textRange)
	{
		int lineIndex = editor.Document.Lines.IndexOf(textRange.StartOffset);
		// Called for its effect of ensuring the font exists; creating it can switch to mixed
		// widths and rebuild everything, so the uniform check comes afterwards.
		GetFontAt(lineIndex, textRange.StartOffset);
		if (!HasUniformWidth())
		{
			charWidths.RemoveRange(textRange.StartOffset, textRange.Length);
			charWidths.InsertBytes(textRange.StartOffset, MeasureCharWidths(editor.Document, lineIndex, textRange));
		}
	}

	private bool HasUniformWidth()
	{
		return uniformCharWidth != byte.MaxValue;
	}

	/// <summary>
	/// Releases the brush, font and pen handles, clears the descent minimums and detaches from the
	/// editor.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			DeleteBrushes();
			ResetFonts(false);
			DeletePens();
			minDescent = 0;
			scaledMinDescent = 0;
			editor = null;
		}
		base.Dispose(disposing);
	}
}

/// <summary>
/// Event data carrying one ChangeInfo, handed back unchanged by Change().
/// </summary>
internal class ItemEventArgs : EventArgs
{
	private ChangeInfo change;

	public ItemEventArgs(ChangeInfo change)
	{
		this.change = change;
	}

	public ChangeInfo Change()
	{
		return change;
	}
}
