using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Provides the GDI and user32 calls of the editor, written with managed drawing so that they run on every platform:
/// pens, brushes and fonts are managed objects behind handles, and text is measured with <see cref="TextRenderer"/>.
/// </summary>
internal sealed class NativeGdi
{
	/// <summary>
	/// Represents a rectangle that a text measurement fills in.
	/// </summary>
	internal class GdiRectangle
	{
		internal int Left;
		internal int Top;
		/// <summary>The right edge, which is the width of a measured text.</summary>
		internal int sk;
		internal int Bottom;

		internal GdiRectangle(int left, int top, int right, int bottom)
		{
			this.Left = left;
			this.Top = top;
			this.sk = right;
			this.Bottom = bottom;
		}
	}

	private const int DT_CALCRECT = 0x400;
	private static Hashtable selectedObjects = Hashtable.Synchronized(new Hashtable());

	private NativeGdi()
	{
	}

	/// <summary>
	/// Returns a handle to a managed object.
	/// </summary>
	private static IntPtr CreateHandle(object value)
	{
		// GCHandle.Alloc makes a normal handle that keeps the object alive until DeleteObject
		// frees it; a handle that is never deleted keeps its pen, brush or font for the life of
		// the process.
		return GCHandle.ToIntPtr(GCHandle.Alloc(value));
	}

	/// <summary>
	/// Returns the managed object behind a handle made by this class, or <c>null</c>.
	/// </summary>
	private static object GetObject(IntPtr handle)
	{
		// GCHandle.FromIntPtr throws on a zero handle, so zero is answered before the call.
		if (handle == IntPtr.Zero)
			return null;
		try
		{
			return GCHandle.FromIntPtr(handle).Target;
		}
		catch (InvalidOperationException)
		{
			return null;
		}
	}

	/// <summary>
	/// Creates a font handle from a copy of a font.
	/// </summary>
	/// <param name="font">The font.</param>
	/// <returns>The handle.</returns>
	internal static IntPtr CreateFont(Font font)
	{
		// The handle owns a clone, so the caller may dispose its own font right away.
		return CreateHandle(font.Clone());
	}

	/// <summary>
	/// Creates a pen handle.
	/// </summary>
	/// <param name="style">The pen style (0 for solid).</param>
	/// <param name="width">The width of the pen.</param>
	/// <param name="color">The color as a COLORREF.</param>
	/// <returns>The handle.</returns>
	internal static IntPtr CreatePen(int style, int width, int color)
	{
		// FromWin32 reads the value as a COLORREF laid out 0x00BBGGRR, so 0x0000FF gives red.
		return CreateHandle(new Pen(ColorTranslator.FromWin32(color), width));
	}

	/// <summary>
	/// Creates a solid brush handle.
	/// </summary>
	/// <param name="color">The color as a COLORREF.</param>
	/// <returns>The handle.</returns>
	internal static IntPtr CreateSolidBrush(int color)
	{
		return CreateHandle(new SolidBrush(ColorTranslator.FromWin32(color)));
	}

	/// <summary>
	/// Releases a pen, brush or font handle.
	/// </summary>
	/// <param name="handle">The handle.</param>
	/// <returns><c>true</c> if the handle was released.</returns>
	internal static bool DeleteObject(IntPtr handle)
	{
		object value = GetObject(handle);
		if (value == null)
			return false;
		// The object is disposed before its handle is freed; after this returns true the handle
		// value must not be used again.
		if (value is IDisposable)
			((IDisposable)value).Dispose();
		GCHandle.FromIntPtr(handle).Free();
		return true;
	}

	/// <summary>
	/// Selects a font into a device context for the next measurements.
	/// </summary>
	/// <param name="dc">The device context.</param>
	/// <param name="handle">The font handle.</param>
	/// <returns>The handle that was selected before.</returns>
	internal static IntPtr SelectObject(IntPtr dc, IntPtr handle)
	{
		// The table is keyed by the device-context value and is synchronized; the first selection
		// on a context returns IntPtr.Zero.
		object previous = selectedObjects[dc];
		selectedObjects[dc] = handle;
		return (previous != null ? (IntPtr)previous : IntPtr.Zero);
	}

