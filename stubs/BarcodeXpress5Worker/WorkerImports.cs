// Stand-in for the BarcodeXpress 5 worker (the native DorreVik.Common.BarcodeXpress5.5.0.33.0.ssm) and for the
// WorkerImports file that declared its entry points; both are missing. It is a managed class with the entry points
// that BarcodeXpress, Reader, Result and WriterDataMatrix call, compiled into DorreVik.WinForms.BarcodeXpress5.
// Barcodes are read from the image handed in, and DataMatrix symbols encoded, with ZXing.Net; each barcode instance
// keeps its settings and its last results. Unlock calls always refuse: the engine stays unlicensed, in the
// evaluation mode that is set, and shows no dialog.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.Multi;

namespace DorreVik.WinForms.BarcodeXpress5
{
	/// <summary>
	/// Readers and a DataMatrix writer are served through integer status codes. Workspaces and
	/// barcode instances are managed objects pinned by GCHandles, and the IntPtr of that handle is
	/// what callers pass back. A workspace must exist before a barcode instance can be made from
	/// it, and destroying either frees its handle, so that handle must not be used again. Each
	/// instance holds its settings by name, filled with the streamed defaults when it is created.
	/// An analysis turns 1-bpp bits into grey and crops them to the set area. It decodes the
	/// formats chosen by the BarcodeTypes mask, searches again around dark patches for DataMatrix
	/// and Aztec, and replaces the instance's sorted, capped results that the index-based result
	/// getters read.
	/// </summary>
	internal class WorkerImports
	{
		internal delegate bool DesignRunProc(IntPtr dwID);

		private const int OK = 0;
		private const int InvalidParameter = 9001;
		private const int ParameterOutOfRange = 9002;
		private const int InvalidBitmap = 9003;
		private const int InvalidIndex = 9006;
		private const int InvalidBarcodeValue = 9007;
		private const int InvalidLicense = 9011;
		private const int ImageNotAvailable = 9013;
		private const int InvalidArea = 9015;
		private const int LargeDataSize = 9104;

		// the settings that WriteToStream writes, in order, and their defaults
		private static readonly string[] StreamedSettings = { "Debug", "ErrorLevel", "AppendCheckSum", "MaximumBarcodes",
			"InkColor", "IncludeControlCharacters", "Orientation", "ReturnPossibleBarcodes", "BarcodeTypes",
			"CPUOptimizationEnabled", "AustralianPostCustomDecodeMode", "TraceDistance", "AreaX", "AreaY", "AreaWidth", "AreaHeight" };
		private static readonly int[] Defaults = { 0, 0, 0, 100, 0, 0, 0, 0, 0, 1, 0, 5, 0, 0, 0, 0 };

		// the symbologies that can be read, with the ZXing format that reads them and the name a result carries
		private static readonly BarcodeType[] Types = { BarcodeType.Interleaved2of5Barcode, BarcodeType.Code39Barcode,
			BarcodeType.Code39ExtendedBarcode, BarcodeType.CodabarBarcode, BarcodeType.Code93Barcode, BarcodeType.Code93ExtendedBarcode,
			BarcodeType.Code128Barcode, BarcodeType.EAN128Barcode, BarcodeType.EAN13Barcode, BarcodeType.EAN8Barcode,
			BarcodeType.UPCABarcode, BarcodeType.UPCEBarcode, BarcodeType.PDF417Barcode, BarcodeType.DataMatrixBarcode,
			BarcodeType.QRCodeBarcode, BarcodeType.AztecBarcode, BarcodeType.IntelligentMailBarcode };
		private static readonly BarcodeFormat[] Formats = { BarcodeFormat.ITF, BarcodeFormat.CODE_39, BarcodeFormat.CODE_39,
			BarcodeFormat.CODABAR, BarcodeFormat.CODE_93, BarcodeFormat.CODE_93, BarcodeFormat.CODE_128, BarcodeFormat.CODE_128,
			BarcodeFormat.EAN_13, BarcodeFormat.EAN_8, BarcodeFormat.UPC_A, BarcodeFormat.UPC_E, BarcodeFormat.PDF_417,
			BarcodeFormat.DATA_MATRIX, BarcodeFormat.QR_CODE, BarcodeFormat.AZTEC, BarcodeFormat.IMB };
		private static readonly string[] Names = { "Interleaved 2 of 5", "Code 39", "Code 39 Extended", "Codabar", "Code 93",
			"Code 93 Extended", "Code 128", "EAN 128", "EAN 13", "EAN 8", "UPC-A", "UPC-E", "PDF417", "DataMatrix", "QR Code",
			"Aztec", "Intelligent Mail" };

