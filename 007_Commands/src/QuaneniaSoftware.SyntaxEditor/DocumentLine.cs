using System;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Encapsulates a document line.
	/// </summary>
	public class DocumentLine : ITextRange
	{
		#region Constants

		/// <summary>
		/// Slot numbers passed to the line collection's color and indicator-value accessors. Each
		/// property below reads and writes only its own slot, so two properties given the same
		/// number would overwrite each other's values.
		/// </summary>
		internal const int TagIndex = 0;
		internal const int BackColorIndex = 1;
		internal const int ForeColorIndex = 2;
		internal const int BorderTopColorIndex = 3;
		internal const int BorderBottomColorIndex = 4;
		internal const int SelectionMarginColorIndex = 5;
		internal const int CustomLineNumberIndex = 6;
		internal const int ReservedIndex = 7;

		#endregion

		// Declare member variables
		private DocumentLineCollection moLines;
		private int mintIndex;
		private DocumentLineLineIndicatorCollection moLineIndicators;
		private DocumentLineSpanIndicatorCollection moSpanIndicators;
		private int mintStartOffset;
		private int mintVersion;

		/// <summary>
		/// Initializes a new instance of the DocumentLine class.
		/// </summary>
		internal DocumentLine(DocumentLineCollection lines, int index, int startOffset)
		{
			unchecked
			{
				// Set the member variables
				moLines = lines;
				mintIndex = index;
				mintStartOffset = startOffset;
				// Snapshot of the collection version. VerifyVersion compares against it, so a
				// DocumentLine held across a change to the line collection throws instead of
				// reporting an outdated index or start offset.
				mintVersion = lines.version;
			}
		}

		TextRange ITextRange.TextRange
		{
			get
			{
				return TextRange;
			}
			set
			{
				// A line's range comes from the document text, so it cannot be reassigned through
				// ITextRange.
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Gets the document.
		/// </summary>
		internal Document Document
		{
			get
			{
				return moLines.Document;
			}
		}

		/// <summary>
		/// No version check and no range check. A line starting at 120 maps absolute offset 125 to
		/// 5, and an offset outside the line gives a negative result or one past Length.
		/// </summary>
		internal int ToLineRelativeOffset(int absoluteOffset)
		{
			return absoluteOffset - mintStartOffset;
		}

		private void VerifyVersion()
		{
			if (mintVersion != moLines.version) throw new InvalidOperationException("DocumentLine.VerifyVersion");
		}

		/// <summary>
		/// Gets and sets the color of the back of the line.
		/// </summary>
		/// <returns>A <see cref="Color"/> representing the back color.</returns>
		public Color BackColor
		{
			get
			{
				unchecked
				{
					return moLines.GetLineColor(this.Index, DocumentLine.BackColorIndex);
				}
			}
			set
			{
				unchecked
				{
					moLines.SetLineColor(this.Index, DocumentLine.BackColorIndex, value);
					// The UI command makes views repaint. CustomLineNumber and Tag setters raise
					// no such notification.
					this.Document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Content));
				}
			}
		}

		/// <summary>
		/// Gets or sets the border color of the bottom of the line.
		/// </summary>
		public Color BorderBottomColor
		{
			get
			{
				return moLines.GetLineColor(this.Index, DocumentLine.BorderBottomColorIndex);
			}
			set
			{
				moLines.SetLineColor(this.Index, DocumentLine.BorderBottomColorIndex, value);
				this.Document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Content));
			}
		}

		/// <summary>
		/// Gets or sets both the top and bottom border colors of the line.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				Color topColor = this.BorderTopColor;
				Color bottomColor = this.BorderBottomColor;
				// Color.Empty here means either that no border is set or that top and bottom
				// differ; callers cannot tell these apart.
				if (topColor != bottomColor) return Color.Empty;
				return topColor;
			}
			set
			{
				// Both slots are written before a single notification is raised, so views never
				// repaint with only one border changed.
				moLines.SetLineColor(this.Index, BorderTopColorIndex, value);
				moLines.SetLineColor(this.Index, BorderBottomColorIndex, value);
				this.Document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Content));
			}
		}

		/// <summary>
		/// Gets or sets the border color of the top of the line.
		/// </summary>
		public Color BorderTopColor
		{
			get
			{
				return moLines.GetLineColor(this.Index, DocumentLine.BorderTopColorIndex);
			}
			set
			{
				moLines.SetLineColor(this.Index, BorderTopColorIndex, value);
				this.Document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Content));
			}
		}

		/// <summary>
		/// Returns whether the line contains the specified offset.
		/// </summary>
		/// <param name="offset">An offset.</param>
		/// <returns>true if the line contains the given offset; otherwise, false.</returns>
		public bool Contains(int offset)
		{
			// Half-open range. EndOffset itself is not contained (IsLineEnd covers it), and an
			// empty line contains no offset at all.
			return (offset >= mintStartOffset) && (offset < this.EndOffset);
		}

		/// <summary>
		/// Gets and sets the custom line number of the line.
		/// </summary>
		public string CustomLineNumber
		{
			get
			{
				return moLines.GetLineIndicatorValue(this.Index, CustomLineNumberIndex) as string;
			}
			set
			{
				moLines.SetLineIndicatorValue(this.Index, CustomLineNumberIndex, value);
			}
		}

		/// <summary>
		/// Gets the index of the end of the line after the last character.
		/// </summary>
		public int EndOffset
		{
			get
			{
				unchecked
				{
					this.VerifyVersion();
					// The terminator is excluded. A line starting at 10 with Length 5 ends at 15.
					return mintStartOffset + this.Length;
				}
			}
		}

		public Indicator[] GetAllIndicators()
		{
			// Span indicators are copied first and line indicators after them, then everything is
			// sorted by display priority. Array.Sort is not stable, so indicators with equal
			// priority have no guaranteed order.
			Indicator[] all = new Indicator[this.SpanIndicators.Count + this.LineIndicators.Count];

			if (this.SpanIndicators.Count > 0) this.SpanIndicators.CopyTo(all, 0);
			if (this.LineIndicators.Count > 0) this.LineIndicators.CopyTo(all, this.SpanIndicators.Count);

			Array.Sort(all, new Indicator.DisplayPriorityComparer());

			return all;
		}

		public Indicator[] GetAllVisibleIndicators()
		{
			if (this.SpanIndicators.Count + this.LineIndicators.Count == 0) {
				return new Indicator[0];
			}

			System.Collections.ArrayList result = new System.Collections.ArrayList();

			// Span indicators with no layer or a hidden layer are left out. Line indicators are
			// always included, whatever their visibility.
			foreach (SpanIndicator spanIndicator in this.SpanIndicators) {
				if (spanIndicator.Layer != null) {
					// Check to see if the layer is visible
					if (spanIndicator.Layer.Visible) {
						result.Add(spanIndicator);
					}
				}
			}

			if (this.LineIndicators.Count > 0) {
				result.AddRange(this.LineIndicators);
			}

			result.Sort(new Indicator.DisplayPriorityComparer());
			return (Indicator[])result.ToArray(typeof(Indicator));
		}

		/// <summary>
		/// Gets the amount of indent prefixed to the line without modifying the text.
		/// </summary>
		public int IndentAmount
		{
			get
			{
				return IndentationHelper.GetVisualIndentWidth(this.Document, new TextRange(mintStartOffset, this.EndOffset));
			}
		}

		/// <summary>
		/// Gets the index of the line.
		/// </summary>
		public int Index
		{
			get
			{
				unchecked
				{
					this.VerifyVersion();
					return mintIndex;
				}
			}
		}

		/// <summary>
		/// Returns whether the specified offset resides at the end of the line.
		/// </summary>
		/// <param name="offset">An offset.</param>
		/// <returns>true if the offset lies at the end of the line; otherwise, false.</returns>
		public bool IsLineEnd(int offset)
		{
			// Get the offset after the last character of the line
			int iEndOffset = this.EndOffset;

			// Return whether Offset is after the last character of the line
			return iEndOffset == offset;
		}

		/// <summary>
		/// Returns whether the specified offset resides at the start of the line.
		/// </summary>
		/// <param name="offset">An offset.</param>
		/// <returns>true if the offset lies at the start of the line; otherwise, false.</returns>
		public bool IsLineStart(int offset)
		{
			// Return whether Offset is at the start of the line
			return this.StartOffset == offset;
		}

		/// <summary>
		/// The number of characters in the line (excluding the line terminator).
		/// </summary>
		public int Length
		{
			get
			{
				unchecked
				{
					return moLines.GetLineLength(this.Index);
				}
			}
		}

		/// <summary>
		/// Gets the lazy line indicator list.
		/// </summary>
		public DocumentLineLineIndicatorCollection LineIndicators
		{
			get
			{
				// Created on first access, so lines without indicators never allocate a
				// collection.
				if (moLineIndicators == null) moLineIndicators = new DocumentLineLineIndicatorCollection(this);
				return moLineIndicators;
			}
		}

		/// <summary>
		/// Gets or sets the selection margin mark color of the line.
		/// </summary>
		public Color SelectionMarginMarkColor
		{
			get
			{
				unchecked
				{
					return moLines.GetLineColor(this.Index, DocumentLine.SelectionMarginColorIndex);
				}
			}
			set
			{
				unchecked
				{
					moLines.SetLineColor(this.Index, DocumentLine.SelectionMarginColorIndex, value);
					this.Document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Content));
				}
			}
		}

		/// <summary>
		/// Gets the lazy span indicator list.
		/// </summary>
		public DocumentLineSpanIndicatorCollection SpanIndicators
		{
			get
			{
				if (moSpanIndicators == null) moSpanIndicators = new DocumentLineSpanIndicatorCollection(this);
				return moSpanIndicators;
			}
		}

		/// <summary>
		/// Gets the offset at which the line starts.
		/// </summary>
		public int StartOffset
		{
			get
			{
				unchecked
				{
					this.VerifyVersion();
					return this.mintStartOffset;
				}
			}
		}

		/// <summary>
		/// Gets or sets the indent TabStopLevel of the line without modifying the text.
		/// </summary>
		public int TabStopLevel
		{
			get
			{
				return IndentationHelper.GetIndentLevel(this.Document, new TextRange(mintStartOffset, this.EndOffset));
			}
			set
			{
				// The existing leading whitespace is replaced with value tabs, or with TabSize *
				// value spaces when tabs are converted. For example, TabSize 4 and value 2 give 8
				// spaces. A negative value makes the string constructor throw.
				int indentEndOffset = IndentationHelper.GetIndentEndOffset(this.Document, mintStartOffset);

				string indentText;
				if (!this.Document.AutoConvertTabsToSpaces) indentText = new string('\t', value);
				else indentText = new string(' ', (this.Document.TabSize * value));

				this.Document.ReplaceText(DocumentModificationType.AutoIndent, mintStartOffset, indentEndOffset - mintStartOffset, indentText, DocumentModificationOptions.RetainSelection);
			}
		}

		/// <summary>
		/// Gets and sets a tag.
		/// </summary>
		public object Tag
		{
			get
			{
				return moLines.GetLineIndicatorValue(this.Index, DocumentLine.TagIndex);
			}
			set
			{
				moLines.SetLineIndicatorValue(this.Index, DocumentLine.TagIndex, value);
			}
		}

		/// <summary>
		/// Gets and sets the text belonging to the given line (excluding the line termination sequence).
		/// </summary>
		public string Text
		{
			get
			{
				return this.Document.GetSubstring(mintStartOffset, this.Length, LineTerminator.Newline);
			}
			set
			{
				// Only the text up to Length is replaced, so the line terminator is kept. The
				// change is recorded as Typing.
				this.Document.ReplaceText(DocumentModificationType.Typing, mintStartOffset, this.Length, value);
			}
		}

		/// <summary>
		/// Gets the <see cref="TextRange"/>.
		/// </summary>
		public TextRange TextRange
		{
			get
			{
				return new TextRange(mintStartOffset, this.EndOffset);
			}
		}

		/// <summary>
		/// Trims trailing whitespace from the line.  Note that the trim will not take place if the text range is read-only.
		/// </summary>
		public void TrimTrailingWhitespace()
		{
			string lineText = this.Text;
			int lineLength = lineText.Length;

			// lineText is shortened in place. The removed range runs from the trimmed length to
			// the original length. For example, "ab  " at start 100 gives the range 102..104.
			bool trimTrailing = IndentationHelper.TrimTrailingSpaces(ref lineText);
			if (trimTrailing) {
				TextRange range = new TextRange(this.StartOffset + lineText.Length, this.StartOffset + lineLength);
				// If the range is read-only, nothing is deleted and no exception is raised.
				if (this.Document.IsTextRangeReadOnly(range)) return;

				this.Document.DeleteText(DocumentModificationType.TrimTrailingWhitespace, range.StartOffset, range.Length, DocumentModificationOptions.RetainSelection);
			}
		}
	}
}
