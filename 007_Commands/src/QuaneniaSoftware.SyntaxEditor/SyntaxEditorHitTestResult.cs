using System;
using System.Drawing;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Contains information about a specific hit test location in a syntax editor.
	/// </summary>
	public class SyntaxEditorHitTestResult : PointHitTestResult {

	// Private Fields (5) 

		private SyntaxEditorHitTestTarget	target;
		private EditPosition				editPosition = EditPosition.Empty;
		/// <summary>
		/// -1 means no token was found or looked up; Token depends on this sentinel.
		/// </summary>
		private int							tokenIndex = -1;
		private int							offset = -1;
		private EditorView					view;

	// Internal Constructors (2) 

		internal SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget target, Point point) : this(target, null, null, point) {}

		/// <summary>
		/// With no view, only the target and point are kept; the position stays empty, and the
		/// offset and token index stay -1.
		/// </summary>
		internal SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget target, EditorView view, IUIElement element, Point point) : base(element, point) {

			// Set fields
			this.target = target;
			this.view = view;
			
			// Return if there is no defined editor view to assist with lookups
			if (view == null) return;

			// Only margins and the text area resolve a position; scroll bars, splitters and
			// buttons leave EditPosition empty, and every line-based property then returns null,
			// -1, false or Rectangle.Empty.
			switch (target) {
				case SyntaxEditorHitTestTarget.IndicatorMargin:
				case SyntaxEditorHitTestTarget.LineNumberMargin:
				case SyntaxEditorHitTestTarget.UserMargin:
				case SyntaxEditorHitTestTarget.SelectionMargin:
				case SyntaxEditorHitTestTarget.TextArea:
				case SyntaxEditorHitTestTarget.WordWrapMargin:
					// Get the edit position for the location
					this.editPosition = view.LocationToPosition(point, LocationToPositionAlgorithm.Block);
					
					// Adjust the target if a selection margin outlining glyph gets hit
					switch (target) {
						case SyntaxEditorHitTestTarget.SelectionMargin:
							// The target is narrowed only when the display line under the point
							// has an outlining state at that X; otherwise it stays
							// SelectionMargin.
							if (view.GetOutliningStateAt(editPosition.Line, point.X) != DisplayLineOutliningState.None) this.target = SyntaxEditorHitTestTarget.SelectionMarginOutliningNodeIndicatorBox;
							break;
						case SyntaxEditorHitTestTarget.TextArea:

							// Get the absolute offset for the location
							offset = view.LocationToOffset(point, LocationToPositionAlgorithm.Absolute);
							// Without an offset the token lookup is skipped, so TokenIndex stays
							// -1 and Token returns null.
							if (offset == -1) return;
							
							// Get the token index
							tokenIndex = view.SyntaxEditor.Document.Tokens.IndexOf(offset);
							break;
					}
					
					break;
			}
		}

	// Public Properties (6) 

		/// <summary>
		/// Gets the <c>DisplayLine</c> instance at this location.
		/// </summary>
		public DisplayLine DisplayLine {
			get => (this.view != null && !editPosition.IsEmpty) ? view.DisplayLines[editPosition.Line] : null;
        }
		
		/// <summary>
		/// Gets the <c>DisplayLine</c> index where this location occurred.
		/// </summary>
		public int DisplayLineIndex {
			get => (this.view != null && !editPosition.IsEmpty) ? editPosition.Line : -1;
        }

		/// <summary>
		/// Gets the display line bounds of the indicator margin.
		/// </summary>
		public Rectangle DisplayLineIndicatorMarginBounds {
			get {
				// Empty when the position is empty or the margin is hidden. Otherwise it is the
				// part of the display line's row that lies inside the margin.
				if (editPosition.IsEmpty || !view.SyntaxEditor.IndicatorMarginVisible) return Rectangle.Empty;
				return Rectangle.Intersect(view.GetDisplayLineBounds(editPosition.Line), view.IndicatorMarginBounds);
			}
		}

		/// <summary>
		/// Gets the display line bounds of the line number margin.
		/// </summary>
		public Rectangle DisplayLineLineNumberMarginBounds {
			get {
				if (editPosition.IsEmpty || !view.SyntaxEditor.LineNumberMarginVisible) return Rectangle.Empty;
				return Rectangle.Intersect(view.GetDisplayLineBounds(editPosition.Line), view.LineNumberMarginBounds);
			}
		}

		/// <summary>
		/// Gets the display line bounds of the selection margin.
		/// </summary>
		public Rectangle DisplayLineSelectionMarginBounds {
			get {
				if (editPosition.IsEmpty) return Rectangle.Empty;
				return Rectangle.Intersect(view.GetDisplayLineBounds(editPosition.Line), view.SelectionMarginBounds);
			}
		}

		/// <summary>
		/// Gets the display line bounds of the text area.
		/// </summary>
		public Rectangle DisplayLineTextAreaBounds {
			get {
				if (editPosition.IsEmpty) return Rectangle.Empty;
				return Rectangle.Intersect(view.GetDisplayLineBounds(editPosition.Line), view.TextAreaBounds);
			}
		}

		/// <summary>
		/// Gets the display line bounds of the user margin.
		/// </summary>
		public Rectangle DisplayLineUserMarginBounds {
			get {
				if (editPosition.IsEmpty || !view.SyntaxEditor.UserMarginVisible) return Rectangle.Empty;
				return Rectangle.Intersect(view.GetDisplayLineBounds(editPosition.Line), view.UserMarginBounds);
			}
		}

		/// <summary>
		/// Gets the <see cref="DocumentLine"/> instance at this location.
		/// </summary>
		public DocumentLine DocumentLine {
			get {
				if (!editPosition.IsEmpty) {
					// A display line can map to no document line, reported as -1; the property
					// then returns null.
					int lineIndex = view.DisplayLines.GetDocumentLineIndex(editPosition.Line);
					if (lineIndex != -1) return view.SyntaxEditor.Document.Lines[lineIndex];
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the edit position where this hit test resides.
		/// </summary>
		public EditPosition EditPosition => editPosition;

        /// <summary>
		/// Gets whether the edit position is within a collapsed outlining node.
		/// </summary>
		public bool EditPositionIsCollapsedNode {
			get {
				// If there is no valid position, then we're done
				if (editPosition.IsEmpty) return false;
			
				// Quit if outlining is turned off
				if (view.SyntaxEditor.Document.Outlining.Mode == OutliningMode.Disabled) return false;

				// Get the visual line
				VisualLine visualLine = view.DisplayLines.GetRenderInfo(editPosition.Line);
				// The node is looked up on the source line of the character's cell, which can
				// differ from the display line.
				OutliningNode node = view.DisplayLines.FindOutliningNode(editPosition.Line, visualLine.CellAt(editPosition.Character).Line);
				return ((node != null) && (!node.Expanded));
			}
		}

		/// <summary>
		/// Gets the offset where this hit test resides.
		/// </summary>
		public int Offset => offset;

        /// <summary>
		/// Gets the <c>SyntaxEditorHitTestTarget</c> that was discovered.
		/// </summary>
		public SyntaxEditorHitTestTarget Target => target;

        /// <summary>
		/// Gets the <c>IToken</c> instance at this location.
		/// </summary>
		public IToken Token => this.tokenIndex != -1 ? view.SyntaxEditor.Document.Tokens[this.tokenIndex] : null;
        
		/// <summary>
		/// Gets the <c>Token</c> index where this location occurred.
		/// </summary>
		public int TokenIndex => this.tokenIndex;

        /// <summary>
		/// Gets the <c>EditorView</c> instance at this location.
		/// </summary>
		public EditorView View => this.view;

	}

}
