using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using DorreVik.Workflow.ScanFix5;

namespace Examples
{
	/// <summary>
	/// Cleans a scanned page with a workflow Deskew -> RemoveLines -> Binarize, each activity's input bound to the
	/// output of the one before, and writes the result as a PNG:
	/// Examples.exe ScanFix5 &lt;scanned image&gt; &lt;output png&gt;
	/// The host loads the page and saves the result.
	/// </summary>
	public static class ScanFix5
	{
		public static void Run(string[] args)
		{
			SequenceActivity workflow = new SequenceActivity();
			Deskew deskew = new Deskew();
			deskew.InputImage = Image.FromFile(args[0]);
			RemoveLines removeLines = new RemoveLines();
			removeLines.SetBinding(ScanFixInActivity.InputImageProperty, new ActivityBind("deskew", "OutputImage"));
			Binarize binarize = new Binarize();
			binarize.SetBinding(ScanFixInActivity.InputImageProperty, new ActivityBind("removeLines", "OutputImage"));
			workflow.Activities.Add(deskew);
			workflow.Activities.Add(removeLines);
			workflow.Activities.Add(binarize);

			foreach (ValidationError error in WorkflowHost.Validate(workflow))
			{
				Console.WriteLine(error.PropertyName + ": " + error.ErrorText);
			}
			WorkflowHost.Run(workflow);

			Console.WriteLine("deskew: rotated " + deskew.RotationAngle + " degrees (confidence " + deskew.Confidence + ", modified " + deskew.ImageWasModified + ")");
			Console.WriteLine("lines removed: " + removeLines.CountOfLinesFound);
			binarize.OutputImage.Save(args[1], ImageFormat.Png);
			Console.WriteLine("saved " + args[1]);
		}
	}
}