		// rows and columns of each DataMatrixSizes member, in the order of the enum
		private static readonly int[] DataMatrixRows = { 10, 12, 14, 16, 18, 20, 22, 24, 26, 32, 36, 40, 44, 48, 52, 64, 72, 80, 88,
			96, 104, 120, 132, 144, 8, 8, 12, 12, 16, 16 };
		private static readonly int[] DataMatrixColumns = { 10, 12, 14, 16, 18, 20, 22, 24, 26, 32, 36, 40, 44, 48, 52, 64, 72, 80, 88,
			96, 104, 120, 132, 144, 18, 32, 26, 36, 36, 48 };

		private class Workspace
		{
			public DesignRunProc DesignRun;
		}

		private class Instance
		{
			public Hashtable Settings = new Hashtable();
			public string DebugLogFile = Path.Combine(Path.GetTempPath(), "BarcodeXpress5.log");
			public string Performance = "0";
			public ArrayList Results = new ArrayList();
			public IntPtr LastString = IntPtr.Zero;
		}

		private class Found
		{
			public Rectangle Area;
			public int Skew;
			public int Type;
			public int ValidCheckSum;
			public int CheckSumChars;
			public string Value;
			public string Name;
		}

		private WorkerImports()
		{
		}

		/////////////////////////////////////////////////////////
		// Worker loading and unloading routines: the worker is part of this assembly, there is nothing to extract or load
		/////////////////////////////////////////////////////////
		internal static void LoadWorkerDllFromResource()
		{
		}

		internal static void UnloadWorkerDll()
		{
		}

		/////////////////////////////////////////////////////////
		// Workspace and instance
		/////////////////////////////////////////////////////////
		internal static int WorkerInitialize(out IntPtr workspace, string product)
		{
			workspace = GCHandle.ToIntPtr(GCHandle.Alloc(new Workspace()));
			return OK;
		}

		internal static int SetDesignRun(IntPtr workspace, DesignRunProc designRun, int user)
		{
			Workspace ws = (Workspace)Target(workspace);
			if (ws == null)
				return InvalidParameter;
			ws.DesignRun = designRun;
			return OK;
		}

		internal static int WorkerInitialize2(IntPtr workspace, out IntPtr pegLicense)
		{
			// not licensed: no licence id
			pegLicense = IntPtr.Zero;
			return Target(workspace) == null ? InvalidParameter : OK;
		}

		internal static int WorkerInitializeBarcode(IntPtr workspace, out IntPtr barcode)
		{
			barcode = IntPtr.Zero;
			if (Target(workspace) == null)
				return InvalidParameter;
			Instance instance = new Instance();
			for (int i = 0; i < StreamedSettings.Length; i++)
				instance.Settings[StreamedSettings[i]] = Defaults[i];
			instance.Settings["RunTime"] = 1;
			instance.Settings["EvalMode"] = (int)EvaluationChoice.TrialDialog;
			instance.Settings["LicenseEdition"] = (int)LicenseChoice.Default;
			barcode = GCHandle.ToIntPtr(GCHandle.Alloc(instance));
			return OK;
		}

		internal static int WorkerDestroyBarcode(IntPtr barcode)
		{
			Instance instance = Find(barcode);
			if (instance == null)
				return InvalidParameter;
			ReturnString(instance, null, false);
			GCHandle.FromIntPtr(barcode).Free();
			return OK;
		}

		internal static int WorkerDestroyWorkspace(IntPtr workspace)
		{
			if (Target(workspace) == null)
				return InvalidParameter;
			GCHandle.FromIntPtr(workspace).Free();
			return OK;
		}

		internal static int WorkerSetRunTime(IntPtr barcode, int runtime) { return Set(barcode, "RunTime", runtime); }

		/////////////////////////////////////////////////////////
		// Debugging and performance
		/////////////////////////////////////////////////////////
		internal static int WorkerGetDebug(IntPtr barcode, out int value) { return Get(barcode, "Debug", out value); }
		internal static int WorkerSetDebug(IntPtr barcode, int value) { return Set(barcode, "Debug", value); }
		internal static int WorkerGetErrorLevel(IntPtr barcode, out int value) { return Get(barcode, "ErrorLevel", out value); }
		internal static int WorkerSetErrorLevel(IntPtr barcode, int value) { return Set(barcode, "ErrorLevel", value); }

		internal static int WorkerGetDebugLogFile(IntPtr barcode, out IntPtr ansi)
		{
			Instance instance = Find(barcode);
			ansi = instance == null ? IntPtr.Zero : ReturnString(instance, instance.DebugLogFile, false);
			return instance == null ? InvalidParameter : OK;
		}

		internal static int WorkerSetDebugLogFile(IntPtr barcode, string file)
		{
			Instance instance = Find(barcode);
			if (instance == null)
				return InvalidParameter;
			instance.DebugLogFile = file;
			return OK;
		}

