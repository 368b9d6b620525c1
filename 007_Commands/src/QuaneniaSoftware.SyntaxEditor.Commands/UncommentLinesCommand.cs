using System;
using System.Text;
using System.Xml;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Uncomments a line.
	/// </summary>
	public class UncommentLinesCommand : EditCommand {
		private string commentText;


		/// <summary>
		/// Initializes a new instance of the UncommentLinesCommand class.
		/// </summary>
		public UncommentLinesCommand() {
		}


		/// <summary>
		/// Initializes a new instance of the UncommentLinesCommand class.
		/// </summary>
		/// <param name="commentText">The implicit comment text to use.</param>
		public UncommentLinesCommand(string commentText) {
			this.commentText = commentText;
		}


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {

			// Bring the focus to the view
			context.View.Focus();

			// Use the language's line comment delimiter if no comment text is specified
			string delimiter = commentText;
			if ((delimiter == null) || (delimiter.Length == 0)) {
				delimiter = context.Document.Language.LineCommentDelimiter;
				if ((delimiter == null) || (delimiter.Length == 0))
					return;
			}

			// Bail if the selection starts on a virtual line
			if (context.View.DisplayLines.IsVirtualLine(context.Selection.FirstEditPosition.Line))
				return;

			int firstLine = context.Selection.FirstDocumentPosition.Line;
			int lastLine = firstLine;
			bool lastLineExcluded = false;
			if (!context.Document.Lines[lastLine].Contains(context.Selection.LastOffset)) {
				if (context.View.DisplayLines.IsVirtualLine(context.Selection.LastEditPosition.Line))
					lastLine = context.Document.Lines.Count - 1;
				else
					lastLine = context.Selection.LastDocumentPosition.Line;

				// Exclude a last line where the selection ends at its start
				if ((lastLine > firstLine) && (context.Selection.LastEditPosition.Character == 0) && (context.Selection.LastOffset != context.Document.Length)) {
					lastLine--;
					lastLineExcluded = true;
				}
			}

			string multiLineText = context.Document.GetSubstring(context.Document.Lines[firstLine].StartOffset, context.Document.Lines[lastLine].EndOffset - context.Document.Lines[firstLine].StartOffset);
			StringBuilder stringBuilder = new StringBuilder();
			bool isLineStarted = false;
			for (int i = 0; i < multiLineText.Length; i++) {
				// Remove a comment delimiter that precedes any other text on a line
				if ((!isLineStarted) && (i + delimiter.Length <= multiLineText.Length) && (multiLineText.Substring(i, delimiter.Length) == delimiter)) {
					isLineStarted = true;
					i += delimiter.Length - 1;
					continue;
				}

				char ch = multiLineText[i];
				switch(ch) {
					case '\n':
						isLineStarted = false;
						break;
					case ' ':
					case '\t':
						break;
					default:
						isLineStarted = true;
						break;
				}
				stringBuilder.Append(ch);
			}

			// Quit if nothing was uncommented
			if (multiLineText.Length == stringBuilder.Length)
				return;

			try {
				context.Selection.SuspendEvents();
				context.Selection.SelectRange(new TextRange(context.Document.Lines[firstLine].StartOffset, context.Document.Lines[lastLine].EndOffset));
				context.View.ReplaceSelectedText(DocumentModificationType.UncommentLines, stringBuilder.ToString(), DocumentModificationOptions.CheckReadOnly | DocumentModificationOptions.NoVirtualCharacterFill);
				context.Selection.SelectRange(new TextRange(context.Document.Lines[firstLine].StartOffset, context.Selection.LastOffset + (lastLineExcluded ? 1 : 0)));
			}
			finally {
				context.Selection.ResumeEvents();
			}
		}


		/// <summary>
		/// Reads the command from XML input.
		/// </summary>
		/// <param name="reader">An <see cref="XmlTextReader"/> positioned at the command start element.</param>
		public override void ReadFromXml(XmlReader reader) {
			this.commentText = reader.GetAttribute("commentText");
		}


		/// <summary>
		/// Writes the command to XML output.
		/// </summary>
		/// <param name="writer">An <see cref="XmlTextWriter"/> to write output to.</param>
		public override void WriteToXml(XmlWriter writer) {
			if (this.commentText != null)
				writer.WriteAttributeString("commentText", commentText);
		}

	}

}
