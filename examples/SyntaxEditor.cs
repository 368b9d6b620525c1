using System;
using System.IO;
using QuaneniaSoftware.SyntaxEditor;

namespace Examples
{
	/// <summary>
	/// The SyntaxEditor's dynamic languages: Examples.exe SyntaxEditor [definition.xml [source file]]
	/// Loads a language definition (by default the shipped out/Languages/C.xml) into a document, gives it the source file
	/// (by default the definition's example text) and prints each token that is not whitespace with its token key and
	/// highlighting style.
	/// </summary>
	public static class SyntaxEditor
	{
		public static void Run(string[] args)
		{
			string definition = (args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine("Languages", "C.xml")));
			Document document = new Document();
			document.LoadLanguageFromXml(definition, 0);
			document.Text = (args.Length > 1 ? File.ReadAllText(args[1]) : document.Language.ExampleText);

			Console.WriteLine("Language {0}: {1} tokens", document.Language.Key, document.Tokens.Count);
			for (int i = 0; i < document.Tokens.Count; i++)
			{
				IToken token = document.Tokens[i];
				if ((token.Length == 0) || (token.IsWhitespace))
					continue;
				HighlightingStyle style = document.Language.GetHighlightingStyle(token);
				Console.WriteLine("{0,5}  {1,-22} {2,-14} {3}", token.StartOffset, token.Key, (style != null ? style.Key : ""), document.GetTokenText(token));
			}
		}
	}
}
