/*
 * Holds the layout of one visual line of editor text as a list of TextMarker cells, one per
 * appended character. In each cell, Line serves as a text offset and Column as a pixel position.
 * AppendChar must be called in text order to build the list; it also tracks tab stops and how much
 * leading whitespace precedes the first other character. Lookups then map between cell index, text
 * offset and x position with binary searches. Indexes past the last cell return cells made up
 * beyond the end, so callers can address virtual space after the text.
 */
using System;
using System.Collections;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.SyntaxEditor;

internal class VisualLine
{
	internal VisualLine(int offset, byte tabWidth, byte indentWidth, byte cellWidth, bool allowsWrap)
	{
		this.lineOffset = offset;
		this.tabWidth = tabWidth;
		this.indentWidth = indentWidth;
		this.cellWidth = cellWidth;
		this.allowsWrap = allowsWrap;
		this.lineSegments = new ArrayList();
	}

	/// <summary>
	/// Stores the marker and returns its width, which is widened for a tab. Spaces and tabs seen
	/// before the first other character also advance the indent column. A tab is stretched to the
	/// next tab stop: with tabWidth 4 at segment position 6, the width becomes (4 - 6 % 4) = 2
	/// times the marker's single width, and the position moves to 8.
	/// </summary>
	internal short AppendChar(char c, TextMarker marker)
	{
		if (c != ' ')
		{
			if (c != '\t')
			{
				// The first non-whitespace character records how many cells of leading whitespace
				// came before it.
				if (this.wordWrapInitialIndentCount == int.MaxValue)
				{
					this.wordWrapInitialIndentCount = this.lineSegments.Count;
				}
				this.wordWrapCurrentSegmentPosition++;
			}
			else
			{
				if (this.wordWrapInitialIndentCount == int.MaxValue)
				{
					// This advances the indent column to the next multiple of tabWidth.
					this.wordWrapCurrentCharacterPosition += this.tabWidth - this.wordWrapCurrentCharacterPosition % this.tabWidth;
				}
				marker.Width = (short)((this.tabWidth - this.wordWrapCurrentSegmentPosition % this.tabWidth) * marker.Width);
				this.wordWrapCurrentSegmentPosition += this.tabWidth - this.wordWrapCurrentSegmentPosition % this.tabWidth;
			}
		}
		else
		{
			if (this.wordWrapInitialIndentCount == int.MaxValue)
			{
				this.wordWrapCurrentCharacterPosition++;
			}
			this.wordWrapCurrentSegmentPosition++;
		}
		this.lineSegments.Add(marker);
		return marker.Width;
	}

	internal int CellCount
	{
		get
		{
			return this.lineSegments.Count;
		}
	}

	internal int LastCellStart
	{
		get
		{
			int result;
			if (this.lineSegments.Count == 0)
			{
				result = 0;
			}
			else
			{
				result = this[this.lineSegments.Count - 1].Column;
			}
			return result;
		}
	}

	/// <summary>
	/// Returns the right edge (EndColumn) of the last cell, or 0 when the line is empty; cells past
	/// the end are laid out from this edge.
	/// </summary>
	internal int LastCellWidth
	{
		get
		{
			int result;
			if (this.lineSegments.Count == 0)
			{
				result = 0;
			}
			else
			{
				result = this[this.lineSegments.Count - 1].EndColumn;
			}
			return result;
		}
	}

	/// <summary>
	/// Returns the offset just past the last cell's text (Line + Repeat), or the line's start
	/// offset when the line is empty.
	/// </summary>
	internal int EndOffset
	{
		get
		{
			int result;
			if (this.lineSegments.Count == 0)
			{
				result = this.lineOffset;
			}
			else
			{
				TextMarker marker = this[this.lineSegments.Count - 1];
				result = marker.Line + marker.Repeat;
			}
			return result;
		}
	}

