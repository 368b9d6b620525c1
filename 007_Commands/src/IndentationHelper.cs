/*
 * Static helpers for splitting and rejoining lines, converting between spaces and tabs by tab
 * stops, trimming whitespace, and measuring indentation in a Document. Most string transforms call
 * SplitLines, change each line and rejoin with JoinLines using a bare newline, so their result
 * uses "\n" whatever terminator the input had. TrimLeadingSpaces, TrimEdgeSpaces and
 * TrimTrailingSpaces return whether anything changed and rewrite the text only then.
 * DetectLineTerminator and GetLineTerminatorText map between text and LineTerminator values.
 */
using System;
using System.Text;
using QuaneniaSoftware.SyntaxEditor;

internal class IndentationHelper {
	/// <summary>
	/// Puts the terminator between lines but not after the last, so ["a","b"] with Newline gives
	/// "a\nb"; an empty array gives an empty string.
	/// </summary>
	internal static string JoinLines(string[] lines, LineTerminator lineTerminator) {
		if (lines.Length == 0) {
			return string.Empty;
		}
		StringBuilder builder = new StringBuilder();
		int count = lines.Length;
		string terminator = IndentationHelper.GetLineTerminatorText(lineTerminator);
		for (int index = 0; index < count - 1; index++) {
			builder.Append(lines[index]);
			builder.Append(terminator);
		}
		builder.Append(lines[count - 1]);
		return builder.ToString();
	}
	/// <summary>
	/// Counts pending spaces per tab stop, using column as the position within the current stop.
	/// </summary>
	internal static string ConvertLeadingSpacesToTabs(string text, int tabSize, bool leadingOnly) {
		string[] lines = IndentationHelper.SplitLines(text);
		StringBuilder builder = new StringBuilder();
		for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++) {
			bool textFound = false;
			int spaceCount = 0;
			int column = 0;
			builder.Remove(0, builder.Length);
			string line = lines[lineIndex];
			for (int charIndex = 0; charIndex < line.Length; charIndex++) {
				char ch = line[charIndex];
				// With leadingOnly, a space after the first non-whitespace character goes to the
				// else branch and is copied as it is.
				if ((ch == ' ') && ((!textFound) || (!leadingOnly))) {
					spaceCount++;
				}
				else {
					if (spaceCount > 0) {
						// Pending spaces just before a tab are dropped, because the tab reaches
						// the same stop.
						if (ch != '\t') {
							builder.Append(new string(' ', spaceCount));
						}
						spaceCount = 0;
					}
					builder.Append(ch);
					if (ch == '\t') {
						// A tab jumps to the last position of the current stop, so the increment
						// below resets column to zero.
						column = tabSize - 1;
					}
					else {
						textFound = true;
					}
				}
				if (++column == tabSize) {
					if (spaceCount > 0) {
						// Only a stop made entirely of spaces becomes a tab: with tabSize 4, "
						// x" gives "\tx", while "a   x" keeps its spaces because spaceCount 3
						// differs from column 4.
						if (spaceCount == column) {
							builder.Append('\t');
						}
						else {
							builder.Append(new string(' ', spaceCount));
						}
						spaceCount = 0;
					}
					column = 0;
				}
			}
			lines[lineIndex] = builder.ToString();
		}
		return IndentationHelper.JoinLines(lines, LineTerminator.Newline);
	}
	/// <summary>
	/// A tab becomes tabSize - column spaces, filling to the next stop: with tabSize 4, "ab\tc"
	/// gives "ab" plus two spaces plus "c".
	/// </summary>
	internal static string ConvertLeadingTabsToSpaces(string text, int tabSize, bool leadingOnly) {
		string[] lines = IndentationHelper.SplitLines(text);
		StringBuilder builder = new StringBuilder();
		for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++) {
			bool textFound = false;
			int column = 0;
			builder.Remove(0, builder.Length);
			string line = lines[lineIndex];
			for (int charIndex = 0; charIndex < line.Length; charIndex++) {
				char ch = line[charIndex];
				if ((ch == '\t') && ((!textFound) || (!leadingOnly))) {
					builder.Append(new string(' ', tabSize - column));
					column = tabSize - 1;
				}
				else {
					builder.Append(ch);
					// Any character other than a space, including a tab copied under leadingOnly,
					// marks the start of text.
					if (ch != ' ') {
						textFound = true;
					}
				}
				if (++column == tabSize) {
					column = 0;
				}
			}
			lines[lineIndex] = builder.ToString();
		}
		return IndentationHelper.JoinLines(lines, LineTerminator.Newline);
	}
	/// <summary>
	/// Only the first line break chooses the style: a lone '\r' means every '\r' becomes '\n',
	/// otherwise all '\r' are removed before splitting on '\n'. Text without breaks gives one
	/// element, and a trailing break gives a final empty element, so "a\n" gives ["a",""].
	/// </summary>
	internal static string[] SplitLines(string text) {
		int index = text.IndexOfAny(new char[]{
			'\r',
			'\n'
		});
		if (index == -1) {
			return new string[]{
				text
			};
		}
		if ((text[index] == '\r') && ((index + 1 >= text.Length) || (text[index + 1] != '\n'))) {
			return text.Replace('\r', '\n').Split(new char[]{
				'\n'
			});
		}
		return text.Replace("\r", string.Empty).Split(new char[]{
			'\n'
		});
	}
	/// <summary>
	/// Drops every empty or whitespace-only line wherever it appears, rejoins with '\n', and
	/// returns true when the length changed, which also happens when "\r\n" is turned into '\n'.
	/// </summary>
	internal static bool RemoveTrailingBlankLines(ref string text) {
		string[] lines = IndentationHelper.SplitLines(text);
		StringBuilder builder = new StringBuilder();
		int originalLength = text.Length;
		for (int index = 0; index < lines.Length; index++) {
			if (lines[index].Trim().Length > 0) {
				builder.Append(lines[index]);
				builder.Append('\n');
			}
		}
		if (builder.Length > 0) {
			// Keeps a final '\n' only if the input ended with one: "a\n\n" gives "a\n", and
			// "a\n\nb" gives "a\nb".
			if (!text.EndsWith("\n")) {
				builder.Remove(builder.Length - 1, 1);
			}
		}
		text = builder.ToString();
		return text.Length != originalLength;
	}
	internal static string NormalizeLineWhitespace(string text) {
		string[] lines = IndentationHelper.SplitLines(text);
		StringBuilder builder = new StringBuilder();
		bool hasRepeatedWhitespace = false;
		// The first pass only looks for two consecutive whitespace characters on any line, and it
		// stops at the first such pair.
		for (int lineIndex = 0; (!hasRepeatedWhitespace) && (lineIndex < lines.Length); lineIndex++) {
			bool previousWasWhitespace = false;
			string line = lines[lineIndex];
			for (int charIndex = 0; charIndex < line.Length; charIndex++) {
				char ch = line[charIndex];
				if (previousWasWhitespace && char.IsWhiteSpace(ch)) {
					hasRepeatedWhitespace = true;
					break;
				}
				previousWasWhitespace = char.IsWhiteSpace(ch);
			}
		}
		for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++) {
			// Without a repeated pair, all spaces and tabs are removed, so "a b" gives "ab". With
			// one, each line is edge-trimmed and each run of whitespace collapses to its first
			// character, so "a  b" gives "a b".
			if (!hasRepeatedWhitespace) {
				lines[lineIndex] = lines[lineIndex].Replace(" ", string.Empty).Replace("\t", string.Empty);
			}
			else {
				string line = lines[lineIndex];
				IndentationHelper.TrimEdgeSpaces(ref line);
				builder.Remove(0, builder.Length);
				bool previousWasWhitespace = false;
				for (int charIndex = 0; charIndex < line.Length; charIndex++) {
					char ch = line[charIndex];
					if (previousWasWhitespace && char.IsWhiteSpace(ch)) {
						continue;
					}
					previousWasWhitespace = char.IsWhiteSpace(ch);
					builder.Append(ch);
				}
				lines[lineIndex] = builder.ToString();
			}
		}
		return IndentationHelper.JoinLines(lines, LineTerminator.Newline);
	}
	/// <summary>
	/// Returns the first offset at or after offset that is not a space or tab, or document.Length;
	/// a line break also ends the scan.
	/// </summary>
	internal static int GetIndentEndOffset(Document document, int offset) {
		int length = document.Length;
		int index = offset;
		while (index < length) {
			char ch = document[index];
			if ((ch != '\t') && (ch != ' ')) {
				return index;
			}
			index++;
		}
		return length;
	}
	/// <summary>
	/// A tab advances to the next multiple of TabSize: with TabSize 4, a space, a tab and a space
	/// give widths 1, 4 and then 5. The scan stops at the first other character.
	/// </summary>
	internal static int GetVisualIndentWidth(Document document, TextRange textRange) {
		int width = 0;
		int tabSize = document.TabSize;
		int offset = textRange.StartOffset;
		while (offset < textRange.EndOffset) {
			char ch = document[offset++];
			if (ch == '\t') {
				width += tabSize - width % tabSize;
			}
			else if (ch == ' ') {
				width++;
			}
			else {
				return width;
			}
		}
		return width;
	}
	/// <summary>
	/// Only the first break decides: no break or '\n' gives Newline, '\r\n' gives
	/// CarriageReturnNewline, and a '\r' at the end or before another character gives
	/// CarriageReturn.
	/// </summary>
	internal static LineTerminator DetectLineTerminator(string text) {
		int index = text.IndexOfAny(new char[]{
			'\r',
			'\n'
		});
		if (index == -1) {
			return LineTerminator.Newline;
		}
		if (text[index] != '\r') {
			return LineTerminator.Newline;
		}
		if (index + 1 >= text.Length) {
			return LineTerminator.CarriageReturn;
		}
		if (text[index + 1] == '\n') {
			return LineTerminator.CarriageReturnNewline;
		}
		return LineTerminator.CarriageReturn;
	}
	internal static string GetLineTerminatorText(LineTerminator lineTerminator) {
		int key = 11;
		switch (lineTerminator) {
			case LineTerminator.Newline:
				return "\n";
			case LineTerminator.CarriageReturnNewline:
				return "\r\n";
			case LineTerminator.CarriageReturn:
				return "\r";
		}
		// Any other value falls back to Environment.NewLine.
		return Environment.NewLine;
	}
	internal static int GetIndentLevel(Document document, TextRange textRange) {
		// Counts whole tab stops only: a width of 6 with TabSize 4 gives level 1.
		return IndentationHelper.GetVisualIndentWidth(document, textRange) / document.TabSize;
	}
	internal static bool TrimLeadingSpaces(ref string text) {
		char[] trimChars = new char[]{
			' ',
			'\t'
		};
		string[] lines = IndentationHelper.SplitLines(text);
		bool changed = false;
		for (int index = 0; index < lines.Length; index++) {
			if (lines[index].Length > 0) {
				// A line is flagged by char.IsWhiteSpace on its first character, but only spaces
				// and tabs are trimmed.
				if (char.IsWhiteSpace(lines[index][0])) {
					changed = true;
					lines[index] = lines[index].TrimStart(trimChars);
				}
			}
		}
		if (changed) {
			text = IndentationHelper.JoinLines(lines, LineTerminator.Newline);
		}
		return changed;
	}
	internal static bool TrimEdgeSpaces(ref string text) {
		char[] trimChars = new char[]{
			' ',
			'\t'
		};
		string[] lines = IndentationHelper.SplitLines(text);
		bool changed = false;
		for (int index = 0; index < lines.Length; index++) {
			if (lines[index].Length > 0) {
				// A line whitespace at either end has both ends trimmed of spaces and tabs.
				if (char.IsWhiteSpace(lines[index][0])) {
					changed = true;
					lines[index] = lines[index].Trim(trimChars);
				}
				else {
					if (char.IsWhiteSpace(lines[index][lines[index].Length - 1])) {
						changed = true;
						lines[index] = lines[index].Trim(trimChars);
					}
				}
			}
		}
		if (changed) {
			text = IndentationHelper.JoinLines(lines, LineTerminator.Newline);
		}
		return changed;
	}
	internal static bool TrimTrailingSpaces(ref string text) {
		char[] trimChars = new char[]{
			' ',
			'\t'
		};
		string[] lines = IndentationHelper.SplitLines(text);
		bool changed = false;
		for (int index = 0; index < lines.Length; index++) {
			if (lines[index].Length > 0) {
				// Only lines ending in whitespace are trimmed, and only spaces and tabs are
				// removed from their end.
				if (char.IsWhiteSpace(lines[index][lines[index].Length - 1])) {
					changed = true;
					lines[index] = lines[index].TrimEnd(trimChars);
				}
			}
		}
		if (changed) {
			text = IndentationHelper.JoinLines(lines, LineTerminator.Newline);
		}
		return changed;
	}
}
