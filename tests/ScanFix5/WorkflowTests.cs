/*
 * Runs image activities inside a SequenceActivity and checks what passes between them: a property
 * binding that hands one activity's output to the next, validation errors in their order, release
 * of input images, exception wrapping, licensing state held in a static singleton, and the
 * designer's About verb. Page drawing, pixel counting and single-activity runs come from
 * ActivityTests.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using DorreVik.Workflow.ScanFix5;
using Xunit;

namespace Tests.ScanFix5
{
	/// <summary>ScanFix activities in a workflow: bound together, validated, licensed, in the designer, failing.</summary>
	public class WorkflowTests
	{
		/// <summary>
		/// A 200 by 150 page with six gray bars rotated 4 degrees about the top left corner;
		/// DimGray has brightness about 0.41, so Black counts it as dark.
		/// </summary>
		private static Bitmap Skewed()
		{
			return ActivityTests.Page(200, 150, g =>
			{
				g.RotateTransform(4);
				for (int y = 20; y < 130; y += 20)
				{
					g.FillRectangle(Brushes.DimGray, 30, y, 140, 5);
				}
			});
		}

		[Fact]
		public void BoundActivitiesRunInSequence()
		{
			SequenceActivity workflow = new SequenceActivity();
			Deskew deskew = new Deskew();
			deskew.InputImage = Skewed();
			Binarize binarize = new Binarize();
			// The binding takes Binarize's InputImage from the OutputImage of the activity named
			// deskew, so no image is set by hand on Binarize.
			binarize.SetBinding(ScanFixInActivity.InputImageProperty, new ActivityBind("deskew", "OutputImage"));
			workflow.Activities.Add(deskew);
			workflow.Activities.Add(binarize);

			Assert.Empty(WorkflowHost.Validate(workflow));
			WorkflowHost.Run(workflow);

			Assert.True(deskew.ImageWasModified);
			Assert.Equal(PixelFormat.Format1bppIndexed, binarize.OutputImage.PixelFormat);
			// Black clips the 300 by 300 area to the image, so this counts the whole binarized
			// output.
			Assert.True(ActivityTests.Black(binarize.OutputImage, new Rectangle(0, 0, 300, 300)) > 3000);
			Assert.Null(deskew.OutputImage); // Binarize let go of its input, the image Deskew gave
		}

		[Fact]
		public void ValidationReportsMissingAndOutOfRangeProperties()
		{
			SequenceActivity workflow = new SequenceActivity();
			Deskew deskew = new Deskew();
			// Quality 0 and LowThreshold 300 are meant to be outside their ranges; the Deskew has
			// no input image at all.
			deskew.Quality = 0;
			Binarize binarize = new Binarize();
			binarize.SetBinding(ScanFixInActivity.InputImageProperty, new ActivityBind("deskew", "OutputImage"));
			binarize.LowThreshold = 300;
			workflow.Activities.Add(deskew);
			workflow.Activities.Add(binarize);
			workflow.Activities.Add(new ScanFixLicense());

			string[] properties = WorkflowHost.Validate(workflow).Select(e => e.PropertyName).ToArray();

			// The order is part of the check: Deskew's missing input and bad quality come first,
			// then both Binarize thresholds, then the four unset license codes.
			Assert.Equal(new[] { "InputImage", "Quality", "HighThreshold", "LowThreshold", "UnlockCode1", "UnlockCode2", "UnlockCode3", "UnlockCode4" }, properties);
		}

		[Fact]
		public void KeepInputImageKeepsOrReleasesTheInput()
		{
			Bitmap page = Skewed();
			Despeckle keep = new Despeckle();
			keep.KeepInputImage = true;
			// With KeepInputImage set, the activity still holds the very same bitmap after the
			// run.
			Assert.Same(page, ActivityTests.Run(keep, page).InputImage);
			// By default the input is let go and reads null afterwards.
			Assert.Null(ActivityTests.Run(new Despeckle(), page).InputImage);
		}

		[Fact]
		public void ComponentErrorsAreWrappedInTheActivityErrors()
		{
			// Despeckle is run with no input image at all.
			ScanFixUnsupportedImageException error = Assert.Throws<ScanFixUnsupportedImageException>(() => WorkflowHost.Run(new Despeckle()));

			// The activity exception carries the image component's own exception of the same name
			// as its InnerException.
			Assert.IsType<DorreVik.WinForms.ScanFix5.ScanFixUnsupportedImageException>(error.InnerException);
		}

		[Fact]
		public void LicenceCodesReachTheSingletonAndTheComponentStaysInEvaluation()
		{
			ScanFixLicense license = new ScanFixLicense();
			license.UnlockCode1 = 1;
			license.UnlockCode2 = 2;
			license.UnlockCode3 = 3;
			license.UnlockCode4 = 4;
			// The cast value is the one the next line expects to read back as Watermark.
			license.EvaluationMode = (EvaluationChoice)1;
			try
			{
				Assert.Equal(EvaluationChoice.Watermark, ScanFixLicensingSingleton.EvaluationMode);
				Assert.Equal(4, ScanFixLicensingSingleton.UnlockCode4);
				Assert.NotNull(ActivityTests.Run(new Despeckle(), Skewed()).OutputImage);
				// Codes 1 to 4 do not change the edition from Default, yet Despeckle still gives
				// an output.
				Assert.Equal(LicenseChoice.Default, ScanFixLicensingSingleton.LicenseEdition);
			}
			finally
			{
				// Singleton state is static and shared by every test in the process; a fresh
				// ScanFixLicense is constructed here even when an assertion above fails.
				new ScanFixLicense();
			}
		}

		[Fact]
		public void TheDesignerOffersTheAboutVerb()
		{
			DesignerAttribute attribute = (DesignerAttribute)TypeDescriptor.GetAttributes(typeof(Deskew))[typeof(DesignerAttribute)];
			// The designer type is created from the name in the attribute; true allows a
			// non-public constructor.
			IDesigner designer = (IDesigner)Activator.CreateInstance(Type.GetType(attribute.DesignerTypeName), true);
			designer.Initialize(new Deskew());
			// Single throws unless exactly one verb has this text.
			DesignerVerb about = designer.Verbs.Cast<DesignerVerb>().Single(verb => verb.Text.Contains("About ScanFix5 Workflow"));

			Assert.NotNull(about);
			// the box the verb shows builds, logo resource included (showing it is modal)
			using ((IDisposable)Activator.CreateInstance(typeof(Deskew).Assembly.GetType("DorreVik.WinForms.Common.AboutBox"), true))
			{
			}
		}
	}
}
