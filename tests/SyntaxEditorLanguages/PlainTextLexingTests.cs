/*
 * Checks that a new document lexes plain text into identifiers, numbers, whitespace and line
 * terminators, and lexes it again after an insert and a delete.
 */
using System.Collections.Generic;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace Tests.SyntaxEditorLanguages
{
	public class PlainTextLexingTests
	{
		/// <summary>The tokens of a document as "text|token key".</summary>
		private static List<string> Describe(Document document)
		{
			List<string> result = new List<string>();
			for (int i = 0; i < document.Tokens.Count; i++)
			{
				IToken token = document.Tokens[i];
				// Zero-length tokens, such as the one at the document end, are left out.
				if (token.Length > 0)
					result.Add(document.GetTokenText(token) + "|" + token.Key);
			}
			return result;
		}

		[Fact]
		public void NewDocumentLexesPlainTextAndRelexesItAfterAnEdit()
		{
			Document document = new Document();
			document.Text = "Hello world 42\n  x_y";

			Assert.Equal(new[] { "Hello|Identifier", " |Whitespace", "world|Identifier", " |Whitespace", "42|Number", "\n|LineTerminator", "  |Whitespace", "x_y|Identifier" }, Describe(document));

			document.InsertText(DocumentModificationType.Typing, 5, ",");
			// After the comma at 5, "42" sits at 13 and 14; deleting it leaves "world \n", and the
			// comma lexes as Default.
			document.DeleteText(DocumentModificationType.Delete, 13, 2);

			Assert.Equal(new[] { "Hello|Identifier", ",|Default", " |Whitespace", "world|Identifier", " |Whitespace", "\n|LineTerminator", "  |Whitespace", "x_y|Identifier" }, Describe(document));
		}
	}
}
