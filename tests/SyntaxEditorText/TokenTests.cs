/*
 * Checks the document's token list and its text and token streams on plain text. Each token is
 * written as its start offset and key, with "~" marking whitespace, and the streams are moved by
 * word and by token. The edit test also checks that tokens of untouched lines stay the same
 * objects after lexing again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace Tests.SyntaxEditorText
{
	public class TokenTests
	{
		static string Tokens(Document document) =>
			string.Join(" ", document.Tokens.Cast<IToken>().Select(token => token.StartOffset + ":" + token.Key + (token.IsWhitespace ? "~" : "")));

		[Fact]
		public void PlainTextTokensFollowEachEditAndOnlyTheEditedLinesAreLexedAgain()
		{
			Document document = new Document();
			document.Text = "aa bb\ncc 12\nee ff\ngg hh";
			Assert.Equal("0:Identifier 2:Whitespace~ 3:Identifier 5:LineTerminator~ 6:Identifier 8:Whitespace~ 9:Number 11:LineTerminator~ "
				+ "12:Identifier 14:Whitespace~ 15:Identifier 17:LineTerminator~ 18:Identifier 20:Whitespace~ 21:Identifier 23:DocumentEnd~", Tokens(document));
			IToken firstLineToken = document.Tokens[0];
			// Index 14 is the "hh" at 21, on the last line.
			IToken lastLineToken = document.Tokens[14];

			TextRange dirtyTextRange = TextRange.Deleted;
			document.TextChanged += (s, e) => dirtyTextRange = e.DirtyTextRange;
			// Inserting "x," into "ee" at 13 gives "ex,e ff": "ex" at 12, "," as Default at 14 and
			// "e" at 15, and every later offset moves by 2.
			document.InsertText(DocumentModificationType.Typing, 13, "x,");
			Assert.Equal("0:Identifier 2:Whitespace~ 3:Identifier 5:LineTerminator~ 6:Identifier 8:Whitespace~ 9:Number 11:LineTerminator~ "
				+ "12:Identifier 14:Default 15:Identifier 16:Whitespace~ 17:Identifier 19:LineTerminator~ 20:Identifier 22:Whitespace~ 23:Identifier 25:DocumentEnd~", Tokens(document));
			Assert.Equal(new TextRange(12, 16), dirtyTextRange);
			Assert.Same(firstLineToken, document.Tokens[0]);
			// The "hh" token is the same object, now index 16 at 23, so only the edited line was
			// lexed again.
			Assert.Same(lastLineToken, document.Tokens[16]);

			// Removing the 7 characters from 5, "\ncc 12\n", joins "aa bb" and "ex,e ff", so "bb"
			// and "ex" become one identifier, "bbex", at 3.
			document.DeleteText(DocumentModificationType.Delete, 5, 7);
			Assert.Equal("0:Identifier 2:Whitespace~ 3:Identifier 7:Default 8:Identifier 9:Whitespace~ 10:Identifier 12:LineTerminator~ "
				+ "13:Identifier 15:Whitespace~ 16:Identifier 18:DocumentEnd~", Tokens(document));
		}

		[Fact]
		public void TextStreamMovesByWordAndTokenAndTokenStreamReachesTheLastToken()
		{
			Document document = new Document();
			document.Text = "foo bar_1  42\nbaz";

			TextStream textStream = document.GetTextStream(0);
			List<int> offsets = new List<int>();
			while (textStream.GoToNextWordStart())
				offsets.Add(textStream.Offset);
			// Word starts after 0: "bar_1" at 4, "42" at 11, the newline at 13, "baz" at 14 and
			// the document end at 17.
			Assert.Equal(new[] { 4, 11, 13, 14, 17 }, offsets);
			Assert.True(textStream.GoToPreviousWordStart());
			Assert.Equal(14, textStream.Offset);
			textStream.Offset = 6;
			// "_" and digits stay inside the identifier, so offset 6 falls within "bar_1".
			Assert.Equal("bar_1", textStream.TokenText);
			Assert.True(textStream.GoToCurrentWordStart());
			Assert.Equal(4, textStream.Offset);

			offsets.Clear();
			textStream.GoToDocumentStart();
			while (textStream.GoToNextNonWhitespaceToken())
				offsets.Add(textStream.Offset);
			// Only "bar_1", "42" and "baz" follow as non-whitespace tokens; the spaces and the
			// newline are skipped.
			Assert.Equal(new[] { 4, 11, 14 }, offsets);
			Assert.True(textStream.GoToPreviousToken(2));
			Assert.Equal("\n", textStream.TokenText);

			TokenStream tokenStream = document.GetTokenStream(0);
			Assert.True(tokenStream.Find("Number", true));
			Assert.True(tokenStream.Find("Identifier", true));
			// Find leaves the stream past the token it found: "baz" lies just behind it, and the
			// stream is at the document end.
			Assert.Equal(14, tokenStream.PeekReverse().StartOffset);
			Assert.True(tokenStream.IsDocumentEnd);
			Assert.True(tokenStream.FindNonWhitespace(false));
			// Searching backward for non-whitespace stops before "baz", so Peek returns it.
			Assert.Equal("baz", document.GetTokenText(tokenStream.Peek()));
		}
	}
}
