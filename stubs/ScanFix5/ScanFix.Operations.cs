// Stand-in for the ScanFix 5 component (DorreVik.WinForms.ScanFix5.ScanFix): the cleanup and detection operations,
// each a simple rule on the black pixels (threshold, projection profile, runs, connected areas) in place of the engine.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DorreVik.WinForms.ScanFix5
{
	public partial class ScanFix
	{
		/// <summary>Makes the image black and white: darker than the middle of the thresholds is black; with both 0 the level is found from the image (Otsu).</summary>
		public void Binarize(BinarizeOptions options)
		{
			CheckImage();
			int threshold = options.LowThreshold == 0 && options.HighThreshold == 0 ? OtsuThreshold()
				: (options.LowThreshold + options.HighThreshold + 1) / 2;
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = Gray(pixels[i]) < threshold ? Black : White;
			}
			bitonal = true;
			Log("Binarize threshold " + threshold);
		}

		/// <summary>Turns large, mostly black areas with solid edges (white text on black) into black text on white.</summary>
		public InverseTextResults CorrectInverseText(InverseTextOptions options)
		{
			CheckImage();
			InverseTextResults results = new InverseTextResults();
			bool[] mask = Mask();
			foreach (Blob blob in Blobs(mask, Region(Rectangle.Empty), 1))
			{
				if (blob.Width < options.MinimumAreaWidth || blob.Height < options.MinimumAreaHeight
					|| blob.Pixels.Count * 2 < blob.Width * blob.Height)
				{
					continue;
				}
				int edge = Math.Max(1, Math.Min(options.MinimumBlankOnEdges, Math.Min(blob.Width, blob.Height) / 4));
				int ring = 0;
				int black = 0;
				for (int y = blob.Top; y <= blob.Bottom; y++)
				{
					for (int x = blob.Left; x <= blob.Right; x++)
					{
						if (y - blob.Top < edge || blob.Bottom - y < edge || x - blob.Left < edge || blob.Right - x < edge)
						{
							ring++;
							black += mask[y * width + x] ? 1 : 0;
						}
					}
				}
				if (black * 10 < ring * 9)
				{
					continue;
				}
				for (int y = blob.Top; y <= blob.Bottom; y++)
				{
					for (int x = blob.Left; x <= blob.Right; x++)
					{
						mask[y * width + x] = !mask[y * width + x];
					}
				}
				results.CountOfAreasFound++;
			}
			results.ImageWasModified = Apply(mask) > 0;
			Log("CorrectInverseText " + results.CountOfAreasFound);
			return results;
		}

		/// <summary>A page more black than white is a negative; it is inverted when correction is asked for and the confidence is high enough.</summary>
		public NegativeCorrectionResults CorrectNegativePage(NegativeCorrectionOptions options)
		{
			CheckImage();
			NegativeCorrectionResults results = new NegativeCorrectionResults();
			int step = 1 + (100 - Math.Max(1, Math.Min(100, options.Quality))) / 20;
			int black = 0;
			int sampled = 0;
			for (int i = 0; i < pixels.Length; i += step)
			{
				black += IsBlack(pixels[i]) ? 1 : 0;
				sampled++;
			}
			double ratio = black / (double)sampled;
			results.Confidence = (int)Math.Round(Math.Abs(ratio - 0.5) * 200);
			results.ImageIsNormal = ratio <= 0.5;
			if (!results.ImageIsNormal && options.ApplyCorrection && results.Confidence >= options.MinimumConfidence)
			{
				for (int i = 0; i < pixels.Length; i++)
				{
					pixels[i] ^= 0x00FFFFFF;
				}
				results.ImageWasModified = true;
			}
			Log("CorrectNegativePage " + ratio);
			return results;
		}

		/// <summary>Finds the angle at which the rows of black pixels line up best and rotates the page straight when the skew is larger than acceptable.</summary>
		public DeskewResults Deskew(DeskewOptions options)
		{
			CheckImage();
			DeskewResults results = new DeskewResults();
			bool[] mask = Mask();
			int confidence;
			int unused;
			double skew = Skew(mask, 0, height, options.Quality, -15, 15, out confidence);
			double upper = Skew(mask, 0, height / 2, options.Quality, skew - 1, skew + 1, out unused);
			double lower = Skew(mask, height / 2, height, options.Quality, skew - 1, skew + 1, out unused);
			results.Confidence = confidence;
			results.RotationAngle = skew;
			results.Variation = (int)Math.Round(Math.Abs(upper - lower) * 100);
			if (confidence >= options.MinimumConfidence && Math.Abs(skew) > options.MaximumAcceptableAngle)
			{
				Rotate(skew, options.PadColor, options.MaintainOriginalSize);
				results.ImageWasModified = true;
			}
			Log("Deskew " + skew + " confidence " + confidence);
			return results;
		}

		/// <summary>Removes black areas no larger than the speck size.</summary>
		public DespeckleResults Despeckle(DespeckleOptions options)
		{
			CheckImage();
			DespeckleResults results = new DespeckleResults();
			bool[] mask = Mask();
			foreach (Blob blob in Blobs(mask, Region(Rectangle.Empty), 1))
			{
				if (blob.Width <= options.SpeckWidth && blob.Height <= options.SpeckHeight)
				{
					blob.Fill(mask, false);
					results.CountOfSpecksFound++;
				}
			}
			results.ImageWasModified = Apply(mask) > 0;
			Log("Despeckle " + results.CountOfSpecksFound);
			return results;
		}

		/// <summary>A page is blank when, inside its margins, no black object (pixels closer than GapFill joined) reaches the minimum dimension.</summary>
		public BlankPageDetectResults DetectBlankPage(BlankPageDetectOptions options)
		{
			CheckImage();
			BlankPageDetectResults results = new BlankPageDetectResults();
			Rectangle area = Rectangle.FromLTRB(options.LeftMargin, options.TopMargin, width - options.RightMargin, height - options.BottomMargin);
			int confidence;
			results.IsBlank = IsBlank(area, options.GapFill, options.IgnoreBorder, options.MinimumObjectDimension, out confidence);
			results.Confidence = confidence;
			Log("DetectBlankPage " + results.IsBlank);
			return results;
		}

		/// <summary>As DetectBlankPage, for one area of the image.</summary>
		public BlankRectangleDetectResults DetectBlankRectangle(BlankRectangleDetectOptions options)
		{
			CheckImage();
			BlankRectangleDetectResults results = new BlankRectangleDetectResults();
			int confidence;
			results.IsBlank = IsBlank(options.Area, options.GapFill, options.IgnoreBorder, options.MinimumObjectDimension, out confidence);
			results.Confidence = confidence;
			Log("DetectBlankRectangle " + results.IsBlank);
			return results;
		}

		/// <summary>Spreads black pixels by Amount in the directions given.</summary>
		public void Dilate(DilateOptions options)
		{
			CheckImage();
			Spread(true, options.Amount, options.Direction, options.OnlyDiagonal);
			Log("Dilate " + options.Amount);
		}

		/// <summary>Spreads white pixels by Amount in the directions given, thinning the black.</summary>
		public void Erode(ErodeOptions options)
		{
			CheckImage();
			Spread(false, options.Amount, options.Direction, options.OnlyDiagonal);
			Log("Erode " + options.Amount);
		}

		/// <summary>Moves the content so that it starts at the resultant margins (or is centred).</summary>
		public ImageRegistrationResults RegisterImage(ImageRegistrationOptions options)
		{
			CheckImage();
			ImageRegistrationResults results = new ImageRegistrationResults();
			int[] rows;
			int[] columns;
			CountBlack(Mask(), out rows, out columns);
			int dx = !options.HorizontalActive ? 0 : MarginShift(columns, options.HorizontalMinimumActivity, options.HorizontalMinimumForeground,
				options.HorizontalSkipActive ? options.HorizontalSkipDistance : 0, options.HorizontalResultantMargin, options.HorizontalCentralFocus, options.HorizontalAddOnly);
			int dy = !options.VerticalActive ? 0 : MarginShift(rows, options.VerticalMinimumActivity, options.VerticalMinimumForeground,
				options.VerticalSkipActive ? options.VerticalSkipDistance : 0, options.VerticalResultantMargin, options.VerticalCentralFocus, options.VerticalAddOnly);
			if (dx != 0 || dy != 0)
			{
				int[] moved = new int[pixels.Length];
				for (int i = 0; i < moved.Length; i++)
				{
					moved[i] = White;
				}
				for (int y = Math.Max(0, -dy); y < Math.Min(height, height - dy); y++)
				{
					Array.Copy(pixels, y * width + Math.Max(0, -dx), moved, (y + dy) * width + Math.Max(0, dx), width - Math.Abs(dx));
				}
				pixels = moved;
				results.ImageWasModified = true;
			}
			results.HorizontalMarginAdjustment = dx;
			results.VerticalMarginAdjustment = dy;
			Log("RegisterImage " + dx + " " + dy);
			return results;
		}

		/// <summary>Removes black areas within the pixel count limits that fill enough of their bounding box.</summary>
		public BlobRemovalResults RemoveBlobs(BlobRemovalOptions options)
		{
			CheckImage();
			BlobRemovalResults results = new BlobRemovalResults();
			bool[] mask = Mask();
			foreach (Blob blob in Blobs(mask, Region(options.Area), 1))
			{
				int count = blob.Pixels.Count;
				if (count >= options.MinimumPixelCount && count <= options.MaximumPixelCount
					&& count * 100 >= options.MinimumDensity * blob.Width * blob.Height)
				{
					blob.Fill(mask, false);
					results.CountOfBlobsFound++;
				}
			}
			results.ImageWasModified = Apply(mask) > 0;
			Log("RemoveBlobs " + results.CountOfBlobsFound);
			return results;
		}

		/// <summary>Finds the page inside a black scanner border (rows and columns from the edges that are mostly black), straightens it and crops to it or whitens the border.</summary>
		public BorderRemovalResults RemoveBorder(BorderRemovalOptions options)
		{
			CheckImage();
			BorderRemovalResults results = new BorderRemovalResults();
			bool[] mask = Mask();
			int confidence;
			Rectangle page = FindPage(mask, out confidence);
			double horizontal;
			double vertical;
			EdgeAngles(mask, page, out horizontal, out vertical);
			results.Confidence = confidence;
			results.DetectedHorizontalAngle = horizontal;
			results.DetectedVerticalAngle = vertical;
			results.PageX = page.X;
			results.PageY = page.Y;
			results.PageWidth = page.Width;
			results.PageHeight = page.Height;
			bool fits = page.Width >= options.MinimumPageWidth && page.Height >= options.MinimumPageHeight
				&& (options.MaximumPageWidth == 0 || page.Width <= options.MaximumPageWidth)
				&& (options.MaximumPageHeight == 0 || page.Height <= options.MaximumPageHeight);
			if (confidence > 0 && confidence >= options.MinimumConfidence && fits && (options.CropBorder || options.ReplaceBorder || options.DeskewBorder))
			{
				double angle = (horizontal + vertical) / 2;
				if (options.DeskewBorder && Math.Abs(angle) >= 0.1)
				{
					Rotate(angle, Color.Black, true);
					page = FindPage(Mask(), out confidence);
				}
				if (options.CropBorder)
				{
					page.Inflate(options.AmountToExpandPage, options.AmountToExpandPage);
					GetRectangle(page, options.PadColor, false);
				}
				else if (options.ReplaceBorder)
				{
					int pad = options.PadColor.ToArgb();
					for (int y = 0; y < height; y++)
					{
						for (int x = 0; x < width; x++)
						{
							if (!page.Contains(x, y))
							{
								pixels[y * width + x] = pad;
							}
						}
					}
				}
				results.ImageWasModified = true;
			}
			Log("RemoveBorder " + page + " confidence " + results.Confidence);
			return results;
		}

		/// <summary>Removes combs: thin horizontal lines with teeth of about CombHeight rising at about CombSpacing.</summary>
		public CombRemovalResults RemoveCombs(CombRemovalOptions options)
		{
			CheckImage();
			CombRemovalResults results = new CombRemovalResults();
			bool[] mask = Mask();
			Rectangle area = Region(options.Area);
			int spacing = Math.Max(1, options.CombSpacing);
			foreach (Line line in Lines(mask, width, height, area, 1, options.HorizontalLineThickness, options.MinimumCombLength, 0))
			{
				// teeth: runs of columns where black rises from the line for about the comb height
				List<int> teeth = new List<int>();
				int toothStart = -1;
				for (int x = line.Left; x <= line.Right + 1; x++)
				{
					bool tall = false;
					if (x <= line.Right && line.TopAt(x) >= 0)
					{
						int run = 0;
						for (int y = line.TopAt(x) - 1; y >= area.Top && mask[y * width + x]; y--)
						{
							run++;
						}
						tall = run * 2 >= options.CombHeight && run * 2 <= options.CombHeight * 3;
					}
					if (tall && toothStart < 0)
					{
						toothStart = x;
					}
					else if (!tall && toothStart >= 0)
					{
						if (x - toothStart <= options.VerticalLineThickness)
						{
							teeth.Add((toothStart + x - 1) / 2);
						}
						toothStart = -1;
					}
				}
				int matched = teeth.Count > 0 ? 1 : 0;
				for (int i = 1; i < teeth.Count; i++)
				{
					int gap = teeth[i] - teeth[i - 1];
					matched += gap * 4 >= spacing * 3 && gap * 4 <= spacing * 5 ? 1 : 0;
				}
				int expected = line.Length / spacing + 1;
				if (Math.Min(100, matched * 100 / expected) < options.MinimumConfidence)
				{
					continue;
				}
				for (int x = line.Left; x <= line.Right; x++)
				{
					if (line.TopAt(x) < 0)
					{
						continue;
					}
					for (int y = line.TopAt(x) - 1; y >= area.Top && mask[y * width + x]; y--)
					{
						mask[y * width + x] = false;
					}
					for (int y = line.TopAt(x); y <= line.BottomAt(x); y++)
					{
						mask[y * width + x] = false;
					}
				}
				results.CountOfCombsFound++;
			}
			results.ImageWasModified = Apply(mask) > 0;
			Log("RemoveCombs " + results.CountOfCombsFound);
			return results;
		}

		/// <summary>Removes dot shading: areas of at least the minimum size evenly covered with dots no larger than MaximumDotSize; larger objects (text) in them stay.</summary>
		public DotShadingRemovalResults RemoveDotShading(DotShadingRemovalOptions options)
		{
			CheckImage();
			DotShadingRemovalResults results = new DotShadingRemovalResults();
			bool[] mask = Mask();
			bool[] dots = new bool[mask.Length];
			int dotSize = Math.Max(1, options.MaximumDotSize);
			foreach (Blob blob in Blobs(mask, Region(Rectangle.Empty), 1))
			{
				if (blob.Width <= dotSize && blob.Height <= dotSize)
				{
					blob.Fill(dots, true);
				}
			}
			int minimumWidth = options.MinimumAreaWidth + options.HorizontalSizeAdjustment;
			int minimumHeight = options.MinimumAreaHeight + options.VerticalSizeAdjustment;
			foreach (Blob area in Blobs(dots, Region(Rectangle.Empty), 2 * dotSize))
			{
				// dots must cover at least 5% of the area (DensityAdjustment percent more or less)
				if (area.Width >= minimumWidth && area.Height >= minimumHeight
					&& area.Pixels.Count * 100L * 100 >= 5L * (100 + options.DensityAdjustment) * area.Width * area.Height)
				{
					area.Fill(mask, false);
					results.CountOfAreasFound++;
				}
			}
			results.ImageWasModified = Apply(mask) > 0;
			Log("RemoveDotShading " + results.CountOfAreasFound);
			return results;
		}

		/// <summary>Removes horizontal and vertical lines (long, thin runs of black, gaps up to MaximumGap bridged); strokes that cross a line stay.</summary>
		public LineRemovalResults RemoveLines(LineRemovalOptions options)
		{
			CheckImage();
			LineRemovalResults results = new LineRemovalResults();
			bool[] mask = Mask();
			results.CountOfLinesFound = RemoveLines(mask, width, height, options);
			bool[] turned = Transpose(mask, width, height);
			results.CountOfLinesFound += RemoveLines(turned, height, width, options);
			results.ImageWasModified = Apply(Transpose(turned, height, width)) > 0;
			Log("RemoveLines " + results.CountOfLinesFound);
			return results;
		}

		/// <summary>Smooths the outlines of objects: in each of Amount passes, pixels sticking out are removed and notches filled.</summary>
		public void SmoothObjects(int amount)
		{
			CheckImage();
			bool[] mask = Mask();
			for (int pass = 0; pass < amount; pass++)
			{
				bool[] before = (bool[])mask.Clone();
				for (int y = 0; y < height; y++)
				{
					for (int x = 0; x < width; x++)
					{
						int neighbours = (x > 0 && before[y * width + x - 1] ? 1 : 0) + (x < width - 1 && before[y * width + x + 1] ? 1 : 0)
							+ (y > 0 && before[(y - 1) * width + x] ? 1 : 0) + (y < height - 1 && before[(y + 1) * width + x] ? 1 : 0);
						if (before[y * width + x] ? neighbours <= 1 : neighbours >= 3)
						{
							mask[y * width + x] = !before[y * width + x];
						}
					}
				}
			}
			Apply(mask);
			Log("SmoothObjects " + amount);
		}

		#region Rules
		// the whole image for an empty rectangle, else the part of the rectangle inside the image
		private Rectangle Region(Rectangle area)
		{
			Rectangle image = new Rectangle(0, 0, width, height);
			if (area.IsEmpty)
			{
				return image;
			}
			area.Intersect(image);
			return area;
		}

		private int OtsuThreshold()
		{
			int[] histogram = new int[256];
			long sum = 0;
			for (int i = 0; i < pixels.Length; i++)
			{
				int gray = Gray(pixels[i]);
				histogram[gray]++;
				sum += gray;
			}
			long sumBelow = 0;
			long below = 0;
			double best = -1;
			int threshold = 128;
			for (int t = 0; t < 256; t++)
			{
				below += histogram[t];
				sumBelow += (long)t * histogram[t];
				long above = pixels.Length - below;
				if (below == 0 || above == 0)
				{
					continue;
				}
				double difference = sumBelow / (double)below - (sum - sumBelow) / (double)above;
				double between = (double)below * above * difference * difference;
				if (between > best)
				{
					best = between;
					threshold = t + 1;
				}
			}
			return threshold;
		}

		// skew in degrees between rows top and bottom: the angle whose projection of the black pixels has the sharpest
		// profile (largest sum of squares); confidence is how much sharper it is than the average over the search
		private double Skew(bool[] mask, int top, int bottom, int quality, double from, double to, out int confidence)
		{
			int step = 1 + (100 - Math.Max(1, Math.Min(100, quality))) / 25;
			List<Point> points = new List<Point>();
			for (int y = top; y < bottom; y += step)
			{
				for (int x = 0; x < width; x += step)
				{
					if (mask[y * width + x])
					{
						points.Add(new Point(x, y));
					}
				}
			}
			confidence = 0;
			if (points.Count < 2)
			{
				return 0;
			}
			double best = 0;
			double bestScore = -1;
			double total = 0;
			int tried = 0;
			for (double angle = from; angle <= to + 1e-9; angle += 0.5)
			{
				double score = Profile(points, angle);
				total += score;
				tried++;
				if (score > bestScore)
				{
					bestScore = score;
					best = angle;
				}
			}
			double coarse = best;
			for (double angle = coarse - 0.5; angle <= coarse + 0.5 + 1e-9; angle += 0.05)
			{
				double score = Profile(points, angle);
				if (score > bestScore)
				{
					bestScore = score;
					best = angle;
				}
			}
			confidence = (int)Math.Round(100 * (1 - total / tried / bestScore));
			return Math.Round(best, 2);
		}

		private double Profile(List<Point> points, double angle)
		{
			double radians = angle * Math.PI / 180;
			double sin = Math.Sin(radians);
			double cos = Math.Cos(radians);
			int offset = (int)Math.Ceiling(width * Math.Abs(sin)) + 1;
			int[] bins = new int[height + 2 * offset + 2];
			foreach (Point p in points)
			{
				bins[(int)Math.Floor(p.Y * cos - p.X * sin) + offset]++;
			}
			double score = 0;
			foreach (int count in bins)
			{
				score += (double)count * count;
			}
			return score;
		}

		private bool IsBlank(Rectangle area, int gapFill, bool ignoreBorder, int minimumObjectDimension, out int confidence)
		{
			area = Region(area);
			int largest = 0;
			foreach (Blob blob in Blobs(Mask(), area, Math.Max(1, gapFill)))
			{
				if (ignoreBorder && (blob.Left == area.Left || blob.Top == area.Top || blob.Right == area.Right - 1 || blob.Bottom == area.Bottom - 1))
				{
					continue;
				}
				largest = Math.Max(largest, Math.Max(blob.Width, blob.Height));
			}
			int minimum = Math.Max(1, minimumObjectDimension);
			if (largest < minimum)
			{
				confidence = 100 * (minimum - largest) / minimum;
				return true;
			}
			confidence = Math.Min(100, 50 * largest / minimum);
			return false;
		}

		private void Spread(bool black, int amount, EnhancementDirections directions, bool onlyDiagonal)
		{
			bool up = (directions & EnhancementDirections.Up) != 0;
			bool down = (directions & EnhancementDirections.Down) != 0;
			bool left = (directions & EnhancementDirections.Left) != 0;
			bool right = (directions & EnhancementDirections.Right) != 0;
			List<Point> steps = new List<Point>();
			if (onlyDiagonal)
			{
				if (up && left) steps.Add(new Point(-1, -1));
				if (up && right) steps.Add(new Point(1, -1));
				if (down && left) steps.Add(new Point(-1, 1));
				if (down && right) steps.Add(new Point(1, 1));
			}
			else
			{
				if (up) steps.Add(new Point(0, -1));
				if (down) steps.Add(new Point(0, 1));
				if (left) steps.Add(new Point(-1, 0));
				if (right) steps.Add(new Point(1, 0));
			}
			bool[] mask = Mask();
			bool[] result = (bool[])mask.Clone();
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					if (mask[y * width + x] != black)
					{
						continue;
					}
					foreach (Point step in steps)
					{
						for (int k = 1; k <= amount; k++)
						{
							int nx = x + k * step.X;
							int ny = y + k * step.Y;
							if (nx >= 0 && ny >= 0 && nx < width && ny < height)
							{
								result[ny * width + nx] = black;
							}
						}
					}
				}
			}
			Apply(result);
		}

		// black pixels in each row and each column
		private void CountBlack(bool[] mask, out int[] rows, out int[] columns)
		{
			rows = new int[height];
			columns = new int[width];
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					if (mask[y * width + x])
					{
						rows[y]++;
						columns[x]++;
					}
				}
			}
		}

		// how far to move the content so that it starts margin pixels from the edge, or is centred
		private static int MarginShift(int[] activity, int minimumActivity, int minimumForeground, int skip, int margin, bool centre, bool addOnly)
		{
			int first = ContentEdge(activity, minimumActivity, minimumForeground, skip, true);
			if (first < 0)
			{
				return 0;
			}
			int shift = margin - first;
			if (centre)
			{
				int last = ContentEdge(activity, minimumActivity, minimumForeground, skip, false);
				shift = (activity.Length - 1 - last - first) / 2;
			}
			return addOnly && shift < 0 ? 0 : shift;
		}

		// first (or last) position, skip positions in from the edge, that starts minimumForeground positions in a row
		// each holding at least minimumActivity black pixels; -1 when none
		private static int ContentEdge(int[] activity, int minimumActivity, int minimumForeground, int skip, bool fromStart)
		{
			int needed = Math.Max(1, minimumForeground);
			int run = 0;
			for (int k = skip; k < activity.Length; k++)
			{
				int i = fromStart ? k : activity.Length - 1 - k;
				run = activity[i] >= minimumActivity ? run + 1 : 0;
				if (run == needed)
				{
					return fromStart ? i - needed + 1 : i + needed - 1;
				}
			}
			return -1;
		}

		// the page inside a black border: from each edge, the rows and columns that are mostly black are border;
		// confidence is how much blacker the border is than the page (0 when there is no border)
		private Rectangle FindPage(bool[] mask, out int confidence)
		{
			int[] rows;
			int[] columns;
			CountBlack(mask, out rows, out columns);
			int top = 0;
			int bottom = height - 1;
			int left = 0;
			int right = width - 1;
			while (top < bottom && rows[top] * 2 >= width) top++;
			while (bottom > top && rows[bottom] * 2 >= width) bottom--;
			while (left < right && columns[left] * 2 >= height) left++;
			while (right > left && columns[right] * 2 >= height) right--;
			Rectangle page = Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
			long borderBlack = 0;
			long pageBlack = 0;
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					if (mask[y * width + x])
					{
						if (page.Contains(x, y)) pageBlack++; else borderBlack++;
					}
				}
			}
			long borderArea = (long)width * height - (long)page.Width * page.Height;
			confidence = borderArea == 0 ? 0 : Math.Max(0, (int)Math.Round(100.0 * borderBlack / borderArea - 100.0 * pageBlack / ((long)page.Width * page.Height)));
			return page;
		}

		// skew of the page edges in degrees (counter-clockwise rotation that straightens them), fitted through the
		// first white pixel of each column below the top border and of each row right of the left border
		private void EdgeAngles(bool[] mask, Rectangle page, out double horizontal, out double vertical)
		{
			List<PointF> topEdge = new List<PointF>();
			List<PointF> leftEdge = new List<PointF>();
			for (int x = page.Left; x < page.Right && page.Top > 0; x++)
			{
				int y = 0;
				while (y < page.Bottom && mask[y * width + x]) y++;
				topEdge.Add(new PointF(x, y));
			}
			for (int y = page.Top; y < page.Bottom && page.Left > 0; y++)
			{
				int x = 0;
				while (x < page.Right && mask[y * width + x]) x++;
				leftEdge.Add(new PointF(y, x));
			}
			horizontal = Math.Round(Math.Atan(Slope(topEdge)) * 180 / Math.PI, 2);
			vertical = Math.Round(-Math.Atan(Slope(leftEdge)) * 180 / Math.PI, 2);
		}

		private static double Slope(List<PointF> points)
		{
			if (points.Count < 2)
			{
				return 0;
			}
			double sx = 0, sy = 0, sxx = 0, sxy = 0;
			foreach (PointF p in points)
			{
				sx += p.X;
				sy += p.Y;
				sxx += p.X * p.X;
				sxy += p.X * p.Y;
			}
			double n = points.Count;
			double d = n * sxx - sx * sx;
			return d == 0 ? 0 : (n * sxy - sx * sy) / d;
		}

		private static int RemoveLines(bool[] mask, int width, int height, LineRemovalOptions options)
		{
			List<Line> lines = Lines(mask, width, height, new Rectangle(0, 0, width, height), options.MaximumGap,
				options.MaximumThickness, options.MinimumLength, options.MinimumAspectRatio);
			foreach (Line line in lines)
			{
				for (int x = line.Left; x <= line.Right; x++)
				{
					int top = line.TopAt(x);
					int bottom = line.BottomAt(x);
					if (top < 0)
					{
						continue;
					}
					// a ragged edge of one pixel goes with the line; a stroke that goes on further above or below crosses it and stays
					int above = 0;
					int below = 0;
					while (above < 2 && top - above > 0 && mask[(top - above - 1) * width + x]) above++;
					while (below < 2 && bottom + below < height - 1 && mask[(bottom + below + 1) * width + x]) below++;
					if (above > 1 || below > 1)
					{
						continue;
					}
					for (int y = top - above; y <= bottom + below; y++)
					{
						mask[y * width + x] = false;
					}
				}
			}
			return lines.Count;
		}

		// horizontal lines in area: runs of black (gaps up to maxGap bridged) at least minLength long, joined with the
		// overlapping runs of the rows below; kept when no thicker than maxThickness and long enough for minAspect
		private static List<Line> Lines(bool[] mask, int width, int height, Rectangle area, int maxGap, int maxThickness, int minLength, double minAspect)
		{
			List<Line> open = new List<Line>();
			List<Line> lines = new List<Line>();
			for (int y = area.Top; y < area.Bottom; y++)
			{
				List<Line> extended = new List<Line>();
				int x = area.Left;
				while (x < area.Right)
				{
					if (!mask[y * width + x])
					{
						x++;
						continue;
					}
					int start = x;
					int end = x;
					while (x < area.Right && x - end <= maxGap + 1)
					{
						if (mask[y * width + x]) end = x;
						x++;
					}
					x = end + 1;
					if (end - start + 1 < minLength)
					{
						continue;
					}
					Line line = open.Find(delegate(Line l) { return l.LastRow == y - 1 && l.Overlaps(start, end); });
					if (line == null)
					{
						line = new Line(width);
						lines.Add(line);
					}
					line.Add(y, start, end);
					if (!extended.Contains(line)) extended.Add(line);
				}
				open = extended;
			}
			return lines.FindAll(delegate(Line l) { return l.Thickness <= maxThickness && l.Length >= minLength && l.Length >= minAspect * l.Thickness; });
		}

		private static bool[] Transpose(bool[] mask, int width, int height)
		{
			bool[] turned = new bool[mask.Length];
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					turned[x * height + y] = mask[y * width + x];
				}
			}
			return turned;
		}

		// connected black pixels of mask inside area; pixels up to reach apart (1: touching) belong together
		private List<Blob> Blobs(bool[] mask, Rectangle area, int reach)
		{
			List<Blob> blobs = new List<Blob>();
			bool[] seen = new bool[mask.Length];
			Stack<int> stack = new Stack<int>();
			for (int y = area.Top; y < area.Bottom; y++)
			{
				for (int x = area.Left; x < area.Right; x++)
				{
					int start = y * width + x;
					if (!mask[start] || seen[start])
					{
						continue;
					}
					Blob blob = new Blob(x, y);
					seen[start] = true;
					stack.Push(start);
					while (stack.Count > 0)
					{
						int p = stack.Pop();
						int px = p % width;
						int py = p / width;
						blob.Add(p, px, py);
						for (int ny = Math.Max(area.Top, py - reach); ny <= Math.Min(area.Bottom - 1, py + reach); ny++)
						{
							for (int nx = Math.Max(area.Left, px - reach); nx <= Math.Min(area.Right - 1, px + reach); nx++)
							{
								int q = ny * width + nx;
								if (mask[q] && !seen[q])
								{
									seen[q] = true;
									stack.Push(q);
								}
							}
						}
					}
					blobs.Add(blob);
				}
			}
			return blobs;
		}

		private sealed class Blob
		{
			public readonly List<int> Pixels = new List<int>();
			public int Left, Top, Right, Bottom;

			public Blob(int x, int y)
			{
				Left = Right = x;
				Top = Bottom = y;
			}

			public int Width
			{
				get { return Right - Left + 1; }
			}

			public int Height
			{
				get { return Bottom - Top + 1; }
			}

			public void Add(int index, int x, int y)
			{
				Pixels.Add(index);
				Left = Math.Min(Left, x);
				Right = Math.Max(Right, x);
				Top = Math.Min(Top, y);
				Bottom = Math.Max(Bottom, y);
			}

			public void Fill(bool[] mask, bool value)
			{
				foreach (int p in Pixels)
				{
					mask[p] = value;
				}
			}
		}

		// a horizontal line: per column, the first and last row it covers
		private sealed class Line
		{
			private readonly int[] tops;
			private readonly int[] bottoms;
			private int lastStart;
			private int lastEnd;
			public int Left = int.MaxValue, Right = -1, Top = int.MaxValue, LastRow = -1;

			public Line(int width)
			{
				tops = new int[width];
				bottoms = new int[width];
				for (int x = 0; x < width; x++)
				{
					tops[x] = -1;
				}
			}

			public int Thickness
			{
				get { return LastRow - Top + 1; }
			}

			public int Length
			{
				get { return Right - Left + 1; }
			}

			public bool Overlaps(int start, int end)
			{
				return start <= lastEnd && end >= lastStart;
			}

			public void Add(int y, int start, int end)
			{
				for (int x = start; x <= end; x++)
				{
					if (tops[x] < 0) tops[x] = y;
					bottoms[x] = y;
				}
				if (y != LastRow)
				{
					lastStart = start;
					lastEnd = end;
				}
				else
				{
					lastStart = Math.Min(lastStart, start);
					lastEnd = Math.Max(lastEnd, end);
				}
				Left = Math.Min(Left, start);
				Right = Math.Max(Right, end);
				Top = Math.Min(Top, y);
				LastRow = y;
			}

			public int TopAt(int x)
			{
				return tops[x];
			}

			public int BottomAt(int x)
			{
				return bottoms[x];
			}
		}
		#endregion
	}
}