	internal int BreakIndex
	{
		get
		{
			// If no non-whitespace character has been seen, this freezes the indent at the current
			// cell count, so whitespace appended later no longer counts as indent.
			if (this.wordWrapInitialIndentCount == int.MaxValue)
			{
				this.wordWrapInitialIndentCount = this.lineSegments.Count;
			}
			return this.wordWrapInitialIndentCount;
		}
	}

	internal int TabColumn
	{
		get
		{
			return this.wordWrapCurrentCharacterPosition;
		}
	}

	/// <summary>
	/// Unlike the indexer, the first cell past the end here is cellWidth wide. For example, with 10
	/// cells, LastCellWidth 80 and cellWidth 8, index 12 starts at 80 + 8 + 8 = 96.
	/// </summary>
	internal TextMarker CellAt(int index)
	{
		if (index < this.lineSegments.Count)
		{
			return (TextMarker)this.lineSegments[index];
		}
		if (index == this.lineSegments.Count)
		{
			return new TextMarker(this.EndOffset, this.LastCellWidth, (short)this.cellWidth);
		}
		return new TextMarker(this.EndOffset, this.LastCellWidth + this.cellWidth + (index - this.lineSegments.Count - 1) * this.cellWidth, (short)this.cellWidth);
	}

	/// <summary>
	/// An end character of short.MaxValue means the end of the line and maps to int.MaxValue.
	/// </summary>
	internal Range ToOffsetRange(int line, Range range)
	{
		EditPositionRange positionRange = new EditPositionRange(line, range.Min, line, range.Max);
		int start = this[positionRange.StartPosition.Character].Column;
		int end;
		if (positionRange.EndPosition.Character == short.MaxValue)
		{
			end = int.MaxValue;
		}
		else
		{
			end = this[positionRange.EndPosition.Character].Column;
		}
		return new Range(start, end);
	}

	internal Range ToOffsetRangeFromText(TextRange textRange, bool includeEnd)
	{
		// The start becomes -1 when the range begins before this line. The end becomes
		// int.MaxValue when the range ends beyond EndOffset, or beyond EndOffset + 1 when
		// includeEnd is set.
		int start = (textRange.FirstOffset < this.lineOffset) ? -1 : this[this.IndexOfOffset(textRange.FirstOffset)].Column;
		int end = (textRange.LastOffset > this.EndOffset + (includeEnd ? 1 : 0)) ? int.MaxValue : this[this.IndexOfOffset(textRange.LastOffset)].Column;
		return new Range(start, end);
	}

	/// <summary>
	/// Returns 0 for an empty line or an offset of 0 or less. It returns the cell count when the
	/// offset reaches the made-up cell at that index, whose Line is EndOffset. Otherwise a binary
	/// search runs, and the last step moves back one when it lands on a cell that starts after the
	/// offset.
	/// </summary>
	internal int IndexOfOffset(int offset)
	{
		int low = 0;
		int high = this.lineSegments.Count;
		if (low == high)
		{
			return low;
		}
		if (offset <= 0)
		{
			return 0;
		}
		if (offset >= this[high].Line)
		{
			return high;
		}
		while (low < high)
		{
			int mid = (high + low) / 2;
			if (offset >= this[mid].Line)
			{
				if (offset <= this[mid].Line)
				{
					return mid;
				}
				low = mid + 1;
			}
			else
			{
				high = mid - 1;
			}
		}
		return (this[low].Line > offset) ? low - 1 : low;
	}