		internal static int WorkerGetPerformance(IntPtr barcode, out IntPtr ansi)
		{
			Instance instance = Find(barcode);
			ansi = instance == null ? IntPtr.Zero : ReturnString(instance, instance.Performance, false);
			return instance == null ? InvalidParameter : OK;
		}

		/////////////////////////////////////////////////////////
		// Settings as a string
		/////////////////////////////////////////////////////////
		internal static int WorkerBarcodeWriteToStream(IntPtr barcode, out IntPtr unicode)
		{
			unicode = IntPtr.Zero;
			Instance instance = Find(barcode);
			if (instance == null)
				return InvalidParameter;
			StringBuilder stream = new StringBuilder();
			foreach (string name in StreamedSettings)
				stream.Append(name).Append('=').Append(((int)instance.Settings[name]).ToString(CultureInfo.InvariantCulture)).Append('\n');
			stream.Append("DebugLogFile=").Append(instance.DebugLogFile).Append('\n');
			unicode = ReturnString(instance, stream.ToString(), true);
			return OK;
		}

		internal static int WorkerBarcodeReadFromStream(IntPtr barcode, string stream)
		{
			Instance instance = Find(barcode);
			if (instance == null || stream == null)
				return InvalidParameter;
			Hashtable read = new Hashtable();
			string logFile = instance.DebugLogFile;
			foreach (string line in stream.Split('\n'))
			{
				if (line.Length == 0)
					continue;
				int equals = line.IndexOf('=');
				string name = equals < 0 ? line : line.Substring(0, equals);
				int value;
				if (name == "DebugLogFile" && equals < line.Length - 1)
					logFile = line.Substring(equals + 1);
				else if (Array.IndexOf(StreamedSettings, name) >= 0 &&
					int.TryParse(line.Substring(equals + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
					read[name] = value;
				else
					return InvalidParameter;
			}
			foreach (DictionaryEntry setting in read)
				instance.Settings[setting.Key] = setting.Value;
			instance.DebugLogFile = logFile;
			return OK;
		}

		/////////////////////////////////////////////////////////
		// Licensing: unlocking always refuses
		/////////////////////////////////////////////////////////
		internal static int WorkerUnlockWeb(IntPtr barcode, string code) { return InvalidLicense; }
		internal static int WorkerUnlockRunTime(IntPtr barcode, int code1, int code2, int code3, int code4) { return InvalidLicense; }
		internal static int WorkerGetEvalMode(IntPtr barcode, out int value) { return Get(barcode, "EvalMode", out value); }
		internal static int WorkerSetEvalMode(IntPtr barcode, EvaluationChoice value) { return Set(barcode, "EvalMode", (int)value); }
		internal static int WorkerGetLicenseEdition(IntPtr barcode, out int value) { return Get(barcode, "LicenseEdition", out value); }
		internal static int WorkerSetLicenseEdition(IntPtr barcode, LicenseChoice value) { return Set(barcode, "LicenseEdition", (int)value); }

		/////////////////////////////////////////////////////////
		// Reader settings
		/////////////////////////////////////////////////////////
		internal static int WorkerGetAppendCheckSum(IntPtr barcode, out int value) { return Get(barcode, "AppendCheckSum", out value); }
		internal static int WorkerSetAppendCheckSum(IntPtr barcode, int value) { return Set(barcode, "AppendCheckSum", value); }
		internal static int WorkerGetMaximumBarcodes(IntPtr barcode, out int value) { return Get(barcode, "MaximumBarcodes", out value); }
		internal static int WorkerSetMaximumBarcodes(IntPtr barcode, int value) { return Set(barcode, "MaximumBarcodes", value); }
		internal static int WorkerGetInkColor(IntPtr barcode, out int value) { return Get(barcode, "InkColor", out value); }
		internal static int WorkerSetInkColor(IntPtr barcode, int value) { return Set(barcode, "InkColor", value); }
		internal static int WorkerGetIncludeControlCharacters(IntPtr barcode, out int value) { return Get(barcode, "IncludeControlCharacters", out value); }
		internal static int WorkerSetIncludeControlCharacters(IntPtr barcode, int value) { return Set(barcode, "IncludeControlCharacters", value); }
		internal static int WorkerGetOrientation(IntPtr barcode, out int value) { return Get(barcode, "Orientation", out value); }
		internal static int WorkerSetOrientation(IntPtr barcode, int value) { return Set(barcode, "Orientation", value); }
		internal static int WorkerGetReturnPossibleBarcodes(IntPtr barcode, out int value) { return Get(barcode, "ReturnPossibleBarcodes", out value); }
		internal static int WorkerSetReturnPossibleBarcodes(IntPtr barcode, int value) { return Set(barcode, "ReturnPossibleBarcodes", value); }
		internal static int WorkerGetBarcodeTypes(IntPtr barcode, out int value) { return Get(barcode, "BarcodeTypes", out value); }
		internal static int WorkerSetBarcodeTypes(IntPtr barcode, int value) { return Set(barcode, "BarcodeTypes", value); }
		internal static int WorkerGetCPUOptimizationEnabled(IntPtr barcode, out int value) { return Get(barcode, "CPUOptimizationEnabled", out value); }
		internal static int WorkerSetCPUOptimizationEnabled(IntPtr barcode, int value) { return Set(barcode, "CPUOptimizationEnabled", value); }
		internal static int WorkerGetAustralianPostCustomDecodeMode(IntPtr barcode, out int value) { return Get(barcode, "AustralianPostCustomDecodeMode", out value); }
		internal static int WorkerSetAustralianPostCustomDecodeMode(IntPtr barcode, int value) { return Set(barcode, "AustralianPostCustomDecodeMode", value); }
		internal static int WorkerGetTraceDistance(IntPtr barcode, out int value) { return Get(barcode, "TraceDistance", out value); }
		internal static int WorkerSetTraceDistance(IntPtr barcode, int value) { return Set(barcode, "TraceDistance", value); }

		internal static int WorkerGetArea(IntPtr barcode, out int x, out int y, out int width, out int height)
		{
			Get(barcode, "AreaX", out x);
			Get(barcode, "AreaY", out y);
			Get(barcode, "AreaWidth", out width);
			return Get(barcode, "AreaHeight", out height);
		}

		internal static int WorkerSetArea(IntPtr barcode, int x, int y, int width, int height)
		{
			Set(barcode, "AreaX", x);
			Set(barcode, "AreaY", y);
			Set(barcode, "AreaWidth", width);
			return Set(barcode, "AreaHeight", height);
		}

		/////////////////////////////////////////////////////////
		// Reading
		/////////////////////////////////////////////////////////
		internal static int WorkerAnalyzeBarcodeBitmap1bpp(IntPtr barcode, int height, int width, int stride, int invertPalette, IntPtr scan0, out int count)
		{
			count = 0;
			Instance instance = Find(barcode);
			if (instance == null)
				return InvalidParameter;
			if (scan0 == IntPtr.Zero || width <= 0 || height <= 0 || stride < (width + 7) / 8)
				return InvalidBitmap;
			byte[] bits = new byte[stride * height];
			Marshal.Copy(scan0, bits, 0, bits.Length);
			return Analyze(instance, Gray(bits, width, height, stride, invertPalette != 0, false), width, height, out count);
		}

		// hDib: a packed 1-bpp DIB (BITMAPINFOHEADER, palette, bits bottom-up)
		internal static int WorkerAnalyzeBarcode(IntPtr barcode, int hDib, out int count)
		{
			count = 0;
			Instance instance = Find(barcode);
			if (instance == null)
				return InvalidParameter;
			if (hDib == 0)
				return ImageNotAvailable;
			IntPtr dib = new IntPtr(hDib);
			int headerSize = Marshal.ReadInt32(dib);
			int width = Marshal.ReadInt32(dib, 4);
			int dibHeight = Marshal.ReadInt32(dib, 8);
			int colors = Marshal.ReadInt32(dib, 32);
			if (Marshal.ReadInt16(dib, 14) != 1 || width <= 0 || dibHeight == 0)
				return InvalidBitmap;
			int height = Math.Abs(dibHeight);
			int stride = (width + 31) / 32 * 4;
			// the palette entry 0 brighter than entry 1: inverted
			bool invert = Marshal.ReadByte(dib, headerSize) + Marshal.ReadByte(dib, headerSize + 1) + Marshal.ReadByte(dib, headerSize + 2) >
				Marshal.ReadByte(dib, headerSize + 4) + Marshal.ReadByte(dib, headerSize + 5) + Marshal.ReadByte(dib, headerSize + 6);
			byte[] bits = new byte[stride * height];
			Marshal.Copy(new IntPtr(dib.ToInt64() + headerSize + 4 * (colors == 0 ? 2 : colors)), bits, 0, bits.Length);
			return Analyze(instance, Gray(bits, width, height, stride, invert, dibHeight > 0), width, height, out count);
		}

		// 1-bpp bits to 8-bit grey, top row first: index 0 is black unless the palette is inverted
		private static byte[] Gray(byte[] bits, int width, int height, int stride, bool invert, bool bottomUp)
		{
			byte[] gray = new byte[width * height];
			for (int y = 0; y < height; y++)
			{
				int row = (bottomUp ? height - 1 - y : y) * stride;
				for (int x = 0; x < width; x++)
				{
					bool set = (bits[row + (x >> 3)] & (0x80 >> (x & 7))) != 0;
					gray[y * width + x] = set != invert ? (byte)255 : (byte)0;
				}
			}
			return gray;
		}

		private static int Analyze(Instance instance, byte[] gray, int width, int height, out int count)
		{
			Stopwatch watch = Stopwatch.StartNew();
			count = 0;
			instance.Results.Clear();
			Rectangle area = new Rectangle(Setting(instance, "AreaX"), Setting(instance, "AreaY"),
				Setting(instance, "AreaWidth"), Setting(instance, "AreaHeight"));
			if (area.Width == 0 || area.Height == 0)
				area = new Rectangle(0, 0, width, height);
			else if (!new Rectangle(0, 0, width, height).Contains(area))
				return InvalidArea;
			byte[] pixels = new byte[area.Width * area.Height];
			for (int y = 0; y < area.Height; y++)
				Array.Copy(gray, (area.Y + y) * width + area.X, pixels, y * area.Width, area.Width);

			int types = Setting(instance, "BarcodeTypes");
			List<BarcodeFormat> formats = new List<BarcodeFormat>();
			for (int i = 0; i < Types.Length; i++)
				if (((int)Types[i] & types) != 0 && !formats.Contains(Formats[i]))
					formats.Add(Formats[i]);
			Dictionary<DecodeHintType, object> hints = new Dictionary<DecodeHintType, object>();
			hints[DecodeHintType.TRY_HARDER] = true;
			if (formats.Count > 0)
				hints[DecodeHintType.POSSIBLE_FORMATS] = formats;
			if ((types & (int)BarcodeType.Code39ExtendedBarcode) != 0)
				hints[DecodeHintType.USE_CODE_39_EXTENDED_MODE] = true;

			ZXing.Result[] decoded = null;
			if (types == 0 || formats.Count > 0)
			{
				LuminanceSource source = new RGBLuminanceSource(pixels, area.Width, area.Height, RGBLuminanceSource.BitmapFormat.Gray8);
				decoded = new GenericMultipleBarcodeReader(new MultiFormatReader()).decodeMultiple(new BinaryBitmap(new HybridBinarizer(source)), hints);
				// ZXing looks for a DataMatrix or an Aztec symbol only outwards from the middle of the image: look around each dark patch too
				List<BarcodeFormat> centred = new List<BarcodeFormat>(new[] { BarcodeFormat.DATA_MATRIX, BarcodeFormat.AZTEC });
				centred.RemoveAll(f => formats.Count > 0 && !formats.Contains(f));
				if (centred.Count > 0)
					decoded = Patches(pixels, area.Width, area.Height, hints, centred, decoded);
			}
			ArrayList results = new ArrayList();
			if (decoded != null)
			{
				foreach (ZXing.Result result in decoded)
				{
					int row = 0;
					while (row < Types.Length && (Formats[row] != result.BarcodeFormat || (types != 0 && ((int)Types[row] & types) == 0)))
						row++;
					if (row < Types.Length)
						results.Add(Describe(instance, result, row, pixels, area));
				}
			}
			// top to bottom, left to right, up to the maximum
			results.Sort(new AreaOrder());
			int maximum = Setting(instance, "MaximumBarcodes");
			for (int i = 0; i < results.Count && i < maximum; i++)
				instance.Results.Add(results[i]);
			count = instance.Results.Count;

			instance.Performance = watch.ElapsedMilliseconds.ToString(CultureInfo.InvariantCulture);
			Log(instance, "Analyze " + width + "x" + height + ": " + count + " barcode(s) in " + instance.Performance + " ms");
			if (Setting(instance, "ErrorLevel") > 0)
				foreach (Found found in instance.Results)
					Log(instance, "  " + found.Name + " at " + found.Area + ": " + found.Value);
			return OK;
		}

		// the symbols found in the bounds of each patch of 8x8 cells with a dark pixel, added to those found unless found already
		private static ZXing.Result[] Patches(byte[] pixels, int width, int height, Dictionary<DecodeHintType, object> hints,
			List<BarcodeFormat> formats, ZXing.Result[] decoded)
		{
			List<ZXing.Result> found = new List<ZXing.Result>(decoded ?? new ZXing.Result[0]);
			Dictionary<DecodeHintType, object> only = new Dictionary<DecodeHintType, object>(hints);
			only[DecodeHintType.POSSIBLE_FORMATS] = formats;
			int columns = (width + 7) / 8, rows = (height + 7) / 8;
			bool[] dark = new bool[columns * rows];
			for (int i = 0; i < pixels.Length; i++)
				dark[i / width / 8 * columns + i % width / 8] |= pixels[i] < 128;
			for (int start = 0; start < dark.Length; start++)
			{
				if (!dark[start])
					continue;
				Stack<int> cells = new Stack<int>();
				cells.Push(start);
				dark[start] = false;
				int left = columns, top = rows, right = 0, bottom = 0;
				while (cells.Count > 0)
				{
					int cell = cells.Pop(), x = cell % columns, y = cell / columns;
					left = Math.Min(left, x);
					right = Math.Max(right, x);
					top = Math.Min(top, y);
					bottom = Math.Max(bottom, y);
					for (int n = 0; n < 9; n++)
					{
						int nx = x + n % 3 - 1, ny = y + n / 3 - 1;
						if (nx >= 0 && nx < columns && ny >= 0 && ny < rows && dark[ny * columns + nx])
						{
							dark[ny * columns + nx] = false;
							cells.Push(ny * columns + nx);
						}
					}
				}
				// the patch with the light cells around it
				Rectangle window = Rectangle.Intersect(new Rectangle(left * 8 - 8, top * 8 - 8, (right - left + 3) * 8, (bottom - top + 3) * 8),
					new Rectangle(0, 0, width, height));
				byte[] cut = new byte[window.Width * window.Height];
				for (int y = 0; y < window.Height; y++)
					Array.Copy(pixels, (window.Y + y) * width + window.X, cut, y * window.Width, window.Width);
				ZXing.Result result = new MultiFormatReader().decode(new BinaryBitmap(new HybridBinarizer(
					new RGBLuminanceSource(cut, window.Width, window.Height, RGBLuminanceSource.BitmapFormat.Gray8))), only);
				if (result == null)
					continue;
				ResultPoint[] points = Array.ConvertAll(result.ResultPoints, p => new ResultPoint(p.X + window.X, p.Y + window.Y));
				if (!found.Exists(r => r.Text == result.Text && r.BarcodeFormat == result.BarcodeFormat &&
					Math.Abs(r.ResultPoints[0].X - points[0].X) < 8 && Math.Abs(r.ResultPoints[0].Y - points[0].Y) < 8))
					found.Add(new ZXing.Result(result.Text, result.RawBytes, points, result.BarcodeFormat));
			}
			return found.ToArray();
		}

		private class AreaOrder : IComparer
		{
			public int Compare(object a, object b)
			{
				Rectangle r1 = ((Found)a).Area, r2 = ((Found)b).Area;
				return r1.Y != r2.Y ? r1.Y.CompareTo(r2.Y) : r1.X.CompareTo(r2.X);
			}
		}

		private static Found Describe(Instance instance, ZXing.Result result, int row, byte[] pixels, Rectangle area)
		{
			Found found = new Found();
			found.Type = (int)Types[row];
			found.Name = Names[row];
			found.Value = result.Text;
			if (Setting(instance, "IncludeControlCharacters") == 0)
			{
				StringBuilder value = new StringBuilder();
				foreach (char c in result.Text)
					if (c >= ' ' && c != '\x7f')
						value.Append(c);
				found.Value = value.ToString();
			}
			// only the symbologies without a check character come back unchecked; EAN and UPC values end in theirs
			found.ValidCheckSum = result.BarcodeFormat == BarcodeFormat.ITF || result.BarcodeFormat == BarcodeFormat.CODE_39 ||
				result.BarcodeFormat == BarcodeFormat.CODABAR ? 0 : 1;
			found.CheckSumChars = (result.BarcodeFormat & (BarcodeFormat.EAN_13 | BarcodeFormat.EAN_8 | BarcodeFormat.UPC_A | BarcodeFormat.UPC_E)) != 0 ? 1 : 0;

			ResultPoint[] points = result.ResultPoints;
			// PDF417 gives the corners down the left side, then down the right: go round
			if (result.BarcodeFormat == BarcodeFormat.PDF_417)
				points = new[] { points[0], points[2], points[3], points[1] };
			// a corner that PDF417 could not place is null
			points = Array.FindAll(points, p => p != null);
			int left = area.Width, top = area.Height, right = 0, bottom = 0, widest = 0;
			for (int i = 0; i < points.Length; i++)
			{
				left = Math.Min(left, (int)points[i].X);
				right = Math.Max(right, (int)points[i].X);
				top = Math.Min(top, (int)points[i].Y);
				bottom = Math.Max(bottom, (int)points[i].Y);
				// the skew is the angle of the most horizontal side between two points
				ResultPoint next = points[(i + 1) % points.Length];
				int dx = (int)Math.Abs(next.X - points[i].X);
				if (dx > widest)
				{
					widest = dx;
					double angle = Math.Atan2(next.Y - points[i].Y, next.X - points[i].X) * 180 / Math.PI;
					found.Skew = (int)Math.Round(angle > 90 ? angle - 180 : angle <= -90 ? angle + 180 : angle);
				}
			}
			if ((result.BarcodeFormat & BarcodeFormat.All_1D) != 0 && right > left)
			{
				// a 1-D code is found on one row: take in the bars at both ends and the rows above and below that cross as many bars
				int y = Math.Min(Math.Max(top, 0), area.Height - 1);
				int edges = Edges(pixels, area.Width, y, left, right);
				int gap = 3 * (right - left) / Math.Max(edges, 1);
				left = Outermost(pixels, area.Width, y, left, -1, gap);
				right = Outermost(pixels, area.Width, y, right, 1, gap);
				top = bottom = y;
				while (top > 0 && Edges(pixels, area.Width, top - 1, left, right) * 5 >= edges * 4)
					top--;
				while (bottom < area.Height - 1 && Edges(pixels, area.Width, bottom + 1, left, right) * 5 >= edges * 4)
					bottom++;
			}
			found.Area = new Rectangle(area.X + left, area.Y + top, right - left + 1, bottom - top + 1);
			return found;
		}

		// the number of dark/light changes on a row between two columns
		private static int Edges(byte[] pixels, int width, int y, int x1, int x2)
		{
			int edges = 0;
			for (int x = x1 + 1; x <= x2; x++)
				if ((pixels[y * width + x] < 128) != (pixels[y * width + x - 1] < 128))
					edges++;
			return edges;
		}

		// the last dark pixel from x outwards before a light run longer than gap
		private static int Outermost(byte[] pixels, int width, int y, int x, int step, int gap)
		{
			int outermost = x;
			for (int i = x; i >= 0 && i < width && Math.Abs(i - outermost) <= gap; i += step)
				if (pixels[y * width + i] < 128)
					outermost = i;
			return outermost;
		}

		/////////////////////////////////////////////////////////
		// Results
		/////////////////////////////////////////////////////////
		internal static int WorkerGetResultArea(IntPtr barcode, int index, out int x, out int y, out int width, out int height)
		{
			Found found;
			int status = Result(barcode, index, out found);
			Rectangle area = found == null ? Rectangle.Empty : found.Area;
			x = area.X;
			y = area.Y;
			width = area.Width;
			height = area.Height;
			return status;
		}

		internal static int WorkerGetResultPoint1(IntPtr barcode, int index, out int x, out int y) { return Corner(barcode, index, 0, out x, out y); }
		internal static int WorkerGetResultPoint2(IntPtr barcode, int index, out int x, out int y) { return Corner(barcode, index, 1, out x, out y); }
		internal static int WorkerGetResultPoint3(IntPtr barcode, int index, out int x, out int y) { return Corner(barcode, index, 2, out x, out y); }
		internal static int WorkerGetResultPoint4(IntPtr barcode, int index, out int x, out int y) { return Corner(barcode, index, 3, out x, out y); }

		// the corners of the area clockwise from the top left
		private static int Corner(IntPtr barcode, int index, int corner, out int x, out int y)
		{
			int left, top, width, height;
			int status = WorkerGetResultArea(barcode, index, out left, out top, out width, out height);
			x = corner == 1 || corner == 2 ? left + width - 1 : left;
			y = corner >= 2 ? top + height - 1 : top;
			return status;
		}

		internal static int WorkerGetResultSkew(IntPtr barcode, int index, out int value) { return ResultNumber(barcode, index, out value, f => f.Skew); }
		// only fully decoded barcodes are returned
		internal static int WorkerGetResultConfidence(IntPtr barcode, int index, out int value) { return ResultNumber(barcode, index, out value, f => 100); }
		internal static int WorkerGetResultValidCheckSum(IntPtr barcode, int index, out int value) { return ResultNumber(barcode, index, out value, f => f.ValidCheckSum); }
		internal static int WorkerGetResultNumberCheckSumChars(IntPtr barcode, int index, out int value) { return ResultNumber(barcode, index, out value, f => f.CheckSumChars); }
		internal static int WorkerGetResultLength(IntPtr barcode, int index, out int value) { return ResultNumber(barcode, index, out value, f => f.Value.Length); }
		internal static int WorkerGetResultType(IntPtr barcode, int index, out int value) { return ResultNumber(barcode, index, out value, f => f.Type); }

		private static int ResultNumber(IntPtr barcode, int index, out int value, Func<Found, int> number)
		{
			Found found;
			int status = Result(barcode, index, out found);
			value = found == null ? 0 : number(found);
			return status;
		}

		internal static int WorkerGetResultValue(IntPtr barcode, int index, out IntPtr ansi)
		{
			Found found;
			int status = Result(barcode, index, out found);
			ansi = found == null ? IntPtr.Zero : ReturnString(Find(barcode), found.Value, false);
			return status;
		}

		internal static int WorkerGetResultName(IntPtr barcode, int index, out IntPtr ansi)
		{
			Found found;
			int status = Result(barcode, index, out found);
			ansi = found == null ? IntPtr.Zero : ReturnString(Find(barcode), found.Name, false);
			return status;
		}

		internal static int WorkerGetResultData(IntPtr barcode, int index, int position, out char value)
		{
			Found found;
			int status = Result(barcode, index, out found);
			value = '\0';
			if (found != null && (position < 0 || position >= found.Value.Length))
				return InvalidIndex;
			if (found != null)
				value = found.Value[position];
			return status;
		}

		internal static int WorkerGetResultDataAsByte(IntPtr barcode, int index, int position, out byte value)
		{
			char c;
			int status = WorkerGetResultData(barcode, index, position, out c);
			value = (byte)c;
			return status;
		}

		private static int Result(IntPtr barcode, int index, out Found found)
		{
			found = null;
			Instance instance = Find(barcode);
			if (instance == null)
				return InvalidParameter;
			if (index < 0 || index >= instance.Results.Count)
				return InvalidIndex;
			found = (Found)instance.Results[index];
			return OK;
		}

		/////////////////////////////////////////////////////////
		// Writing
		/////////////////////////////////////////////////////////

		// encodes a DataMatrix symbol: modules[row, column] is true for a dark module; rowsAndColumns -1 picks the smallest square size
		internal static int WorkerCreateDataMatrix(IntPtr barcode, string value, int rowsAndColumns, out int rowsAndColumnsCreated, out bool[,] modules)
		{
			rowsAndColumnsCreated = -1;
			modules = null;
			Instance instance = Find(barcode);
			if (instance == null)
				return InvalidParameter;
			if (rowsAndColumns < -1 || rowsAndColumns >= DataMatrixRows.Length)
				return ParameterOutOfRange;
			if (value == null || value.Length == 0)
				return InvalidBarcodeValue;
			foreach (char c in value)
				if (c > '\xff')
					return InvalidBarcodeValue;
			Stopwatch watch = Stopwatch.StartNew();
			Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
			if (rowsAndColumns >= 0)
			{
				Dimension size = new Dimension(DataMatrixColumns[rowsAndColumns], DataMatrixRows[rowsAndColumns]);
				hints[EncodeHintType.MIN_SIZE] = size;
				hints[EncodeHintType.MAX_SIZE] = size;
			}
			else
			{
				hints[EncodeHintType.DATA_MATRIX_SHAPE] = ZXing.Datamatrix.Encoder.SymbolShapeHint.FORCE_SQUARE;
			}
			BitMatrix matrix;
			try
			{
				matrix = new DataMatrixWriter().encode(value, BarcodeFormat.DATA_MATRIX, 0, 0, hints);
			}
			catch (ArgumentException)
			{
				// no symbol (of the size asked for) holds the data
				return LargeDataSize;
			}
			modules = new bool[matrix.Height, matrix.Width];
			for (int y = 0; y < matrix.Height; y++)
				for (int x = 0; x < matrix.Width; x++)
					modules[y, x] = matrix[x, y];
			for (int i = 0; i < DataMatrixRows.Length; i++)
				if (DataMatrixRows[i] == matrix.Height && DataMatrixColumns[i] == matrix.Width)
					rowsAndColumnsCreated = i;
			instance.Performance = watch.ElapsedMilliseconds.ToString(CultureInfo.InvariantCulture);
			Log(instance, "DataMatrix " + matrix.Height + "x" + matrix.Width + ": " + value.Length + " character(s)");
			return OK;
		}

		/////////////////////////////////////////////////////////
		// Helpers
		/////////////////////////////////////////////////////////
		private static object Target(IntPtr handle)
		{
			return handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(handle).Target;
		}

		private static Instance Find(IntPtr barcode)
		{
			return Target(barcode) as Instance;
		}

		private static int Setting(Instance instance, string name)
		{
			return (int)instance.Settings[name];
		}

		private static int Get(IntPtr barcode, string name, out int value)
		{
			Instance instance = Find(barcode);
			value = instance == null ? 0 : Setting(instance, name);
			return instance == null ? InvalidParameter : OK;
		}

		private static int Set(IntPtr barcode, string name, int value)
		{
			Instance instance = Find(barcode);
			if (instance == null)
				return InvalidParameter;
			instance.Settings[name] = value;
			return OK;
		}

		// a string handed out stays valid until the instance hands out the next one or is destroyed
		private static IntPtr ReturnString(Instance instance, string value, bool unicode)
		{
			if (instance.LastString != IntPtr.Zero)
				Marshal.FreeHGlobal(instance.LastString);
			instance.LastString = value == null ? IntPtr.Zero : unicode ? Marshal.StringToHGlobalUni(value) : Marshal.StringToHGlobalAnsi(value);
			return instance.LastString;
		}

		private static void Log(Instance instance, string message)
		{
			if (Setting(instance, "Debug") == 0)
				return;
			try
			{
				File.AppendAllText(instance.DebugLogFile, DateTime.Now.ToString("s", CultureInfo.InvariantCulture) + " " + message + Environment.NewLine);
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}
	}
}
