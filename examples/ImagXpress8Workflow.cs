using System;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using DorreVik.Workflow.ImagXpress8;

namespace Examples
{
	/// <summary>
	/// Adds an image as a page to a TIFF file and counts the pages, as a workflow LoadImage -> SaveImageTIFF -> NumPages,
	/// each activity's input bound to the one before:
	/// Examples.exe ImagXpress8Workflow &lt;image file&gt; &lt;tiff file&gt;
	/// </summary>
	public static class ImagXpress8Workflow
	{
		public static void Run(string[] args)
		{
			SequenceActivity workflow = new SequenceActivity();
			LoadImage loadImage = new LoadImage();
			loadImage.FileName = args[0];
			SaveImageTIFF saveImageTIFF = new SaveImageTIFF();
			saveImageTIFF.SetBinding(ImagXpressInActivity.InputImageProperty, new ActivityBind("loadImage", "OutputImage"));
			saveImageTIFF.FileName = args[1];
			saveImageTIFF.MultiPage = true;
			NumPages numPages = new NumPages();
			numPages.SetBinding(NumPages.FileNameProperty, new ActivityBind("saveImageTIFF", "FileName"));
			workflow.Activities.Add(loadImage);
			workflow.Activities.Add(saveImageTIFF);
			workflow.Activities.Add(numPages);

			foreach (ValidationError error in WorkflowHost.Validate(workflow))
			{
				Console.WriteLine(error.PropertyName + ": " + error.ErrorText);
			}
			WorkflowHost.Run(workflow);

			Console.WriteLine("loaded " + args[0] + " (" + loadImage.OutputImage.Width + "x" + loadImage.OutputImage.Height + ")");
			Console.WriteLine(args[1] + " has " + numPages.PageCount + " page(s)");
		}
	}
}
