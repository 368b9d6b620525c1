using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies the part of an editor at a location.
	/// </summary>
	public enum SyntaxEditorHitTestTarget {

		/// <summary>
		/// No known part.
		/// </summary>
		Unknown,

		/// <summary>
		/// The text area of a view.
		/// </summary>
		TextArea,

		/// <summary>
		/// The indicator margin.
		/// </summary>
		IndicatorMargin,

		/// <summary>
		/// The line number margin.
		/// </summary>
		LineNumberMargin,

		/// <summary>
		/// The user margin.
		/// </summary>
		UserMargin,

		/// <summary>
		/// The selection margin.
		/// </summary>
		SelectionMargin,

		/// <summary>
		/// The outlining node box in the selection margin.
		/// </summary>
		SelectionMarginOutliningNodeIndicatorBox,

		/// <summary>
		/// The word wrap margin.
		/// </summary>
		WordWrapMargin,

		/// <summary>
		/// A horizontal scroll bar.
		/// </summary>
		HorizontalScrollBar,

		/// <summary>
		/// A vertical scroll bar.
		/// </summary>
		VerticalScrollBar,

		/// <summary>
		/// The block between the scroll bars.
		/// </summary>
		ScrollBarBlock,

		/// <summary>
		/// The horizontal splitter.
		/// </summary>
		HorizontalSplitter,

		/// <summary>
		/// The vertical splitter.
		/// </summary>
		VerticalSplitter,

		/// <summary>
		/// The crossing of both splitters.
		/// </summary>
		FourWaySplitter,

		/// <summary>
		/// The button that splits the editor horizontally.
		/// </summary>
		HorizontalSplitterButton,

		/// <summary>
		/// The button that splits the editor vertically.
		/// </summary>
		VerticalSplitterButton,

		/// <summary>
		/// A button of a view's button bar.
		/// </summary>
		EditorViewButtonLink

	}

}
