using System;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using DorreVik.Workflow.ImagXpress8;
using DorreVik.Workflow.ScanFix5;

namespace Examples
{
	/// <summary>
	/// Cleans a scanned page with a workflow LoadImage -> Deskew -> RemoveLines -> Binarize -> SaveImageTIFF, each
	/// activity's input bound to the output of the one before, and writes the result as a TIFF:
	/// Examples.exe ScanFix5 &lt;scanned image&gt; &lt;output tiff&gt;
	/// </summary>
	public static class ScanFix5
	{
		public static void Run(string[] args)
		{
			SequenceActivity workflow = new SequenceActivity();
			LoadImage loadImage = new LoadImage();
			loadImage.FileName = args[0];
			Deskew deskew = new Deskew();
			deskew.SetBinding(ScanFixInActivity.InputImageProperty, new ActivityBind("loadImage", "OutputImage"));
			RemoveLines removeLines = new RemoveLines();
			removeLines.SetBinding(ScanFixInActivity.InputImageProperty, new ActivityBind("deskew", "OutputImage"));
			Binarize binarize = new Binarize();
			binarize.SetBinding(ScanFixInActivity.InputImageProperty, new ActivityBind("removeLines", "OutputImage"));
			SaveImageTIFF saveImageTIFF = new SaveImageTIFF();
			saveImageTIFF.SetBinding(ImagXpressInActivity.InputImageProperty, new ActivityBind("binarize", "OutputImage"));
			saveImageTIFF.FileName = args[1];
			workflow.Activities.Add(loadImage);
			workflow.Activities.Add(deskew);
			workflow.Activities.Add(removeLines);
			workflow.Activities.Add(binarize);
			workflow.Activities.Add(saveImageTIFF);

			foreach (ValidationError error in WorkflowHost.Validate(workflow))
			{
				Console.WriteLine(error.PropertyName + ": " + error.ErrorText);
			}
			WorkflowHost.Run(workflow);

			Console.WriteLine("deskew: rotated " + deskew.RotationAngle + " degrees (confidence " + deskew.Confidence + ", modified " + deskew.ImageWasModified + ")");
			Console.WriteLine("lines removed: " + removeLines.CountOfLinesFound);
			Console.WriteLine("saved " + args[1]);
		}
	}
}
