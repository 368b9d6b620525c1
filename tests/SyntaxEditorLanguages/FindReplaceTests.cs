/*
 * Runs Replace All on a plain document and through a hosted editor's view. It checks wildcard,
 * plain-text and regular-expression matching, and replacement limited to a selection.
 */
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace Tests.SyntaxEditorLanguages
{
	public class FindReplaceTests
	{
		[Fact]
		public void ReplaceAllMatchesWildcardsPlainTextWithBlanksAndRegularExpressions()
		{
			Document document = new Document();
			document.Text = "cat cot cut ab a b 0x1F";
			FindReplaceOptions options = new FindReplaceOptions();

			options.SearchType = FindReplaceSearchType.Wildcard;
			options.FindText = "c?t";
			options.ReplaceText = "dog";
			// The wildcard c?t matches cat, cot and cut, so three replacements are made.
			Assert.Equal(3, document.FindReplace.ReplaceAll(options).Count);

			options.SearchType = FindReplaceSearchType.Normal;
			options.FindText = "a b";
			options.ReplaceText = "[a b]";
			// A plain search for "a b" matches the blank-separated pair once but not "ab".
			Assert.Equal(1, document.FindReplace.ReplaceAll(options).Count);

			options.SearchType = FindReplaceSearchType.RegularExpression;
			options.FindText = "0x([0-9A-F]+)";
			// $1 brings back the digits captured after 0x, so 0x1F becomes 1Fh.
			options.ReplaceText = "$1h";
			document.FindReplace.ReplaceAll(options);

			Assert.Equal("dog dog dog ab [a b] 1Fh", document.GetText(LineTerminator.Newline));

			// A class ending with a hyphen, and end anchors in a look-behind
			document.Text = "j-k x1\nx2";
			// The hyphen at the end of the class is literal, so "-k" becomes K, giving "jK
			// x1\nx2".
			options.FindText = "[k-]+";
			options.ReplaceText = "K";
			document.FindReplace.ReplaceAll(options);
			// $ in the look-behind matches at each line end, so both x1 and x2 become L. \z below
			// matches only at the end of the text, so only the last L becomes E.
			options.FindText = "x\\d(?<=\\d$)";
			options.ReplaceText = "L";
			Assert.Equal(2, document.FindReplace.ReplaceAll(options).Count);
			options.FindText = "L(?<=L\\z)";
			options.ReplaceText = "E";
			document.FindReplace.ReplaceAll(options);
			Assert.Equal("jK L\nE", document.GetText(LineTerminator.Newline));
		}

		[Fact]
		public void ReplaceAllAfterAFindInTheSelectionReplacesInThatSelectionAndReturnsTheNewTexts()
		{
			using (Tests.SyntaxEditorFind.EditorHost host = new Tests.SyntaxEditorFind.EditorHost("ab ab\nab\n"))
			{
				FindReplaceOptions options = new FindReplaceOptions();
				options.FindText = "ab";
				options.ReplaceText = "xyz";
				options.SearchInSelection = true;
				host.View.Selection.SelectRange(new TextRange(0, 5));
				// After Find inside the selection 0 to 5, "ab ab", Replace All must change only
				// those two matches and leave the ab on the next line. Each returned range must
				// cover an inserted xyz.
				host.View.FindReplace.Find(options);
				FindReplaceResultSet result = host.View.FindReplace.ReplaceAll(options);
				Assert.Equal("xyz xyz\nab\n", host.Editor.Document.GetText(LineTerminator.Newline));
				foreach (TextRange range in result)
					Assert.Equal("xyz", host.Editor.Document.GetSubstring(range));
			}
		}
	}
}
