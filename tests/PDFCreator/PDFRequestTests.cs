/*
 * Checks PDFRequest alone, with no service running. The request file must land in the
 * C:\PDF_REQUESTS folder under the current directory, with a PDFNAME line followed by one IMAGE
 * line per image in the order added. WaitUntilPDFIsCreated must return only once that file is
 * deleted.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Brivanex.PDFCreator;
using Xunit;

namespace Tests.PDFCreator
{
	public class PDFRequestTests : IDisposable
	{
		private readonly string _oldDir = Environment.CurrentDirectory;
		private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public PDFRequestTests()
		{
			Directory.CreateDirectory(Path.Combine(_dir, @"C:\PDF_REQUESTS"));
			Environment.CurrentDirectory = _dir;
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = _oldDir;
			Directory.Delete(_dir, true);
		}

		[Fact]
		public void RequestFileListsThePdfAndEachImageAndWaitEndsWhenItIsGone()
		{
			PDFRequest request = new PDFRequest("/tmp/out.pdf");
			request.AddImage("/tmp/a.tif");
			request.AddImage("/tmp/b.jpg");

			string pcr = request.GenerateRequestFile();

			Assert.Equal(Path.Combine(_dir, @"C:\PDF_REQUESTS"), Path.GetDirectoryName(Path.GetFullPath(pcr)));
			Assert.Equal(new[] { "PDFNAME|/tmp/out.pdf", "IMAGE|/tmp/a.tif", "IMAGE|/tmp/b.jpg" }, File.ReadAllLines(pcr));
			Task wait = Task.Run(() => request.WaitUntilPDFIsCreated());
			// While the file exists, the wait is still running after 300 ms; deleting it by hand
			// must end the wait.
			Assert.False(wait.Wait(300));
			File.Delete(pcr);
			Assert.True(wait.Wait(10000));
		}
	}
}
