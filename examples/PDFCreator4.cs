using System;
using Brivanex.PDFCreator;

namespace Examples
{
	/// <summary>
	/// Asks the PDFCreator service (started in the same folder) for one PDF made of the given images:
	/// Examples.exe PDFCreator4 &lt;pdf file&gt; &lt;image&gt; [image ...]
	/// </summary>
	public static class PDFCreator4
	{
		public static void Run(string[] args)
		{
			PDFRequest request = new PDFRequest(args[0]);
			for (int i = 1; i < args.Length; i++)
			{
				request.AddImage(args[i]);
			}
			Console.WriteLine("request " + request.GenerateRequestFile());
			request.WaitUntilPDFIsCreated();
			Console.WriteLine("created " + args[0]);
		}
	}
}
