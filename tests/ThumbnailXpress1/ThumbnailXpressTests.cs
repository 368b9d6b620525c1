/*
 * Drives the ThumbnailXpress control against a new temporary folder of images each test writes
 * itself, then checks what the items, filters, selection, error events and thumbnail cache report.
 * Tiff and Image write files whose names, page counts and sizes are known, and Names flattens the
 * item list into name:type:pages strings for comparison. The control is disposed and the folder
 * deleted after each test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DorreVik.WinForms.ThumbnailXpress1;
using Xunit;

namespace Tests.ThumbnailXpress1
{
	/// <summary>Uses the ThumbnailXpress control as a program does, on a folder of images made in the test.</summary>
	public class ThumbnailXpressTests : IDisposable
	{
		/// <summary>
		/// A new GUID folder per test class instance, so tests do not see each other's files; the
		/// constructor adds an empty sub folder and Dispose deletes it with everything in it.
		/// </summary>
		private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		private readonly ClickableThumbnails _tx = new ClickableThumbnails();

		private class ClickableThumbnails : ThumbnailXpress
		{
			/// <summary>
			/// Calls the protected mouse-down handler as a single left click at x, y, so tests can
			/// select by position.
			/// </summary>
			public void Click(int x, int y)
			{
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
			}
		}

		public ThumbnailXpressTests()
		{
			Directory.CreateDirectory(Path.Combine(_dir, "sub"));
		}

		public void Dispose()
		{
			_tx.Dispose();
			Directory.Delete(_dir, true);
		}

		/// <summary>
		/// Saves a 20 x 10 bitmap filled with one colour in the given format and returns its path.
		/// </summary>
		private string Image(string name, Color color, ImageFormat format)
		{
			string path = Path.Combine(_dir, name);
			using (Bitmap bitmap = new Bitmap(20, 10))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
					g.Clear(color);
				bitmap.Save(path, format);
			}
			return path;
		}

		// an uncompressed RGB TIFF of 8x4 pixels a page (System.Drawing on Mono cannot write several pages)
		private string Tiff(string name, int pages)
		{
			string path = Path.Combine(_dir, name);
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				// The little-endian II header with the first directory at offset 8, right after
				// these 8 bytes; BinaryWriter also writes little-endian, so every later value
				// matches it.
				w.Write(new byte[] { (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0 });
				for (int p = 0; p < pages; p++)
				{
					// Each page is a 2-byte entry count, 9 entries of 12 bytes (tag, type, count,
					// value), a 4-byte next offset, 6 bytes at bits and 96 bytes at data: for page
					// 0, bits = 8 + 2 + 108 + 4 = 122 and data = 128.
					uint bits = (uint)w.BaseStream.Position + 2 + 9 * 12 + 4, data = bits + 6;
					ushort[,] tags = { { 256, 3, 1, 8 }, { 257, 3, 1, 4 }, { 258, 3, 3, 0 }, { 259, 3, 1, 1 }, { 262, 3, 1, 2 },
						{ 273, 4, 1, 0 }, { 277, 3, 1, 3 }, { 278, 3, 1, 4 }, { 279, 4, 1, 96 } };
					w.Write((ushort)9);
					for (int t = 0; t < 9; t++)
					{
						w.Write(tags[t, 0]); w.Write(tags[t, 1]); w.Write((uint)tags[t, 2]);
						w.Write(tags[t, 0] == 258 ? bits : tags[t, 0] == 273 ? data : tags[t, 3]);
					}
					// Chains to the next directory at data + 96, 224 for page 0, which is 8 plus
					// one 216-byte page; the last page ends the chain with 0.
					w.Write(p == pages - 1 ? 0u : data + 96);
					w.Write(new byte[] { 8, 0, 8, 0, 8, 0 });
					w.Write(new byte[96]);
				}
			}
			return path;
		}

		private Filter TifOnly()
		{
			Filter filter = _tx.CreateFilter("tif");
			filter.FilenamePattern = "*.tif";
			_tx.Filters.Add(filter);
			return filter;
		}

		private List<string> Names()
		{
			List<string> names = new List<string>();
			for (int i = 0; i < _tx.Items.Count; i++)
				names.Add(Path.GetFileName(_tx.Items[i].Filename) + ":" + _tx.Items[i].Type + ":" + _tx.Items[i].PageCount);
			return names;
		}

		[Fact]
		public void FolderWithTifFilterGivesTheTifFilesWithTheirPageCounts()
		{
			Tiff("a.tif", 3);
			Tiff("b.tif", 1);
			Tiff(".hidden.tif", 1);
			Tiff(Path.Combine("sub", "c.tif"), 1);
			Image("d.png", Color.Red, ImageFormat.Png);
			TifOnly();

			_tx.Items.AddItemsFromDirectory(_dir);

			// The hidden file, the file in sub, the png and the sub folder itself are all left
			// out.
			Assert.Equal(new[] { "a.tif:Image:3", "b.tif:Image:1" }, Names());
			Assert.True(_tx.Items[0].MultiPage);
			Assert.False(_tx.Items[1].MultiPage);
			Assert.Equal(ThumbnailStatus.Loaded, _tx.Items[0].Status);
			Assert.NotEqual(IntPtr.Zero, _tx.Items[0].Hdib);
		}

		[Fact]
		public void FilterRulesChooseDirectoriesHiddenFilesSizesAndNames()
		{
			Tiff("a.tif", 3);
			Tiff("b.TIF", 1);
			Tiff("c.tif", 1);
			Tiff(".hidden.tif", 1);
			Image("d.bmp", Color.Red, ImageFormat.Bmp);
			Filter tif = TifOnly();

			// flags changed on a filter that is in the collection reach the worker
			tif.IncludeSubDirectory = true;
			tif.IncludeParentDirectory = true;
			tif.IncludeHidden = true;
			_tx.Items.AddItemsFromDirectory(_dir);
			// With the directory flags on, the parent folder and sub come first with page count 0,
			// then the files in name order; b.TIF passes *.tif, so the match ignores case until
			// CaseSensitive is set.
			Assert.Equal(new[] { Path.GetFileName(Path.GetDirectoryName(_dir)) + ":ParentDirectory:0", "sub:SubDirectory:0",
				".hidden.tif:Image:1", "a.tif:Image:3", "b.TIF:Image:1", "c.tif:Image:1" }, Names());

			// the name match applies to directories only when asked; case-sensitive names; all enabled filters must pass
			_tx.Items.Clear();
			tif.MatchAppliesToDirectory = true;
			tif.IncludeParentDirectory = false;
			tif.IncludeHidden = false;
			tif.CaseSensitive = true;
			Filter large = _tx.CreateFilter("large");
			large.Type = FilterType.FileSize;
			large.Comparison = FilterComparison.GreaterThan;
			large.FileSize = 300;
			Assert.Equal(1, _tx.Filters.Add(large));
			_tx.Items.AddItemsFromDirectory(_dir);
			// a.tif is 8 + 3 x 216 = 656 bytes and passes the size filter, c.tif at 224 bytes does
			// not, b.TIF fails the case-sensitive match and sub fails the pattern now applied to
			// folders.
			Assert.Equal(new[] { "a.tif:Image:3" }, Names());

			// a disabled filter does not count; NotEqual excludes the pattern
			_tx.Items.Clear();
			_tx.Filters.Remove(large);
			tif.Comparison = FilterComparison.NotEqual;
			_tx.Items.AddItemsFromDirectory(_dir);
			// Still case-sensitive and still leaving out hidden files, NotEqual keeps what does
			// not match *.tif: the sub folder, b.TIF and d.bmp.
			Assert.Equal(new[] { "sub:SubDirectory:0", "b.TIF:Image:1", "d.bmp:Image:1" }, Names());
			tif.Enabled = false;
			Assert.Equal(FilterComparison.NotEqual, _tx.Filters[0].Comparison);
			Assert.False(_tx.Filters[0].Enabled);

			// Filter names are unique in the collection, and a missing folder throws instead of
			// giving no items.
			Assert.Throws<ArgumentException>(() => _tx.Filters.Add(_tx.CreateFilter("tif")));
			Assert.Throws<IOException>(() => _tx.Items.AddItemsFromDirectory(Path.Combine(_dir, "missing")));
		}

		[Fact]
		public void ItemsAreSelectedAndDeselected()
		{
			for (int i = 0; i < 4; i++)
				_tx.Items.AddItemFromFile(Tiff("p" + i + ".tif", 1), 1);

			// Add returns the item's index in the selection; adding a selected item again returns
			// its existing index and does not add it twice.
			Assert.Equal(0, _tx.SelectedItems.Add(_tx.Items[1]));
			Assert.Equal(1, _tx.SelectedItems.Add(_tx.Items[3]));
			Assert.Equal(0, _tx.SelectedItems.Add(_tx.Items[1]));
			Assert.Equal(2, _tx.SelectedItems.Count);
			Assert.True(_tx.SelectedItems.Contains(_tx.Items[3]));
			Assert.False(_tx.SelectedItems.Contains(_tx.Items[0]));

			_tx.SelectedItems.Remove(_tx.Items[1]);
			Assert.Equal(1, _tx.SelectedItems.Count);
			Assert.Equal("p3.tif", Path.GetFileName(_tx.SelectedItems[0].Filename));

			// removing an item deselects it; the removed item is in no collection any more
			ThumbnailItem third = _tx.Items[3];
			_tx.Items.Remove(third);
			Assert.Equal(0, _tx.SelectedItems.Count);
			Assert.False(_tx.Items.Contains(third));
			Assert.Throws<ArgumentException>(() => _tx.SelectedItems.Add(third));

			// a click selects the item under the mouse alone, a click beside the items selects none
			_tx.Size = new Size(400, 300);
			_tx.SelectedItems.Add(_tx.Items[0]);
			// The click selects p1 and drops p0, which was selected before it.
			_tx.Click(112 + 50, 50);
			Assert.Equal(1, _tx.SelectedItems.Count);
			Assert.Equal("p1.tif", Path.GetFileName(_tx.SelectedItems[0].Filename));
			// No item lies near the bottom-right corner of the 400 x 300 control, so this click
			// empties the selection.
			_tx.Click(390, 290);
			Assert.Equal(0, _tx.SelectedItems.Count);

			// a locked enumerator walks the selection and keeps it from changing
			_tx.SelectedItems.Add(_tx.Items[2]);
			SelectedThumbnailItemCollectionEnumerator selected = _tx.SelectedItems.GetEnumerator();
			selected.Lock();
			Assert.True(selected.MoveNext());
			Assert.Equal("p2.tif", Path.GetFileName(selected.Current.Filename));
			Assert.False(selected.MoveNext());
			Assert.Throws<InvalidOperationException>(() => _tx.SelectedItems.Clear());
			selected.Unlock();
			// a second enumeration walks the selection again
			selected.Lock();
			Assert.True(_tx.SelectedItems.GetEnumerator().MoveNext());
			selected.Unlock();
		}

		[Fact]
		public void FileThatIsNoImageGetsAnErrorItemAndTheErrorEvent()
		{
			string notes = Path.Combine(_dir, "notes.tif");
			File.WriteAllText(notes, "no image");
			List<string> events = new List<string>();
			_tx.ErrorEvent += delegate(object sender, DorreVik.WinForms.ThumbnailXpress1.ErrorEventArgs e) { events.Add("error " + e.ItemIndex + " " + e.Number + " " + e.Message); };
			_tx.ItemCompleteEvent += delegate(object sender, ItemCompleteEventArgs e) { events.Add("complete " + e.ItemIndex); };

			_tx.Items.AddItemFromFile(Image("a.png", Color.Red, ImageFormat.Png), 1);
			_tx.Items.AddItemFromFile(notes, 1);
			_tx.Items.AddItemFromFile(Path.Combine(_dir, "gone.png"), 1);

			// Events arrive in the order the files were added; the missing file's event is cut to
			// its first 13 characters, error 2 16005, so only its index and number are compared.
			Assert.Equal(new[] { "complete 0", "error 1 16007 Not a supported image file: " + notes, "error 2 16005" },
				new[] { events[0], events[1], events[2].Substring(0, 13) });
			ThumbnailItem item = _tx.Items[1];
			Assert.Equal(ThumbnailStatus.Invalid, item.Status);
			Assert.Equal(ThumbnailType.Invalid, item.Type);
			Assert.Equal(16007, item.ErrorNumber);
			// An item that is no image has no DIB, and reading Hdib throws rather than returning
			// zero.
			Assert.Throws<ThumbnailXpressException>(() => item.Hdib);
			Assert.Equal(ThumbnailStatus.UnableToRead, _tx.Items[2].Status);

			// the item comes right when its file is one
			item.Filename = Image("b.bmp", Color.Blue, ImageFormat.Bmp);
			// Setting Filename reloads the item in place, clearing its status and error number.
			Assert.Equal(ThumbnailStatus.Loaded, _tx.Items[1].Status);
			Assert.Equal(0, _tx.Items[1].ErrorNumber);
		}

		// the first pixel of the bits of item 0's 24-bit DIB (blue, green, red after the 40-byte header)
		private static Color FirstPixel(ThumbnailXpress tx)
		{
			IntPtr dib = tx.Items[0].Hdib;
			return Color.FromArgb(Marshal.ReadByte(dib, 42), Marshal.ReadByte(dib, 41), Marshal.ReadByte(dib, 40));
		}

		[Fact]
		public void ThumbnailsAreCachedToAFileAndCleared()
		{
			string cache = Path.Combine(_dir, "thumbnails.cache");
			string picture = Image("a.bmp", Color.Red, ImageFormat.Bmp);
			// A fixed write time, set again after the file is rewritten, so the cache sees the
			// same file.
			DateTime written = new DateTime(2008, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			File.SetLastWriteTimeUtc(picture, written);
			_tx.Cache.CacheFile = cache;
			_tx.Items.AddItemFromFile(picture, 1);
			Assert.Equal(Color.FromArgb(255, 0, 0), FirstPixel(_tx));

			_tx.Cache.CacheFlushMemory();
			Assert.True(new FileInfo(cache).Length > 0);

			// the same file, size and time with other pixels: another control with the cache file shows the cached thumbnail
			Image("a.bmp", Color.Blue, ImageFormat.Bmp);
			File.SetLastWriteTimeUtc(picture, written);
			using (ThumbnailXpress other = new ThumbnailXpress())
			{
				other.Cache.CacheFile = cache;
				Assert.Equal(cache, other.Cache.CacheFile);
				other.Items.AddItemFromFile(picture, 1);
				// Red, not blue: the thumbnail comes from the cache file, not from the rewritten
				// picture.
				Assert.Equal(Color.FromArgb(255, 0, 0), FirstPixel(other));

				other.Cache.CacheClear();
				Assert.False(File.Exists(cache));
				// CacheClear deletes the cache file, and the item then shows the blue pixels now
				// on disk.
				Assert.Equal(Color.FromArgb(0, 0, 255), FirstPixel(other));
			}

			// A cache file in a folder that does not exist is refused when set.
			Assert.Throws<IOException>(() => _tx.Cache.CacheFile = Path.Combine(_dir, "missing", "x.cache"));
		}
	}
}
