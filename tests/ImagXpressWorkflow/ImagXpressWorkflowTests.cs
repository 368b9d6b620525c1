/*
 * Tests the ImagXpress 8 workflow activities by drawing small bitmaps, running each activity
 * through WorkflowHost, either alone via Run or inside a SequenceActivity, and checking the files,
 * images, page counts and validation errors that result. xUnit builds a new class instance for
 * each test, so the constructor gives every test its own temporary folder and Dispose deletes it
 * afterwards, which lets tests reuse file names. Page supplies the image input: a white bitmap
 * with a 10×10 red square at the origin, so the pixel at (5, 5) is red and any point past 9 on
 * either axis is white. Licence codes live in a static singleton that outlasts a single test.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using DorreVik.Workflow.ImagXpress8;
using Xunit;
using WinForms = DorreVik.WinForms.ImagXpress8;

namespace Tests.ImagXpressWorkflow
{
	/// <summary>The ImagXpress 8 activities run as a workflow host runs them, on small images drawn here.</summary>
	public class ImagXpressWorkflowTests : IDisposable
	{
		/// <summary>
		/// A GUID-named folder under the system temp path, created fresh for each test instance, so
		/// files from different tests never meet.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public ImagXpressWorkflowTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// The delete is recursive, so every file a test wrote goes with the folder.
			Directory.Delete(dir, true);
		}

		private string FileName(string name)
		{
			return Path.Combine(dir, name);
		}

		// a white page with a red square at its top left
		private static Bitmap Page(int width, int height)
		{
			// 24-bit RGB with no alpha channel; saved as PNG this is the depth QueryFile reports
			// as 24.
			Bitmap page = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(page))
			{
				g.Clear(Color.White);
				// Covers pixels 0 to 9 on both axes, so (5, 5) is red and (40, 20) stays white in
				// every test that samples them.
				g.FillRectangle(Brushes.Red, 0, 0, 10, 10);
			}
			return page;
		}

		/// <summary>
		/// Returns the same instance typed as T, so a test can read an output in one expression,
		/// such as Run(load).OutputImage.
		/// </summary>
		private static T Run<T>(T activity) where T : Activity
		{
			WorkflowHost.Run(activity);
			return activity;
		}

		// keeps the image that the activity loads into
		private class KeptLoadImage : LoadImage
		{
			/// <summary>
			/// Set by the override below to the ImageX that the base activity creates, so the test
			/// can probe that object after the run.
			/// </summary>
			public WinForms.ImageX Made;

			protected override WinForms.ImageX CreateImageX()
			{
				// The assignment expression both stores and returns the instance, leaving the base
				// behaviour unchanged.
				return Made = base.CreateImageX();
			}
		}

		[Fact]
		public void LoadImageGivesThePageWithTheFileTagsAsPropertyItems()
		{
			string file = FileName("tags.tif");
			using (WinForms.ImageX image = WinForms.ImageX.FromBitmap(Page(60, 40)))
			{
				// A signed rational tag: numerator -3 and denominator 2, which the read-back at
				// the end divides to -1.5.
				WinForms.ImageXTag offset = new WinForms.ImageXTag();
				offset.TagNumber = 65000;
				offset.TagType = WinForms.TagTypes.SRational;
				offset.SetTagSRational(new int[] { -3, 2 });
				WinForms.ImageXTagCollection tags = new WinForms.ImageXTagCollection();
				// ASCII tag values end in a NUL byte, hence the \0 here and the TrimEnd when the
				// value is read back.
				tags.Add(new WinForms.ImageXTag(305, 0, Encoding.ASCII.GetBytes("workflow\0"), WinForms.TagTypes.Ascii));
				tags.Add(offset);
				// The tags go on the image before Save so the TIFF file carries them.
				image.Tags = tags;
				WinForms.SaveOptions options = new WinForms.SaveOptions();
				options.Format = WinForms.ImageXFormat.Tiff;
				image.Save(file, options);
			}
			KeptLoadImage load = new KeptLoadImage();
			load.FileName = file;
			Image loaded = Run(load).OutputImage;
			// the activity frees its image once the page is handed on
			Assert.Throws<WinForms.ImageXException>(() => load.Made.ToBitmap(true));

			// Size, pixels and property items are all read after the activity has freed its own
			// ImageX, so they must live in the handed-on Image.
			Assert.Equal(new Size(60, 40), loaded.Size);
			Assert.Equal(Color.Red.ToArgb(), ((Bitmap)loaded).GetPixel(5, 5).ToArgb());
			Assert.Equal("workflow", Encoding.ASCII.GetString(loaded.GetPropertyItem(305).Value).TrimEnd('\0'));
			PropertyItem signed = loaded.GetPropertyItem(65000);
			Assert.Equal(10, signed.Type); // SRATIONAL
			// The value holds two 32-bit signed integers: bytes 0 to 3 give -3 and bytes 4 to 7
			// give 2, and -3 / 2 = -1.5 shows the sign survived.
			Assert.Equal(-1.5, (double)BitConverter.ToInt32(signed.Value, 0) / BitConverter.ToInt32(signed.Value, 4));
		}

		[Fact]
		public void NumPagesCountsThePagesAddedAndPagesLoadAndQueryOneByOne()
		{
			string file = FileName("pages.tif");
			// Each run appends one page because MultiPage is set; widths are 20, 40 and 60, so a
			// page's width tells its number.
			for (int page = 1; page <= 3; page++)
			{
				SaveImageTIFF save = new SaveImageTIFF();
				save.InputImage = Page(20 * page, 10);
				save.FileName = file;
				save.MultiPage = true;
				Run(save);
			}
			NumPages numPages = new NumPages();
			numPages.FileName = file;
			Assert.Equal(3, Run(numPages).PageCount);

			LoadImageOptions load = new LoadImageOptions();
			load.FileName = file;
			// PageNumber counts from 1: page 2 is the one saved 40 wide.
			load.PageNumber = 2;
			Assert.Equal(40, Run(load).OutputImage.Width);

			QueryFileOptions query = new QueryFileOptions();
			query.FileName = file;
			// Page 3 is the last one saved, 60 wide.
			query.PageNumber = 3;
			Assert.Equal(60, Run(query).Width);
		}

		[Fact]
		public void QueryFileTellsSizeDepthAndFormat()
		{
			string file = FileName("query.png");
			Page(30, 20).Save(file, ImageFormat.Png);
			QueryFile query = new QueryFile();
			query.FileName = file;
			Run(query);

			Assert.Equal(new Size(30, 20), new Size(query.Width, query.Height));
			Assert.Equal(WinForms.ImageXFormat.Png, query.Format);
			// 24 follows from the Format24bppRgb bitmap that Page draws.
			Assert.Equal(24, query.BitsPerPixel);
		}

		[Fact]
		public void SaveActivitiesWriteTiffPngAndJpegWithTheirOptions()
		{
			SaveImageTIFF tiff = new SaveImageTIFF();
			tiff.InputImage = Page(50, 30);
			tiff.FileName = FileName("a.tif");
			// Motorola order is big-endian, and a big-endian TIFF file starts with the bytes "MM",
			// which the next assertion reads.
			tiff.ByteOrder = WinForms.ByteOrder.Motorola;
			tiff.Compression = WinForms.Compression.Lzw;
			Run(tiff);
			Assert.Equal("MM", Encoding.ASCII.GetString(File.ReadAllBytes(tiff.FileName), 0, 2));
			Assert.Equal(WinForms.Compression.Lzw, WinForms.ImageX.QueryFile(tiff.FileName).Compression);

			SaveImagePNG png = new SaveImagePNG();
			png.InputImage = Page(50, 30);
			png.FileName = FileName("a.png");
			// An exact match on white makes the white background fully transparent while the red
			// square keeps alpha 255.
			png.TransparencyMatch = WinForms.TransparencyMatch.Exact;
			png.TransparencyColor = Color.White;
			Run(png);
			using (Bitmap saved = new Bitmap(png.FileName))
			{
				Assert.Equal(0, saved.GetPixel(40, 20).A);
				Assert.Equal(255, saved.GetPixel(5, 5).A);
			}

			SaveImageJPEG jpeg = new SaveImageJPEG();
			jpeg.InputImage = Page(50, 30);
			jpeg.FileName = FileName("a.jpg");
			jpeg.Grayscale = true;
			Run(jpeg);
			using (Bitmap saved = new Bitmap(jpeg.FileName))
			{
				Color red = saved.GetPixel(5, 5);
				// JPEG is lossy, so red and green may differ by up to 7; red must still have
				// dropped below 200, since a greyscale pixel has near-equal channels.
				Assert.True(Math.Abs(red.R - red.G) < 8 && red.R < 200, red.ToString());
			}

			SaveImage plain = new SaveImage();
			plain.InputImage = Page(50, 30);
			plain.FileName = FileName("a.gif");
			Run(plain);
			// The file starts with the GIF signature, so a GIF was written for a .gif name with no
			// format option set.
			Assert.Equal("GIF8", Encoding.ASCII.GetString(File.ReadAllBytes(plain.FileName), 0, 4));
		}

		[Fact]
		public void BoundActivitiesRunInSequence()
		{
			string source = FileName("source.png");
			Page(30, 20).Save(source, ImageFormat.Png);
			SequenceActivity workflow = new SequenceActivity();
			LoadImage load = new LoadImage();
			load.FileName = source;
			SaveImageTIFF save = new SaveImageTIFF();
			// ActivityBind finds its source by activity name; "loadImage" and "saveImageTIFF" are
			// never set here, so these bindings resolve only through the names the activities get
			// by default.
			save.SetBinding(ImagXpressInActivity.InputImageProperty, new ActivityBind("loadImage", "OutputImage"));
			save.FileName = FileName("copy.tif");
			NumPages numPages = new NumPages();
			numPages.SetBinding(NumPages.FileNameProperty, new ActivityBind("saveImageTIFF", "FileName"));
			workflow.Activities.Add(load);
			workflow.Activities.Add(save);
			workflow.Activities.Add(numPages);

			// An empty list means both bindings resolved before anything runs.
			Assert.Empty(WorkflowHost.Validate(workflow));
			WorkflowHost.Run(workflow);

			// FileName reaches NumPages through the binding to the save activity, and the copy
			// written there has one page.
			Assert.Equal(1, numPages.PageCount);
			using (Bitmap copy = new Bitmap(save.FileName))
			{
				Assert.Equal(Color.Red.ToArgb(), copy.GetPixel(5, 5).ToArgb());
			}
		}

		[Fact]
		public void ValidationReportsMissingFileNamesFormatAndLicence()
		{
			SequenceActivity workflow = new SequenceActivity();
			workflow.Activities.Add(new LoadImage());
			SaveImage unnamed = new SaveImage();
			unnamed.SetBinding(ImagXpressInActivity.InputImageProperty, new ActivityBind("loadImage", "OutputImage"));
			workflow.Activities.Add(unnamed);
			SaveImage bound = new SaveImage();
			bound.Name = "saveBound";
			bound.SetBinding(ImagXpressInActivity.InputImageProperty, new ActivityBind("loadImage", "OutputImage"));
			// A bound FileName counts as set, so this activity adds no error.
			bound.SetBinding(ImagXpressSaveBaseActivity.FileNameProperty, new ActivityBind("loadImage", "FileName"));
			workflow.Activities.Add(bound);
			SaveImageOptions options = new SaveImageOptions();
			options.InputImage = Page(10, 10);
			options.FileName = "a.tif";
			workflow.Activities.Add(options);
			workflow.Activities.Add(new ImagXpressAddOnLicense());
			workflow.Activities.Add(new ImagXpressLicense());

			string[] properties = WorkflowHost.Validate(workflow).Select(e => e.PropertyName).ToArray();

			// Errors come in the order the activities were added: the two activities with no
			// FileName, SaveImageOptions without a Format, then the add-on licence and the four
			// unlock codes.
			Assert.Equal(new[] { "FileName", "FileName", "Format", "AddOnLicense", "UnlockCode1", "UnlockCode2", "UnlockCode3", "UnlockCode4" }, properties);
		}

		[Fact]
		public void ComponentErrorsAreWrappedInTheActivityErrors()
		{
			LoadImage load = new LoadImage();
			load.FileName = FileName("missing.tif");
			// The activity throws its own ImageXException and keeps the component's exception as
			// InnerException.
			ImageXException missing = Assert.Throws<ImageXException>(() => WorkflowHost.Run(load));
			Assert.IsType<WinForms.ImageXException>(missing.InnerException);

			// a format the ImagXpress 8 stand-in does not write
			SaveImageJP2 jp2 = new SaveImageJP2();
			jp2.InputImage = Page(10, 10);
			jp2.FileName = FileName("a.jp2");
			ImageXException unsupported = Assert.Throws<ImageXException>(() => WorkflowHost.Run(jp2));
			Assert.IsType<WinForms.ImageXException>(unsupported.InnerException);
		}

		[Fact]
		public void LicenceCodesReachTheSingletonAndTheComponentRefusesThem()
		{
			ImagXpressLicense license = new ImagXpressLicense();
			license.UnlockCode1 = 1;
			license.UnlockCode2 = 2;
			license.UnlockCode3 = 3;
			license.UnlockCode4 = 4;
			try
			{
				// A code set on the activity shows through the static singleton at once, with no
				// run in between.
				Assert.Equal(4, ImagXpressLicenseSingleton.UnlockCode4);
				Assert.Equal(WinForms.EvaluationMode.UnlicensedMode, ImagXpressLicenseSingleton.EvaluationMode);
				NumPages numPages = new NumPages();
				numPages.FileName = FileName("any.tif");
				// The refusal is an ImagXpressException, not an ImageXException about the missing
				// file, so the licence is checked before the file is touched.
				ImagXpressException refused = Assert.Throws<ImagXpressException>(() => WorkflowHost.Run(numPages));
				Assert.IsAssignableFrom<WinForms.ImagXpressException>(refused.InnerException);
			}
			finally
			{
				// Runs even when an assertion above fails; the codes set in this test sit in the
				// static singleton, which later tests share.
				new ImagXpressLicense();
			}
		}

		[Fact]
		public void TheDesignerOffersTheAboutVerb()
		{
			// The designer type is found by name through its DesignerAttribute; the true argument
			// lets Activator use a non-public constructor.
			DesignerAttribute attribute = (DesignerAttribute)TypeDescriptor.GetAttributes(typeof(SaveImageTIFF))[typeof(DesignerAttribute)];
			IDesigner designer = (IDesigner)Activator.CreateInstance(Type.GetType(attribute.DesignerTypeName), true);
			designer.Initialize(new SaveImageTIFF());

			// Exactly one verb may carry this text.
			Assert.Single(designer.Verbs.Cast<DesignerVerb>(), verb => verb.Text.Contains("About ImagXpress 8 Workflow"));
			// the box the verb shows builds, logo resource included (showing it is modal)
			using ((IDisposable)Activator.CreateInstance(typeof(SaveImageTIFF).Assembly.GetType("DorreVik.WinForms.Common.AboutBox"), true))
			{
			}
		}
	}
}
