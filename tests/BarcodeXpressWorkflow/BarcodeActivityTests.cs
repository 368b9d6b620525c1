/*
 * Runs the barcode workflow activities through WorkflowHost. Each test builds a 1-bpp page or a
 * writer, wraps the activities in a SequenceActivity and asserts that Validate reports nothing. It
 * then runs the workflow and checks Results, the written image, validation errors, wrapped
 * component errors or the licence singleton. Run does this for a single activity and returns it,
 * so its outputs can be read after the run. TwoCodes draws the same two-code page as the component
 * tests, but by clearing bits in an all-white buffer.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using DorreVik.Workflow.BarcodeXpress5;
using Xunit;
using BarX = DorreVik.WinForms.BarcodeXpress5;

namespace Tests.BarcodeXpressWorkflow
{
	/// <summary>The barcode activities in a workflow run by the host: reading, writing, validating, licensing, failing.</summary>
	public class BarcodeActivityTests
	{
		// a white 1-bpp page, 400x200, a Code 128 (rows 20-69) above a Code 39 (rows 120-169), 2 pixels a module
		private static Bitmap TwoCodes()
		{
			Bitmap page = new Bitmap(400, 200, PixelFormat.Format1bppIndexed);
			BitmapData bd = page.LockBits(new Rectangle(0, 0, 400, 200), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
			// Every set bit is a white pixel, so Bars only clears the bits of dark modules. The
			// buffer spans Stride bytes a row, padding included.
			byte[] bits = Enumerable.Repeat((byte)0xFF, bd.Stride * 200).ToArray();
			Bars(bits, bd.Stride, new ZXing.OneD.Code128Writer().encode("DV-128", ZXing.BarcodeFormat.CODE_128, 0, 1), 20);
			Bars(bits, bd.Stride, new ZXing.OneD.Code39Writer().encode("ABC-39", ZXing.BarcodeFormat.CODE_39, 0, 1), 120);
			Marshal.Copy(bits, 0, bd.Scan0, bits.Length);
			page.UnlockBits(bd);
			return page;
		}

		private static void Bars(byte[] bits, int stride, ZXing.Common.BitMatrix code, int top)
		{
			for (int y = top; y < top + 50; y++)
				for (int x = 20; x < 20 + 2 * code.Width; x++)
					if (code[(x - 20) / 2, 0])
						bits[y * stride + x / 8] &= (byte)~(0x80 >> (x % 8));
		}

		private static T Run<T>(T activity) where T : Activity
		{
			SequenceActivity workflow = new SequenceActivity();
			workflow.Activities.Add(activity);
			// Validation must find no errors before the run, so every activity passed to Run needs
			// all required properties set.
			Assert.Empty(WorkflowHost.Validate(workflow));
			WorkflowHost.Run(workflow);
			return activity;
		}

		private static string[] Values(ReaderActivity reader)
		{
			// Each result becomes its name and value, such as "Code 39: ABC-39", the form the
			// asserts compare.
			return reader.Results.Select(r => r.BarcodeName + ": " + r.BarcodeValue).ToArray();
		}

		[Fact]
		public void Reader1DBarcodeReadsACode128AndACode39()
		{
			Reader1DBarcode all = new Reader1DBarcode();
			all.InputImage = TwoCodes();
			Reader1DBarcode no128 = new Reader1DBarcode();
			no128.InputImage = TwoCodes();
			no128.EnableCode128Barcodes = false;
			// EAN-128 codes are Code 128 symbols too, so both are turned off to leave only the
			// Code 39.
			no128.EnableEAN128Barcodes = false;

			Assert.Equal(new[] { "Code 128: DV-128", "Code 39: ABC-39" }, Values(Run(all)));
			Assert.Equal(2, all.ResultCount);
			Assert.Equal(new[] { "Code 39: ABC-39" }, Values(Run(no128)));
		}

		[Fact]
		public void ReaderAustralianPostBarcodeLooksOnlyForAustraliaPostCodes()
		{
			ReaderAustralianPostBarcode postal = new ReaderAustralianPostBarcode();
			postal.InputImage = TwoCodes();

			// the component reads no Australia Post code here, and the 1D codes on the page are not asked for
			Assert.Equal(0, Run(postal).ResultCount);
			// When no codes are found, Results is empty rather than null.
			Assert.NotNull(postal.Results);
		}

		[Fact]
		public void AWrittenDataMatrixIsReadBackByTheBoundReader()
		{
			SequenceActivity workflow = new SequenceActivity();
			WriterDataMatrixBarcode writer = new WriterDataMatrixBarcode();
			writer.BarcodeValue = "Hello DataMatrix";
			ReaderActivity reader = new ReaderActivity();
			// The reader's InputImage is bound to the OutputImage of the activity named
			// writerDataMatrixBarcode. The writer must therefore come before the reader in the
			// sequence.
			reader.SetBinding(ReaderActivity.InputImageProperty, new ActivityBind("writerDataMatrixBarcode", "OutputImage"));
			workflow.Activities.Add(writer);
			workflow.Activities.Add(reader);

			Assert.Empty(WorkflowHost.Validate(workflow));
			WorkflowHost.Run(workflow);

			Assert.Equal(new[] { "DataMatrix: Hello DataMatrix" }, Values(reader));
			Assert.Equal(BarX.DataMatrixSizes.Rows18Columns18, writer.RowsAndColumnsCreated);
			Assert.Equal(new Size(writer.RequiredWidth, writer.RequiredHeight), writer.OutputImage.Size);
			Assert.Equal(3, writer.BarWidth);

			writer.UseBarcodeData = true;
			writer.BarcodeData = new byte[] { 0x44, 0x56 };
			// The same workflow runs again. With UseBarcodeData on, the writer encodes the bytes
			// 0x44 0x56 instead of BarcodeValue, and they read back as "DV".
			WorkflowHost.Run(workflow);
			Assert.Equal(new[] { "DataMatrix: DV" }, Values(reader));
		}

		[Fact]
		public void ValidationReportsAWriterWithoutDataAndOtherUnsetProperties()
		{
			SequenceActivity workflow = new SequenceActivity();
			workflow.Activities.Add(new WriterDataMatrixBarcode());
			WriterDataMatrixBarcode noData = new WriterDataMatrixBarcode();
			noData.UseBarcodeData = true;
			noData.BarcodeValue = "not used";
			workflow.Activities.Add(noData);
			Reader1DBarcode reader = new Reader1DBarcode();
			reader.ScanDistance = 11;
			workflow.Activities.Add(reader);
			workflow.Activities.Add(new BarcodeXpressLicense());

			string[] properties = WorkflowHost.Validate(workflow).Select(e => e.PropertyName).ToArray();

			// Errors come in activity order. The first writer lacks BarcodeValue, and the second
			// lacks BarcodeData because UseBarcodeData ignores its BarcodeValue. The reader has no
			// InputImage and its ScanDistance of 11 is reported, and the licence lacks all four
			// unlock codes.
			Assert.Equal(new[] { "BarcodeValue", "BarcodeData", "InputImage", "ScanDistance", "UnlockCode1", "UnlockCode2", "UnlockCode3", "UnlockCode4" }, properties);
		}

		[Fact]
		public void ComponentErrorsAreWrappedInTheActivityErrors()
		{
			ReaderActivity colour = new ReaderActivity();
			colour.InputImage = new Bitmap(40, 40, PixelFormat.Format24bppRgb);
			WriterDataMatrixBarcode narrow = new WriterDataMatrixBarcode();
			narrow.BarcodeValue = "Hello DataMatrix";
			narrow.AutoSize = false;
			narrow.Width = 60;
			narrow.Height = 200;

			// the reader reads 1-bpp images only: the component refuses others
			InvalidBitmapException refused = Assert.Throws<InvalidBitmapException>(() => Run(colour));
			Assert.Equal(9003, refused.Number);
			// The activity exception keeps the component's number and holds the component
			// exception as InnerException.
			Assert.IsType<BarX.InvalidBitmapException>(refused.InnerException);
			Assert.Equal(9008, Assert.Throws<InsufficientWidthException>(() => Run(narrow)).Number);
		}

		[Fact]
		public void LicenceCodesReachTheSingletonAndTheComponentStaysInEvaluation()
		{
			BarcodeXpressLicense license = new BarcodeXpressLicense();
			license.UnlockCode1 = 1;
			license.UnlockCode2 = 2;
			license.UnlockCode3 = 3;
			license.UnlockCode4 = 4;
			license.EvaluationMode = BarX.EvaluationChoice.TrialDialog;
			try
			{
				// The codes set on the activity are in the singleton already, before any workflow
				// runs.
				Assert.Equal(4, BarcodeXpressLicenseSingleton.UnlockCode4);
				WriterDataMatrixBarcode writer = new WriterDataMatrixBarcode();
				writer.BarcodeValue = "licensed?";
				Assert.NotNull(Run(writer).OutputImage);
				// The writer still produces an image, and the edition stays Default.
				Assert.Equal(BarX.LicenseChoice.Default, BarcodeXpressLicenseSingleton.LicenseEdition);
			}
			finally
			{
				// This sits in finally, so it is constructed even when an assert above fails.
				new BarcodeXpressLicense();
			}
		}
	}
}
