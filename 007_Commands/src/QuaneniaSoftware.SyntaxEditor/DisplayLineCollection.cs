using QuaneniaSoftware.Drawing;
using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor{

	/// <summary>
	/// Represents the collection of lines in the editor.
	/// </summary>
	public class DisplayLineCollection {
		#region Private Structures

		/// <summary>
		/// Represents a collapsed outlining node that is displayed within a line.
		/// </summary>
		internal class LineSegment {
			internal int Length;
			internal OutliningNode Outline;

			/// <summary>
			/// Initializes a new instance of the <see cref="LineSegment"/> class.
			/// </summary>
			internal LineSegment(OutliningNode node, int length) {
				this.Outline =	node;
				this.Length = length;
			}
		}

		#endregion

		// Constants
		private const int NoVirtualNode = -32768;											// Indicates that a line has no stored values
		/// <summary>
		/// When the cache holds more than this many entries it is emptied before the next add, so
		/// it never holds more than 101.
		/// </summary>
		private const int MaxRenderInfoCacheSize = 100;										// The number of render infos that are cached before the cache is cleared

		// Members
		private ArrayList virtualOutliningNodes;																// A collection of hashtables that store the values of lines by their keys
		/// <summary>
		/// In wrapped mode these four lists run in parallel with one entry per display line; every
		/// insert and remove touches all four at the same index. In document-line mode all of them
		/// are null.
		/// </summary>
		private CompactIntList	offsetList;
		private CompactIntList	virtualOutliningNodeStartOffsetList;				// The hashtable key for each line
		private CompactIntList	documentLineIndexList;							// The document line index for each line
		private ByteBuffer lineOutliningStateList;										// Stores the outlining state for each line

		private bool isInitialized;														// A value indicating whether the lines are being updated
		/// <summary>
		/// Starts at NoVirtualNode, so the first key handed out is -32767.
		/// </summary>
		private int virtualPosition;						// The last key that was assigned to a line

		private bool				useDocumentLines = true;
		private bool				wordWrappingDisabled;
		private SyntaxEditor	syntaxEditor;
		internal int				LayoutVersion;
		/// <summary>
		/// Maximum line width in pixels; int.MaxValue until SetMaxLineWidth is called, so width
		/// alone never forces a break.
		/// </summary>
		private int					hyphenAdvanceBeyondLastCharIndex	= int.MaxValue;
		private Range				inlineSpanIndicatorEffectedLineRange = Range.Empty;
		/// <summary>
		/// Keyed by display line index; cleared on every rebuild or modification, so entries never
		/// outlive a layout.
		/// </summary>
		private Hashtable			renderInfoCache = new Hashtable();

		/// <summary>
		/// Initializes a new instance of the <see cref="DisplayLineCollection"/> class.
		/// </summary>
		internal DisplayLineCollection(SyntaxEditor syntaxEditor, bool wordWrappingDisabled) {
			this.syntaxEditor =	syntaxEditor;
			this.wordWrappingDisabled = wordWrappingDisabled;
			
			// useDocumentLines starts true; if the settings need display lines,
			// ToggleDocumentLines flips it and rebuilds, otherwise Rebuild just nulls the lists.
			// Either way Rebuild runs once.
			if (this.ShouldUseDocumentLines != this.useDocumentLines)
				this.ToggleDocumentLines();
			else
				this.Rebuild();
		}

		/// <summary>
		/// Determines whether the specified line has a flag set in the specified value collection.
		/// </summary>
		/// <param name="lineIndex">The index of the line to check.</param>
		/// <param name="index">The index of the value collection to check.</param>
		/// <returns>
		///		<c>true</c> if the specified line is flagged; otherwise, <c>false</c>.
		/// </returns>
		internal bool IsLineFlagged(int lineIndex, int index) {
			if (!this.useDocumentLines && !this.IsVirtualLine(lineIndex)) {
				if (this.virtualOutliningNodeStartOffsetList != null) {
					int key = this.virtualOutliningNodeStartOffsetList[lineIndex];
					if (key != NoVirtualNode) {
						Hashtable hashtable = (Hashtable)this.virtualOutliningNodes[index];
						object hashNode = hashtable[key];
						if (hashNode != null)
							return (bool)hashNode;
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// Retrieves the document line index for a specified display line index.
		/// </summary>
		/// <param name="lineNumber">The display line to retrieve a document line index for.</param>
		/// <returns>The document line index, or <c>-1</c> if the line is virtual.</returns>
		internal int GetDocumentLineIndex(int lineNumber) {
			if (this.IsVirtualLine(lineNumber))
				return -1;
			
			if (this.useDocumentLines)
				return lineNumber;
				
			return this.documentLineIndexList[lineNumber];
		}
		
		/// <summary>
		/// Gets the render information for the specified line.
		/// </summary>
		/// <param name="lineNumber">The line to get render information for.</param>
		/// <returns>A <see cref="VisualLine"/>.</returns>
		internal VisualLine GetRenderInfo(int lineNumber) {
			VisualLine renderInfo;
			// The cache is bypassed while lines are being rebuilt, since its entries may describe
			// the old layout.
			if (!this.isInitialized) {
				renderInfo = this.renderInfoCache[lineNumber] as VisualLine;
				if (renderInfo != null)
					return renderInfo;
			}

			EditorTextMetrics renderingCache = this.syntaxEditor.RenderingCache;
			// Capped at 255 so the tab size fits in a byte.
			byte tabSize = (byte)Math.Min(255, this.syntaxEditor.Document.TabSize);
			// Indexes at or past Count get an empty line at the document end instead of an
			// exception.
			if (this.IsVirtualLine(lineNumber)) {
				return new VisualLine(this.syntaxEditor.Document.Length, tabSize,
					renderingCache.GetFontAt(this.syntaxEditor.Document.Lines.Count - 1, this.syntaxEditor.Document.Length).HardLineEndWidth,
					renderingCache.GetCharWidthAt(this.syntaxEditor.Document.Lines.Count - 1, this.syntaxEditor.Document.Length),
					true);
			}

			DisplayLine displayLine = this[lineNumber];
			LineSegment[] segments = (LineSegment[])this.GetLineValue(lineNumber, 0);
			int segmentIndex = (segments != null ? 0 : -1);

			byte lineEndCharWidth;
			if (displayLine.HasHardLineBreak)
				lineEndCharWidth = renderingCache.GetCharWidth(displayLine.EndOffset);
			else
				lineEndCharWidth = renderingCache.GetFontAt(this.GetDocumentLineIndex(lineNumber), displayLine.EndOffset - 1).SoftLineEndWidth;

			int position = 0;
			int startOffset = displayLine.StartOffset;
			int endOffset = displayLine.EndOffset;
			renderInfo = new VisualLine(startOffset, tabSize, lineEndCharWidth, 
				renderingCache.GetCharWidthAt(this.GetDocumentLineIndex(lineNumber), endOffset), 
				(endOffset >= this.syntaxEditor.Document.Length));

			for (int offset = startOffset; offset < endOffset; offset++) {
				TextMarker marker;
				if (segmentIndex != -1 && offset == segments[segmentIndex].Outline.StartOffset) {
					// Add a collapsed outlining node as a single marker
					OutliningNode node = segments[segmentIndex].Outline;
					int length = node.Length;
					// A collapsed node ending in a line feed leaves the feed out of its marker so
					// the feed stays the line's hard break; this mirrors the skip in the private
					// OnDocumentModified.
					if (this.syntaxEditor.Document[offset + length - 1] == '\n' && node.ParseData != null && !node.ParseData.IsLanguageTransition)
						length--;

					// The marker carries the collapsed text width, clamped to the short range, and
					// spans the whole node.
					marker = new TextMarker(offset, position, (short)Math.Min(32767, segments[segmentIndex].Length), length);
					position += renderInfo.AppendChar(this.syntaxEditor.Document[offset], marker);
					// The loop's increment then lands on the first character after the node.
					offset += length - 1;

					if (++segmentIndex >= segments.Length)
						segmentIndex = -1;
				}
				else {
					marker = new TextMarker(offset, position, (short)renderingCache.GetCharWidth(offset));
					position += renderInfo.AppendChar(this.syntaxEditor.Document[offset], marker);
				}
			}

			// Emptied wholesale rather than trimmed; at most 101 entries are ever held.
			if (this.renderInfoCache.Count > MaxRenderInfoCacheSize)
				this.renderInfoCache.Clear();
			this.renderInfoCache[lineNumber] = renderInfo;
			return renderInfo;
		}
		
		/// <summary>
		/// Gets the number of characters in the line, excluding a trailing line feed.
		/// </summary>
		/// <param name="lineNumber">The line number of interest.</param>
		/// <returns>The number of characters.</returns>
		internal int GetLineLength(int lineNumber) {
			if (!this.useDocumentLines) {
				if (lineNumber < this.offsetList.Count() - 1) {
					int length = this.offsetList[lineNumber + 1] - this.offsetList[lineNumber];
					// A trailing line feed is not counted. Example: a line from offset 0 to next
					// start 6 over "hello\n" has length 5. The last line runs to the document end,
					// and indexes past it give 0.
					int lineFeedLength = (this.syntaxEditor.Document[this.offsetList[lineNumber + 1] - 1] == '\n' ? 1 : 0);
					return length - lineFeedLength;
				}
				else if (lineNumber == this.offsetList.Count() - 1)
					return this.syntaxEditor.Document.Length - this.offsetList[lineNumber];
			}
			else
				return this.syntaxEditor.Document.Lines.GetLineLength(lineNumber);
				
			return 0;
		}
		
		/// <summary>
		/// Gets the value stored for the specified line number.
		/// </summary>
		/// <param name="lineNumber">The line number of interest.</param>
		/// <param name="index">The index of the value collection of interest.</param>
		/// <returns>The value, if any.</returns>
		internal object GetLineValue(int lineNumber, int index) {
			if (!this.useDocumentLines && !this.IsVirtualLine(lineNumber)) {
				int key = this.virtualOutliningNodeStartOffsetList[lineNumber];
				if (key == NoVirtualNode)
					return null;
					
				Hashtable hashtable = (Hashtable)this.virtualOutliningNodes[index];
				return hashtable[key];
			}
			
			return null;
		}
		
		/// <summary>
		/// Retrieves the collapsed outlining node within a specified line that contains an offset.
		/// </summary>
		/// <param name="lineNumber">The line number of interest.</param>
		/// <param name="offset">The offset that the node must contain.</param>
		/// <returns>The node, if any.</returns>
		internal OutliningNode FindOutliningNode(int lineNumber, int offset) {
			if (!this.useDocumentLines) {
				if (this.IsVirtualLine(lineNumber))
					return null;

				LineSegment[] structs = (LineSegment[])this.GetLineValue(lineNumber, 0);
				if (structs != null) {
					int i = 0;
					while (i < structs.Length) {
						LineSegment vd = structs[i];
						if (vd.Outline.Contains(offset))
							return vd.Outline;
							
						i++;
					}
				}
				
				return null;
			}
			else
				return null;			
		}
		
		/// <summary>
		/// Retrieves the <see cref="DisplayLineOutliningState"/> for a specific line.
		/// </summary>
		/// <param name="lineNumber">The line number of interest.</param>
		/// <returns>The outlining state.</returns>
		internal DisplayLineOutliningState GetOutliningState(int lineNumber) {
			if (!this.useDocumentLines && !this.IsVirtualLine(lineNumber))
				return (DisplayLineOutliningState)this.lineOutliningStateList[lineNumber];
			return DisplayLineOutliningState.None;
		}

		/// <summary>
		/// Rebuilds the lines.
		/// </summary>
		internal void Rebuild() {
			this.renderInfoCache.Clear();
			// isInitialized turns off cache reads during the rebuild; the finally resets it even
			// on the early return or an exception.
			try {
				this.isInitialized = true;

				if (this.useDocumentLines) {
					this.offsetList	= null;
					this.virtualOutliningNodes = null;
					this.virtualOutliningNodeStartOffsetList	= null;
					this.documentLineIndexList	= null;
					this.lineOutliningStateList	= null;
					this.virtualPosition						= NoVirtualNode;
					return;
				}

				// Initialize the data
				this.offsetList						= new CompactIntList(this.syntaxEditor.Document.Lines.Count / 2);
				
				// Capacities start at half the document line count; the lists grow as needed.
				this.virtualOutliningNodes			= new ArrayList(3);
				this.virtualOutliningNodeStartOffsetList	= new CompactIntList(this.syntaxEditor.Document.Lines.Count / 2);
				this.documentLineIndexList			= new CompactIntList(this.syntaxEditor.Document.Lines.Count / 2);
				
				this.lineOutliningStateList			= new ByteBuffer(this.syntaxEditor.Document.Lines.Count / 2);
				
				this.virtualPosition = NoVirtualNode;
				// Value collection 0 holds LineSegment arrays, 1 the flag set for a divider before
				// a token and 2 the flag for one after; SetLineValue and GetLineValue callers
				// depend on these indexes.
				this.virtualOutliningNodes.Insert(0, new Hashtable());
				this.virtualOutliningNodes.Insert(1, new Hashtable());
				this.virtualOutliningNodes.Insert(2, new Hashtable());
				// The private OnDocumentModified always inserts at least one line, so Count - 1
				// below is a valid index.
				this.OnDocumentModified(0, 0, this.syntaxEditor.Document.Lines.Count - 1);
				if (this.syntaxEditor.Document.Outlining.Mode != OutliningMode.None)
					this.FastUpdate(0, this.Count - 1);
			}
			finally {
				this.isInitialized = false;
			}
		}

		/// <summary>
		/// Rebuilds the lines that contain the specified text range.
		/// </summary>
		/// <param name="textRange">The text range to update.</param>
		internal void UpdateRange(TextRange textRange) {
			this.renderInfoCache.Clear();
			if (this.useDocumentLines) {
				return;
			}
			
			try {
				this.isInitialized = true;
				
				int startLineIndex;
				int endLineIndex;
				int startVirtualLineIndex;
				int endVirtualLineIndex;
				object lockObj;
				// The document lines are read under the editor's SyncRoot; lockObj keeps the same
				// object for Exit.
				System.Threading.Monitor.Enter(lockObj = this.syntaxEditor.SyncRoot);
				try {
					startLineIndex = this.syntaxEditor.Document.Lines.IndexOf(textRange.StartOffset);
					endLineIndex = startLineIndex;
					
					// The second search runs only when the range ends on a later document line.
					if (!this.syntaxEditor.Document.Lines[endLineIndex].Contains(textRange.EndOffset))
						endLineIndex = this.syntaxEditor.Document.Lines.IndexOf(textRange.EndOffset);

					// Rebuilding starts at the display line holding the start of that document
					// line, so all its wrapped lines are redone.
					startVirtualLineIndex = this.IndexOf(this.syntaxEditor.Document.Lines[startLineIndex].StartOffset);
					
					// That display line may belong to an earlier document line, for example when
					// the start lies inside a collapsed node, so its own document line index is
					// used.
					startLineIndex = this.GetDocumentLineIndex(startVirtualLineIndex);
					// Old entries must be removed before new ones are inserted at the same index;
					// the returned index minus one is the last rebuilt display line.
					this.ClearVirtualOutliningNodes(startVirtualLineIndex, endLineIndex);
					endVirtualLineIndex = this.OnDocumentModified(startVirtualLineIndex, startLineIndex, endLineIndex) - 1;
					
					if (this.syntaxEditor.Document.Outlining.Mode != OutliningMode.None)
						this.FastUpdate(startVirtualLineIndex, endVirtualLineIndex);
				}
				finally {
					System.Threading.Monitor.Exit(lockObj);
				}
			}
			finally {
				this.isInitialized = false;
			}
		}

		/// <summary>
		/// Updates the lines after a document modification and extends the dirty text range.
		/// </summary>
		/// <param name="info">The <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		internal void OnDocumentModified(DocumentModificationEventArgs info) {
			this.renderInfoCache.Clear();
			
			if (this.useDocumentLines)
				return;

			this.inlineSpanIndicatorEffectedLineRange = Range.Empty;
			int count = this.Count;
			int startVirtualLineIndex;

			// A full text replacement invalidates every offset, so the whole layout is rebuilt.
			if (info.Modification.HasFlag(DocumentModificationFlags.TextReplacement)) {
				this.Rebuild();
				startVirtualLineIndex = 0;
			}
			else {
				try {
					this.isInitialized = true;
					
					// Determine positions in the document to start formatting and adjusting the dirty text range
					int dirtyStartDocumentPosition													= info.Modification.StartOffset;
					// The larger end covers both deletions and insertions. Example: replacing 2
					// characters at 10 with 5 gives ends 12 and 15, so 15 is used.
					int dirtyEndDocumentPosition													= Math.Max(info.Modification.DeletionEndOffset, info.Modification.InsertionEndOffset);

					// Automatic outlining may change nodes outside the edit, so its parse range is
					// included.
					if (this.syntaxEditor.Document.Outlining.Mode == OutliningMode.Automatic && !info.Modification.OutliningParseTextRange.IsDeleted) {
						dirtyStartDocumentPosition																= Math.Min(dirtyStartDocumentPosition, info.Modification.OutliningParseTextRange.StartOffset);
						dirtyEndDocumentPosition																	= Math.Max(dirtyEndDocumentPosition, info.Modification.OutliningParseTextRange.EndOffset);
					}

					int startLineIndex																				= this.syntaxEditor.Document.Lines.IndexOf(dirtyStartDocumentPosition);
					int endLineIndex																				= startLineIndex;
					if (!this.syntaxEditor.Document.Lines[endLineIndex].Contains(dirtyEndDocumentPosition))
						endLineIndex																				= this.syntaxEditor.Document.Lines.IndexOf(dirtyEndDocumentPosition);

					startVirtualLineIndex																			= this.IndexOf(this.syntaxEditor.Document.Lines[startLineIndex].StartOffset);
					// The offset and document line shifts below come before clearing, so stored
					// document line indexes are in post-edit numbering when compared with
					// endLineIndex.
					startLineIndex																					= this.GetDocumentLineIndex(startVirtualLineIndex);
					
					// Adjust the line offset cache
					this.offsetList.IncrementFrom(startVirtualLineIndex, info.Modification.LengthDelta);
					
					// Adjust the document line indexes
					this.documentLineIndexList.IncrementFrom(startVirtualLineIndex, info.Modification.LinesDelta);
					
					// Refresh the lines that are affected by the update range
					this.ClearVirtualOutliningNodes(startVirtualLineIndex, endLineIndex);
					int endVirtualLineIndex																			= this.OnDocumentModified(startVirtualLineIndex, startLineIndex, endLineIndex) - 1;

					WordWrapType wordWrap;
					if (this.wordWrappingDisabled)
						wordWrap = this.syntaxEditor.PrintSettings.WordWrap;
					else
						wordWrap = this.syntaxEditor.WordWrap;

					// Example: if the first rebuilt line ends at 40 and the edit starts at 45, the
					// dirty range start moves back to that line's start so the rewrapped line is
					// repainted.
					switch (wordWrap) {
						case WordWrapType.Token:
						case WordWrapType.Word:
							// Check if the modification may have moved text onto the previous line
							if (this[startVirtualLineIndex].EndOffset < info.Modification.StartOffset)
								info.DirtyTextRange														= new TextRange(Math.Min(this[startVirtualLineIndex].StartOffset, info.DirtyTextRange.StartOffset), info.DirtyTextRange.EndOffset);
							break;
					}
					switch (this.syntaxEditor.Document.Outlining.Mode) {
						case OutliningMode.Manual:
							this.FastUpdate(startVirtualLineIndex, endVirtualLineIndex);
							info.DirtyTextRange															= TextRange.Union(info.DirtyTextRange, new TextRange(this[startVirtualLineIndex].StartOffset, this[endVirtualLineIndex].EndOffset));
							break;
							
						case OutliningMode.Automatic:
							// With no automatic outlining behavior the range is only remembered;
							// the next FastUpdate merges it in and clears it.
							if (this.syntaxEditor.Document.Language.AutomaticOutliningBehavior == AutomaticOutliningBehavior.None) {
								// Store the invalidated range
								this.inlineSpanIndicatorEffectedLineRange							= new Range(startVirtualLineIndex, endVirtualLineIndex);
							}
							else {
								this.FastUpdate(startVirtualLineIndex, endVirtualLineIndex);
								info.DirtyTextRange														= TextRange.Union(info.DirtyTextRange, new TextRange(this[startVirtualLineIndex].StartOffset, this[endVirtualLineIndex].EndOffset));
							}
							break;
					}
				}
				finally {
					this.isInitialized																			= false;
				}
			}

			// A changed line count shifts every line below, so the dirty range runs to
			// int.MaxValue and the extension loop is skipped.
			if (this.Count != count)
				info.DirtyTextRange = new TextRange(info.DirtyTextRange.StartOffset, int.MaxValue);

			if (info.DirtyTextRange.EndOffset == int.MaxValue)
				return;

			// Otherwise the range is extended through the following wrapped lines up to and
			// including the first one ending in a hard break; count is the line count before the
			// update.
			for (int i = startVirtualLineIndex; i < count; ++i) {
				info.DirtyTextRange = new TextRange(info.DirtyTextRange.StartOffset, Math.Max(this[i].EndOffset, info.DirtyTextRange.EndOffset));
				if (this[i].HasHardLineBreak)
					break;
			}
		}

		/// <summary>
		/// Called when a span indicator has been added to or removed from the managed collection.
		/// </summary>
		/// <param name="spanIndicator">The <see cref="SpanIndicator"/> that changed.</param>
		internal void OnSpanIndicatorChanged(SpanIndicator spanIndicator) {
			if (spanIndicator.HasFontChange)
				this.UpdateRange(spanIndicator.TextRange);
		}

		/// <summary>
		/// Scans all display lines.
		/// </summary>
		internal void ScanLines() {
			for (int i = 0; i < this.Count; i++) {
			}
		}

		/// <summary>
		/// Removes the lines that start at the specified line and belong to document lines up to the specified document line.
		/// </summary>
		private void ClearVirtualOutliningNodes(int startVirtualLineIndex, int endLineIndex) {
			int lineIndex = startVirtualLineIndex;
			// Removes display lines from the start while their document line is at most
			// endLineIndex, first dropping their stored values from every collection; the four
			// lists are then cut by the same range to stay parallel.
			while (lineIndex < this.offsetList.Count() && this.documentLineIndexList[lineIndex] <= endLineIndex) {
				int key = this.virtualOutliningNodeStartOffsetList[lineIndex];
				
				if (key != NoVirtualNode) {
					IEnumerator hashtables = this.virtualOutliningNodes.GetEnumerator();
					try {
						while (hashtables.MoveNext()) {
							Hashtable hashtable = (Hashtable)hashtables.Current;
							if (hashtable.ContainsKey(key))
								hashtable.Remove(key);
						}
					}
					finally {
						IDisposable disposable1 = hashtables as IDisposable;
						if (disposable1 != null) 
							disposable1.Dispose(); 
					}
				}

				++lineIndex;
			}
			
			// Remove the entries of the cleared lines
			this.offsetList.RemoveRange(startVirtualLineIndex, lineIndex - startVirtualLineIndex);
			this.virtualOutliningNodeStartOffsetList.RemoveRange(startVirtualLineIndex, lineIndex - startVirtualLineIndex);
			this.documentLineIndexList.RemoveRange(startVirtualLineIndex, lineIndex - startVirtualLineIndex);
			this.lineOutliningStateList.RemoveRange(startVirtualLineIndex, lineIndex - startVirtualLineIndex);
		}

		/// <summary>
		/// Sets the maximum width of a line.
		/// </summary>
		/// <param name="width">The maximum width.</param>
		internal void SetMaxLineWidth(int width) => 
			this.hyphenAdvanceBeyondLastCharIndex = width;

		/// <summary>
		/// Stores a value for the specified line.
		/// </summary>
		/// <param name="lineIndex">The index of the line to store the value for.</param>
		/// <param name="index">The index of the value collection to store the value in.</param>
		/// <param name="data">The value to store, or <c>null</c> to clear the value.</param>
		internal void SetLineValue(int lineIndex, int index, object data) {
			if (this.useDocumentLines || this.IsVirtualLine(lineIndex))
				return;

			int key = this.virtualOutliningNodeStartOffsetList[lineIndex];
			Hashtable hashtable;

			// Clearing never allocates a key; a line without one has nothing to clear.
			if (data == null) {
				if (key == NoVirtualNode)
					return;

				hashtable = (Hashtable)this.virtualOutliningNodes[index];
				if (hashtable.ContainsKey(key))
					hashtable.Remove(key);
				return;
			}

			// Keys come from virtualPosition, wrapping from int.MaxValue to int.MinValue.
			if (key == NoVirtualNode) {
				// Assign a new key to the line
				if (this.virtualPosition == int.MaxValue)
					this.virtualPosition = int.MinValue;
				else
					++this.virtualPosition;

				// NoVirtualNode is skipped so a real key is never mistaken for "no values".
				if (this.virtualPosition == NoVirtualNode)
					++this.virtualPosition;

				key = this.virtualPosition;
				this.virtualOutliningNodeStartOffsetList[lineIndex] = key;
			}
			
			// Store the value
			hashtable = (Hashtable)this.virtualOutliningNodes[index];
			hashtable[key] = data;
		}
		
		#region Private Properties
		
		/// <summary>
		/// Gets a value indicating whether document lines should be used.
		/// </summary>
		/// <value>
		///		<c>true</c> if document lines should be used; otherwise, <c>false</c>.
		/// </value>
		private bool ShouldUseDocumentLines {
			get {
				// When wordWrappingDisabled is set, print settings decide; content dividers or any
				// wrapping require display lines, and outlining does too unless printing expands
				// all nodes.
				if (this.wordWrappingDisabled) {
					if (this.syntaxEditor.ContentDividersVisible)
						return false;
					if (this.syntaxEditor.PrintSettings.WordWrap != WordWrapType.None)
						return false;
					if (this.syntaxEditor.PrintSettings.ExpandOutliningNodes)
						return true;
					return this.syntaxEditor.Document.Outlining.Mode == OutliningMode.None;
				}

				if (this.syntaxEditor.ContentDividersVisible || this.syntaxEditor.WordWrap != WordWrapType.None)
					return false;
				return this.syntaxEditor.Document.Outlining.Mode == OutliningMode.None;
			}
		}

		#endregion

		/// <summary>
		/// Gets the SyntaxEditor.
		/// </summary>
		/// <value>The SyntaxEditor.</value>
		internal SyntaxEditor SyntaxEditor => this.syntaxEditor;

		/// <summary>
		/// Updates the outlining states of the lines within the specified range.
		/// </summary>
		/// <param name="startLineIndex">The index of the first line to update.</param>
		/// <param name="endLineIndex">The index of the last line to update.</param>
		/// <returns><c>true</c> if any outlining state changed; otherwise, <c>false</c>.</returns>
		private bool FastUpdate(int startLineIndex, int endLineIndex) {
			bool hasContentDirty = false;
			OutliningNode currentNode;
			ArrayList currentNodeParseData;
			LineIndicatorFlags indicatorFlags;
			bool isNodeChange = false;
			int oldState = -1;
			
			// A range remembered during automatic outlining is merged in and then cleared, so it
			// is applied once.
			if (this.inlineSpanIndicatorEffectedLineRange != Range.Empty) {
				startLineIndex																				= Math.Min(startLineIndex, this.inlineSpanIndicatorEffectedLineRange.Min);
				endLineIndex																				= Math.Max(endLineIndex, this.inlineSpanIndicatorEffectedLineRange.Max);
				this.inlineSpanIndicatorEffectedLineRange													= Range.Empty;
			}
			
			this.syntaxEditor.Document.Outlining.FindNodeAndPath(this[startLineIndex].StartOffset, out currentNode, out currentNodeParseData);
			// Flags restart per line from the node containing the line start; b, c, d and e are
			// read back below as the local flags.
			indicatorFlags = (LineIndicatorFlags)(currentNode.IsRoot ? 1 : 0);
			if (!currentNode.IsRoot) {
				if (currentNode.StartOffset == this[startLineIndex].StartOffset) {
					if (currentNode.ParentNode.IsRoot)
						indicatorFlags																	|= LineIndicatorFlags.b;
					if (currentNode.ParseData == null || currentNode.ParseData.IndicatorVisible)
						if (currentNode.Expanded)
							indicatorFlags																|= LineIndicatorFlags.d;
						else
							indicatorFlags																|= LineIndicatorFlags.e;
				}
				else if (currentNode.EndOffset - 1 == this[startLineIndex].StartOffset)
					if (currentNode.ParseData == null || currentNode.ParseData.IndicatorVisible)
						indicatorFlags																	|= LineIndicatorFlags.c;
			}

			for (int i = startLineIndex; i <= endLineIndex; ++i) {
				int lineStartOffset = this[i].StartOffset;
				int lineEndOffset = this[i].EndOffset;
				if (isNodeChange) {
					isNodeChange = false;
					if (!currentNode.IsRoot && currentNode.StartOffset == lineStartOffset) {
						if (currentNode.ParentNode.IsRoot)
							indicatorFlags	|= LineIndicatorFlags.b;
						if (currentNode.ParseData == null || currentNode.ParseData.IndicatorVisible)
							if (currentNode.Expanded)
								indicatorFlags |= LineIndicatorFlags.d;
							else
								indicatorFlags |= LineIndicatorFlags.e;
					}
				}

				// Offsets include the line end; a collapsed node makes the scan jump to its end
				// and look up the node there, and isNodeChange makes the next line check for a
				// node starting at its first offset.
				for (int index = lineStartOffset; index <= lineEndOffset; ++index)
					if (currentNode != null && !currentNode.Expanded) {
						index																			= currentNode.EndOffset;
						this.syntaxEditor.Document.Outlining.FindNodeAndPath(index, out currentNode, out currentNodeParseData);
						isNodeChange																	= true;
					}
					else
						this.syntaxEditor.Document.Outlining.UpdateLineIndicators(index, ref currentNode, ref currentNodeParseData, ref indicatorFlags);

				bool isRoot = (indicatorFlags & LineIndicatorFlags.b) == LineIndicatorFlags.b;
				bool isEndLine = (indicatorFlags & LineIndicatorFlags.c) == LineIndicatorFlags.c;
				bool isExpandedNodeStartLine = (indicatorFlags & LineIndicatorFlags.d) == LineIndicatorFlags.d;
				bool isCollapsedNodeStartLine = (indicatorFlags & LineIndicatorFlags.e) == LineIndicatorFlags.e;
				// oldState is captured only until the first change is seen; after that the result
				// is already true.
				if (!hasContentDirty)
					oldState = this.lineOutliningStateList[i];
				// State bytes: with b set, 3 for a collapsed start, 1 for an expanded start, 2 for
				// an end; without b, 6, 4 and 5. A line with none of these is 0 with b, 7 without.
				if (isEndLine || isExpandedNodeStartLine || isCollapsedNodeStartLine)
					if (isRoot)
						if (isCollapsedNodeStartLine)
							this.lineOutliningStateList[i]												= (byte)3;
						else
							this.lineOutliningStateList[i]												= (byte)(isExpandedNodeStartLine ? 1 : 2);
					else if (isCollapsedNodeStartLine)
						this.lineOutliningStateList[i]												= (byte)6;
					else
						this.lineOutliningStateList[i]												= (byte)(isExpandedNodeStartLine ? 4 : 5);
				else
					this.lineOutliningStateList[i]													= (byte)(isRoot ? 0 : 7);
				if (!hasContentDirty)
					hasContentDirty																		= this.lineOutliningStateList[i] != oldState;
				indicatorFlags = (LineIndicatorFlags)(currentNode.IsRoot ? 1 : 0);
			}

			return hasContentDirty;
		}

		/// <summary>
		/// Toggles between using document lines and auto word wrapping lines.
		/// </summary>
		/// <returns><c>false</c> if no change was made; otherwise <c>true</c>.</returns>
		internal bool ToggleDocumentLines() {
			if (this.useDocumentLines == this.ShouldUseDocumentLines)
				return false;
				
			// Invert the useDocumentLines property and rebuild the line info
			this.useDocumentLines =		!this.useDocumentLines;
			// LayoutVersion restarts at 0 whenever the mode flips.
			this.LayoutVersion =					0;
			this.Rebuild();
			return true;
		}
		
		/// <summary>
		/// Builds the display lines for the specified document line range.
		/// </summary>
		/// <param name="virtualLineIndex">The index at which the first display line is inserted.</param>
		/// <param name="startLineIndex">The document line index of the first line of the range.</param>
		/// <param name="endLineIndex">The document line index of the last line of the range.</param>
		/// <returns>The index after the last display line that was inserted.</returns>
		private int OnDocumentModified(int virtualLineIndex, int startLineIndex, int endLineIndex) {
			char c								= '\0';
			int	charCount						= 0;
			byte charWidth						= 0;
			OutliningNode currentNode			= this.syntaxEditor.Document.Outlining.RootNode;
			LineSegment lineData				= null;
			LineSegment[] lineDataArray			= null;
			Document doc						= this.syntaxEditor.Document;
			int docLen							= doc.Length;
			int column							= 0;
			int lineIndex						= startLineIndex;

			bool expandNodes					= (this.wordWrappingDisabled ? this.syntaxEditor.PrintSettings.ExpandOutliningNodes : false);
			bool skipCollapsedCheck				= false;
			int lastLineIndex					= doc.Lines.Count - 1;
			// -1 means no following document line, so the line-start test never matches on the
			// last line.
			int nextLineStartOffset				= (lineIndex == lastLineIndex ? -1 : doc.Lines.GetLineStartOffset(lineIndex + 1));
			int nextWordBreakStartOffset		= -1;
			bool outliningExists				= !(doc.Outlining.Mode == OutliningMode.None);
			ArrayList currentNodeParseData		= null;
			LineIndicatorFlags indicatorFlags	= LineIndicatorFlags.a;
			EditorTextMetrics renderingCache	= this.syntaxEditor.RenderingCache;
			int lineStartOffset					= doc.Lines.GetLineStartOffset(lineIndex);
			int tabSize							= doc.TabSize;
			IToken token						= null;
			TokenStream tokenStream				= doc.GetTokenStream(doc.Tokens.IndexOf(lineStartOffset));
			int lineWidth						= 0;
			IWordBreakFinder wordBreakFinder	= doc.Language.WordBreakFinder;

			WordWrapType wordWrap;
			if (this.wordWrappingDisabled)
				wordWrap = this.syntaxEditor.PrintSettings.WordWrap;
			else
				wordWrap = this.syntaxEditor.WordWrap;

			// The number of characters since the last break opportunity
			int breakLength						= 0;
			if (wordWrap == WordWrapType.Word)
				nextWordBreakStartOffset		= wordBreakFinder.FindNextWordStart(doc, lineStartOffset);

			// Add the first line
			this.offsetList.Insert(virtualLineIndex, lineStartOffset);
			this.virtualOutliningNodeStartOffsetList.Insert(virtualLineIndex, NoVirtualNode);
			this.documentLineIndexList.Insert(virtualLineIndex, lineIndex);
			this.lineOutliningStateList.InsertByte(virtualLineIndex, (byte)0);
			++virtualLineIndex;

			if (outliningExists)
				doc.Outlining.FindNodeAndPath(lineStartOffset, out currentNode, out currentNodeParseData);

			if (doc.Tokens.Count > 0)
				token = tokenStream.Read();
			// The first display line of the range always starts at its document line start, even
			// if the loop exits at once.
			int offset = lineStartOffset;

			// Loop through all characters
			while (offset < docLen) {
				// Advance the token and the outlining node
				if (offset >= tokenStream.Peek().StartOffset)
					token = tokenStream.Read();
				if (outliningExists)
					doc.Outlining.UpdateLineIndicators(offset, ref currentNode, ref currentNodeParseData, ref indicatorFlags);

				// skipCollapsedCheck stops the kept line feed of a just-skipped node from being
				// taken as part of a collapsed node again.
				if (!skipCollapsedCheck && !expandNodes && !currentNode.Expanded) {
					// Display the collapsed node by its text
					string collapsedText = currentNode.GetCollapsedTextOrDefault();
					int collapsedTextWidth = renderingCache.MeasureTextWidth(collapsedText, renderingCache.MarginStyle());
					// A break before the node happens only if the line already has content;
					// otherwise a node wider than the line would give endless empty lines.
					if (charCount > 0 && lineWidth + collapsedTextWidth > this.hyphenAdvanceBeyondLastCharIndex) {
						// Start a new line before the collapsed node
						this.offsetList.Insert(virtualLineIndex, offset);
						this.virtualOutliningNodeStartOffsetList.Insert(virtualLineIndex, NoVirtualNode);
						this.documentLineIndexList.Insert(virtualLineIndex, lineIndex);
						this.lineOutliningStateList.InsertByte(virtualLineIndex, (byte)0);
						++virtualLineIndex;
						lineWidth								= 0;
						charCount								= 0;
						column									= 0;
					}

					// Store the collapsed node with the line
					lineData									= new LineSegment(currentNode, collapsedTextWidth);
					// Segments are appended in offset order, which GetRenderInfo relies on when it
					// walks them with a single index.
					lineDataArray								= (LineSegment[])this.GetLineValue(virtualLineIndex - 1, 0);
					if (lineDataArray != null) {
						LineSegment[] newLineDataArray			= new LineSegment[lineDataArray.Length + 1];
						Array.Copy(lineDataArray, newLineDataArray, lineDataArray.Length);
						newLineDataArray[newLineDataArray.Length - 1] = lineData;
						lineDataArray							= newLineDataArray;
					}
					else
						lineDataArray							= new LineSegment[] { lineData };
					this.SetLineValue(virtualLineIndex - 1, 0, lineDataArray);

					// Skip past the node, keeping a trailing line feed unless the node is a language transition
					offset										= currentNode.EndOffset - 1;
					skipCollapsedCheck							= true;
					// The offset stays on a trailing line feed, with the check suppressed, so that
					// feed ends the line like an ordinary character; otherwise scanning resumes
					// just past the node.
					if (doc[offset] != '\n' || currentNode.ParseData == null || currentNode.ParseData.IsLanguageTransition) {
						++offset;
						skipCollapsedCheck						= false;
					}

					doc.Outlining.FindNodeAndPath(offset, out currentNode, out currentNodeParseData);
					lineWidth									+= collapsedTextWidth;
					charCount									+= collapsedText.Length;
					column										+= collapsedText.Length;
					switch (wordWrap) {
						case WordWrapType.None:
						case WordWrapType.Character:
							// Under no wrapping or character wrapping every position is a break
							// point, so no count is carried.
							breakLength							= 0;
							break;
						default:
							breakLength							+= collapsedText.Length;
							break;
					}

					// A node can span several document lines, so the current line and next line
					// start are looked up again.
					lineIndex									= this.syntaxEditor.Document.Lines.IndexOf(offset);
					if (lineIndex < lastLineIndex)
						nextLineStartOffset						= this.syntaxEditor.Document.Lines[lineIndex + 1].StartOffset;
					else
						nextLineStartOffset						= -1;
					continue;
				}

				skipCollapsedCheck								= false;
				c												= doc[offset];
				if (c == '\t') {
					// Tab
					charWidth									= (byte)Math.Min(255, (tabSize - column % tabSize) * renderingCache.GetCharWidth(offset));
					if (tabSize - column % tabSize > 1)
						column									+= tabSize - column % tabSize - 1;
				}
				else {
					// Flag content dividers
					switch (token.ContentDividerTypeResolved) {
						case TokenContentDividerType.Before:
							if (token.StartOffset == offset)
								this.SetLineValue(virtualLineIndex - 1, 1, true);
							break;
						case TokenContentDividerType.After:
							if (doc.Tokens.GetTokenEndOffset(tokenStream.Position - 1) == offset + 1)
								this.SetLineValue(virtualLineIndex - 1, 2, true);
							break;
					}
					charWidth									= renderingCache.GetCharWidth(offset);
				}

				lineWidth										+= charWidth;
				++charCount;
				++column;
				++breakLength;

				// Check if a new line must start
				if (offset + 1 == nextLineStartOffset || lineWidth > this.hyphenAdvanceBeyondLastCharIndex || charCount > 32767) {
					// A line ends at the next document line start, when wider than the maximum, or
					// past 32767 characters. On a wrap it moves back to the last break
					// opportunity: at offset 50 with breakLength 3 and charCount 10, the new line
					// starts at 48. A single character wider than the line stays on its own line.
					if (offset + 1 == nextLineStartOffset) {
						// Advance to the next document line
						if (++lineIndex < lastLineIndex)
							nextLineStartOffset					= doc.Lines.GetLineStartOffset(lineIndex + 1);
						else
							nextLineStartOffset					= -1;
					}
					else if (charCount > breakLength)
						offset									-= breakLength;
					else if (charCount > 1)
						--offset;

					// Stops after the last document line of the range; display lines after it were
					// not cleared and stay valid.
					if (lineIndex > endLineIndex)
						break;

					this.offsetList.Insert(virtualLineIndex, offset + 1);
					this.virtualOutliningNodeStartOffsetList.Insert(virtualLineIndex, NoVirtualNode);
					this.documentLineIndexList.Insert(virtualLineIndex, lineIndex);
					this.lineOutliningStateList.InsertByte(virtualLineIndex, (byte)0);
					++virtualLineIndex;

					// Reset variables
					lineWidth									= 0;
					charCount									= 0;
					column										= 0;
					breakLength									= 0;
					// Resumes the word search from the new line's start.
					if (wordWrap == WordWrapType.Word)
						nextWordBreakStartOffset				= wordBreakFinder.FindNextWordStart(doc, offset);
				}

				// Track the break opportunities
				switch (wordWrap) {
					case WordWrapType.None:
					case WordWrapType.Character:
						breakLength								= 0;
						break;
					// breakLength becomes 1 at each word start, so it counts the characters since
					// that start.
					case WordWrapType.Word:
						if (offset >= nextWordBreakStartOffset) {
							nextWordBreakStartOffset			= wordBreakFinder.FindNextWordStart(doc, offset);
							breakLength							= 1;
						}
						break;
					// Other wrap modes count from each token start; a line feed never starts a
					// count.
					default:
						if (c != '\n' && token.StartOffset == offset)
							breakLength							= 1;
						break;
				}

				++offset;
			}

			// Wraps instead of overflowing, so comparisons of Version must test equality only.
			if (this.LayoutVersion == int.MaxValue)
				this.LayoutVersion								= int.MinValue;
			else
				this.LayoutVersion								= this.LayoutVersion + 1;

			return virtualLineIndex;
		}
		
		/// <summary>
		/// Gets the version for the collection.
		/// </summary>
		/// <value>The version.</value>
		internal int Version => this.useDocumentLines ? this.syntaxEditor.Document.Lines.version : this.LayoutVersion;
		
		/// <summary>
		/// Gets the index of the column at which word wrapping occurs.
		/// </summary>
		/// <value>The word wrap column index.</value>
		internal int WordWrapColumnIndex => this.wordWrappingDisabled ? -1 : this.syntaxEditor.WordWrapColumnIndex;
		
		/// <summary>
		/// Gets the number of lines in the display.
		/// </summary>
		public int Count => this.useDocumentLines ? this.syntaxEditor.Document.Lines.Count : this.offsetList.Count();
		
		/// <summary>
		/// Determines the index of the closest line to the given text offset.
		/// </summary>
		/// <param name="offset">The zero-based character offset in the document to get the nearest line number for.</param>
		/// <returns>The zero-based index of the closest line to the given offset.</returns>
		public int IndexOf(int offset) {
			if (!this.useDocumentLines) {
				offset				= System.Math.Max(0, System.Math.Min(this.syntaxEditor.Document.Length, offset));
				int lineIndex		= this.offsetList.BinarySearch(offset);
				if (lineIndex >= 0)
					return lineIndex;

				// Max guards offsets before the first entry, which would otherwise give -1.
				return System.Math.Max(0, ~lineIndex - 1);
			}

			return this.syntaxEditor.Document.Lines.IndexOf(offset);
		}
			
		/// <summary>
		/// Determines whether the specified line index represents a "virtual line" caused by word wrapping.
		/// </summary>
		/// <param name="index">The index of the display line to check to determine if it is virtual.</param>
		/// <returns>True if the display line is represents a "virtual line"; false otherwise.</returns>
		public bool IsVirtualLine(int index) => index >= this.Count;
		
		/// <summary>
		/// Gets the <see cref="DisplayLine"/> at the specified index.
		/// </summary>
		public DisplayLine this[int index] {
			get {
				int resID = 16;
				if (index < 0)
					throw new System.ArgumentOutOfRangeException(Module.DecodeString("", resID));
				// Indexes past Count give an empty line at the document end instead of throwing.
				if (index >= this.Count)
					return new DisplayLine(this, index, this.syntaxEditor.Document.Length);
				if (this.useDocumentLines)
					return new DisplayLine(this, index, this.syntaxEditor.Document.Lines[index].StartOffset);
				return new DisplayLine(this, index, this.offsetList[index]);
			}	
		}

	}
}
