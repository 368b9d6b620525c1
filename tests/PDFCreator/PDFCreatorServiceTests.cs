/*
 * Runs the PDF creation service inside the test process. The constructor creates a scratch folder
 * holding the request folder, makes it the current directory and starts the service, as
 * mono-service would. Each test writes images, submits PDFRequest files, waits for the service to
 * take them and counts the pages of the PDFs it made.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using BitMiracle.LibTiff.Classic;
using Brivanex.PDFCreator;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Tests.PDFCreator
{
	public class PDFCreatorServiceTests : IDisposable
	{
		// the service as mono-service runs it: created, then OnStart and OnStop (protected, so called by reflection)
		private readonly Type _type = Type.GetType("PDFCreatorService.PDFCreator, pdfcreatorservice", true);
		private readonly object _service;
		private readonly string _oldDir = Environment.CurrentDirectory;
		private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public PDFCreatorServiceTests()
		{
			// On Unix, Path.Combine treats "C:\PDF_REQUESTS" as a relative name, so this creates a
			// folder of that literal name inside _dir; moving the current directory there makes
			// relative request paths land in it.
			Directory.CreateDirectory(Path.Combine(_dir, @"C:\PDF_REQUESTS"));
			Environment.CurrentDirectory = _dir;
			_service = Activator.CreateInstance(_type);
			// The string[] is wrapped because a bare one would itself become the params array and
			// pass no arguments; this way OnStart gets one empty array.
			Call("OnStart", new object[] { new string[0] });
		}

		public void Dispose()
		{
			// The service is stopped before its folders are deleted, and the current directory is
			// process-wide, so it is put back.
			Call("OnStop");
			((IDisposable)_service).Dispose();
			Environment.CurrentDirectory = _oldDir;
			Directory.Delete(_dir, true);
		}

		[Fact]
		public void ThreePageTiffPngAndJpegGiveOnePdfOfFivePagesWhosePagesAreSplitWhenItIsRequestedAgain()
		{
			using (Tiff tiff = Tiff.Open("three.tiff", "w"))
			{
				for (int page = 0; page < 3; page++)
				{
					// The fields are set again for every page; each WriteDirectory ends one 40 ×
					// 30, 8-bit gray page of zero bytes, three in all.
					tiff.SetField(TiffTag.IMAGEWIDTH, 40);
					tiff.SetField(TiffTag.IMAGELENGTH, 30);
					tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
					tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
					for (int y = 0; y < 30; y++)
					{
						tiff.WriteScanline(new byte[40], y);
					}
					tiff.WriteDirectory();
				}
			}
			using (Bitmap bitmap = new Bitmap(40, 30))
			{
				bitmap.Save("b.png", ImageFormat.Png);
				bitmap.Save("c.jpg", ImageFormat.Jpeg);
			}

			// 3 TIFF pages plus the PNG and the JPEG make 5; requesting out.pdf again must split
			// it into the same 5 pages.
			Request("out.pdf", "three.tiff", "b.png", "c.jpg");
			Request("again.pdf", "out.pdf");

			Assert.Equal(5, PdfReader.Open("out.pdf", PdfDocumentOpenMode.Import).PageCount);
			Assert.Equal(5, PdfReader.Open("again.pdf", PdfDocumentOpenMode.Import).PageCount);
		}

		[Fact]
		public void RequestNamingAMissingImageIsRemovedAndTheNextOneIsServed()
		{
			using (Bitmap bitmap = new Bitmap(40, 30))
			{
				bitmap.Save("b.png", ImageFormat.Png);
			}

			// The missing image must not block the queue: Request still asserts the request is
			// taken, and the next one yields a one-page PDF.
			Request("bad.pdf", "missing.png");
			Request("good.pdf", "b.png");

			Assert.Equal(1, PdfReader.Open("good.pdf", PdfDocumentOpenMode.Import).PageCount);
		}

		private void Call(string method, params object[] arguments)
		{
			_type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_service, arguments);
		}

		private static void Request(string pdf, params string[] images)
		{
			PDFRequest request = new PDFRequest(Path.GetFullPath(pdf));
			foreach (string image in images)
			{
				request.AddImage(Path.GetFullPath(image));
			}
			request.GenerateRequestFile();
			// The wait runs on a task so the test can give up after 20 seconds instead of hanging.
			Assert.True(Task.Run(() => request.WaitUntilPDFIsCreated()).Wait(20000), "the service did not take the request");
		}
	}
}
