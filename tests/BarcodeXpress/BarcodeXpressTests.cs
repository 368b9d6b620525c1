/*
 * Tests the BarcodeXpress reader and DataMatrix writer on pages built pixel by pixel. TwoCodes and
 * OneBit draw 1-bpp bitmaps from ZXing encodings or from written symbols. Each test then calls
 * Analyze or CreateBitmap and checks the values, areas and order of the results, or the error
 * number of refused input. xUnit builds a new class instance for each test, so every test gets its
 * own component in _bx. Settings such as BarcodeTypes or Area carry from one Analyze to the next
 * only within that test, and Dispose releases the component afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using DorreVik.WinForms.BarcodeXpress5;
using Xunit;
using BarcodeFormat = ZXing.BarcodeFormat;
using ZXing.OneD;

namespace Tests.BarcodeXpress
{
	public class BarcodeXpressTests : IDisposable
	{
		private readonly DorreVik.WinForms.BarcodeXpress5.BarcodeXpress _bx = new DorreVik.WinForms.BarcodeXpress5.BarcodeXpress();

		public void Dispose()
		{
			_bx.Dispose();
		}

		// a white 1-bpp page, 400x200, with a Code 128 (rows 20-69) above a Code 39 (rows 120-169), bars 2 pixels a module
		private static Bitmap TwoCodes()
		{
			bool[,] dark = new bool[200, 400];
			Bars(dark, new Code128Writer().encode("DV-128", BarcodeFormat.CODE_128, 0, 1), 20);
			Bars(dark, new Code39Writer().encode("ABC-39", BarcodeFormat.CODE_39, 0, 1), 120);
			return OneBit(dark);
		}

		// a 1-bpp page, white but for the dark pixels
		private static Bitmap OneBit(bool[,] dark)
		{
			int height = dark.GetLength(0), width = dark.GetLength(1);
			Bitmap page = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
			BitmapData bd = page.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
			// The array is sized by Stride rather than width / 8 because each locked row may be
			// padded. In the default 1-bpp palette a set bit is a white pixel, so the array starts
			// all dark and only light pixels are set. Example: x = 10 sets mask 0x80 >> 2 = 0x20
			// in byte 1 of its row.
			byte[] bits = new byte[bd.Stride * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					if (!dark[y, x])
						bits[y * bd.Stride + x / 8] |= (byte)(0x80 >> (x % 8));
			// The whole buffer, padding included, goes into the locked bits, and UnlockBits then
			// commits it to the page.
			Marshal.Copy(bits, 0, bd.Scan0, bits.Length);
			page.UnlockBits(bd);
			return page;
		}

		private static void Bars(bool[,] dark, ZXing.Common.BitMatrix code, int top)
		{
			// Each module of the one-row ZXing matrix becomes two pixel columns from column 20
			// (module x fills columns 20 + 2x and 21 + 2x) over 50 rows from top. The page width
			// must therefore hold 20 + 2 * code.Width columns.
			for (int y = top; y < top + 50; y++)
				for (int x = 0; x < code.Width; x++)
					dark[y, 20 + 2 * x] = dark[y, 21 + 2 * x] = code[x, 0];
		}

		[Fact]
		public void ReadsACode128AndACode39FromOneImage()
		{
			// Analyze is expected to return the upper Code 128 before the lower Code 39, with each
			// Area top and bottom within about a pixel of the drawn rows 20 to 69.
			Result[] results = _bx.reader.Analyze(TwoCodes());

			Assert.Equal(2, results.Length);
			Assert.Equal(BarcodeType.Code128Barcode, results[0].BarcodeType);
			Assert.Equal("DV-128", results[0].BarcodeValue);
			Assert.Equal(BarcodeType.Code39Barcode, results[1].BarcodeType);
			Assert.Equal("ABC-39", results[1].BarcodeValue);
			Assert.Equal("ABC-39".ToCharArray(), results[1].BarcodeData);
			Assert.InRange(results[0].Area.Top, 19, 21);
			Assert.InRange(results[0].Area.Bottom, 68, 71);
			Assert.InRange(results[1].Area.Left, 38, 62);
			// Point3 is expected on the last column inside Area, one less than Right, and bars
			// drawn straight give a Skew of 0.
			Assert.Equal(results[1].Area.Right - 1, results[1].Point3.X);
			Assert.Equal(0, results[1].Skew);
		}

		[Fact]
		public void BarcodeTypesAndAreaRestrictWhatIsRead()
		{
			_bx.reader.BarcodeTypes = new BarcodeType[] { BarcodeType.Code39Barcode };
			Result[] onlyCode39 = _bx.reader.Analyze(TwoCodes());
			_bx.reader.BarcodeTypes = new BarcodeType[] { BarcodeType.Code128Barcode, BarcodeType.Code39Barcode };
			// Rows 100 to 199 hold only the Code 39 drawn at rows 120 to 169, even though the
			// BarcodeTypes set just before allows both types.
			_bx.reader.Area = new Rectangle(0, 100, 400, 100);
			Result[] lowerHalf = _bx.reader.Analyze(TwoCodes());

			Assert.Equal(new[] { "ABC-39" }, Array.ConvertAll(onlyCode39, r => r.BarcodeValue));
			// The reader reports the types in its own order, not in the order they were set.
			Assert.Equal(new BarcodeType[] { BarcodeType.Code39Barcode, BarcodeType.Code128Barcode }, _bx.reader.BarcodeTypes);
			Assert.Equal(new[] { "ABC-39" }, Array.ConvertAll(lowerHalf, r => r.BarcodeValue));
			Assert.InRange(lowerHalf[0].Area.Top, 119, 121);
			// A height of 101 reaches row 200, one past the 200-row page, so Analyze refuses the
			// area with number 9015.
			_bx.reader.Area = new Rectangle(0, 100, 400, 101);
			Assert.Equal(9015, Assert.Throws<InvalidAreaException>(() => _bx.reader.Analyze(TwoCodes())).Number);
		}

		[Fact]
		public void ABitmapThatIsNotOneBitPerPixelIsRefused()
		{
			InvalidBitmapException refused = Assert.Throws<InvalidBitmapException>(() =>
				_bx.reader.Analyze(new Bitmap(40, 40, PixelFormat.Format24bppRgb)));

			// Only 1-bpp bitmaps are read, so a 24-bpp one is refused with number 9003.
			Assert.Equal(9003, refused.Number);
		}

		[Fact]
		public void AWrittenDataMatrixReadsBack()
		{
			using (WriterDataMatrix writer = new WriterDataMatrix(_bx))
			{
				writer.BarcodeValue = "Hello DataMatrix";
				Bitmap symbol = writer.CreateBitmap();

				Result[] results = _bx.reader.Analyze(symbol);

				// Sixteen characters need an 18x18 symbol. At 3 pixels a module plus 20 pixels of
				// margin that makes 74 by 74, the same size RequiredWidth and RequiredHeight
				// report.
				Assert.Equal(DataMatrixSizes.Rows18Columns18, writer.RowsAndColumnsCreated);
				Assert.Equal(new Size(18 * 3 + 20, 18 * 3 + 20), symbol.Size);
				Assert.Equal(new Size(writer.RequiredWidth, writer.RequiredHeight), symbol.Size);
				Assert.Single(results);
				Assert.Equal(BarcodeType.DataMatrixBarcode, results[0].BarcodeType);
				Assert.Equal("Hello DataMatrix", results[0].BarcodeValue);
			}
		}

		[Fact]
		public void DataMatrixSymbolsAnywhereOnThePageAreReadOnceEach()
		{
			// The 500 by 300 page holds one symbol at the top left corner and one at (400, 200).
			// Symbol pixels with red below 128 become dark, and the rest stay white.
			bool[,] dark = new bool[300, 500];
			using (WriterDataMatrix writer = new WriterDataMatrix(_bx))
				foreach (Point at in new[] { new Point(0, 0), new Point(400, 200) })
				{
					writer.BarcodeValue = "DM" + at.X;
					using (Bitmap symbol = writer.CreateBitmap())
						for (int y = 0; y < symbol.Height; y++)
							for (int x = 0; x < symbol.Width; x++)
								dark[at.Y + y, at.X + x] = symbol.GetPixel(x, y).R < 128;
				}

			Result[] results = _bx.reader.Analyze(OneBit(dark));

			Assert.Equal(new[] { "DM0", "DM400" }, Array.ConvertAll(results, r => r.BarcodeValue));
			// The second symbol was placed at (400, 200), and its Area starts 10 pixels further in
			// on each axis, inside the white margin the writer adds.
			Assert.Equal(new Point(410, 210), results[1].Area.Location);
			Assert.InRange(results[1].Area.Width, 35, 36);
		}

		[Fact]
		public void AnUnrotatedPdf417HasNoSkew()
		{
			ZXing.Common.BitMatrix code = new ZXing.PDF417.PDF417Writer().encode("DV-417", BarcodeFormat.PDF_417, 300, 120);
			// The PDF417 symbol sits with 20 white pixels on every side.
			bool[,] dark = new bool[code.Height + 40, code.Width + 40];
			for (int y = 0; y < code.Height; y++)
				for (int x = 0; x < code.Width; x++)
					dark[20 + y, 20 + x] = code[x, y];

			Assert.Equal(0, _bx.reader.Analyze(OneBit(dark))[0].Skew);
		}

		[Fact]
		public void TheWriterRefusesASymbolOrBitmapTooSmallForTheData()
		{
			using (WriterDataMatrix writer = new WriterDataMatrix(_bx))
			{
				writer.BarcodeValue = "Hello DataMatrix";
				writer.RowsAndColumns = DataMatrixSizes.Rows12Columns12;
				// The data needs an 18x18 symbol, so the 12x12 size asked for is refused with
				// number 9104.
				Assert.Equal(9104, Assert.Throws<LargeDataSizeException>(() => writer.CreateBitmap()).Number);

				writer.RowsAndColumns = (DataMatrixSizes)(-1);
				// With AutoSize off, a width of 60 pixels is too narrow and gives 9008. With
				// AdjustBarWidth on and a width of 200, the bitmap takes the given 200 by 200 and
				// the writer sets BarWidth to 9.
				writer.AutoSize = false;
				writer.Width = 60;
				writer.Height = 200;
				Assert.Equal(9008, Assert.Throws<InsufficientWidthException>(() => writer.CreateBitmap()).Number);

				writer.AdjustBarWidth = true;
				writer.Width = 200;
				Assert.Equal(new Size(200, 200), writer.CreateBitmap().Size);
				Assert.Equal(9, writer.BarWidth);
			}
		}

		[Fact]
		public void SettingsSavedToAStringAreRestored()
		{
			_bx.ErrorLevel = ErrorLevelInfo.ErrorATransient;
			_bx.reader.MaximumBarcodes = 7;
			_bx.reader.ScanDistance = 3;
			_bx.reader.AppendCheckSum = true;
			_bx.reader.Area = new Rectangle(5, 6, 70, 80);
			_bx.reader.BarcodeTypes = new BarcodeType[] { BarcodeType.QRCodeBarcode };
			// WriteToStream gives the settings as a string that ReadFromStream restores on another
			// component, and writing that component again yields the same string.
			string saved = _bx.WriteToStream();

			using (DorreVik.WinForms.BarcodeXpress5.BarcodeXpress other = new DorreVik.WinForms.BarcodeXpress5.BarcodeXpress())
			{
				other.ReadFromStream(saved);

				Assert.Equal(ErrorLevelInfo.ErrorATransient, other.ErrorLevel);
				Assert.Equal(7, other.reader.MaximumBarcodes);
				Assert.Equal(3, other.reader.ScanDistance);
				Assert.True(other.reader.AppendCheckSum);
				Assert.Equal(new Rectangle(5, 6, 70, 80), other.reader.Area);
				Assert.Equal(new BarcodeType[] { BarcodeType.QRCodeBarcode }, other.reader.BarcodeTypes);
				Assert.Equal(saved, other.WriteToStream());
				// A value that does not parse is refused with number 9001, and the earlier
				// MaximumBarcodes of 7 stays.
				Assert.Equal(9001, Assert.Throws<InvalidParameterException>(() => other.ReadFromStream("MaximumBarcodes=many")).Number);
				Assert.Equal(7, other.reader.MaximumBarcodes);
			}
		}

		[Fact]
		public void DebugLoggingWritesEachAnalysisToTheLogFile()
		{
			// A fresh file name in the temp folder keeps runs from reading each other's log, and
			// the test deletes the file at the end.
			string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
			_bx.DebugLogFile = log;
			_bx.Debug = true;

			_bx.reader.Analyze(TwoCodes());

			Assert.Equal(log, _bx.DebugLogFile);
			// Each Analyze is expected to log the page size and how many barcodes it found.
			Assert.Contains("Analyze 400x200: 2 barcode(s)", File.ReadAllText(log));
			File.Delete(log);
		}
	}
}
