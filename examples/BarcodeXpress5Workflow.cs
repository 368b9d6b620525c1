using System;
using System.Drawing.Imaging;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using DorreVik.Workflow.BarcodeXpress5;
using BarX = DorreVik.WinForms.BarcodeXpress5;

namespace Examples
{
	/// <summary>
	/// Writes a text as a DataMatrix barcode and reads it back with a workflow WriterDataMatrixBarcode -> ReaderActivity,
	/// the reader's input bound to the writer's output; saves the barcode image as a PNG if a file is given:
	/// Examples.exe BarcodeXpress5Workflow &lt;text&gt; [output png]
	/// </summary>
	public static class BarcodeXpress5Workflow
	{
		public static void Run(string[] args)
		{
			SequenceActivity workflow = new SequenceActivity();
			WriterDataMatrixBarcode writer = new WriterDataMatrixBarcode();
			writer.BarcodeValue = args[0];
			ReaderActivity reader = new ReaderActivity();
			reader.SetBinding(ReaderActivity.InputImageProperty, new ActivityBind("writerDataMatrixBarcode", "OutputImage"));
			workflow.Activities.Add(writer);
			workflow.Activities.Add(reader);

			foreach (ValidationError error in WorkflowHost.Validate(workflow))
			{
				Console.WriteLine(error.PropertyName + ": " + error.ErrorText);
			}
			WorkflowHost.Run(workflow);

			Console.WriteLine("wrote DataMatrix " + writer.RowsAndColumnsCreated + ", " + writer.RequiredWidth + "x" + writer.RequiredHeight + " pixels");
			if (args.Length > 1)
			{
				writer.OutputImage.Save(args[1], ImageFormat.Png);
				Console.WriteLine("saved " + args[1]);
			}
			Console.WriteLine(reader.ResultCount + " barcode(s) read");
			foreach (BarX.Result result in reader.Results)
			{
				Console.WriteLine(result.BarcodeName + " at " + result.Area + ": " + result.BarcodeValue);
			}
		}
	}
}
