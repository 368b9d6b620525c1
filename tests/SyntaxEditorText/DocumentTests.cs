/*
 * Checks Document's text editing, its search for span indicators by name, and its text statistics.
 * Lines renders every line as its start offset and text joined by '|', so one string shows the
 * line split and the offsets after each edit, while event handlers record the order and line
 * counts of the modifications.
 */
using System.Collections.Generic;
using System.Linq;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace Tests.SyntaxEditorText
{
	public class DocumentTests
	{
		static string Lines(Document document) =>
			string.Join("|", document.Lines.Cast<DocumentLine>().Select(line => line.StartOffset + ":" + line.Text));

		[Fact]
		public void InsertDeleteAndReplaceAcrossLinesKeepLinesOffsetsAndEvents()
		{
			Document document = new Document();
			document.Text = "hello world\nsecond line";
			List<string> events = new List<string>();
			document.TextChanging += (s, e) => events.Add("changing " + e.Modification.StartOffset);
			document.TextChanged += (s, e) => events.Add("changed +" + e.Modification.LinesInserted + " -" + e.Modification.LinesDeleted);

			// Inserting ",\nbig" at 5 splits off "hello," (break at 6), so "big world" starts at 7
			// and "second line" moves to 17.
			Assert.True(document.InsertText(DocumentModificationType.Typing, 5, ",\nbig"));
			Assert.Equal("0:hello,|7:big world|17:second line", Lines(document));
			Assert.True(document.Modified);

			// Removing 6 characters from 3 drops "lo,\nbi" and its line break, joining the first
			// two lines into "helg world".
			Assert.True(document.DeleteText(DocumentModificationType.Delete, 3, 6));
			Assert.Equal("0:helg world|11:second line", Lines(document));

			// A Windows line break is stored as one line terminator
			Assert.True(document.ReplaceText(DocumentModificationType.Paste, 0, 4, "one\r\ntwo\r\n"));
			// "one\r\ntwo\r\n" is stored as 8 characters, so the text is 4 + 4 + 7 + 11 = 26 long.
			Assert.Equal("0:one|4:two|8: world|15:second line", Lines(document));
			Assert.Equal("one\ntwo\n world\nsecond line", document.GetText(LineTerminator.Newline));
			Assert.Equal(26, document.Length);
			// Each modification raises TextChanging with its start offset, then TextChanged with
			// the line breaks it added and removed.
			Assert.Equal(new[] { "changing 5", "changed +1 -0", "changing 3", "changed +0 -1", "changing 0", "changed +2 -0" }, events);

			// A handler may cancel a modification
			document.TextChanging += (s, e) => e.Cancel = true;
			Assert.False(document.InsertText(DocumentModificationType.Typing, 0, "x"));
			Assert.Equal(26, document.Length);
		}

		[Fact]
		public void FindNextAndPreviousSpanIndicatorWrapAroundToOneWithTheName()
		{
			Document document = new Document();
			document.Text = "one two three";
			SpanIndicatorLayer layer = new SpanIndicatorLayer("Marks", 0);
			document.SpanIndicatorLayers.Add(layer);
			layer.Add(new WaveLineSpanIndicator("B", System.Drawing.Color.Red), 0, 3);
			layer.Add(new WaveLineSpanIndicator("A", System.Drawing.Color.Red), 4, 3);
			layer.Add(new WaveLineSpanIndicator("B", System.Drawing.Color.Red), 8, 5);

			// The only "A" covers 4-7: going forward from 6 and backward from 2, both searches
			// must wrap around to reach it.
			Assert.Equal(4, document.FindNextSpanIndicator(layer, 6, "A").TextRange.StartOffset);
			Assert.Equal(4, document.FindPreviousSpanIndicator(layer, 2, "A").TextRange.StartOffset);
			Assert.Null(document.FindNextSpanIndicator(layer, 0, "C"));
		}

		[Fact]
		public void StatisticsCountLinesWordsAndWhitespace()
		{
			Document document = new Document();
			document.Text = "The cat sat.  It ran away!\n\n  \nEnd of story.";
			TextStatistics statistics = document.GetTextStatistics();

			Assert.Equal(4, statistics.Lines);
			Assert.Equal(2, statistics.NonWhitespaceLines);
			Assert.Equal(9, statistics.Words);
			Assert.Equal(47, statistics.Characters);
			// The text holds 44 characters, 3 of them line breaks. The characters (47) and
			// whitespace characters (16) both exceed a plain tally by 3, so each line break counts
			// as two. The empty line and the spaces-only line are not counted as non-whitespace
			// lines.
			Assert.Equal(16, statistics.WhitespaceCharacters);
			Assert.Equal(31, statistics.NonWhitespaceCharacters);

			System.Windows.Forms.ListView listView = new System.Windows.Forms.ListView();
			statistics.AddStatisticsToListView(listView);
			// Row 1 holds the label in Text and the value in its first sub-item.
			Assert.Equal("Non-whitespace lines", listView.Items[1].Text);
			Assert.Equal("2", listView.Items[1].SubItems[1].Text);
		}
	}
}
