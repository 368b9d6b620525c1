/*
 * Tests of the ImagXpress8 view and image classes in a real window. The constructor shows a 240 x
 * 200 form filled by a borderless white TestView and creates a fresh temporary folder; Dispose
 * removes both, so xUnit gives each test its own. View tests check pixels drawn with DrawToBitmap,
 * or the effects of mouse messages fed through TestView.Send. File tests save images with
 * SaveOptions and read them back, checking the error codes raised for bad input.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DorreVik.WinForms.ImagXpress8;
using Xunit;

namespace Tests.ImagXpress8
{
	// The view's mouse and key messages go through its WndProc, as the window system would send them.
	class TestView : ImageXView
	{
		/// <summary>
		/// Packs the point the way the window system does: y in the high 16 bits of lParam and x in
		/// the low 16, masked so that a negative x cannot spill into y. For x = 120 and y = 100
		/// this gives 100 * 65536 + 120 = 6553720. wParam carries the button state, 1 while the
		/// left button is down.
		/// </summary>
		public void Send(int msg, int wParam, int x, int y)
		{
			Message m = Message.Create(Handle, msg, (IntPtr)wParam, (IntPtr)((y << 16) | (x & 0xFFFF)));
			WndProc(ref m);
		}

		// the paint messages that reach the view; a view that is asked again and again gets its updates back
		public int Paints;

		/// <summary>
		/// 0x000F is the paint message. The hundredth one turns updates back on before the base
		/// handler sees it, so that paint is handled with updates allowed.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x000F && ++Paints == 100)
				AllowUpdate = true;
			base.WndProc(ref m);
		}
	}

	public class ImagXpress8Tests : IDisposable
	{
		private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		private readonly Form _form = new Form();
		private readonly TestView _view = new TestView();

		public ImagXpress8Tests()
		{
			Directory.CreateDirectory(_dir);
			_form.ClientSize = new Size(240, 200);
			_view.Dock = DockStyle.Fill;
			_view.BorderType = BorderType.None;
			_view.BackColor = Color.White;
			_form.Controls.Add(_view);
			_form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			_form.Dispose();
			Directory.Delete(_dir, true);
		}

		private string FileName(string name)
		{
			return Path.Combine(_dir, name);
		}

		// an image of one color with a black square at its top left
		private static ImageX Image(int width, int height, Color color)
		{
			// The square covers pixels 0 to 9 on both axes, so tests read black at points such as
			// (5, 5) and the fill color from 10 onward.
			using (Bitmap bitmap = new Bitmap(width, height))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(color);
					g.FillRectangle(Brushes.Black, 0, 0, 10, 10);
				}
				return ImageX.FromBitmap(bitmap);
			}
		}

		private static Color Pixel(ImageX image, int x, int y)
		{
			using (Bitmap bitmap = image.ToBitmap(true))
				return bitmap.GetPixel(x, y);
		}

		private Bitmap Screen()
		{
			Bitmap shot = new Bitmap(_view.Width, _view.Height);
			_view.DrawToBitmap(shot, new Rectangle(0, 0, shot.Width, shot.Height));
			return shot;
		}

		private static void AssertColor(Color expected, Color actual)
		{
			// Each channel may differ by up to 7 and alpha is not compared, so scaled, brightened
			// or compressed pixels still match.
			Assert.True(Math.Abs(expected.R - actual.R) < 8 && Math.Abs(expected.G - actual.G) < 8 && Math.Abs(expected.B - actual.B) < 8,
				"expected " + expected + ", got " + actual);
		}

		[Fact]
		public void ViewShowsTheImageZoomedAlignedAndBrightened()
		{
			_view.Image = Image(40, 30, Color.FromArgb(100, 100, 100));
			_view.AlignHorizontal = AlignHorizontal.Left;
			_view.AlignVertical = AlignVertical.Top;
			// At zoom 2, aligned left and top, the 40 x 30 image covers view pixels 0 to 79 by 0
			// to 59, and its black square covers 0 to 19.
			_view.ZoomFactor = 2;
			_view.Brightness = 100;

			using (Bitmap shot = Screen())
			{
				// Brightness 100 shows the black square as 100 at (15, 15) and the gray as 200 at
				// (70, 50), which is image pixel (35, 25); (90, 70) lies past the image, on the
				// white back color.
				AssertColor(Color.FromArgb(100, 100, 100), shot.GetPixel(15, 15));
				AssertColor(Color.FromArgb(200, 200, 200), shot.GetPixel(70, 50));
				AssertColor(Color.White, shot.GetPixel(90, 70));
			}

			// BestFit takes the smaller of 240 / 40 = 6 and 200 / 30 = 6.67, so the zoom is 6 and
			// the image fills 240 x 180, which contains (230, 150).
			_view.AutoResize = AutoResizeType.BestFit;
			using (Bitmap shot = Screen())
			{
				AssertColor(Color.FromArgb(200, 200, 200), shot.GetPixel(230, 150));
				Assert.Equal(6.0, _view.ZoomFactor);
			}

			// a view shown with updates off skips its paint, and the window system does not ask for it again
			TestView hidden = new TestView();
			hidden.AllowUpdate = false;
			_form.Controls.Add(hidden);
			hidden.BringToFront();
			Application.DoEvents();
			Assert.InRange(hidden.Paints, 1, 3);
		}

		[Fact]
		public void PrintDrawsTheImageIntoTheRectangle()
		{
			_view.Image = Image(40, 30, Color.Red);
			using (Bitmap page = new Bitmap(200, 200))
			{
				// At 96 dpi with pixel units, the rectangle is in page pixels. The image is drawn
				// at twice its size from (100, 100), so black covers 100 to 119, (170, 150) falls
				// on red, and (90, 150), left of the rectangle, stays white.
				page.SetResolution(96, 96);
				using (Graphics g = Graphics.FromImage(page))
				{
					g.Clear(Color.White);
					g.PageUnit = GraphicsUnit.Pixel;
					_view.Print(g, new Rectangle(100, 100, 80, 60));
				}
				AssertColor(Color.Black, page.GetPixel(110, 110));
				AssertColor(Color.Red, page.GetPixel(170, 150));
				AssertColor(Color.White, page.GetPixel(90, 150));
			}
		}

		[Fact]
		public void PrintPutsTheImageOnThePrintersPage()
		{
			_view.Image = Image(40, 30, Color.Red);
			string file = FileName("page.ps");
			System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument();
			document.PrinterSettings.PrinterName = "PDF";
			document.PrinterSettings.PrintToFile = true;
			document.PrinterSettings.PrintFileName = file;
			document.PrintPage += delegate(object sender, System.Drawing.Printing.PrintPageEventArgs e) { _view.Print(e.Graphics, new Rectangle(100, 100, 200, 150)); };
			document.Print();

			// the 40 x 30 image, 2 x 1.5 inches (display units of 1/100 inch) at 1 inch from the corner
			string postScript = File.ReadAllText(file);
			Assert.Contains("/Width 40", postScript);
			// At 72 points to the inch, the 200 x 150 rectangle gives a matrix of 144 by 108,
			// negative in y, and the offset of 100 gives 72. The pattern also accepts 143 and 107
			// to allow for rounding.
			Assert.Matches(@"\[ 14[34]\.\d+ 0 0 -10[78]\.\d+ 72 ", postScript);
		}

		[Fact]
		public void CaptureWindowTakesTheWindowIntoTheImage()
		{
			using (Form other = new Form())
			{
				other.BackColor = Color.Blue;
				other.ClientSize = new Size(120, 80);
				Panel child = new Panel();
				child.BackColor = Color.Lime;
				child.Bounds = new Rectangle(40, 30, 30, 20);
				other.Controls.Add(child);
				other.Show();
				Application.DoEvents();
				_view.Image = new ImageX();

				// Captured point (10, 10) is (20, 20) of the window, which is blue. Captured (45,
				// 30) is (55, 40), inside the lime panel that spans 40 to 70 by 30 to 50.
				_view.CaptureWindow(other.Handle, new Rectangle(10, 10, 50, 40));

				using (Bitmap captured = _view.Image.ToBitmap(true))
				{
					Assert.Equal(new Size(50, 40), captured.Size);
					AssertColor(Color.Blue, captured.GetPixel(10, 10));
					AssertColor(Color.Lime, captured.GetPixel(45, 30));
				}
			}
			Assert.ThrowsAny<ImagXpressException>(() => _view.CaptureWindow(IntPtr.Zero));
		}

		[Fact]
		public void CopyAndPasteGoThroughTheClipboard()
		{
			_view.Image = Image(40, 30, Color.Green);
			_view.CopyToClipboard();

			using (TestView other = new TestView())
			{
				other.Image = new ImageX();
				other.PasteFromClipboard();
				Assert.Equal(40, other.Image.ToBitmap(true).Width);
				AssertColor(Color.Green, Pixel(other.Image, 30, 20));
			}
		}

		[Fact]
		public void ZoomToolClickZoomsInAndRaisesToolEvents()
		{
			_view.Image = Image(40, 30, Color.Red);
			_view.ToolSet(Tool.ZoomIn, MouseButtons.Left, Keys.None);
			System.Collections.ArrayList actions = new System.Collections.ArrayList();
			_view.ToolEvent += delegate(object sender, ToolEventArgs e) { actions.Add(e.Action); Assert.Equal(Tool.ZoomIn, e.Tool); };

			// A left press and release at the same point make one click: the tool raises Begin and
			// then Clicked, and the zoom factor ends at 2.
			_view.Send(0x201, 1, 120, 100);
			_view.Send(0x202, 0, 120, 100);

			Assert.Equal(2.0, _view.ZoomFactor);
			Assert.Equal(new object[] { ToolAction.Begin, ToolAction.Clicked }, actions.ToArray());
			Assert.Equal(Tool.ZoomIn, _view.ToolActive);
			Assert.ThrowsAny<ImagXpressException>(() => _view.ToolSetAttribute(Tool.ZoomIn, ToolAttribute.ZoomInFactor, 0));
		}

		[Fact]
		public void HandToolScrollsAndRaisesScrollEvents()
		{
			_view.Image = Image(400, 300, Color.Red);
			_view.ToolSet(Tool.Hand, MouseButtons.Left, Keys.None);
			Point reported = Point.Empty;
			_view.ScrollEvent += delegate(object sender, DorreVik.WinForms.ImagXpress8.ScrollEventArgs e) { reported = e.Position; };

			// Dragging from (100, 100) to (70, 80) moves the image 30 left and 20 up, so the
			// scroll position becomes (30, 20), and ScrollEvent reports the same point.
			_view.Send(0x201, 1, 100, 100);
			_view.Send(0x200, 1, 70, 80);
			_view.Send(0x202, 0, 70, 80);

			Assert.Equal(new Point(30, 20), _view.ScrollPosition);
			Assert.Equal(new Point(30, 20), reported);
			// The position is clamped to the image: x becomes 400 - 240 = 160 and the negative y
			// becomes 0.
			_view.ScrollPosition = new Point(1000, -5);
			Assert.Equal(new Point(160, 0), _view.ScrollPosition);
		}

		[Fact]
		public void ZoomRectToolEndsAtTheDraggedCorner()
		{
			_view.Image = Image(400, 300, Color.Red);
			_view.ToolSet(Tool.ZoomRect, MouseButtons.Left, Keys.None);
			Point end = Point.Empty;
			_view.ToolEvent += delegate(object sender, ToolEventArgs e) { if (e.Action == ToolAction.End) end = e.Position; };

			// The 60 x 40 rectangle dragged from (20, 20) to (80, 60) is zoomed to fit the view:
			// the smaller of 240 / 60 = 4 and 200 / 40 = 5 gives 4.
			_view.Send(0x201, 1, 20, 20);
			_view.Send(0x200, 1, 80, 60);
			_view.Send(0x202, 0, 80, 60);

			Assert.Equal(new Point(80, 60), end);
			Assert.Equal(4.0, _view.ZoomFactor);
		}

		[Fact]
		public void ScrollPositionSetAfterAZoomHolds()
		{
			_view.Image = Image(100, 300, Color.Red);
			_view.AutoScroll = true;
			_view.ZoomFactor = 3;
			_view.ScrollPosition = new Point(15, 15);

			Assert.Equal(new Point(15, 15), _view.ScrollPosition);
			// At zoom 3, view pixel (20, 5) shows image point ((20 + 15) / 3, (5 + 15) / 3), about
			// (11.7, 6.7). That is just right of the black square, so it is red.
			using (Bitmap shot = Screen())
				AssertColor(Color.Red, shot.GetPixel(20, 5));
		}

		[Fact]
		public void PixelColorIsTheImagePixelUnderTheCursor()
		{
			_view.Image = Image(40, 30, Color.Red);
			_view.AlignHorizontal = AlignHorizontal.Left;
			_view.AlignVertical = AlignVertical.Top;
			_view.ZoomFactor = 2;

			// At zoom 2 from the top left, view (5, 5) is image (2, 2), inside the black square,
			// and view (60, 50) is image (30, 25), which is red. Translate gives the same mapping
			// without a mouse message.
			_view.Send(0x200, 0, 5, 5);
			AssertColor(Color.Black, _view.PixelColor);
			_view.Send(0x200, 0, 60, 50);
			AssertColor(Color.Red, _view.PixelColor);
			Assert.Equal(new Point(30, 25), _view.ImageCursorPosition);
			Assert.Equal(new PointF(30, 25), _view.Translate(new PointF(60, 50), TranslateType.ViewToPixel));
		}

		[Fact]
		public void ShowImageInfoOpensAWindowWithTheImageProperties()
		{
			_view.Image = Image(40, 30, Color.Red);

			// ShowImageInfo returns while its window is still open, so the test finds the window
			// by its title among the open forms and closes it.
			_view.ShowImageInfo();

			Form info = null;
			foreach (Form form in Application.OpenForms)
				if (form.Text == "Image Information")
					info = form;
			Assert.NotNull(info);
			Assert.Contains("Width: 40", info.Controls[0].Text);
			info.Close();
		}

		[Fact]
		public void PagesAddedToATiffAreCountedAndLoadedByNumber()
		{
			string file = FileName("pages.tif");
			SaveOptions options = new SaveOptions();
			options.Format = ImageXFormat.Tiff;
			// Each save to the same file with MultiPage adds a page, so three saves give three
			// pages. Pages count from 1, so page 2 is the lime one and page 4 fails with
			// ErrorInvalidOption.
			options.Tiff.MultiPage = true;
			options.Tiff.Compression = Compression.Lzw;
			foreach (Color color in new Color[] { Color.Red, Color.Lime, Color.Blue })
				using (ImageX page = Image(40, 30, color))
					page.Save(file, options);

			Assert.Equal(3, ImageX.NumPages(file));
			using (ImageX second = ImageX.FromFile(file, 2, new LoadOptions()))
				AssertColor(Color.Lime, Pixel(second, 30, 20));
			ImageXException e = Assert.Throws<ImageXException>(() => ImageX.FromFile(file, 4, new LoadOptions()));
			Assert.Equal(Result.ErrorInvalidOption, e.Result);
		}

		[Fact]
		public void SavedFilesLoadBackWithTheirOptions()
		{
			using (ImageX image = Image(40, 30, Color.Yellow))
			{
				SaveOptions png = new SaveOptions();
				// Pixels that match the transparency color exactly are stored as transparent, so
				// the reloaded yellow fill at (30, 20) has alpha 0.
				png.Png.TransparencyMatch = TransparencyMatch.Exact;
				png.Png.TransparencyColor = Color.Yellow;
				image.Save(FileName("a.png"), png);

				SaveOptions jpeg = new SaveOptions();
				jpeg.Format = ImageXFormat.Jpeg;
				// Under JPEG's luma weights, yellow turns into a gray of about 0.299 * 255 + 0.587
				// * 255 = 226. The check needs equal channels and accepts 211 to 239 to allow for
				// lossy coding.
				jpeg.Jpeg.Grayscale = true;
				image.Save(FileName("a.jpg"), jpeg);

				SaveOptions tiff = new SaveOptions();
				tiff.Tiff.Compression = Compression.Group4;
				// MSBFirst writes the byte order mark "MM", so the file's first byte is 'M'.
				// Group4 keeps one bit per pixel, so the black square stays black and the yellow
				// reads back as white.
				tiff.Tiff.ByteOrder = ByteOrder.MSBFirst;
				bool saved = false;
				// The handler keeps only the status of the last event, so the check needs the
				// final event of this save to be Saved.
				image.ImageStatusEvent += delegate(object sender, ImageStatusEventArgs e) { saved = e.Status == ImageStatus.Saved; };
				image.Save(FileName("a.tif"), tiff);
				Assert.True(saved);
			}

			using (ImageX png = ImageX.FromFile(FileName("a.png")))
				Assert.Equal(0, Pixel(png, 30, 20).A);
			using (ImageX jpeg = ImageX.FromFile(FileName("a.jpg")))
			{
				Color gray = Pixel(jpeg, 30, 20);
				Assert.True(gray.R == gray.G && gray.G == gray.B && gray.R > 210 && gray.R < 240, gray.ToString());
			}
			Assert.Equal((byte)'M', File.ReadAllBytes(FileName("a.tif"))[0]);
			using (ImageX tiff = ImageX.FromFile(FileName("a.tif")))
			{
				AssertColor(Color.Black, Pixel(tiff, 5, 5));
				AssertColor(Color.White, Pixel(tiff, 30, 20));
			}
		}

		[Fact]
		public void LoadOptionsCropRotateAndResize()
		{
			using (ImageX image = Image(40, 30, Color.Red))
				image.Save(FileName("a.bmp"), new SaveOptions());
			LoadOptions options = new LoadOptions();
			// The 20 x 10 crop becomes 10 x 20 after the rotation and, keeping that shape, fits
			// the 100 x 100 size as 50 x 100.
			options.CropRectangle = new Rectangle(0, 0, 20, 10);
			options.Rotation = RotateAngle.Rotate90;
			options.Resize = new Size(100, 100);

			using (ImageX loaded = ImageX.FromFile(FileName("a.bmp"), options))
			using (Bitmap bitmap = loaded.ToBitmap(false))
			{
				Assert.Equal(new Size(50, 100), bitmap.Size);
				AssertColor(Color.Black, bitmap.GetPixel(40, 20));
				AssertColor(Color.Red, bitmap.GetPixel(10, 80));
			}
		}

		[Fact]
		public void QueryFileTellsTheImageProperties()
		{
			using (ImageX image = Image(40, 30, Color.Red))
			{
				SaveOptions tiff = new SaveOptions();
				tiff.Tiff.Compression = Compression.Group4;
				image.Save(FileName("a.tif"), tiff);
				image.Save(FileName("a.png"), new SaveOptions());
			}

			ImageXData data = ImageX.QueryFile(FileName("a.tif"));
			// 8 bytes per row for 40 one-bit pixels, times 30 rows, gives the size of 240 bytes.
			Assert.Equal(new object[] { 40, 30, 1, ImageXFormat.Tiff, Compression.Group4, 8, 240 },
				new object[] { data.Width, data.Height, data.BitsPerPixel, data.Format, data.Compression, data.Stride, data.Size });
			Assert.Equal(GraphicsUnit.Inch, data.Resolution.Units);
			data = ImageX.QueryFile(FileName("a.png"));
			Assert.Equal(new object[] { 40, 30, ImageXFormat.Png, Compression.Flate },
				new object[] { data.Width, data.Height, data.Format, data.Compression });
		}

		[Fact]
		public void TagsAreWrittenToTiffAndReadBack()
		{
			using (ImageX image = Image(40, 30, Color.Red))
			{
				image.Tags = new ImageXTagCollection();
				image.Tags.Add(new ImageXTag(305, 0, System.Text.Encoding.ASCII.GetBytes("tester\0"), TagTypes.ASCII));
				ImageXTag custom = new ImageXTag();
				custom.TagNumber = 65000;
				custom.TagType = TagTypes.DWord;
				// 4000000000 is above the Int32 range but fits in 32 unsigned bits, which is why
				// the values are passed as long.
				custom.SetTagUInt32(new long[] { 7, 4000000000 });
				image.Tags.Add(custom);
				image.Save(FileName("tags.tif"), new SaveOptions());
			}

			using (ImageX loaded = ImageX.FromFile(FileName("tags.tif")))
			{
				string software = null;
				long[] values = null;
				foreach (ImageXTag tag in loaded.Tags)
				{
					if (tag.TagNumber == 305)
						software = System.Text.Encoding.ASCII.GetString(tag.GetTagBytes());
					if (tag.TagNumber == 65000)
						values = tag.GetTagUInt32();
				}
				Assert.Equal("tester\0", software);
				Assert.Equal(new long[] { 7, 4000000000 }, values);
			}
			Assert.Throws<ImageXException>(() => new ImageX().Tags);
		}

		[Fact]
		public void MissingUnsupportedAndCorruptFilesRaiseImageXException()
		{
			File.WriteAllText(FileName("a.pdf"), "%PDF-1.4 nothing");
			using (ImageX image = Image(40, 30, Color.Red))
				image.Save(FileName("a.png"), new SaveOptions());
			byte[] png = File.ReadAllBytes(FileName("a.png"));
			// Only the first 40 bytes are kept, so the file still starts as a PNG and fails with
			// ErrorFileRead rather than ErrorFormatUnknown.
			Array.Resize(ref png, 40);
			File.WriteAllBytes(FileName("cut.png"), png);

			Assert.Equal(Result.ErrorFileOpen, Assert.Throws<ImageXException>(() => ImageX.FromFile(FileName("none.tif"))).Result);
			Assert.Equal(Result.ErrorFormatUnknown, Assert.Throws<ImageXException>(() => ImageX.FromFile(FileName("a.pdf"))).Result);
			Assert.Equal(Result.ErrorFormatUnknown, Assert.Throws<ImageXException>(() => ImageX.NumPages(FileName("a.pdf"))).Result);
			Assert.Equal(Result.ErrorFileRead, Assert.Throws<ImageXException>(() => ImageX.FromFile(FileName("cut.png"))).Result);
			using (ImageX image = Image(40, 30, Color.Red))
			{
				SaveOptions pdf = new SaveOptions();
				pdf.Format = ImageXFormat.Pdf;
				Assert.Equal(Result.ErrorFormatUnknown, Assert.Throws<ImageXException>(() => image.Save(FileName("b.pdf"), pdf)).Result);
			}
		}

		[Fact]
		public void UnlocksAreRefusedAndTheEvaluationSettingsKept()
		{
			ImagXpress imagXpress = new ImagXpress();
			ImagXpressException e = Assert.Throws<ImagXpressException>(() => Licensing.UnlockControl(1, 2, 3, 4));
			Assert.Equal(Result.ErrorInvalidLicense, e.Result);
			Assert.Throws<ImagXpressException>(() => imagXpress.License.UnlockRuntime(1, 2, 3, 4));
			Assert.Throws<ImagXpressException>(() => imagXpress.License.AddOnLicense("addon"));

			imagXpress.License.EvaluationMode = EvaluationMode.Watermark;
			imagXpress.License.LicenseEditionChoice = LicenseEditionType.Photo;
			Assert.Equal(EvaluationMode.Watermark, imagXpress.License.EvaluationMode);
			Assert.Equal(LicenseEditionType.ImagXpressPhoto, imagXpress.License.LicenseEditionChoice);
			imagXpress.License.EvaluationMode = EvaluationMode.Automatic;
		}

		[Fact]
		public void AboutBoxShowsTheLogoAndCloses()
		{
			string title = null;
			Image logo = null;
			// AboutBox does not return until its box is closed. On its first tick, this timer
			// stops itself, finds the box by its type name, keeps its title and picture, and
			// closes it.
			Timer close = new Timer();
			close.Interval = 100;
			close.Tick += delegate
			{
				close.Stop();
				foreach (Form about in Application.OpenForms)
				{
					if (about.GetType().Name != "AboutBox")
						continue;
					title = about.Text;
					foreach (Control control in about.Controls)
						if (control is PictureBox)
							logo = ((PictureBox)control).Image;
					about.Close();
					break;
				}
			};
			close.Start();

			new ImagXpress().AboutBox();

			Assert.Equal("About DorreVik.WinForms.ImagXpress8", title);
			Assert.NotNull(logo);
		}
	}
}
