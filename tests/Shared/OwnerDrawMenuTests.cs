/*
 * Calls the protected draw and measure handlers of owner-drawn menu items directly and checks
 * single pixels against the default color scheme. Items are first added to a context or main menu
 * so they have a parent, Draw paints onto a magenta bitmap so untouched pixels stand out, and
 * Measure returns the event arguments the item filled in; one test asks the Mono theme engine to
 * size an item instead.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.WinUICore;
using Xunit;

namespace Tests.Shared
{
	public class OwnerDrawMenuTests
	{
		private static readonly WindowsColorScheme Scheme = WindowsColorScheme.WindowsDefault;

		/// <summary>Draws an item as Windows asks an owner-drawn menu to, on a magenta bitmap.</summary>
		private static Bitmap Draw(MenuItem item, Rectangle bounds, DrawItemState state)
		{
			// The bitmap is 10 pixels wider than the bounds, so drawing past the right edge would
			// show on magenta.
			Bitmap bitmap = new Bitmap(bounds.Right + 10, bounds.Bottom);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.Magenta);
				typeof(MenuItem).GetMethod("OnDrawItem", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(item, new object[] { new DrawItemEventArgs(g, SystemInformation.MenuFont, bounds, item.Index, state) });
			}
			return bitmap;
		}

		private static MeasureItemEventArgs Measure(MenuItem item)
		{
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// The event arguments are returned after the graphics is disposed; only their
				// measured fields are read.
				MeasureItemEventArgs e = new MeasureItemEventArgs(g, item.Index);
				typeof(MenuItem).GetMethod("OnMeasureItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { e });
				return e;
			}
		}

		[Fact]
		public void ContextMenuItemsDrawTheIconColumnTheSeparatorAndTheHotItem()
		{
			OwnerDrawMenuItem find = new OwnerDrawMenuItem("Find", Shortcut.CtrlF);
			OwnerDrawMenuItem separator = new OwnerDrawMenuItem("-");
			// Adding the items to a context menu gives them a parent and an Index before they are
			// drawn.
			new OwnerDrawContextMenu().MenuItems.AddRange(new MenuItem[] { find, separator });

			// The icon column (16 pixel images + 8) starts at the item's left edge and is no wider than that
			Bitmap line = Draw(separator, new Rectangle(10, 0, 150, 3), DrawItemState.None);
			// The separator is drawn at x 10; pixel 9 lies left of the bounds and must stay
			// magenta.
			Assert.Equal(Color.Magenta.ToArgb(), line.GetPixel(9, 0).ToArgb());
			// Pixel 11 lies in the icon column, so it is not the plain menu background.
			Assert.NotEqual(Scheme.MenuBack.ToArgb(), line.GetPixel(11, 0).ToArgb());
			// 10 + 24 is the first pixel after the 24-pixel icon column, and one further in is
			// plain menu background.
			Assert.Equal(Scheme.MenuBack.ToArgb(), line.GetPixel(10 + 24 + 1, 0).ToArgb());
			// The separator line is drawn on the middle row, y 1 of 3, after the icon column and a
			// gap.
			Assert.Equal(Scheme.MenuBorder.ToArgb(), line.GetPixel(10 + 24 + 8 + 20, 1).ToArgb());
			Assert.Equal(3, Measure(separator).ItemHeight);

			Bitmap hot = Draw(find, new Rectangle(0, 0, 150, 22), DrawItemState.Selected);
			// A selected item gets the hot border at its corner and the hot background two pixels
			// in.
			Assert.Equal(Scheme.BarButtonHotBorder.ToArgb(), hot.GetPixel(0, 0).ToArgb());
			Assert.Equal(Scheme.BarButtonHotBack.ToArgb(), hot.GetPixel(2, 2).ToArgb());
			OwnerDrawMenuItem findWithoutShortcut = new OwnerDrawMenuItem("Find");
			new OwnerDrawContextMenu().MenuItems.Add(findWithoutShortcut);
			// The shortcut text makes the measured item wider than the same item without it.
			Assert.True(Measure(find).ItemWidth > Measure(findWithoutShortcut).ItemWidth);
		}

		[Fact]
		public void MonoLaysOutADropDownItemWideEnoughForItsText()
		{
			OwnerDrawMenuItem item = new OwnerDrawMenuItem("Etched border");
			new OwnerDrawContextMenu().MenuItems.Add(item);
			// ThemeEngine is internal to Windows Forms, so its Current property is read by
			// reflection.
			object theme = typeof(Control).Assembly.GetType("System.Windows.Forms.ThemeEngine").GetProperty("Current", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
			float text;
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// CalcItemSize sets the item's internal Width, read below.
				theme.GetType().GetMethod("CalcItemSize").Invoke(theme, new object[] { g, item, 0, 0, false });
				text = g.MeasureString(item.Text, SystemInformation.MenuFont).Width;
			}

			// The item draws its text in its width less two icon columns and 8 pixels
			Assert.True((int)typeof(MenuItem).GetProperty("Width", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item) - 2 * 24 - 8 >= text);
		}

		[Fact]
		public void MainMenuBarItemsDrawHotOnlyWhenSelected()
		{
			OwnerDrawMenuItem file = new OwnerDrawMenuItem("File");
			new OwnerDrawMainMenu().MenuItems.Add(file);

			// Selected, the bar item is drawn with the hot background.
			Assert.Equal(Scheme.BarButtonHotBack.ToArgb(), Draw(file, new Rectangle(0, 0, 40, 20), DrawItemState.Selected).GetPixel(2, 2).ToArgb());
			// Not selected, the bar item shows the plain Control color.
			Assert.Equal(SystemColors.Control.ToArgb(), Draw(file, new Rectangle(0, 0, 40, 20), DrawItemState.None).GetPixel(2, 2).ToArgb());
		}
	}
}
