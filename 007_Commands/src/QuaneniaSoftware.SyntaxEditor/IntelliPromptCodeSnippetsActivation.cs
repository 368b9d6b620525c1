namespace QuaneniaSoftware.SyntaxEditor
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Text;

	public partial class IntelliPromptCodeSnippets {

		// The styles of the field indicators
		private static HighlightingStyle _activeFieldStyle = new HighlightingStyle("CodeSnippetActiveField", null, Color.Empty, Color.FromArgb(255, 255, 196));
		private static HighlightingStyle _editableFieldStyle = new HighlightingStyle("CodeSnippetEditableField", null, Color.Empty, Color.FromArgb(224, 240, 255));

		/// <summary>
		/// Activates the specified code snippet over a range of text: the range is replaced by the code of the snippet,
		/// whose literal fields get their default text and become fields that Tab and Shift+Tab move between; the
		/// <c>$selected$</c> marker takes the replaced text and <c>$end$</c> marks where the caret goes at the end.
		/// A code snippet of which only the header was loaded is first loaded whole from its file.
		/// </summary>
		/// <param name="codeSnippet">The <see cref="CodeSnippet"/> to activate.</param>
		/// <param name="offset">The offset of the text to replace.</param>
		/// <param name="length">The length of the text to replace.</param>
		public void Activate(CodeSnippet codeSnippet, int offset, int length) {
			if (_activeCodeSnippet != null) CancelInternal(false);
			if ((codeSnippet.IsHeaderOnly) && (codeSnippet.SourceFile != null)) {
				foreach (CodeSnippet fullCodeSnippet in CodeSnippet.LoadFromXml(codeSnippet.SourceFile, false)) {
					if (fullCodeSnippet.Title == codeSnippet.Title) {
						codeSnippet = fullCodeSnippet;
						break;
					}
				}
			}
			CodeSnippetEventArgs e = new CodeSnippetEventArgs(codeSnippet);
			_intelliPrompt.SyntaxEditor.OnCodeSnippetActivating(e);
			if (e.Cancel) return;

			Document document = _intelliPrompt.SyntaxEditor.Document;
			string selectedText = document.GetSubstring(offset, length);
			string code = (codeSnippet.CodeText == null ? String.Empty : codeSnippet.CodeText);
			StringBuilder text = new StringBuilder();
			ArrayList fields = new ArrayList();
			int endPosition = -1;
			int index = 0;
			while (index < code.Length) {
				int start = code.IndexOf('$', index);
				int end = (start == -1 ? -1 : code.IndexOf('$', start + 1));
				if (end == -1) {
					text.Append(code.Substring(index));
					break;
				}
				text.Append(code.Substring(index, start - index));
				string id = code.Substring(start + 1, end - start - 1);
				if (id.Length == 0)
					text.Append('$');
				else if (id == "end")
					endPosition = text.Length;
				else if (id == "selected")
					text.Append(selectedText);
				else {
					CodeSnippetDeclaration declaration = codeSnippet.Declarations[id];
					if (declaration == null)
						text.Append(code.Substring(start, end - start + 1));
					else {
						fields.Add(new object[] { declaration, text.Length });
						text.Append(declaration.Default);
					}
				}
				index = end + 1;
			}

			document.UndoRedo.StartGroup(DocumentModificationType.AutoComplete);
			try {
				if (!document.ReplaceText(DocumentModificationType.AutoComplete, offset, length, text.ToString(), DocumentModificationOptions.CheckReadOnly)) return;
			}
			finally {
				document.UndoRedo.EndGroup();
			}

			// Create the field indicators
			SpanIndicatorLayer layer = document.SpanIndicatorLayers[SyntaxEditor.LayerName.CodeSnippet];
			if (layer == null) {
				layer = new SpanIndicatorLayer(SyntaxEditor.LayerName.CodeSnippet, 500);
				document.SpanIndicatorLayers.Add(layer);
			}
			_codeSnippetFieldList = new Hashtable();
			string firstEditableID = null;
			foreach (object[] field in fields) {
				CodeSnippetDeclaration declaration = (CodeSnippetDeclaration)field[0];
				int fieldOffset = offset + (int)field[1];
				ArrayList al = (ArrayList)_codeSnippetFieldList[declaration.ID];
				CodeSnippetIndicator indicator = new CodeSnippetIndicator(declaration.ID, _activeFieldStyle, _editableFieldStyle);
				indicator.IsEditable = declaration.Editable;
				indicator.IsDependent = (al != null);
				layer.Add(indicator, fieldOffset, declaration.Default.Length);
				if (al == null) {
					al = new ArrayList();
					_codeSnippetFieldList[declaration.ID] = al;
				}
				al.Add(indicator);
				if ((firstEditableID == null) && (declaration.Editable)) firstEditableID = declaration.ID;
			}

			_activeCodeSnippet = codeSnippet;
			_selectionRange = new TextRange(offset, offset + text.Length);
			_caretRange = (endPosition == -1 ? TextRange.Deleted : new TextRange(offset + endPosition));
			_intelliPrompt.SyntaxEditor.TrackFormActivation(this);
			document.IndicatorRemoved += new IndicatorEventHandler(OnIndicatorRemoved);

			if (firstEditableID != null) {
				ActivateCodeSnippetField(firstEditableID);
				_intelliPrompt.SyntaxEditor.SelectedView.Selection.SelectRange(_currentCodeSnippetField.TextRange);
			}
			else {
				ActivateCaretRange();
				CancelInternal(false);
			}
		}

	}
}
