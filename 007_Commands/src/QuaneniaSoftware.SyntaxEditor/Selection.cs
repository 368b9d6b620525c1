using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.SyntaxEditor.Commands;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the range in a <c>SyntaxEditor</c> that is selected.
	/// </summary>
	public partial class Selection {
		private EditPositionRange					           editPositionRange;
		private Stack					                          findReplaceHistory;
		private int											                masterCharacter;
		private int											                masterLine;
		private byte										              eventsSuspended;
		private TextRange									            findReplaceSelectionTextRange;
		private int											                virtualColumn;
		private bool               isFindReplaceSelection;

		private DocumentPosition						          startBackup;
		private SelectionModes							          mode;
		private bool										              preventLossOfFocus;
		private int											                start;
		private int											                slave;
		private TextRange									            textRange;
		private EditorView									          view;
		private SelectionEventHandler					        SelectionChangedDelegate;
		
		#region Events
		#region SelectionChanged
		/// <summary>
		/// Occurs when the selection is changed.
		/// </summary>

		internal event SelectionEventHandler SelectionChanged {
			add { SelectionChangedDelegate += value; }
			remove { SelectionChangedDelegate -= value; }
		}
		#endregion // SelectionChanged
		#endregion // Events
        
		/// <summary>
		/// Makes a selection based on the specified text range.
		/// </summary>
		/// <param name="textRange">A <see cref="TextRange"/> representing how SyntaxEditor should select.</param>
		/// <remarks>A continuous stream selection is made.</remarks>

		internal void ApplyTextRange(TextRange textRange) {
			ApplyTextRange(textRange, SelectionModes.ContinuousStream, true);
		}
		
		/// <summary>
		/// Makes a selection based on the specified text range.
		/// </summary>
		/// <param name="textRange">A <see cref="TextRange"/> representing how SyntaxEditor should select.</param>
		/// <param name="selectionMode">A <see cref="SelectionModes"/> representing the mode to use in making the selection.</param>
		internal void ApplyTextRange(TextRange textRange, SelectionModes selectionMode) {
			ApplyTextRange(textRange, selectionMode, true);
		}

		/// <summary>
		/// Makes a selection based on the specified text range.
		/// </summary>
		/// <param name="textRange">A <see cref="TextRange"/> representing how SyntaxEditor should select.</param>
		/// <param name="selectionMode">A <see cref="SelectionModes"/> representing the mode to use in making the selection.</param>
		internal void ApplyTextRange(TextRange textRange, SelectionModes selectionMode, bool preventAutoExpandCollapse) {
			textRange.Normalize(View.SyntaxEditor.Document);

			SelectRange(textRange, 0, 0, 0, 0, selectionMode, preventAutoExpandCollapse);
		}

		/// <summary>
		/// Makes a selection based on the specified edit position range.
		/// </summary>
		/// <param name="editPositionRange">An <see cref="EditPositionRange"/>.</param>
		/// <remarks>The current selection mode is used.</remarks>
		internal void ApplyEditPositionRange(EditPositionRange editPositionRange) {
			ApplyEditPositionRange(editPositionRange, this.mode);
		}

		/// <summary>
		/// Makes a selection based on the specified edit position range.
		/// </summary>
		/// <param name="editPositionRange">An <see cref="EditPositionRange"/>.</param>
		/// <param name="selectionMode">A <see cref="SelectionModes"/> enumeration member.</param>
		internal void ApplyEditPositionRange(EditPositionRange editPositionRange, SelectionModes selectionMode) {
			int startOffset;
			int startOffsetPerLines;
			int startColumnPerLines;
			int endOffset;
			int endOffsetPerLines;
			int endColumnPerLines;

			if (editPositionRange.StartPosition.Line >= this.View.DisplayLines.Count) {
				startOffset = this.View.SyntaxEditor.Document.Length;
				startOffsetPerLines = editPositionRange.StartPosition.Line - this.View.DisplayLines.Count + 1;
				startColumnPerLines = editPositionRange.StartPosition.Character;
			}
			else {
				VisualLine startVisualLine = this.View.DisplayLines.GetRenderInfo(editPositionRange.StartPosition.Line);

				if (startVisualLine.IsPastEnd(editPositionRange.StartPosition.Character)) {
					startOffset = startVisualLine.EndOffset;
					startOffsetPerLines = 0;
					startColumnPerLines = editPositionRange.StartPosition.Character - startVisualLine.CellCount;
				}
				else {
					startOffset = startVisualLine.CellAt(editPositionRange.StartPosition.Character).Line;
					startOffsetPerLines = 0;
					startColumnPerLines = 0;
				}
			}

			if (editPositionRange.EndPosition.Line >= this.View.DisplayLines.Count) {
				endOffset = this.View.SyntaxEditor.Document.Length;
				endOffsetPerLines = editPositionRange.EndPosition.Line - this.View.DisplayLines.Count + 1;
				endColumnPerLines = editPositionRange.EndPosition.Character;
			}
			else {
				VisualLine endVisualLine = this.View.DisplayLines.GetRenderInfo(editPositionRange.EndPosition.Line);

				if (endVisualLine.IsPastEnd(editPositionRange.EndPosition.Character)) {
					endOffset = endVisualLine.EndOffset;
					endOffsetPerLines = 0;
					endColumnPerLines = editPositionRange.EndPosition.Character - endVisualLine.CellCount;
				}
				else {
					endOffset = endVisualLine.CellAt(editPositionRange.EndPosition.Character).Line;
					endOffsetPerLines = 0;
					endColumnPerLines = 0;
				}
			}

			SelectRange(new TextRange(startOffset, endOffset), startOffsetPerLines, startColumnPerLines, endOffsetPerLines, endColumnPerLines, selectionMode, true);
		}
		
		/// <summary>
		/// Restores the selection that was saved before the last code block expansion.
		/// </summary>
		/// <returns>true if a previous selection was restored; otherwise, false.</returns>

		internal bool TryCollapseCodeBlock() {
			if (this.findReplaceHistory != null) {
				TextRange textRange = (TextRange)this.findReplaceHistory.Pop();
				if (this.findReplaceHistory.Count == 0)
					this.findReplaceHistory = null;

				ApplyTextRange(textRange, SelectionModes.ContinuousStream, false);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Collapses the selection to its last edit position.
		/// </summary>

		internal void CollapseToLast() {
			StartEditPosition = LastEditPosition;
		}
		
		/// <summary>
		/// Collapses the selection to its first edit position.
		/// </summary>

		internal void CollapseToFirst() {
			StartEditPosition = FirstEditPosition;
		}

		/// <summary>
		/// Gets a column that is closest to this.virtualColumn on the specified line.
		/// </summary>
		/// <param name="line">The zero-based index of the line to locate the character position in.</param>
		/// <returns>The offset of the character that is closest to this.virtualColumn on the specified line.</returns>

		internal int GetPreferredColumnOffset(int line) {
			VisualLine visualLine = this.View.DisplayLines.GetRenderInfo(line);
			return visualLine.IndexAtPoint(this.virtualColumn, this.View.SyntaxEditor.VirtualSpaceAtLineEndEnabled || this.mode == SelectionModes.Block || this.View.DisplayLines.IsVirtualLine(line));
		}

		/// <summary>
		/// Gets the offset on the specified line that is closest to this.virtualColumn without using virtual space.
		/// </summary>
		/// <param name="line">The zero-based index of the line to calculate the offset for.</param>
		/// <returns>The offset on the specified line that is closest to this.virtualColumn.</returns>

		internal int GetClampedLineOffset(int line) {
			VisualLine visualLine = this.View.DisplayLines.GetRenderInfo(line);

			// Find the string index of the character on the line that is at the closest position of the column

			return visualLine.CellAt(visualLine.IndexAtPoint(this.virtualColumn, false)).Line;
		}

		/// <summary>
		/// Gets or sets the text range that defines a selected region for find and replace operations.
		/// </summary>
		/// <value>A <see cref="TextRange"/> that defines the text range for searching.  If this value is <see cref="TextRange.Empty"/>, the range is unset.</value>

		internal TextRange FindReplaceSelectionTextRange {
			get {
				if (this.findReplaceSelectionTextRange.IsDeleted)
					this.findReplaceSelectionTextRange = this.TextRange.NormalizedTextRange;
				return this.findReplaceSelectionTextRange;
			}
			set {
				this.findReplaceSelectionTextRange = value;
			}
		}

		/// <summary>
		/// Gets whether the <see cref="FindReplaceSelectionTextRange"/> property has been set.
		/// </summary>
		/// <value>True if the <see cref="FindReplaceSelectionTextRange"/> property has been set; otherwise, false.</value>

		internal bool FindReplaceSelectionTextRangeIsSet {
			get {
				return !this.findReplaceSelectionTextRange.IsDeleted;
			}
		}

		#region BuildLineRanges
		/// <summary>
		/// Returns the document's column offset ranges that are selected by the selection.
		/// </summary>
		/// <param name="characters">If not null, returns a string containing all the characters that were selected.</param>
		/// <param name="checkReadOnly">Indicates whether to return null when the selected text is read-only.</param>
		/// <param name="ignoreNoSelectionLength">Indicates whether whole lines should be returned if the block selection has no width.</param>
		/// <param name="minColumnsToBeSelected">The minimum number of ranges that should be returned.</param>
		/// <returns>The document's column offset ranges that are selected by the selection; or, null if the selected text is read-only.</returns>
		internal Range[] BuildLineRanges(StringBuilder characters, bool checkReadOnly, bool ignoreNoSelectionLength, int minColumnsToBeSelected) {
			EditPositionRange editPositionRange = this.EditPositionRange;

			EditPosition firstPosition = editPositionRange.FirstPosition;
			EditPosition lastPosition = editPositionRange.LastPosition;

			VisualLine firstVisualLine = this.View.DisplayLines.GetRenderInfo(firstPosition.Line);
			VisualLine lastVisualLine = this.View.DisplayLines.GetRenderInfo(lastPosition.Line);

			Range visualColumnOffsetRange = new Range(firstVisualLine.CellAt(firstPosition.Character).Column, lastVisualLine.CellAt(lastPosition.Character).Column);
			visualColumnOffsetRange.Normalize();

			Range[] rangeList = new Range[System.Math.Max(editPositionRange.Lines, minColumnsToBeSelected)];

			// Check if we are copying entire lines
			if ((ignoreNoSelectionLength) && (visualColumnOffsetRange.Length == 0)) {
				int copyStart = this.View.DisplayLines[firstPosition.Line].StartOffset;
				int copyEnd = this.View.DisplayLines[lastPosition.Line].EndOffset;

				// Make sure the document is not read only
				if ((checkReadOnly) && (this.View.SyntaxEditor.Document.IsTextRangeReadOnly(new TextRange(copyStart, copyEnd))))
					return null;

				// Copy the text ranges
				if ((characters != null) && (copyStart != copyEnd))
					characters.Append(this.View.SyntaxEditor.Document.GetSubstring(new TextRange(copyStart, copyEnd)));
				
				for (int i = 0; i < rangeList.Length; i++)
					rangeList[i] = new Range(0, short.MaxValue);
				
				return rangeList;
			}

			for (int itemIndex = 0; itemIndex < rangeList.Length; itemIndex++) {
				VisualLine lineColumnCollection = this.View.DisplayLines.GetRenderInfo(firstPosition.Line + itemIndex);

				int offsetStart = lineColumnCollection.IndexAtPoint(visualColumnOffsetRange.Min, true);
				int offsetEnd = (itemIndex < editPositionRange.Lines ? lineColumnCollection.IndexAtPoint(visualColumnOffsetRange.Max, true) : offsetStart);

				rangeList[itemIndex] = new Range(offsetStart, offsetEnd);

				// Check that the document is not read only
				if (checkReadOnly) {
					if (this.View.SyntaxEditor.Document.IsTextRangeReadOnly(new TextRange(lineColumnCollection.CellAt(offsetStart).Line, lineColumnCollection.CellAt(offsetEnd).Line)))
						return null;
				}
				
				if (characters != null) {
					// Copy the text range
					if (offsetStart != offsetEnd)
						characters.Append(this.View.SyntaxEditor.Document.GetSubstring(new TextRange(lineColumnCollection.CellAt(offsetStart).Line, lineColumnCollection.CellAt(offsetEnd).Line)));

					if (itemIndex < rangeList.Length - 1)
						characters.Append('\n');
				}
			}

			return rangeList;
		}
		#endregion

		/// <summary>
		/// Creates an edit position for the specified offset, adjusted by the specified line and column offsets.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		/// <param name="lineOffset">The number of lines past the end of the document.</param>
		/// <param name="columnOffset">The number of columns to add.</param>
		internal EditPosition CreateEditPositionFromOffset(int offset, int lineOffset, int columnOffset) {
			EditPosition editPosition = this.View.OffsetToPosition(offset);

			if (editPosition.Character < 0)
				editPosition = new EditPosition(editPosition.Line, 0);

			// Check that we should offset by a line offset
			if (lineOffset > 0)
				return new EditPosition(this.View.DisplayLines.Count + lineOffset - 1, columnOffset);

			return new EditPosition(editPosition.Line, editPosition.Character + columnOffset);
		}

		/// <summary>
		/// Returns the offset range of the specified line that is covered by the selection.
		/// </summary>
		/// <param name="selectionEditPositionRange">The edit position range of the selection.</param>
		/// <param name="displayLine">The visual line to examine.</param>
		/// <param name="line">The index of the line to examine.</param>
		internal Range GetLineSelectionRange(EditPositionRange selectionEditPositionRange, VisualLine displayLine, int line) {
			Range range = Range.Empty;

			// Check that the selection is on the line

			if ((selectionEditPositionRange.StartPosition.Line <= line) && (selectionEditPositionRange.EndPosition.Line >= line)) {
				if (this.mode == SelectionModes.Block) {
					EditPosition firstPosition = selectionEditPositionRange.FirstPosition;
					EditPosition lastPosition = selectionEditPositionRange.LastPosition;

					VisualLine firstDisplayLine = this.View.DisplayLines.GetRenderInfo(firstPosition.Line);
					VisualLine lastDisplayLine = this.View.DisplayLines.GetRenderInfo(lastPosition.Line);

					int visualColumnEnd = firstDisplayLine.CellAt(firstPosition.Character).Column;
					int visualColumnStart = lastDisplayLine.CellAt(lastPosition.Character).Column;

					if (visualColumnEnd == visualColumnStart) {
						if (firstPosition.Line == lastPosition.Line) {
							range.Min = displayLine.IndexAtPoint(visualColumnEnd, true);
							range.Max = range.Min;
						}
						else {
							range.Min = 0;
							range.Max = short.MaxValue;
						}
					}
					else {
						range.Min = displayLine.IndexAtPoint(visualColumnEnd, true);
						range.Max = displayLine.IndexAtPoint(visualColumnStart, true);
						range.Normalize();
					}
				}
				else {
					range.Min = (selectionEditPositionRange.StartPosition.Line == line ? selectionEditPositionRange.StartPosition.Character : 0);
					if (this.View.SyntaxEditor.VirtualSpaceAtLineEndEnabled)
						range.Max = (selectionEditPositionRange.EndPosition.Line == line ? selectionEditPositionRange.EndPosition.Character : short.MaxValue);
					else
						range.Max = (selectionEditPositionRange.EndPosition.Line == line ? selectionEditPositionRange.EndPosition.Character : displayLine.CellCount + 1);
				}
			}

			return range;
		}

		#region GetSelectionTextRanges
		/// <summary>
		/// Returns the document's offset ranges that are selected by the selection.
		/// </summary>
		/// <param name="characters">If not null, returns a string containing all the characters that were selected.</param>
		/// <param name="checkReadOnly">Indicates whether to return null when the selected text is read-only.</param>
		/// <returns>The document's offset ranges that are selected by the selection; or, null if the selected text is read-only.</returns>
		internal Range[] GetSelectionTextRanges(StringBuilder characters, bool checkReadOnly) {
			if (this.mode == SelectionModes.Block)
				return BuildLineRanges(characters, checkReadOnly, true, 1);

			if ((checkReadOnly) && (this.View.SyntaxEditor.Document.IsTextRangeReadOnly(this.textRange.NormalizedTextRange)))
				return null;

			// Copy the text ranges
			if ((characters != null) && (this.Length > 0))
				characters.Append(this.View.SyntaxEditor.Document.GetSubstring(this.textRange.NormalizedTextRange));

			Range[] rangeList = new Range[this.EditPositionRange.Lines];
			
			rangeList[0] = new Range(this.FirstEditPosition.Character, (rangeList.Length > 1 ? short.MaxValue : this.LastEditPosition.Character));

			for (int itemIndex = 1; itemIndex < rangeList.Length - 1; itemIndex++)
				rangeList[itemIndex] = new Range(0, short.MaxValue);

			if (rangeList.Length > 1)
				rangeList[rangeList.Length - 1] = new Range(0, this.LastEditPosition.Character);
			
			return rangeList;
		}
		#endregion
		
		/// <summary>
		/// Gets or sets whether the selection is a find and replace selection.
		/// </summary>
		/// <value>True if the selection is a find and replace selection; otherwise, false.</value>
		internal bool IsFindReplaceSelection {
			get {
				return isFindReplaceSelection;
			}
			set {
				isFindReplaceSelection = value;
			}
		}

		/// <summary>
		/// Handles behavior that needs to occur after the selection has changed.
		/// </summary>
		private void OnSelectionChanged(SelectionEventArgs e) {
			DocumentPosition endDocumentPosition = EndDocumentPosition;

			if (this.View.SyntaxEditor.Document.AutoCaseCorrectEnabled) {
				if (endDocumentPosition.Line != startBackup.Line) {
					if ((startBackup.Line != -1) &&
						(startBackup.Line < this.View.SyntaxEditor.Document.Lines.Count)) {
						if ((!this.View.SyntaxEditor.Document.AutoCaseCorrectOnlyOnModification) ||
							((this.View.SyntaxEditor.Document.LastModificationTextRange.StartOffset >= this.View.SyntaxEditor.Document.Lines.GetLineStartOffset(startBackup.Line)) &&
							(this.View.SyntaxEditor.Document.LastModificationTextRange.EndOffset <= this.View.SyntaxEditor.Document.Lines.GetLineEndOffset(startBackup.Line)))) {
							TextRange caseCorrectedTextRange = this.View.SyntaxEditor.Document.CaseCorrectText(startBackup.Line, startBackup.Line);

							if (!caseCorrectedTextRange.IsDeleted) {
								EditPositionRange correctedEditPositionRange = new EditPositionRange(this.View.OffsetToPosition(caseCorrectedTextRange.StartOffset), this.View.OffsetToPosition(caseCorrectedTextRange.EndOffset));
								e.RepaintEditPositionRange = QuaneniaSoftware.SyntaxEditor.EditPositionRange.Union(e.RepaintEditPositionRange, correctedEditPositionRange);
								this.View.SyntaxEditor.OnCaseCorrected(caseCorrectedTextRange);
							}
						}
					}
				}
			}
			
			e.SetPositions(startBackup, endDocumentPosition, this.View.GetCharacterColumn(EndEditPosition));
			startBackup = endDocumentPosition;
			
			if (SelectionChangedDelegate == null)
				return;
			
			SelectionChangedDelegate(this, e);
		}

		internal bool PreventLossOfFocus { get { return preventLossOfFocus; } }

		/// <summary>
		/// Caches off the virtual column that is currently in use based on the end of the current selection.
		/// </summary>
		internal void UpdatePreferredColumn() {
			EditPosition editPosition = EndEditPosition;
			VisualLine displayLine = this.View.DisplayLines.GetRenderInfo(editPosition.Line);
			this.virtualColumn = displayLine.CellAt(editPosition.Character).Column;
		}
		
		/// <summary>
		/// Selects the specified text range, saving the current selection so that it can be restored.
		/// </summary>
		/// <param name="textRange">A <see cref="TextRange"/> representing how SyntaxEditor should select.</param>
		public void CodeBlockExpand(TextRange textRange) {
			if (this.findReplaceHistory == null)
				this.findReplaceHistory = new Stack();
			this.findReplaceHistory.Push(this.TextRange);

			ApplyTextRange(textRange, SelectionModes.ContinuousStream, false);
			UpdatePreferredColumn();
		}

		/// <summary>
		/// Collapses the current selection.
		/// </summary>
		public void Collapse() {
			View.RaiseEditCommand(new CollapseSelectionCommand());
		}

		/// <summary>
		/// Gets whether the given offset is contained within the current selection.
		/// </summary>
		/// <param name="offset">A zero-based offset value.</param>
		/// <returns>
		/// true if the offset is contained within the selection; otherwise, false.
		/// </returns>
		public bool Contains(int offset) {
			return this.textRange.Contains(offset);
		}

		/// <summary>
		/// Gets whether the given position is contained within the current selection.
		/// </summary>
		/// <param name="position">A <see cref="DocumentPosition"/>.</param>
		/// <returns>
		/// true if the position is contained within the selection; otherwise, false.
		/// </returns>
		public bool Contains(DocumentPosition position) {
			return this.DocumentPositionRange.Contains(position);
		}

		/// <summary>
		/// Gets whether the given position is contained within the current selection.
		/// </summary>
		/// <param name="position">An <see cref="EditPosition"/>.</param>
		/// <returns>
		/// true if the position is contained within the selection; otherwise, false.
		/// </returns>
		public bool Contains(EditPosition position) {
			return this.EditPositionRange.Contains(position);
		}

		/// <summary>
		/// Gets the encompassing document position range of the selection.
		/// </summary>
		/// <value>A <see cref="DocumentPositionRange"/> that indicates the encompassing range.</value>
        
		public DocumentPositionRange DocumentPositionRange {
			get { return new DocumentPositionRange(StartDocumentPosition, EndDocumentPosition); }
		}

		/// <summary>
		/// Gets or sets the encompassing edit position range of the selection.
		/// </summary>
		/// <value>An <see cref="EditPositionRange"/> that indicates the encompassing range.</value>
        
		public EditPositionRange EditPositionRange { 
			get { return new EditPositionRange(StartEditPosition, EndEditPosition); }
			set { SelectRange(value); }
		}

		/// <summary>
		/// Gets the document position of the end of the selection.
		/// </summary>
		/// <value>A <see cref="DocumentPosition"/> indicating the position at the end of the selection.</value>

		public DocumentPosition EndDocumentPosition { 
			get { return this.View.SyntaxEditor.Document.OffsetToPosition(this.textRange.EndOffset); }
		}

		/// <summary>
		/// Gets or sets the edit position of the end of the selection.
		/// </summary>
		/// <value>An <see cref="EditPosition"/> indicating the position at the end of the selection.</value>

		public EditPosition EndEditPosition {
			get { return CreateEditPositionFromOffset(this.textRange.EndOffset, this.masterLine, this.masterCharacter); }
			set { SelectRange(StartEditPosition, value); }
		}

		/// <summary>
		/// Gets or sets the zero-based, absolute offset of the end of the selection.
		/// </summary>
		/// <value>The offset at the last point in the selection.</value>
        
		public int EndOffset { 
			get { return this.textRange.EndOffset; }
			set { SelectRange(new TextRange(StartOffset, value)); }
		}

		/// <summary>
		/// Gets whether the <see cref="Selection"/> instance's events are suspended.
		/// </summary>
		/// <value>A boolean indicating whether the events are suspended.</value>

		public bool EventsSuspended {
			get {return eventsSuspended > 0;}
		}

		/// <summary>
		/// Gets the first document position in the selection.
		/// </summary>
		/// <value>A <see cref="DocumentPosition"/> indicating the first position in the selection.</value>

		public DocumentPosition FirstDocumentPosition { 
			get {
				if (IsNormalized)
					return StartDocumentPosition;
				else
					return EndDocumentPosition;
			}
		}

		/// <summary>
		/// Gets the first edit position in the selection.
		/// </summary>
		/// <value>An <see cref="EditPosition"/> indicating the first position in the selection.</value>

		public EditPosition FirstEditPosition { 
			get {
				if (IsNormalized)
					return StartEditPosition;
				else
					return EndEditPosition;
			}
		}

		/// <summary>
		/// Gets the zero-based, absolute offset of the first offset in the selection.
		/// </summary>
		/// <value>The offset at the first point in the selection.</value>

		public int FirstOffset {
			get { return this.textRange.FirstOffset; }
		}

		/// <summary>
		/// Gets whether the selection is normalized, meaning it is not backwards.
		/// </summary>
		/// <value>True if the selection is not backwards; otherwise, false.</value>

		public bool IsNormalized { 
			get {
				if (this.textRange.IsZeroLength) {
					if (this.slave < this.masterLine)
						return true;
					else if (this.slave > this.masterLine)
						return false;
					else
						return (this.start <= this.masterCharacter);
				}
				else
					return this.textRange.IsNormalized;
			}
		}

		/// <summary>
		/// Gets whether the selection contains text that is not able to be modified.
		/// </summary>
		/// <value>True if the selection contains text that is not able to be modified; otherwise, false.</value>

		public bool IsReadOnly { 
			get {
				if (this.View.SyntaxEditor.Document.ReadOnly)
					return true;
				else if (this.IsZeroLength)
					return View.SyntaxEditor.Document.IsTextRangeReadOnly(new TextRange(EndOffset, EndOffset + 1));
				else if (mode == SelectionModes.Block)
					return (this.BuildLineRanges(null, true, true, 1) == null);
				else
					return this.View.SyntaxEditor.Document.IsTextRangeReadOnly(this.textRange);
			}
		}

		/// <summary>
		/// Gets whether the selection is zero-length.
		/// </summary>
		/// <value>True if the selection zero-length; otherwise, false.</value>

		public bool IsZeroLength { 
			get {
				if (this.textRange.IsZeroLength) {
					if (this.slave == this.masterLine)
						if (this.start == this.masterCharacter)
							return true;
				}
				return false;
			}
		}
        
		/// <summary>
		/// Gets the document position of the last position of the selection.
		/// </summary>
		/// <value>A <see cref="DocumentPosition"/> indicating the last position of the selection.</value>

		public DocumentPosition LastDocumentPosition { 
			get {
				if (IsNormalized)
					return EndDocumentPosition;
				else
					return StartDocumentPosition;
			}
		}

		/// <summary>
		/// Gets the edit position of the last position of the selection.
		/// </summary>
		/// <value>An <see cref="EditPosition"/> indicating the last position of the selection.</value>

		public EditPosition LastEditPosition { 
			get {
				if (IsNormalized)
					return EndEditPosition;
				else
					return StartEditPosition;
			}
		}

		/// <summary>
		/// Gets the zero-based, absolute offset of the last offset in the selection.
		/// </summary>
		/// <value>The offset at the last point in the selection.</value>

		public int LastOffset {
			get { return this.textRange.LastOffset; }
		}

		/// <summary>
		/// Gets the length of the selection (zero if nothing is selected).
		/// </summary>
		/// <value>An integer indicating the length of the selection.</value>

		public int Length { 
			get { return this.textRange.AbsoluteLength; }
		}

		/// <summary>
		/// Gets the type of <c>SelectionMode</c>
		/// </summary>
		/// <value>The type of <c>SelectionMode</c> being used.</value>

		public SelectionModes Mode {
			get { return this.mode; }
		}

		/// <summary>
		/// Moves the selection down one display line.
		/// </summary>
		public void MoveDown() {
			View.RaiseEditCommand(new MoveDownCommand());
		}

		/// <summary>
		/// Moves the selection left one character.
		/// </summary>
		public void MoveLeft() {
			View.RaiseEditCommand(new MoveLeftCommand());
		}
		
		/// <summary>
		/// Moves the selection down one page of display lines.
		/// </summary>
		public void MovePageDown() {
			View.RaiseEditCommand(new MovePageDownCommand());
		}
		
		/// <summary>
		/// Moves the selection up one page of display lines.
		/// </summary>
		public void MovePageUp() {
			View.RaiseEditCommand(new MovePageUpCommand());
		}
		
		/// <summary>
		/// Moves the selection right one character.
		/// </summary>
		public void MoveRight() {
			View.RaiseEditCommand(new MoveRightCommand());
		}
		
		/// <summary>
		/// Moves the selection to the end of the document.
		/// </summary>
		public void MoveToDocumentEnd() {
			View.RaiseEditCommand(new MoveToDocumentEndCommand());
		}
		
		/// <summary>
		/// Moves the selection to the start of the document.
		/// </summary>
		public void MoveToDocumentStart() {
			View.RaiseEditCommand(new MoveToDocumentStartCommand());
		}

		/// <summary>
		/// Moves the selection to the end of the display line.
		/// </summary>
		public void MoveToLineEnd() {
			View.RaiseEditCommand(new MoveToLineEndCommand());
		}

		/// <summary>
		/// Moves the selection to the first non-whitespace character of the display line, or the second such character
		/// if the first position is already at that position.
		/// </summary>
		public void MoveToLineStartAfterIndentation() {
			View.RaiseEditCommand(new MoveToLineStartAfterIndentationCommand());
		}
		
		/// <summary>
		/// Moves the selection to the start of the display line.
		/// </summary>		
		public void MoveToLineStart() {
			View.RaiseEditCommand(new MoveToLineStartCommand());
		}

		/// <summary>
		/// Moves the selection to the matching brace character.
		/// </summary>
		/// <remarks>Moving to a corresponding bracing character requires that selection only be a single
		/// character that is an open or close brace (i.e., "{" or "}").</remarks>
		public void MoveToMatchingBracket() {
			View.RaiseEditCommand(new MoveToMatchingBracketCommand());
		}
		
		/// <summary>
		/// Moves the selection to the first non-whitespace character of the next display line, or the second such character
		/// if the first position is already at that position.
		/// </summary>
		public void MoveToNextLineStartAfterIndentation() {
			View.RaiseEditCommand(new MoveToNextLineStartAfterIndentationCommand());
		}
		
		/// <summary>
		/// Moves the selection to the start of the next word.
		/// </summary>
		public void MoveToNextWord() {
			View.RaiseEditCommand(new MoveToNextWordCommand());
		}
		
		/// <summary>
		/// Moves the selection to the first non-whitespace character of the previous display line, or the second such character
		/// if the first position is already at that position.
		/// </summary>
		public void MoveToPreviousLineStartAfterIndentation() {
			View.RaiseEditCommand(new MoveToPreviousLineStartAfterIndentationCommand());
		}
		
		/// <summary>
		/// Moves the selection to the start of the previous word.
		/// </summary>
		public void MoveToPreviousWord() {
			View.RaiseEditCommand(new MoveToPreviousWordCommand());
		}
		
		/// <summary>
		/// Moves the selection to the end of the visible line display line range.
		/// </summary>
		public void MoveToVisibleBottom() {
			View.RaiseEditCommand(new MoveToVisibleBottomCommand());
		}
		
		/// <summary>
		/// Moves the selection to the start of the visible display line range.
		/// </summary>
		public void MoveToVisibleTop() {
			View.RaiseEditCommand(new MoveToVisibleTopCommand());
		}
		
		/// <summary>
		/// Moves the selection up one display line.
		/// </summary>
		public void MoveUp() {
			View.RaiseEditCommand(new MoveUpCommand());
		}
		
		/// <summary>
		/// Resumes raising selection events.
		/// </summary>
		public void ResumeEvents() {
			SuspendEvents(false);
		}

		/// <summary>
		/// Selects all text.
		/// </summary>
		public void SelectAll() { 
			View.RaiseEditCommand(new SelectAllCommand());
		}
		
		/// <summary>
		/// Selects a single character down the column.
		/// </summary>
		public void SelectBlockDown() {
			View.RaiseEditCommand(new SelectBlockDownCommand());
		}
		
		/// <summary>
		/// Selects a single character to the left.
		/// </summary>
		public void SelectBlockLeft() {
			View.RaiseEditCommand(new SelectBlockLeftCommand());
		}
		
		/// <summary>
		/// Selects a single character to the right.
		/// </summary>
		public void SelectBlockRight() {
			View.RaiseEditCommand(new SelectBlockRightCommand());
		}
		
		/// <summary>
		/// Selects the current word and the next word if applicable.
		/// </summary>
		public void SelectBlockToNextWord() {
			View.RaiseEditCommand(new SelectToNextWordCommand());
		}
		
		/// <summary>
		/// Selects the current word and the previous word if applicable.
		/// </summary>
		public void SelectBlockToPreviousWord() {
			View.RaiseEditCommand(new SelectToPreviousWordCommand());
		}
		
		/// <summary>
		/// Selects a single character up the column.
		/// </summary>
		public void SelectBlockUp() {
			View.RaiseEditCommand(new SelectBlockUpCommand());
		}
		
		/// <summary>
		/// Moves the selection down one line.
		/// </summary>
		public void SelectDown() {
			View.RaiseEditCommand(new SelectDownCommand());
		}
		
		/// <summary>
		/// Moves the selection left one character.
		/// </summary>
		public void SelectLeft() {
			View.RaiseEditCommand(new SelectLeftCommand());
		}
		
		/// <summary>
		/// Moves the selection down one page.
		/// </summary>
		public void SelectPageDown() {
			View.RaiseEditCommand(new SelectPageDownCommand());
		}
		
		/// <summary>
		/// Moves the selection up one page.
		/// </summary>
		public void SelectPageUp() {
			View.RaiseEditCommand(new SelectPageUpCommand());
		}
		
		/// <summary>
		/// Selects the specified text range within the document.
		/// </summary>
		/// <param name="offset">An integer representing a zero-based, absolute position within the document's text of where the selection should start.</param>
		/// <param name="length">The length of the selection.</param>
		/// <remarks>The current selection mode is used.</remarks>
		
		public void SelectRange(int offset, int length) {
			SelectRange(new TextRange(offset, offset + length), this.mode);
		}
		
		/// <summary>
		/// Selects the specified text range within the document.
		/// </summary>
		/// <param name="offset">An integer representing a zero-based, absolute position within the document's text of where the selection should start.</param>
		/// <param name="length">The length of the selection.</param>
		/// <param name="mode">A <see cref="SelectionModes"/> enumeration member.</param>
		
		public void SelectRange(int offset, int length, SelectionModes mode) {
			SelectRange(new TextRange(offset, offset + length), mode);
		}

		/// <summary>
		/// Makes a selection based on the specified text range.
		/// </summary>
		/// <param name="textRange">A <see cref="TextRange"/> representing how SyntaxEditor should select.</param>
		/// <remarks>The current selection mode is used.</remarks>

		public void SelectRange(TextRange textRange) {
			SelectRange(textRange, this.mode);
		}
		
		/// <summary>
		/// Makes a selection based on the specified text range.
		/// </summary>
		/// <param name="textRange">A <see cref="TextRange"/> representing how SyntaxEditor should select.</param>
		/// <param name="mode">A <see cref="SelectionModes"/> representing the mode to use in making the selection.</param>

		public void SelectRange(TextRange textRange, SelectionModes mode) {
			ApplyTextRange(textRange, mode);
			UpdatePreferredColumn();
		}

		/// <summary>
		/// Makes a selection between the specified edit positions.
		/// </summary>
		/// <param name="startEditPosition">The <see cref="EditPosition"/> where the selection starts.</param>
		/// <param name="endEditPosition">The <see cref="EditPosition"/> where the selection ends.</param>
		/// <remarks>The current selection mode is used.</remarks>
		
		public void SelectRange(EditPosition startEditPosition, EditPosition endEditPosition) {
			SelectRange(new EditPositionRange(startEditPosition, endEditPosition), this.mode);
		}

		/// <summary>
		/// Makes a selection based on the specified edit position range.
		/// </summary>
		/// <param name="editPositionRange">An <see cref="EditPositionRange"/>.</param>
		/// <remarks>The current selection mode is used.</remarks>

		public void SelectRange(EditPositionRange editPositionRange) {
			SelectRange(editPositionRange, this.mode);
		}

		/// <summary>
		/// Makes a selection between the specified edit positions.
		/// </summary>
		/// <param name="startEditPosition">The <see cref="EditPosition"/> where the selection starts.</param>
		/// <param name="endEditPosition">The <see cref="EditPosition"/> where the selection ends.</param>
		/// <param name="mode">A <see cref="SelectionModes"/> member.</param>
		
		public void SelectRange(EditPosition startEditPosition, EditPosition endEditPosition, SelectionModes mode) {
			SelectRange(new EditPositionRange(startEditPosition, endEditPosition), mode);
		}

		/// <summary>
		/// Makes a selection based on the specified edit position range.
		/// </summary>
		/// <param name="editPositionRange">An <see cref="EditPositionRange"/>.</param>
		/// <param name="mode">A <see cref="SelectionModes"/> enumeration member.</param>
		
		public void SelectRange(EditPositionRange editPositionRange, SelectionModes mode) {
			ApplyEditPositionRange(editPositionRange, mode);
			UpdatePreferredColumn();
		}
		
		/// <summary>
		/// Moves the selection right one character.
		/// </summary>
		public void SelectRight() {
			View.RaiseEditCommand(new SelectRightCommand());
		}
		
		/// <summary>
		/// Moves the selection to the end of the document.
		/// </summary>
		public void SelectToDocumentEnd() {
			View.RaiseEditCommand(new SelectToDocumentEndCommand());
		}
		
		/// <summary>
		/// Moves the selection to the start of the document.
		/// </summary>
		public void SelectToDocumentStart() {
			View.RaiseEditCommand(new SelectToDocumentStartCommand());
		}
		
		/// <summary>
		/// Moves the selection to the end of the display line.
		/// </summary>
		public void SelectToLineEnd() {
			View.RaiseEditCommand(new SelectToLineEndCommand());
		}

		/// <summary>
		/// Moves the selection to the first non-whitespace character of the display line, or the second such character
		/// if the first position is already at that position.
		/// </summary>
		public void SelectToLineStartAfterIndentation() {
			View.RaiseEditCommand(new SelectToLineStartAfterIndentationCommand());
		}
		
		/// <summary>
		/// Moves the selection to the start of the display line.
		/// </summary>
		public void SelectToLineStart() {
			View.RaiseEditCommand(new SelectToLineStartCommand());
		}
		
		/// <summary>
		/// Moves the selection to the matching brace character.
		/// </summary>
		/// <remarks>Moving to a corresponding bracing character requires that selection only be a single
		/// character that is an open or close brace (i.e., "{" or "}").</remarks>
		public void SelectToMatchingBracket() {
			View.RaiseEditCommand(new SelectToMatchingBracketCommand());
		}
		
		/// <summary>
		/// Moves the selection to the start of the next word.
		/// </summary>
		public void SelectToNextWord() {
			View.RaiseEditCommand(new SelectToNextWordCommand());
		}
		
		/// <summary>
		/// Moves the selection to the start of the previous word.
		/// </summary>
		public void SelectToPreviousWord() {
			View.RaiseEditCommand(new SelectToPreviousWordCommand());
		}
		
		/// <summary>
		/// Moves the selection to the end of the visible line display line range.
		/// </summary>
		public void SelectToVisibleBottom() {
			View.RaiseEditCommand(new SelectToVisibleBottomCommand());
		}
		
		/// <summary>
		/// Moves the selection to the start of the visible display line range.
		/// </summary>
		public void SelectToVisibleTop() {
			View.RaiseEditCommand(new SelectToVisibleTopCommand());
		}
		
		/// <summary>
		/// Moves the selection up one display line.
		/// </summary>
		public void SelectUp() {
			View.RaiseEditCommand(new SelectUpCommand());
		}
		
		/// <summary>
		/// Selects the word currently under the selection.
		/// </summary>
		public void SelectWord() {
			View.RaiseEditCommand(new SelectWordCommand());
		}
		
		/// <summary>
		/// Gets the start document position of the selection (where the selection began).
		/// </summary>
		/// <value>A <see cref="DocumentPosition"/> indicating the position at the beginning of the selection.</value>

		public DocumentPosition StartDocumentPosition { 
			get { return this.View.SyntaxEditor.Document.OffsetToPosition(this.textRange.StartOffset); }
		}

		/// <summary>
		/// Gets or sets the start edit position of the selection (where the selection began).
		/// </summary>
		/// <value>An <see cref="EditPosition"/> indicating the position at the beginning of the selection.</value>

		public EditPosition StartEditPosition { 
			get { return CreateEditPositionFromOffset(this.textRange.StartOffset, this.slave, this.start); }
			set { SelectRange(value, value, SelectionModes.ContinuousStream); }
		}
		
		/// <summary>
		/// Gets or sets the zero-based, absolute offset of the start of the selection.
		/// </summary>
		/// <value>The offset at the first point in the selection.</value>
        
		public int StartOffset {
			get { return this.textRange.StartOffset; }
			set { SelectRange(new TextRange(value, value)); }
		}

		/// <summary>
		/// Suspends raising selection events.
		/// </summary>

		public void SuspendEvents() {
			eventsSuspended = (byte)System.Math.Min(eventsSuspended + 1, (int)byte.MaxValue);
		}
		
		/// <summary>
		/// Gets or sets the text range of the selection.
		/// </summary>
		/// <value>A <see cref="TextRange"/> that represents the currently selected text.</value>
		/// <remarks>This property does not normalize the text, so the <see cref="TextRange.FirstOffset"/> may not be the text range's <see cref="TextRange.StartOffset"/> (and the <see cref="TextRange.LastOffset"/> may not be the
		/// text range's <see cref="TextRange.EndOffset"/>).  For read-only access to the normalized text range, use the read-only <see cref="TextRange.NormalizedTextRange"/> property.</remarks>
		
		public TextRange TextRange {
			get { return (TextRange)this.textRange.Clone(); }
			set { SelectRange(value); }
		}

		/// <summary>
		/// Gets the instance of the <see cref="EditorView"/> to which the caret belongs.
		/// </summary>
		/// <value>An <see cref="EditorView"/> that contains the caret.</value>

		public EditorView View {
			get { return view; }
		}
	}
}
