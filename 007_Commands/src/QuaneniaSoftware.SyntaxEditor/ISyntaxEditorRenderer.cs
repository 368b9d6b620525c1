using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides the members of a renderer of a <see cref="SyntaxEditor"/>, which draws its views, margins, splitters
	/// and scroll bars.
	/// </summary>
	public interface ISyntaxEditorRenderer : IScrollBarRenderer {

		/// <summary>
		/// Draws the border of a view.
		/// </summary>
		void DrawEditorViewBorder(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Draws the background of a view button.
		/// </summary>
		void DrawEditorViewButtonLinkBackground(PaintEventArgs e, Rectangle bounds, EditorViewButtonLink link);

		/// <summary>
		/// Draws a split button of a view.
		/// </summary>
		void DrawEditorViewSplitButton(PaintEventArgs e, Rectangle bounds, EditorView view, Orientation orientation);

		/// <summary>
		/// Draws the background of the indicator margin.
		/// </summary>
		void DrawIndicatorMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Draws a display line of the indicator margin.
		/// </summary>
		void DrawIndicatorMarginDisplayLine(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine);

		/// <summary>
		/// Draws the background of the line number margin.
		/// </summary>
		void DrawLineNumberMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Draws a display line of the line number margin.
		/// </summary>
		void DrawLineNumberMarginDisplayLine(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine);

		/// <summary>
		/// Draws the outlining indicator of a display line.
		/// </summary>
		void DrawOutliningIndicator(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine);

		/// <summary>
		/// Draws the block between the scroll bars of a view.
		/// </summary>
		void DrawScrollBarBlockBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Draws the background of the selection margin.
		/// </summary>
		void DrawSelectionMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Draws a display line of the selection margin.
		/// </summary>
		void DrawSelectionMarginDisplayLine(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine);

		/// <summary>
		/// Draws a splitter of the editor.
		/// </summary>
		void DrawSplitter(PaintEventArgs e, Rectangle bounds, SyntaxEditor syntaxEditor, Orientation orientation);

		/// <summary>
		/// Draws the background of the text area.
		/// </summary>
		void DrawTextAreaBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Draws over a display line of the text area after its text.
		/// </summary>
		void DrawTextAreaDisplayLinePost(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine);

		/// <summary>
		/// Draws under a display line of the text area before its text.
		/// </summary>
		void DrawTextAreaDisplayLinePre(PaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine);

		/// <summary>
		/// Draws the background of the user margin.
		/// </summary>
		void DrawUserMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Draws a display line of the user margin.
		/// </summary>
		void DrawUserMarginDisplayLine(UserMarginPaintEventArgs e, Rectangle bounds, EditorView view, DocumentLine documentLine, DisplayLine displayLine);

		/// <summary>
		/// Draws the background of the word wrap margin.
		/// </summary>
		void DrawWordWrapMarginBackground(PaintEventArgs e, Rectangle bounds, EditorView view);

		/// <summary>
		/// Returns the width of the line number margin.
		/// </summary>
		int MeasureLineNumberMarginWidth(Graphics g, SyntaxEditor syntaxEditor);

		/// <summary>
		/// Gets the width of the border of a view.
		/// </summary>
		int EditorViewBorderWidth { get; }

		/// <summary>
		/// Gets the back color of the text area.
		/// </summary>
		Color TextAreaBackColor { get; }

		/// <summary>
		/// Gets the color of content dividers.
		/// </summary>
		Color ContentDividerColor { get; }

		/// <summary>
		/// Gets the dash style of content dividers.
		/// </summary>
		DashStyle ContentDividerDashStyle { get; }

		/// <summary>
		/// Gets the back color of the current line highlight.
		/// </summary>
		Color CurrentLineHighlightBackColor { get; }

		/// <summary>
		/// Gets the border color of the current line highlight.
		/// </summary>
		Color CurrentLineHighlightBorderColor { get; }

		/// <summary>
		/// Gets the color of indentation guides.
		/// </summary>
		Color IndentationGuideColor { get; }

		/// <summary>
		/// Gets the color of saved line modification marks.
		/// </summary>
		Color LineModificationMarkingSavedColor { get; }

		/// <summary>
		/// Gets the color of unsaved line modification marks.
		/// </summary>
		Color LineModificationMarkingUnsavedColor { get; }

		/// <summary>
		/// Gets the back color of the selection when the editor has the focus.
		/// </summary>
		Color SelectionFocusedBackColor { get; }

		/// <summary>
		/// Gets the fore color of the selection when the editor has the focus.
		/// </summary>
		Color SelectionFocusedForeColor { get; }

		/// <summary>
		/// Gets the back color of the selection when the editor does not have the focus.
		/// </summary>
		Color SelectionUnfocusedBackColor { get; }

		/// <summary>
		/// Gets the fore color of the selection when the editor does not have the focus.
		/// </summary>
		Color SelectionUnfocusedForeColor { get; }

		/// <summary>
		/// Gets the color of space glyphs.
		/// </summary>
		Color WhitespaceSpaceForeColor { get; }

		/// <summary>
		/// Gets the color of tab glyphs.
		/// </summary>
		Color WhitespaceTabForeColor { get; }

		/// <summary>
		/// Gets the color of word wrap glyphs.
		/// </summary>
		Color WordWrapGlyphColor { get; }

	}

}
