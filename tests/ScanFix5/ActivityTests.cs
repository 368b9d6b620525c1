/*
 * Runs each image activity on its own on small pages drawn in code, and checks its outputs by
 * counting dark pixels. Page draws a white 32-bit canvas, Run sets InputImage and hands the
 * activity to WorkflowHost, and Black counts pixels darker than half brightness inside a
 * rectangle. Most expected counts are simply the areas of the shapes drawn, so each assertion can
 * be traced by hand from the drawing calls.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Workflow.Runtime;
using DorreVik.Workflow.ScanFix5;
using Xunit;

namespace Tests.ScanFix5
{
	/// <summary>Each ScanFix activity run as a workflow host runs it, on small pages drawn here.</summary>
	public class ActivityTests
	{
		/// <summary>
		/// Returns a width by height ARGB bitmap cleared to white, with the caller's drawing on
		/// top; the caller owns the bitmap and its disposal.
		/// </summary>
		internal static Bitmap Page(int width, int height, Action<Graphics> draw)
		{
			Bitmap page = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(page))
			{
				g.Clear(Color.White);
				draw(g);
			}
			return page;
		}

		internal static int Black(Image image, Rectangle area)
		{
			int count = 0;
			// Copying through new Bitmap(image) lets any Image be read pixel by pixel, whatever
			// its pixel format, such as the 1bpp indexed output of Binarize; the copy is disposed
			// here.
			using (Bitmap copy = new Bitmap(image))
			{
				// The area is clipped to the image first, so a rectangle larger than the image
				// counts only the pixels inside it; an area wholly outside gives 0.
				area.Intersect(new Rectangle(0, 0, copy.Width, copy.Height));
				for (int y = area.Top; y < area.Bottom; y++)
				{
					for (int x = area.Left; x < area.Right; x++)
					{
						// A pixel counts as black when its HSL brightness is under 0.5; for grays
						// that is any level up to 127 of 255.
						count += copy.GetPixel(x, y).GetBrightness() < 0.5f ? 1 : 0;
					}
				}
			}
			return count;
		}

		private static int Black(Image image)
		{
			return Black(image, new Rectangle(0, 0, image.Width, image.Height));
		}

		/// <summary>
		/// Returns the same activity it was given, typed as its own class, so a test can read the
		/// outputs of that activity type right after the run.
		/// </summary>
		internal static T Run<T>(T activity, Image input) where T : ScanFixInOutActivity
		{
			activity.InputImage = input;
			WorkflowHost.Run(activity);
			return activity;
		}

		// rows holding at least one black pixel
		private static int InkedRows(Image image)
		{
			int rows = 0;
			for (int y = 0; y < image.Height; y++)
			{
				// One Black call per one-pixel-high row; a row adds 1 if any of its pixels is
				// dark.
				rows += Black(image, new Rectangle(0, y, image.Width, 1)) > 0 ? 1 : 0;
			}
			return rows;
		}

		private static Bitmap SkewedText(float angle)
		{
			// Six lines of five word bars each, rotated by angle degrees about the page centre
			// (150, 110).
			return Page(300, 220, g =>
			{
				// Moving the origin to the centre first makes the rotation pivot there and keeps
				// the text on the page.
				g.TranslateTransform(150, 110);
				g.RotateTransform(angle);
				for (int line = 0; line < 6; line++)
				{
					for (int word = 0; word < 5; word++)
					{
						// Each word is a 35 by 6 bar 45 pixels from the next, and lines are 30
						// pixels apart; straight, the text fills only 6 rows per line, 36 rows in
						// all.
						g.FillRectangle(Brushes.Black, -110 + word * 45, -80 + line * 30, 35, 6);
					}
				}
			});
		}

		[Fact]
		public void DeskewStraightensASkewedPage()
		{
			Bitmap page = SkewedText(3);
			Deskew deskew = Run(new Deskew(), page);

			// Deskew must find the 3 degree skew to within 0.3 degrees.
			Assert.InRange(deskew.RotationAngle, 2.7, 3.3);
			Assert.True(deskew.ImageWasModified);
			Assert.True(deskew.Confidence >= 50);
			// Straightened, each bar lies in about 6 rows, whereas a skewed bar crosses many;
			// fewer than two thirds of the original inked rows shows the text is level again.
			Assert.True(InkedRows(deskew.OutputImage) < InkedRows(page) * 2 / 3);

			// A page with no skew must come back untouched, with an angle near zero.
			Deskew straight = Run(new Deskew(), SkewedText(0));
			Assert.False(straight.ImageWasModified);
			Assert.InRange(straight.RotationAngle, -0.2, 0.2);
		}

		[Fact]
		public void RotateShearRescaleZoomAndGetRectangleChangeTheGeometry()
		{
			// A 200 by 100 page with a 20 by 20 black square in its top left corner (400 pixels),
			// reused by every geometry activity below.
			Bitmap page = Page(200, 100, g => g.FillRectangle(Brushes.Black, 0, 0, 20, 20));

			Rotate rotate = new Rotate();
			rotate.RotateAngle = 90;
			Image rotated = Run(rotate, page).OutputImage;
			Assert.Equal(new Size(100, 200), rotated.Size);
			// More than 350 of the square's 400 pixels must land in the bottom left corner of the
			// 100 by 200 result.
			Assert.True(Black(rotated, new Rectangle(0, 180, 20, 20)) > 350); // counter-clockwise: top left goes to bottom left

			Shear shear = new Shear();
			shear.ShearAngle = 45;
			// A 45 degree shear moves the bottom row by the page height, 100 pixels, so the width
			// grows from 200 to 300.
			Assert.Equal(new Size(300, 100), Run(shear, page).OutputImage.Size);

			Rescale rescale = new Rescale();
			rescale.Horizontal = 0.5;
			rescale.Vertical = 2;
			// 200 times 0.5 gives 100 wide, and 100 times 2 gives 200 high.
			Assert.Equal(new Size(100, 200), Run(rescale, page).OutputImage.Size);

			// With default settings the zoom doubles both sides: 200 by 100 becomes 400 by 200.
			Assert.Equal(new Size(400, 200), Run(new SmoothZoom(), page).OutputImage.Size);

			GetRectangle crop = new GetRectangle();
			crop.Area = new Rectangle(10, 10, 40, 30);
			Image part = Run(crop, page).OutputImage;
			Assert.Equal(new Size(40, 30), part.Size);
			// The crop starts at (10, 10), inside the square that ends at 20, so it keeps a 10 by
			// 10 corner: 100 black pixels.
			Assert.Equal(100, Black(part));
		}

		[Fact]
		public void BinarizeGivesABlackAndWhiteImage()
		{
			Bitmap page = Page(100, 50, g =>
			{
				// The left half is a dark gray (60 of 255) and the right half a light gray (200),
				// each 50 by 50.
				g.FillRectangle(new SolidBrush(Color.FromArgb(60, 60, 60)), 0, 0, 50, 50);
				g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), 50, 0, 50, 50);
			});
			Image output = Run(new Binarize(), page).OutputImage;

			Assert.Equal(PixelFormat.Format1bppIndexed, output.PixelFormat);
			// Only the dark half turns black: 50 times 50 is 2500, and the light half stays white.
			Assert.Equal(2500, Black(output));
			Assert.Equal(0, Black(output, new Rectangle(50, 0, 50, 50)));
		}

		[Fact]
		public void DespeckleRemovesBlobsAndDotShadingRemoveSmallAreasOnly()
		{
			Bitmap page = Page(200, 100, g =>
			{
				// A 30 by 30 block (900 pixels), a single-pixel speck and a 2 by 2 speck.
				g.FillRectangle(Brushes.Black, 20, 20, 30, 30);
				g.FillRectangle(Brushes.Black, 100, 10, 1, 1);
				g.FillRectangle(Brushes.Black, 150, 80, 2, 2);
			});
			Despeckle despeckle = Run(new Despeckle(), page);
			Assert.Equal(2, despeckle.CountOfSpecksFound);
			// Despeckle removes both specks and leaves the 900 pixels of the block.
			Assert.Equal(900, Black(despeckle.OutputImage));

			RemoveBlobs blobs = Run(new RemoveBlobs(), page);
			Assert.Equal(1, blobs.CountOfBlobsFound);
			// RemoveBlobs removes only the large block, leaving the 1 plus 4 pixels of the two
			// specks.
			Assert.Equal(5, Black(blobs.OutputImage));

			Bitmap shaded = Page(200, 100, g =>
			{
				// A grid of 2 by 2 dots, 4 pixels apart, over nearly the whole page.
				for (int y = 10; y < 90; y += 4)
				{
					for (int x = 10; x < 190; x += 4)
					{
						g.FillRectangle(Brushes.Black, x, y, 2, 2);
					}
				}
				// A white hole is cut in the shading and a solid 40 by 20 block (800 pixels) is
				// placed inside it.
				g.FillRectangle(Brushes.White, 60, 30, 60, 30);
				g.FillRectangle(Brushes.Black, 70, 35, 40, 20);
			});
			RemoveDotShading shading = new RemoveDotShading();
			shading.MinimumAreaWidth = 100;
			shading.MinimumAreaHeight = 40;
			shading = Run(shading, shaded);
			Assert.Equal(1, shading.CountOfAreasFound);
			// Only the shaded area is found, and all its dots go, while the solid block's 800
			// pixels remain.
			Assert.Equal(800, Black(shading.OutputImage));
		}

		[Fact]
		public void RemoveLinesAndCombsKeepTheText()
		{
			Bitmap page = Page(300, 200, g =>
			{
				g.FillRectangle(Brushes.Black, 20, 100, 260, 2);
				g.FillRectangle(Brushes.Black, 10, 10, 2, 180);
				g.FillRectangle(Brushes.Black, 50, 80, 10, 40); // a stroke crossing the line
				g.FillRectangle(Brushes.Black, 100, 40, 30, 8);
			});
			RemoveLines lines = Run(new RemoveLines(), page);
			Assert.Equal(2, lines.CountOfLinesFound);
			// The 10 by 40 stroke (400 pixels) is kept whole, including the part where it crosses
			// the line, and so is the 30 by 8 block (240); both lines are removed.
			Assert.Equal(400 + 240, Black(lines.OutputImage));

			Bitmap comb = Page(300, 100, g =>
			{
				// A comb: a 252 by 2 base with eleven 2 by 20 teeth standing on it, every 25
				// pixels from x 20 to 270.
				g.FillRectangle(Brushes.Black, 20, 70, 252, 2);
				for (int x = 20; x <= 270; x += 25)
				{
					g.FillRectangle(Brushes.Black, x, 50, 2, 20);
				}
				g.FillRectangle(Brushes.Black, 100, 10, 30, 8);
			});
			RemoveCombs combs = Run(new RemoveCombs(), comb);
			Assert.Equal(1, combs.CountOfCombsFound);
			// The whole comb goes and only the 30 by 8 block, 240 pixels, remains.
			Assert.Equal(240, Black(combs.OutputImage));
		}

		[Fact]
		public void InverseTextAndNegativePageAreTurnedBlackOnWhite()
		{
			Bitmap page = Page(400, 120, g =>
			{
				// A 320 by 70 black band holding a 200 by 10 white bar: white text on black.
				g.FillRectangle(Brushes.Black, 20, 20, 320, 70);
				g.FillRectangle(Brushes.White, 40, 45, 200, 10);
			});
			CorrectInverseText inverse = Run(new CorrectInverseText(), page);
			Assert.Equal(1, inverse.CountOfAreasFound);
			// Corrected, the band turns white and the bar black: 200 times 10 is 2000.
			Assert.Equal(2000, Black(inverse.OutputImage));

			// 90 of 100 rows are black, so the page is mostly dark.
			Bitmap negative = Page(100, 100, g => g.FillRectangle(Brushes.Black, 0, 0, 100, 90));
			CorrectNegativePage correct = Run(new CorrectNegativePage(), negative);
			Assert.False(correct.ImageIsNormal);
			Assert.True(correct.ImageWasModified);
			// Inverted, only the 10 white rows become black: 10 times 100 is 1000.
			Assert.Equal(1000, Black(correct.OutputImage));
		}

		[Fact]
		public void BlankPagesAndRectanglesAreDetected()
		{
			Bitmap page = Page(200, 200, g =>
			{
				// A 2 by 2 speck near the corner and a 40 by 8 bar in the lower right quarter.
				g.FillRectangle(Brushes.Black, 5, 5, 2, 2);
				g.FillRectangle(Brushes.Black, 120, 120, 40, 8);
			});
			// The blank page holds only the speck.
			Bitmap blank = Page(200, 200, g => g.FillRectangle(Brushes.Black, 5, 5, 2, 2));

			Assert.False(Run(new DetectBlankPage(), page).IsBlank);
			DetectBlankPage detect = Run(new DetectBlankPage(), blank);
			Assert.True(detect.IsBlank);
			Assert.True(detect.Confidence > 50);

			DetectBlankRectangle rectangle = new DetectBlankRectangle();
			rectangle.Area = new Rectangle(0, 0, 100, 100);
			// The top left quarter holds only the speck, so it counts as blank.
			Assert.True(Run(rectangle, page).IsBlank);
			rectangle.Area = new Rectangle(100, 100, 100, 100);
			// The bottom right quarter holds the bar, so it is not blank.
			Assert.False(Run(rectangle, page).IsBlank);
		}

		[Fact]
		public void DilateErodeAndSmoothObjectsChangeTheOutlines()
		{
			Bitmap block = Page(50, 50, g => g.FillRectangle(Brushes.Black, 20, 20, 6, 6));
			Assert.Equal(60, Black(Run(new Dilate(), block).OutputImage)); // 6x6 grown by one up, down, left and right
			// Eroding strips one pixel from each side: 6 by 6 becomes 4 by 4, 16 pixels.
			Assert.Equal(16, Black(Run(new Erode(), block).OutputImage));

			Bitmap bumpy = Page(50, 50, g =>
			{
				// A 20 by 20 square (400 pixels) with a one-pixel bump on its right edge and a
				// one-pixel notch in its top edge.
				g.FillRectangle(Brushes.Black, 10, 10, 20, 20);
				g.FillRectangle(Brushes.Black, 30, 15, 1, 1);
				g.FillRectangle(Brushes.White, 15, 10, 1, 1);
			});
			// Smoothing removes the bump and fills the notch, giving back exactly the 400 pixels
			// of the square.
			Assert.Equal(400, Black(Run(new SmoothObjects(), bumpy).OutputImage));
		}

		[Fact]
		public void RegisterImageMovesTheContentToTheMargins()
		{
			// The content is a 100 by 50 block at (50, 40) on a 400 by 300 page.
			Bitmap page = Page(400, 300, g => g.FillRectangle(Brushes.Black, 50, 40, 100, 50));
			RegisterImage register = Run(new RegisterImage(), page);

			// The block moves from x 50 to x 150, a shift of 100.
			Assert.Equal(100, register.HorizontalMarginAdjustment);
			// The block moves from y 40 to y 150, a shift of 110.
			Assert.Equal(110, register.VerticalMarginAdjustment);
			// All 5000 pixels of the block (100 times 50) must be found at (150, 150).
			Assert.Equal(5000, Black(register.OutputImage, new Rectangle(150, 150, 100, 50)));
		}

		[Fact]
		public void RemoveBorderCropsToThePage()
		{
			Bitmap page = Page(200, 150, g =>
			{
				// The whole page starts black, then a white 160 by 120 page is drawn at (20, 15),
				// leaving a black frame around it.
				g.Clear(Color.Black);
				g.FillRectangle(Brushes.White, 20, 15, 160, 120);
				g.FillRectangle(Brushes.Black, 60, 60, 40, 6);
			});
			RemoveBorder border = Run(new RemoveBorder(), page);

			// The reported page must be exactly the white rectangle drawn.
			Assert.Equal(new Rectangle(20, 15, 160, 120), new Rectangle(border.PageX, border.PageY, border.PageWidth, border.PageHeight));
			Assert.True(border.ImageWasModified);
			Assert.Equal(new Size(160, 120), border.OutputImage.Size);
			// After cropping, only the 40 by 6 bar is black, 240 pixels, so none of the frame is
			// left.
			Assert.Equal(240, Black(border.OutputImage));
		}
	}
}
