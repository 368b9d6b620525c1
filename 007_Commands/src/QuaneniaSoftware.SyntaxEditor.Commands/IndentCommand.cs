using System;
using System.Text;
using System.Xml;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Represents a class that indents the current line.
    /// </summary>
    public class IndentCommand : EditCommand
    {
		private bool isFromKeyTyping;
        
        /// <summary>
        /// Initializes a new instance of the <c>IndentCommand</c> class.
        /// </summary>
        public IndentCommand() : base() { }

        /// <summary>
        /// Initializes a new instance of the <c>IndentCommand</c> class.
        /// </summary>
        /// <param name="isFromKeyTyping">A value indicating whether the command was executed from a key typing environment.</param>
        public IndentCommand(bool isFromKeyTyping) { this.isFromKeyTyping = isFromKeyTyping; }
        
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
            context.View.Focus();

			// Block mode over multiple lines?
			if ((context.Selection.Mode == SelectionModes.Block) && (context.Selection.EditPositionRange.Lines > 1)) {
				// Get the column ranges
				Range[] columnRanges = context.Selection.BuildLineRanges(null, true, true, 1);
				if (columnRanges == null) return;

				// Check whether the selection ends at the start of a line
				bool endsAtLineStart = (context.Selection.EditPositionRange.LastPosition.Character == 0);
				int firstLine = context.Selection.FirstEditPosition.Line;
				
				// Gather the indent text for each line
				string[] indentText = new string[columnRanges.Length];
				for (int i = 0; i < columnRanges.Length; i++) {
					VisualLine visualLine = context.View.DisplayLines.GetRenderInfo(firstLine + i);
					if (columnRanges[i].Max == short.MaxValue)
						columnRanges[i].Max = visualLine.CellCount;

					// Skip lines that end before the block and wrapped continuation lines
					if ((columnRanges[i].Min < visualLine.CellCount) && (visualLine.StartOffset == context.Document.Lines[context.View.DisplayLines.GetDocumentLineIndex(firstLine + i)].StartOffset))
						indentText[i] = context.View.GetSpacesToTabStop(visualLine.CellAt(columnRanges[i].Min).Line);
				}
				
				// Insert the indent text on each line
				try {
					context.Selection.SuspendEvents();
					
					context.Document.IncrementParsingSuspension();
					context.Document.UndoRedo.StartGroup(DocumentModificationType.Indent);

					// Work from last line to first line
					for (int i = columnRanges.Length - (endsAtLineStart ? 2 : 1); i >= 0; i--) {
						if (indentText[i] == null) continue;
						
						// Indent each of the lines
						context.Selection.SelectRange(new EditPosition(firstLine + i, columnRanges[i].Min), new EditPosition(firstLine + i, columnRanges[i].Max));
						context.Document.ReplaceTextWithSource(DocumentModificationType.Indent, context.Selection.TextRange.StartOffset, 0, indentText[i], DocumentModificationOptions.CheckReadOnly, new System.WeakReference(context.View));
					}
					
					// Setup selection
					int lastIndex = columnRanges.Length - 1;
					context.Selection.SelectRange(new EditPositionRange(firstLine, columnRanges[0].Min + (indentText[0] != null ? indentText[0].Length : 0), firstLine + lastIndex, (endsAtLineStart ? 0 : columnRanges[lastIndex].Max + (indentText[lastIndex] != null ? indentText[lastIndex].Length : 0))), SelectionModes.Block);
				}
				finally {
					context.Document.UndoRedo.EndGroup();
					context.Document.ProcessPendingParse();
					
					context.Selection.ResumeEvents();
				}

				return;
			}

			// Check read only status
			if (context.Document.IsTextRangeReadOnly(context.Selection.TextRange)) return;

			// If executing from key typing on a single line, insert the indent text
			if ((this.isFromKeyTyping) && (context.Selection.EditPositionRange.Lines == 1)) {
				string insertText = context.View.GetSpacesToTabStop(context.Selection.FirstOffset);
				context.View.ReplaceSelectedText(DocumentModificationType.Typing, insertText, DocumentModificationOptions.CheckReadOnly);
				return;
			}

			int startOffset = context.Selection.StartOffset;
			int endOffset = context.Selection.EndOffset;
            int firstOffset = context.Selection.FirstOffset;
            int lastOffset = context.Selection.LastOffset;
			int firstLineIndex = context.View.DisplayLines.IndexOf(firstOffset);
			int lastLineIndex = context.View.DisplayLines.IndexOf(lastOffset);

			// If executing from key typing within a single display line, insert the indent text
			if ((this.isFromKeyTyping) && (firstLineIndex == lastLineIndex)) {
				string indentText = context.View.GetSpacesToTabStop(firstOffset);
				context.View.ReplaceSelectedText(DocumentModificationType.Typing, indentText, DocumentModificationOptions.CheckReadOnly);
				return;
			}
			
			// Indent each of the selected lines
			try {
				string tabText = context.View.GetSpacesToTabStop(-1);
				context.Selection.SuspendEvents();

				int firstDocumentLine = context.Document.Lines.IndexOf(firstOffset);
				int lastDocumentLine = context.Document.Lines.IndexOf(lastOffset);
				int rangeStartOffset = context.Document.Lines[firstDocumentLine].StartOffset;
				bool startsAtLineStart = (rangeStartOffset == firstOffset);
				bool includesLastLine = (startOffset == endOffset) || (context.Document.Lines[lastDocumentLine].StartOffset != lastOffset);
				int rangeEndOffset = (includesLastLine ? context.Selection.LastOffset : context.Document.Lines[lastDocumentLine].StartOffset);

				StringBuilder text = new StringBuilder();
				int lengthChange = 0;
				string[] lines = context.Document.GetSubstring(rangeStartOffset, rangeEndOffset - rangeStartOffset).Split(new char[] { '\n' });
				int tabSize = context.Document.TabSize;
				for (int i = 0; i < lines.Length - (includesLastLine ? 0 : 1); i++) {
					// Measure the leading whitespace
					string line = lines[i];
					int column = 0;
					int whitespaceLength = 0;
					for (; whitespaceLength < line.Length; whitespaceLength++) {
						if (line[whitespaceLength] == '\t')
							column += tabSize - column % tabSize;
						else if (line[whitespaceLength] == ' ')
							column++;
						else
							break;
					}

					// Move to the next tab stop
					if (column % tabSize == 0)
						column += tabSize;
					else {
						while (column % tabSize != 0)
							column++;
					}

					// Rebuild the leading whitespace
					for (int j = 0; j < column; j += tabSize) {
						text.Append(tabText);
						lengthChange += tabText.Length;
					}
					lengthChange -= whitespaceLength;
					if (whitespaceLength < line.Length)
						text.Append(line.Substring(whitespaceLength));
					if (i < lines.Length - 1)
						text.Append('\n');
				}

				context.Selection.SelectRange(new TextRange(rangeStartOffset, rangeEndOffset));
				context.View.ReplaceSelectedText(DocumentModificationType.Indent, text.ToString(), DocumentModificationOptions.CheckReadOnly);
				if (startOffset <= endOffset)
					context.Selection.SelectRange(new TextRange(startOffset + (startsAtLineStart ? 0 : 1), endOffset + lengthChange));
				else
					context.Selection.SelectRange(new TextRange(startOffset + lengthChange, endOffset + (startsAtLineStart ? 0 : 1)));
			}
			finally {
				context.Selection.ResumeEvents();
			}
        }
        
        /// <summary>
        /// Reads the serialized XML element into its associated object instance.
        /// </summary>
        /// <param name="reader">The <c>XmlReader</c> that is being deserialized.</param>
        public override void ReadFromXml(XmlReader reader) {
			this.isFromKeyTyping = System.Convert.ToBoolean(reader.GetAttribute("IsFromKeyTyping"));
        }
        
        /// <summary>
        /// Writes the object instance XML element out to its associated serialized XML element.
        /// </summary>
        /// <param name="writer">The <c>XmlWriter</c> that is being serialized.</param>
        public override void WriteToXml(XmlWriter writer) {
			writer.WriteAttributeString("IsFromKeyTyping", this.isFromKeyTyping.ToString());
        }
    }
}