	/// <summary>
	/// Measures text with the font selected into a device context (DrawText with DT_CALCRECT).
	/// </summary>
	/// <param name="dc">The device context.</param>
	/// <param name="text">The text.</param>
	/// <param name="count">The number of characters to measure.</param>
	/// <param name="rectangle">The rectangle that receives the size of the text.</param>
	/// <param name="format">The DrawText flags.</param>
	/// <param name="scaleX">The horizontal scale of the measurement.</param>
	/// <param name="scaleY">The vertical scale of the measurement.</param>
	/// <returns>The height of the text.</returns>
	internal static int a(IntPtr dc, string text, int count, GdiRectangle rectangle, int format, float scaleX, float scaleY)
	{
		object selected = selectedObjects[dc];
		// A context with no selection, or a handle that is not a font, is measured with
		// Control.DefaultFont.
		Font font = (selected != null ? GetObject((IntPtr)selected) as Font : null);
		if (font == null)
			font = Control.DefaultFont;
		// Empty or null text is measured as "M", so the height is never zero.
		if ((text == null) || (text.Length == 0))
			text = "M";
		// The count is clamped to the range 1 to the length: count 0 on "abc" measures "a", and
		// count 10 measures "abc".
		text = text.Substring(0, Math.Min(Math.Max(count, 1), text.Length));
		// A lone tab is measured as the width of one space.
		if (text == "\t")
			text = " ";
		Size size = TextRenderer.MeasureText(text, font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
		// Sizes are scaled and then rounded to even: width 7 at scaleX 1.5 is 10.5, which gives
		// 10.
		rectangle.sk = rectangle.Left + (int)Math.Round(size.Width * scaleX);
		rectangle.Bottom = rectangle.Top + (int)Math.Round(size.Height * scaleY);
		return rectangle.Bottom - rectangle.Top;
	}

	/// <summary>
	/// Returns the character of a virtual key (MapVirtualKey with MAPVK_VK_TO_CHAR), for a US keyboard layout.
	/// </summary>
	/// <param name="code">The virtual key code.</param>
	/// <param name="mapType">The kind of mapping (2 maps a key to its character).</param>
	/// <returns>The character, or <c>0</c> if the key has none.</returns>
	internal static uint MapVirtualKey(uint code, uint mapType)
	{
		Keys key = (Keys)code;
		// Keys.A to Keys.Z and Keys.D0 to Keys.D9 have the codes of the ASCII capitals and digits,
		// so the code is already the character.
		if ((key >= Keys.A) && (key <= Keys.Z))
			return code;
		if ((key >= Keys.D0) && (key <= Keys.D9))
			return code;
		// NumPad0 to NumPad9 map by offset, so NumPad7 yields '7'.
		if ((key >= Keys.NumPad0) && (key <= Keys.NumPad9))
			return (uint)('0' + (key - Keys.NumPad0));
		switch (key)
		{
			case Keys.Space: return ' ';
			case Keys.OemMinus: return '-';
			case Keys.Oemplus: return '=';
			case Keys.OemOpenBrackets: return '[';
			case Keys.OemCloseBrackets: return ']';
			case Keys.OemSemicolon: return ';';
			case Keys.OemQuotes: return '\'';
			case Keys.Oemcomma: return ',';
			case Keys.OemPeriod: return '.';
			case Keys.OemQuestion: return '/';
			case Keys.OemPipe: return '\\';
			case Keys.Oemtilde: return '`';
			case Keys.Multiply: return '*';
			case Keys.Add: return '+';
			case Keys.Subtract: return '-';
			case Keys.Divide: return '/';
			case Keys.Decimal: return '.';
		}
		return 0;
	}

	/// <summary>
	/// Sets the font of the input method window of a control; input method windows are placed by the platform here.
	/// </summary>
	/// <param name="handle">The window handle of the control.</param>
	/// <param name="font">The font.</param>
	internal static void SetupSearchControl(IntPtr handle, Font font)
	{
	}
}
