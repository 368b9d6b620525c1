namespace QuaneniaSoftware.SyntaxEditor
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using QuaneniaSoftware.ComponentModel;

	/// <summary>
	/// Manages the insertion of code snippets in a <see cref="SyntaxEditor"/>.
	/// </summary>
	[ TypeConverter(typeof(ExpandableNullableObjectConverter)) ]
	public partial class IntelliPromptCodeSnippets : DisposableObject, ISyntaxEditorListener {

		// Language constants
		public const string LanguageCSharp = "CSharp";
		public const string LanguageJSharp = "JSharp";
		public const string LanguageVB     = "VB";
		public const string LanguageXML    = "XML";

		private bool					_autoIndentSnippetCode			=  true;
		private bool					_isCaretInCurrentField			=  false;
		private CodeSnippet				_activeCodeSnippet				=  null;
		private TextRange				_caretRange						=  TextRange.Deleted;
		private bool					_codeSnippetsEscapeMarkupText	=  true;
		private CodeSnippetIndicator	_currentCodeSnippetField		=  null;
		private string					_currentFieldText				=  null;
		private ImageList				_imageList;
		private bool					_imageListAssigned				=  false;
		private SnippetPopup			_insertSnippetPopupControl		=  null;
		private char					_insertSnippetPopupSeparator	=  '>';
		private IntelliPrompt			_intelliPrompt					=  null;
		private bool					_isModifyingDependentFields		=  false;

		// List of all declared code snippet fields (key = declaration ID, value = ArrayList of all code snippets bound to the declaration)
		private Hashtable				_codeSnippetFieldList			=  null;
		private TextRange				_selectionRange					=  TextRange.Deleted;

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptCodeSnippets"/> class.
		/// </summary>
		/// <param name="intelliPrompt">The <see cref="IntelliPrompt"/> that owns the instance.</param>
		internal IntelliPromptCodeSnippets(IntelliPrompt intelliPrompt) : base() {
			_intelliPrompt = intelliPrompt;
		}
		/// <summary>
		/// Delegate for intellisense mouse hover processing.
		/// </summary>
		/// <param name="e">An <see cref="EditorViewMouseEventArgs"/> that contains the minimum information of a mouse event.</param>
		/// <returns>
		/// <see langword="true"/> if this <see cref="ISyntaxEditorListener"/> has handled event; otherwise, <see langword="false"/>.
		/// </returns>
		bool ISyntaxEditorListener.OnViewMouseHover(EditorViewMouseEventArgs e) {
			// Check for tooltip
			if (this.IsActive) {
				int iCaretOffset = _intelliPrompt.SyntaxEditor.SelectedView.LocationToOffset(new Point(e.X, e.Y), LocationToPositionAlgorithm.Absolute);
				if (iCaretOffset != -1) {
					CodeSnippetIndicator codeSnippetField = GetCodeSnippetIndicatorOrDependentField(iCaretOffset);
					if (codeSnippetField != null) {
						CodeSnippetDeclaration codeSnippetDeclaration = _activeCodeSnippet.Declarations[codeSnippetField.DeclarationID];
						if ((codeSnippetDeclaration != null) && (codeSnippetDeclaration.ToolTip != null)) {
							if (codeSnippetDeclaration.ToolTip.Trim().Length > 0) {
								e.ToolTipText = IntelliPrompt.EscapeMarkupText(codeSnippetDeclaration.ToolTip);
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Delegate for intellisense key typing processing.
		/// </summary>
		/// <param name="e">A <see cref="KeyTypingEventArgs"/> that contains the event data.</param>
		void ISyntaxEditorListener.OnContextKeyTyping(KeyTypingEventArgs e) {
			Keys keyData = e.KeyData;
			switch (keyData) {
				case (Keys.Tab | Keys.Shift):
					if (_selectionRange.IntersectsWith(_intelliPrompt.SyntaxEditor.Caret.Offset)) {
						CodeSnippetIndicator codeSnippetField = GetCodeSnippetIndicatorOrDependentField(_intelliPrompt.SyntaxEditor.Caret.Offset);
						if (codeSnippetField == null) return;
						if (codeSnippetField.IsDependent) return;
						if (!codeSnippetField.IsEditable) return;
						GotoPreviousField();
						e.Cancel = true;
						return;
					}
					else {
						CancelInternal(false);
						return;
					}
				case Keys.Tab:
					if (_selectionRange.IntersectsWith(_intelliPrompt.SyntaxEditor.Caret.Offset)) {
						CodeSnippetIndicator codeSnippetField = GetCodeSnippetIndicatorOrDependentField(_intelliPrompt.SyntaxEditor.Caret.Offset);
						if (codeSnippetField == null) return;
						if (codeSnippetField.IsDependent) return;
						if (!codeSnippetField.IsEditable) return;
						GotoNextField();
						e.Cancel = true;
						return;
					}
					else {
						CancelInternal(false);
						return;
					}
				case Keys.Escape:
					Cancel();
					e.Cancel = true;
					break;
				case Keys.Return:
					if (_selectionRange.IntersectsWith(_intelliPrompt.SyntaxEditor.Caret.Offset)) {
						CodeSnippetIndicator codeSnippetField = GetCodeSnippetIndicatorOrDependentField(_intelliPrompt.SyntaxEditor.Caret.Offset);
						if (codeSnippetField == null) return;
						if (codeSnippetField.IsDependent) return;
						if (!codeSnippetField.IsEditable) return;
						ModifyDependentFields();
						ActivateCaretRange();
						CancelInternal(false);
						e.Cancel = true;
					}
					else {
						CancelInternal(false);
					}
					break;
			}
		}
		/// <summary>
		/// Delegate for IntelliPrompt completion processing.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		void ISyntaxEditorListener.OnSelectedViewChanged(System.EventArgs e) {
		}
		/// <summary>
		/// Notifies this <see cref="ISyntaxEditorListener"/> to process mouse down event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// <returns>
		/// <see langword="true"/> if this <see cref="ISyntaxEditorListener"/> has handled event; otherwise, <see langword="false"/>.
		/// </returns>
		bool ISyntaxEditorListener.HandleMouseDown(MouseEventArgs e) {
			return false;
		}
		/// <summary>
		/// Notifies this <see cref="ISyntaxEditorListener"/> to process mouse up event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// <returns>
		/// <see langword="true"/> if this <see cref="ISyntaxEditorListener"/> has handled event; otherwise, <see langword="false"/>.
		/// </returns>
		bool ISyntaxEditorListener.HandleMouseWheel(MouseEventArgs e) {
			return false;
		}
		/// <summary>
		/// Delegate for IntelliPrompt canceled processing.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		void ISyntaxEditorListener.HandleLostFocus(EventArgs e) {
		}
		/// <summary>
		/// Delegate for intellisense selection processing.
		/// </summary>
		/// <param name="e">A <see cref="SelectionEventArgs"/> that contains the event data.</param>
		void ISyntaxEditorListener.OnSelectionChanged(SelectionEventArgs e) {
			if (e.Selection.View.HasFocus) {
				if (!_isModifyingDependentFields) {
					int offset = _intelliPrompt.SyntaxEditor.Caret.Offset;
					if (_currentCodeSnippetField == null) return;
					if (offset >= _currentCodeSnippetField.TextRange.StartOffset) {
						if (offset <= _currentCodeSnippetField.TextRange.EndOffset) {
							_isCaretInCurrentField = true;
							return;
						}
					}
					if (_isCaretInCurrentField) {
						_isCaretInCurrentField = false;
						ModifyDependentFields();
					}
					CodeSnippetIndicator codeSnippetField = GetCodeSnippetIndicatorOrDependentField(offset);
					if (codeSnippetField == null) return;
					if (codeSnippetField.IsDependent) return;
					if (!codeSnippetField.IsEditable) return;
					ActivateCodeSnippetField(codeSnippetField.DeclarationID);
				}
			}
		}
		/// <summary>
		/// Delegate for document modification processing.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		void ISyntaxEditorListener.OnDocumentTextChanging(DocumentModificationEventArgs e) {
			_caretRange.UpdateForModification(e.Modification, false, false, true);
			_selectionRange.UpdateForModification(e.Modification, false, false, false);
			if (_selectionRange.IsDeleted) Cancel();
		}
		void ISyntaxEditorListener.Deactivate() {
		}
		bool ISyntaxEditorListener.IsFormDeactivationMonitored() {
			return false;
		}
		bool ISyntaxEditorListener.IsActive() {
			return this.IsActive;
		}
		/// <summary>
		/// Delegate for indicator removed processing.
		/// </summary>
		/// <param name="e">An <see cref="IndicatorEventArgs"/> that contains the event data.</param>
		private void OnIndicatorRemoved(object sender, IndicatorEventArgs e) {
			// Called when an indicator is removed
			if (!_isModifyingDependentFields) {
				if (_codeSnippetFieldList != null) {
					if (e.Indicator is CodeSnippetIndicator) {
						if (e.Indicator == _currentCodeSnippetField) {
							_currentCodeSnippetField = null;
							_currentFieldText = null;
						}
						string declarationID = ((CodeSnippetIndicator)e.Indicator).DeclarationID;
						ArrayList al = (ArrayList)_codeSnippetFieldList[declarationID];
						if (al != null) {
							int index = al.IndexOf(e.Indicator);
							if (index != -1) {
								al.RemoveAt(index);
							}
							if (index == 0) {
								if (al.Count > 0) {
									((CodeSnippetIndicator)al[0]).IsDependent = false;
								}
							}
							if (al.Count == 0) {
								_codeSnippetFieldList.Remove(declarationID);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Called when the insert snippet popup is hidden.
		/// </summary>
		private void OnPopupHiding(object sender, System.EventArgs e) {
			if (_insertSnippetPopupControl != null) {
				_insertSnippetPopupControl.Hiding -= new EventHandler(OnPopupHiding);
				_insertSnippetPopupControl.Dispose();
				_insertSnippetPopupControl = null;
			}
		}
		/// <summary>
		/// Returns the string to replace starting after an offset.
		/// </summary>
		/// <param name="s">The original string.</param>
		/// <param name="offset">The offset into the file where the string will be placed.</param>
		/// <returns>The indented string.</returns>
		private string IndentCodeSnippetText(string s, int offset) {
			if (_autoIndentSnippetCode) {
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				int lineIndex = _intelliPrompt.SyntaxEditor.Document.Lines.IndexOf(offset);
				int tabStopCount = IndentationHelper.GetIndentLevel(_intelliPrompt.SyntaxEditor.Document, new TextRange(_intelliPrompt.SyntaxEditor.Document.Lines[lineIndex].StartOffset, offset));
				string indentString = (_intelliPrompt.SyntaxEditor.Document.AutoConvertTabsToSpaces ? new string(' ', tabStopCount * _intelliPrompt.SyntaxEditor.Document.TabSize) : new string('\t', tabStopCount));
				foreach (char c in s) {
					sb.Append(c);
					if (c == '\n') {
						sb.Append(indentString);
					}
				}
				return sb.ToString();
			}
			return s;
		}
		/// <summary>
		/// Cancels the current code snippet session.
		/// </summary>
		/// <param name="cancelEvent">The value passed as the cancel flag of the deactivation event arguments.</param>
		private void CancelInternal(bool cancelEvent) {
			if (IsActive) {
				if (_currentCodeSnippetField != null) {
					_intelliPrompt.SyntaxEditor.OnCodeSnippetFieldDeactivating(new CodeSnippetFieldEventArgs(_activeCodeSnippet, _currentCodeSnippetField.DeclarationID, _currentCodeSnippetField));
				}

				// De-register events
				_intelliPrompt.SyntaxEditor.UntrackFormActivation(this);
				_intelliPrompt.SyntaxEditor.Document.IndicatorRemoved -= new IndicatorEventHandler(OnIndicatorRemoved);

				// Cache old values
				CodeSnippetEventArgs e = new CodeSnippetEventArgs(_activeCodeSnippet);
				e.Cancel = cancelEvent;

				// Clear values
				_activeCodeSnippet = null;
				_codeSnippetFieldList = null;
				_currentCodeSnippetField = null;
				_currentFieldText = null;
				_isCaretInCurrentField = false;
				_caretRange = TextRange.Deleted;
				_selectionRange = TextRange.Deleted;

				// Remove the span highlighting
				SpanIndicatorLayer indicatorLayer;
				lock(_intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {
					indicatorLayer = _intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers[SyntaxEditor.LayerName.CodeSnippet];
					if (indicatorLayer != null) _intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.Remove(indicatorLayer);
				}

				// Fire the canceled event
				_intelliPrompt.SyntaxEditor.OnCodeSnippetDeactivated(e);
			}
		}
		/// <summary>
		/// Returns the code snippet indicator or dependent field as the specified offset.
		/// </summary>
		/// <param name="offset">The offset.</param>
		/// <returns>A <see cref="CodeSnippetIndicator"/> or <see langword="null"/> if none was found at the specified offset.</returns>
		private CodeSnippetIndicator GetCodeSnippetIndicatorOrDependentField(int offset) {
			lock(_intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {
				SpanIndicatorLayer indicatorLayer = _intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers[SyntaxEditor.LayerName.CodeSnippet];
				if (indicatorLayer != null) {
					int lineIndex = _intelliPrompt.SyntaxEditor.Document.Lines.IndexOf(offset);
					if (lineIndex != -1) {
						DocumentLineSpanIndicatorCollection spanIndicators = _intelliPrompt.SyntaxEditor.Document.Lines[lineIndex].SpanIndicators;
						foreach (SpanIndicator indicator in spanIndicators) {
							if (indicator is CodeSnippetIndicator) {
								TextRange textRange = indicator.TextRange;
								if (textRange.IntersectsWith(offset)) {
									return (CodeSnippetIndicator)indicator;
								}
							}
						}
					}
				}
			}
			return null;
		}
		private CodeSnippetIndicator GetParsedCodeSnippetField(string declarationID) {
			if (_codeSnippetFieldList != null) {
				ArrayList al = (ArrayList)_codeSnippetFieldList[declarationID];
				if (al != null) {
					return (CodeSnippetIndicator)al[0]; // 0 = Always the first one
				}
			}
			return null;
		}
		/// <summary>
		/// Activates the current <see cref="TextRange"/>.
		/// </summary>
		private void ActivateCaretRange() {
			if (_caretRange.IsDeleted) {
				if (_selectionRange.IsDeleted) return;
				_intelliPrompt.SyntaxEditor.Caret.Offset = _selectionRange.EndOffset;
			}
			else {
				_intelliPrompt.SyntaxEditor.Caret.Offset = _caretRange.StartOffset;
			}
		}
		/// <summary>
		/// Activates the specified code snippet field by declaration ID.
		/// </summary>
		/// <param name="declarationID">The declaration ID to activate.</param>
		private void ActivateCodeSnippetField(string declarationID) {
			// Sets a code snippet field as the current one, updating the span indicator of previous and current fields
			if ((_currentCodeSnippetField == null)||(_currentCodeSnippetField.DeclarationID != declarationID)) {
				if (_currentCodeSnippetField != null) {
					_intelliPrompt.SyntaxEditor.OnCodeSnippetFieldDeactivating(new CodeSnippetFieldEventArgs(_activeCodeSnippet, _currentCodeSnippetField.DeclarationID, _currentCodeSnippetField));

					// Update code snippet field list
					ArrayList previousList = (ArrayList)_codeSnippetFieldList[_currentCodeSnippetField.DeclarationID];
					if (previousList != null) {

						// Update indicators
						foreach (CodeSnippetIndicator indicator in previousList) {
							indicator.IsActive = false;
						}
					}
				}

				_currentCodeSnippetField = null;
				_currentFieldText = null;

				// Update code snippet field list
				ArrayList al = (ArrayList)_codeSnippetFieldList[declarationID];
				if (al != null) {

					// Set current code snippet field
					_currentCodeSnippetField = (CodeSnippetIndicator)al[0];

					// Get the text
					_currentFieldText = _intelliPrompt.SyntaxEditor.Document.GetSubstring(_currentCodeSnippetField.TextRange, LineTerminator.Newline);

					// Update indicators
					foreach (CodeSnippetIndicator indicator in al) {
						indicator.IsActive = true;
					}

					_intelliPrompt.SyntaxEditor.OnCodeSnippetFieldActivated(new CodeSnippetFieldEventArgs(_activeCodeSnippet, _currentCodeSnippetField.DeclarationID, _currentCodeSnippetField));

				}
				_intelliPrompt.SyntaxEditor.Invalidate();
			}
		}
		/// <summary>
		/// Sets whether the insert snippet popup displays a drop shadow.
		/// </summary>
		/// <param name="enabled">Whether the drop shadow is enabled.</param>
		internal void SetInsertSnippetPopupDropShadowEnabled(bool enabled) {
			if (_insertSnippetPopupControl != null) _insertSnippetPopupControl.DropShadowEnabled = enabled;
		}
		/// <summary>
		/// Modifies all dependent fields to mirror changes to the specified one.
		/// </summary>
		private void ModifyDependentFields() {
			if (_currentCodeSnippetField != null) {
				if (!_isModifyingDependentFields) {
					_isModifyingDependentFields = true;
					string newText = _intelliPrompt.SyntaxEditor.Document.GetSubstring(_currentCodeSnippetField.TextRange, LineTerminator.Newline);
					ModifyDependentFields(_currentCodeSnippetField, newText);
					_isModifyingDependentFields = false;
					if (newText != _currentFieldText) {
						_currentFieldText = newText;
						_intelliPrompt.SyntaxEditor.OnCodeSnippetFieldModified(new CodeSnippetFieldEventArgs(_activeCodeSnippet, _currentCodeSnippetField.DeclarationID, _currentCodeSnippetField));
					}
				}
			}
		}
		/// <summary>
		/// Modifies the specified code snippet field.
		/// </summary>
		/// <param name="codeSnippetField">The <see cref="CodeSnippetIndicator"/> to modify.</param>
		/// <param name="text">The text to insert into the field.</param>
		private void ModifyDependentFields(CodeSnippetIndicator codeSnippetField, string text) {
			if (codeSnippetField != null) {
				ArrayList al = (ArrayList)_codeSnippetFieldList[codeSnippetField.DeclarationID];
				if (al != null) {
					if (al.Count > 1) {
						lock(_intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {
							SpanIndicatorLayer indicatorLayer = _intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers[SyntaxEditor.LayerName.CodeSnippet];
							bool modificationOpened = false;
							try {
								for (int index = 1; index < al.Count; index++) {
									CodeSnippetIndicator targetIndicator = (CodeSnippetIndicator)al[index];
									int offset = targetIndicator.TextRange.StartOffset;
									if (targetIndicator.TextRange.AbsoluteLength == text.Length) {
										if (_intelliPrompt.SyntaxEditor.Document.GetSubstring(offset, targetIndicator.TextRange.AbsoluteLength) == text) {
											continue;
										}
									}
									if (!modificationOpened) {
										modificationOpened = true;
										_intelliPrompt.SyntaxEditor.Document.UndoRedo.StartGroup(DocumentModificationType.UpdateCodeSnippetTemplateFields);
									}
									targetIndicator.ForceExpandOnBoundaries = true;
									_intelliPrompt.SyntaxEditor.Document.ReplaceText(DocumentModificationType.UpdateCodeSnippetTemplateFields, offset, targetIndicator.TextRange.AbsoluteLength, text, DocumentModificationOptions.RetainSelection);
									targetIndicator.ForceExpandOnBoundaries = false;
									// Since it replaces the span, make sure it is in the layer
									if ((indicatorLayer != null) && (!targetIndicator.IsBound)) {
										indicatorLayer.Add(targetIndicator, offset, text.Length);
									}
								}
							}
							finally {
								if (modificationOpened) _intelliPrompt.SyntaxEditor.Document.UndoRedo.EndGroup();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Activates the specified code snippet over the current selection.
		/// </summary>
		/// <param name="codeSnippet">The <see cref="CodeSnippet"/> to activate.</param>
		public void Activate(CodeSnippet codeSnippet) {
			Activate(codeSnippet, _intelliPrompt.SyntaxEditor.SelectedView.Selection.FirstOffset, _intelliPrompt.SyntaxEditor.SelectedView.Selection.Length);
		}
		/// <summary>
		/// Gets the current <see cref="CodeSnippet"/>.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CodeSnippet ActiveCodeSnippet {
			get { return _activeCodeSnippet; }
		}
		/// <summary>
		/// Gets or sets whether code snippet and code snippet folder descriptions are automatically escaped for tooltip display.
		/// </summary>
		/// <value>
		/// Whether code snippet and code snippet folder descriptions are automatically escaped for tooltip display.  The default value is <see langword="true"/>.
		/// </value>
		[ Category("Behavior"), Description("Whether code snippet and code snippet folder descriptions are automatically escaped for tooltip display."), DefaultValue(true) ]
		public bool AutoEscapeInsertSnippetDescriptions {
			get { return _codeSnippetsEscapeMarkupText; }
			set { _codeSnippetsEscapeMarkupText = value; }
		}
		/// <summary>
		/// Gets or sets whether to auto-indent code snippet code based on the tabstop level of the current line.
		/// </summary>
		/// <value>
		/// Whether to auto-indent code snippet code based on the tabstop level of the current line.  The default value is <see langword="true"/>.
		/// </value>
		[ Description("Whether to auto-indent code snippet code based on the tabstop level of the current line."), DefaultValue(true), Category("Behavior") ]
		public bool AutoIndentSnippetCode {
			get { return _autoIndentSnippetCode; }
			set { _autoIndentSnippetCode = value; }
		}
		/// <summary>
		/// Cancels the current code snippet session.
		/// </summary>
		public void Cancel() {
			CancelInternal(true);
		}
		/// <summary>
		/// Checks active code snippets for a shortcut and inserts the first one if there is a match.
		/// </summary>
		/// <param name="codeSnippetFolder">A <see cref="CodeSnippetFolder"/> whose <see cref="CodeSnippet"/> shortcuts to query.</param>
		/// <returns><see langword="true"/> if a code snippet was found and inserted; otherwise, <see langword="false"/>.</returns>
		public bool CheckForCodeSnippetShortcut(CodeSnippetFolder codeSnippetFolder) {
			CodeSnippetFolderCollection codeSnippetFolders = new CodeSnippetFolderCollection();
			codeSnippetFolders.Add(codeSnippetFolder);
			return CheckForCodeSnippetShortcut(codeSnippetFolders);
		}
		/// <summary>
		/// Checks active code snippets for a shortcut and inserts the first one if there is a match.
		/// </summary>
		/// <param name="codeSnippetFolders">A <see cref="CodeSnippetFolderCollection"/> whose <see cref="CodeSnippet"/> shortcuts to query.</param>
		/// <returns><see langword="true"/> if a code snippet was found and inserted; otherwise, <see langword="false"/>.</returns>
		public bool CheckForCodeSnippetShortcut(CodeSnippetFolderCollection codeSnippetFolders) {
			// If greater than 0
			if (_intelliPrompt.SyntaxEditor.Caret.Offset > 0) {
				// If not already active
				if (!this.IsActive) {
					// If the member list is visible
					if (_intelliPrompt.MemberList.Visible) {
						// If no item is selected or it's not a code snippet, exit
						if (_intelliPrompt.MemberList.SelectedItem == null) {
							return false;
						}
						if (!(_intelliPrompt.MemberList.SelectedItem.Tag is CodeSnippet)) {
							return false;
						}
					}
					TextRange wordRange = _intelliPrompt.SyntaxEditor.Document.GetWordTextRange(_intelliPrompt.SyntaxEditor.Caret.Offset - 1);
					int offset = wordRange.StartOffset;
					int length = _intelliPrompt.SyntaxEditor.Caret.Offset - offset;
					string text = _intelliPrompt.SyntaxEditor.Document.GetSubstring(offset, length);
					CodeSnippet codeSnippet = codeSnippetFolders.FindCodeSnippetWithShortcut(text, true);
					if (codeSnippet != null) {
						_intelliPrompt.MemberList.Abort();
						Activate(codeSnippet, offset, length);
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Releases the unmanaged resources used by the object and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><see langword="true"/> to release both managed and unmanaged resources; <see langword="false"/> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (_insertSnippetPopupControl != null) {
					_insertSnippetPopupControl.Hiding -= new EventHandler(OnPopupHiding);
					_insertSnippetPopupControl.Dispose();
					_insertSnippetPopupControl = null;
				}
				_imageListAssigned = false;
				_imageList = null;
				_intelliPrompt = null;
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Returns the text for the current instance of the specified declaration ID.
		/// </summary>
		/// <param name="declarationID">The declaration ID.</param>
		/// <returns>A <see cref="string"/> containing the text of the specified <see cref="CodeSnippetDeclaration"/> or <see langword="null"/> if the declaration does not exist.</returns>
		public string GetTextForDeclaration(string declarationID) {
			TextRange textRange = GetTextRangeForDeclaration(declarationID);
			if (!textRange.IsDeleted) return _intelliPrompt.SyntaxEditor.Document.GetSubstring(textRange);
			return null;
		}
		/// <summary>
		/// Returns the <see cref="TextRange"/> for the current instance of the specified declaration ID.
		/// </summary>
		/// <param name="declarationID">The declaration ID.</param>
		/// <exception cref="ArgumentNullException"><paramref name="declarationID"/> is <see langword="null"/>.</exception>
		public TextRange GetTextRangeForDeclaration(string declarationID) {
			CodeSnippetIndicator codeSnippetField = GetParsedCodeSnippetField(declarationID);
			if (codeSnippetField != null) return codeSnippetField.TextRange;
			return TextRange.Deleted;
		}
		/// <summary>
		/// Moves to the next field in the active <see cref="CodeSnippet"/>.
		/// </summary>
		/// <returns><see langword="true"/> if the caret was moved; otherwise, <see langword="false"/>.</returns>
		public bool GotoNextField() {
			if (_activeCodeSnippet == null) return false;

			int currentOffset = _intelliPrompt.SyntaxEditor.Caret.Offset;
			CodeSnippetIndicator codeSnippetField = _currentCodeSnippetField;
			if (codeSnippetField == null) return false;
			string currentDeclarationID = codeSnippetField.DeclarationID;
			SpanIndicatorLayer indicatorLayer;
			lock(_intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {
				indicatorLayer = _intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers[SyntaxEditor.LayerName.CodeSnippet];
				if (indicatorLayer != null) {
					CodeSnippetIndicator firstIndicator = (_intelliPrompt.SyntaxEditor.Document.FindNextSpanIndicator(indicatorLayer, currentOffset, CodeSnippetIndicator.DefaultName) as CodeSnippetIndicator);
					CodeSnippetIndicator foundIndicator = firstIndicator;
					bool isFirst = true;

					while (foundIndicator != null) {
						// Stop once the search has wrapped around to the first indicator
						if ((!isFirst) && (foundIndicator == firstIndicator)) break;
						isFirst = false;
						if (foundIndicator.IsDependent) {
							foundIndicator = _intelliPrompt.SyntaxEditor.Document.FindNextSpanIndicator(indicatorLayer, foundIndicator.TextRange.EndOffset, CodeSnippetIndicator.DefaultName) as CodeSnippetIndicator;
							continue;
						}
						if (!foundIndicator.IsEditable) {
							foundIndicator = _intelliPrompt.SyntaxEditor.Document.FindNextSpanIndicator(indicatorLayer, foundIndicator.TextRange.EndOffset, CodeSnippetIndicator.DefaultName) as CodeSnippetIndicator;
							continue;
						}
						if (foundIndicator.DeclarationID != currentDeclarationID) {
							ModifyDependentFields();
							_intelliPrompt.SyntaxEditor.SelectedView.Selection.SelectRange(foundIndicator.TextRange, SelectionModes.ContinuousStream);
							_intelliPrompt.SyntaxEditor.SelectedView.EnsureVisible(foundIndicator.TextRange.StartOffset, true);
							ActivateCodeSnippetField(foundIndicator.DeclarationID);
							return true;
						}
						foundIndicator = _intelliPrompt.SyntaxEditor.Document.FindNextSpanIndicator(indicatorLayer, foundIndicator.TextRange.EndOffset, CodeSnippetIndicator.DefaultName) as CodeSnippetIndicator;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Moves to the previous field in the active <see cref="CodeSnippet"/>.
		/// </summary>
		/// <returns><see langword="true"/> if the caret was moved; otherwise, <see langword="false"/>.</returns>
		public bool GotoPreviousField() {
			if (_activeCodeSnippet == null) return false;

			int currentOffset = _intelliPrompt.SyntaxEditor.Caret.Offset;
			CodeSnippetIndicator codeSnippetField = _currentCodeSnippetField;
			if (codeSnippetField == null) return false;
			string currentDeclarationID = codeSnippetField.DeclarationID;
			SpanIndicatorLayer indicatorLayer;
			lock(_intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {
				indicatorLayer = _intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers[SyntaxEditor.LayerName.CodeSnippet];
				if (indicatorLayer != null) {
					CodeSnippetIndicator firstIndicator = (_intelliPrompt.SyntaxEditor.Document.FindPreviousSpanIndicator(indicatorLayer, currentOffset, CodeSnippetIndicator.DefaultName) as CodeSnippetIndicator);
					CodeSnippetIndicator foundIndicator = firstIndicator;
					bool isFirst = true;

					while (foundIndicator != null) {
						// Stop once the search has wrapped around to the first indicator
						if ((!isFirst) && (foundIndicator == firstIndicator)) break;
						isFirst = false;
						if (foundIndicator.IsDependent) {
							foundIndicator = _intelliPrompt.SyntaxEditor.Document.FindPreviousSpanIndicator(indicatorLayer, foundIndicator.TextRange.StartOffset, CodeSnippetIndicator.DefaultName) as CodeSnippetIndicator;
							continue;
						}
						if (!foundIndicator.IsEditable) {
							foundIndicator = _intelliPrompt.SyntaxEditor.Document.FindPreviousSpanIndicator(indicatorLayer, foundIndicator.TextRange.StartOffset, CodeSnippetIndicator.DefaultName) as CodeSnippetIndicator;
							continue;
						}
						if (foundIndicator.DeclarationID != currentDeclarationID) {
							ModifyDependentFields();
							ActivateCodeSnippetField(foundIndicator.DeclarationID);
							_intelliPrompt.SyntaxEditor.SelectedView.Selection.SelectRange(foundIndicator.TextRange, SelectionModes.ContinuousStream);
							_intelliPrompt.SyntaxEditor.SelectedView.EnsureVisible(foundIndicator.TextRange.StartOffset, true);
							return true;
						}
						foundIndicator = _intelliPrompt.SyntaxEditor.Document.FindPreviousSpanIndicator(indicatorLayer, foundIndicator.TextRange.StartOffset, CodeSnippetIndicator.DefaultName) as CodeSnippetIndicator;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Gets the <see cref="ImageList"/> that contains the default icons for code snippet popups.
		/// </summary>
		/// <value>The <see cref="ImageList"/> that contains the icons for the insert indicators popup.</value>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false) ]
		public ImageList ImageList {
			get {
				if (!_imageListAssigned) {
					_imageList = SyntaxEditor.CodeSnippetImageList;
					_imageListAssigned = true;
				}
				return _imageList;
			}
			set {
				if (_imageList == value) return;
				_imageListAssigned = true;
				_imageList = value;
			}
		}
		/// <summary>
		/// Resets the <see cref="ImageList"/> property to its default value.
		/// </summary>
		public void ResetImageList() {
			_imageListAssigned = false;
			_imageList = null;
		}
		/// <summary>
		/// Gets or sets the character used to separate the levels in the Insert Snippet popup.
		/// </summary>
		/// <value>The character used to separate the levels in the Insert Snippet popup.  The default value is '>'.</value>
		[ Description("The character used to separate the levels in the Insert Snippet popup."), DefaultValue('>'), Category("Appearance") ]
		public char InsertSnippetPopupSeparator {
			get { return _insertSnippetPopupSeparator; }
			set { _insertSnippetPopupSeparator = value; }
		}
		/// <summary>
		/// Gets whether there is an active <see cref="CodeSnippet"/>.
		/// </summary>
		/// <value><see langword="true"/> if there is an active code snippet; otherwise, <see langword="false"/>.</value>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false) ]
		public bool IsActive {
			get { return (_activeCodeSnippet != null); }
		}
		/// <summary>
		/// Sets the text for the current instance of the specified declaration ID.
		/// </summary>
		/// <param name="declarationID">The declaration ID.</param>
		/// <param name="text">The text to set for the specified declaration.</param>
		/// <param name="updateDependentFields">whether dependent fields should be updated.</param>
		/// <exception cref="ArgumentNullException"><paramref name="declarationID"/> or <paramref name="text"/> is <see langword="null"/>.</exception>
		public void SetTextForDeclaration(string declarationID, string text, bool updateDependentFields) {
			CodeSnippetIndicator codeSnippetField = GetParsedCodeSnippetField(declarationID);
			if (codeSnippetField == null) return;
			try {
				_intelliPrompt.SyntaxEditor.Document.UndoRedo.StartGroup(DocumentModificationType.UpdateCodeSnippetTemplateFields);
				codeSnippetField.ForceExpandOnBoundaries = true;
				_intelliPrompt.SyntaxEditor.Document.ReplaceText(DocumentModificationType.UpdateCodeSnippetTemplateFields, codeSnippetField.TextRange.StartOffset, codeSnippetField.TextRange.AbsoluteLength, text, DocumentModificationOptions.RetainSelection);
				codeSnippetField.ForceExpandOnBoundaries = false;
				if (updateDependentFields) {
					if (!_isModifyingDependentFields) {
						_isModifyingDependentFields = true;
						ModifyDependentFields(codeSnippetField, text);
						_isModifyingDependentFields = false;
					}
				}
			}
			finally {
				_intelliPrompt.SyntaxEditor.Document.UndoRedo.EndGroup();
			}
		}
		/// <summary>
		/// Shows a popup containing the specified <see cref="CodeSnippetFolderCollection"/>.
		/// </summary>
		/// <param name="offset">The offset into the document where the popup will be displayed.</param>
		/// <param name="labelText">The text to display as the owner of the popup.</param>
		/// <param name="folders">The <see cref="CodeSnippetFolderCollection"/> containing the <see cref="CodeSnippetFolder"/> items to display.</param>
		/// <param name="type">The <see cref="CodeSnippetTypes"/> of an insert indicator.</param>
		/// <returns><see langword="true"/> if the popup was shown; otherwise, <see langword="false"/>.</returns>
		public bool ShowInsertSnippetPopup(int offset, string labelText, CodeSnippetFolderCollection folders, CodeSnippetTypes type) {
			CodeSnippetFolder folder = new CodeSnippetFolder("Folders");
			folder.ChildFolders.AddRange(folders.ToArray());
			return ShowInsertSnippetPopup(offset, labelText, folder, type);
		}
		/// <summary>
		/// Shows a popup containing the specified <see cref="CodeSnippetFolder"/>.
		/// </summary>
		/// <param name="offset">The offset into the document where the popup will be displayed.</param>
		/// <param name="labelText">The text to display as the owner of the popup.</param>
		/// <param name="folder">The <see cref="CodeSnippetFolder"/> containing the <see cref="CodeSnippetFolder"/> and <see cref="CodeSnippet"/> items to display.</param>
		/// <param name="type">The <see cref="CodeSnippetTypes"/> of an insert indicator.</param>
		/// <returns><see langword="true"/> if the popup was shown; otherwise, <see langword="false"/>.</returns>
		public bool ShowInsertSnippetPopup(int offset, string labelText, CodeSnippetFolder folder, CodeSnippetTypes type) {
			if (_insertSnippetPopupControl != null) return false;
			if (folder.ChildFolders.Count == 0) {
				if (folder.CodeSnippets.Count == 0) return false;
			}
			if (!folder.HasCodeSnippetsOfType(type, true)) return false;

			// Create the control
			_insertSnippetPopupControl = new SnippetPopup(_intelliPrompt, labelText, folder, type);
			_insertSnippetPopupControl.Hiding += new EventHandler(OnPopupHiding);

			// Move to the correct position
			offset = Math.Max(0, Math.Min(_intelliPrompt.SyntaxEditor.Document.Length, offset));
			Rectangle charBounds = _intelliPrompt.SyntaxEditor.SelectedView.GetCharacterBounds(offset);
			((Control)_insertSnippetPopupControl).Location = ((Control)_intelliPrompt.SyntaxEditor).PointToScreen(charBounds.Location);

			// Show the popup
			_insertSnippetPopupControl.ShowPopup((Control)_intelliPrompt.SyntaxEditor, true);
			return true;
		}
	}
}