	/// <summary>
	/// Matching is against cell midpoints, so x in the right half of a character gives the index
	/// after it. Past the end, half of indentWidth is subtracted first: with LastCellWidth 80,
	/// indentWidth 8, cellWidth 8 and 10 cells, x 100 gives extra 16 and index 10 + 2 + 1 = 13,
	/// while x 82 gives 10.
	/// </summary>
	internal int IndexAtPoint(int x, bool allowPastEnd)
	{
		if (allowPastEnd && x > this.LastCellWidth)
		{
			int extra = x - this.LastCellWidth - this.indentWidth / 2;
			if (extra >= 0)
			{
				return this.lineSegments.Count + extra / this.cellWidth + 1;
			}
			return this.lineSegments.Count;
		}
		int low = 0;
		int high = this.lineSegments.Count;
		if (low == high)
		{
			return low;
		}
		if (x <= 0)
		{
			return 0;
		}
		if (x >= this[high].Column + this[high].Width / 2)
		{
			return high;
		}
		while (low < high)
		{
			int mid = (high + low) / 2;
			if (x >= this[mid].Column + this[mid].Width / 2)
			{
				if (x <= this[mid].Column + this[mid].Width / 2)
				{
					return mid;
				}
				low = mid + 1;
			}
			else
			{
				high = mid - 1;
			}
		}
		return (this[low].Column + this[low].Width / 2 < x) ? low + 1 : low;
	}

	/// <summary>
	/// This works like IndexAtPoint but compares against the cells' left edges. Past the end, x
	/// must be at least a full indentWidth beyond the last cell before the index goes past the cell
	/// count.
	/// </summary>
	internal int IndexAtPosition(int x, bool allowPastEnd)
	{
		if (allowPastEnd && x > this.LastCellWidth)
		{
			int extra = x - this.LastCellWidth;
			if (extra >= this.indentWidth)
			{
				return this.lineSegments.Count + extra / this.cellWidth + 1;
			}
			return this.lineSegments.Count;
		}
		int low = 0;
		int high = this.lineSegments.Count;
		if (low == high)
		{
			return low;
		}
		if (x <= 0)
		{
			return 0;
		}
		if (x >= this[high].Column)
		{
			return high;
		}
		while (low < high)
		{
			int mid = (high + low) / 2;
			if (x >= this[mid].Column)
			{
				if (x <= this[mid].Column)
				{
					return mid;
				}
				low = mid + 1;
			}
			else
			{
				high = mid - 1;
			}
		}
		return (this[low].Column > x) ? low - 1 : low;
	}

	internal bool IsPastEnd(int index)
	{
		return index >= this.CellCount;
	}

	internal int StartOffset
	{
		get
		{
			return this.lineOffset;
		}
	}

	/// <summary>
	/// Counts whole tab stops in the leading whitespace, e.g. an indent column of 9 with tabWidth 4
	/// gives 2.
	/// </summary>
	internal int TabCount
	{
		get
		{
			return this.wordWrapCurrentCharacterPosition / this.tabWidth;
		}
	}

	/// <summary>
	/// Index equal to the cell count returns a made-up cell at LastCellWidth that is indentWidth
	/// wide. Higher indexes return cellWidth-wide cells that follow it.
	/// </summary>
	internal TextMarker this[int index]
	{
		get
		{
			if (index < this.lineSegments.Count)
			{
				return (TextMarker)this.lineSegments[index];
			}
			if (index == this.lineSegments.Count)
			{
				return new TextMarker(this.EndOffset, this.LastCellWidth, (short)this.indentWidth);
			}
			return new TextMarker(this.EndOffset, this.LastCellWidth + this.indentWidth + (index - this.lineSegments.Count - 1) * this.cellWidth, (short)this.cellWidth);
		}
	}

	internal byte CellWidth
	{
		get
		{
			return this.cellWidth;
		}
	}

	internal bool AllowsWrap
	{
		get
		{
			return this.allowsWrap;
		}
	}

	private int lineOffset;

	private byte cellWidth;

	private byte indentWidth;

	private byte tabWidth;

	private bool allowsWrap;

	/// <summary>
	/// int.MaxValue means no non-whitespace character has been appended yet.
	/// </summary>
	private int wordWrapInitialIndentCount = int.MaxValue;

	/// <summary>
	/// Counts columns for every character, with tabs expanded; it sets tab widths.
	/// </summary>
	private int wordWrapCurrentSegmentPosition;

	/// <summary>
	/// Counts columns of leading whitespace only, with tabs expanded.
	/// </summary>
	private int wordWrapCurrentCharacterPosition;

	private ArrayList lineSegments;
}
