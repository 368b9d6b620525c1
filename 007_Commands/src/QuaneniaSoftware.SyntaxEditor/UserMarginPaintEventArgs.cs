using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Contains event data for events that draw a line number.
	/// </summary>
	public class UserMarginPaintEventArgs : PaintEventArgs {
		private Rectangle displayLineBounds;
		private int displayLineIndex;
		private Drawing.Range documentLineDisplayLineIndexRange;
		private int documentLineIndex;
		private Color foreColor = Color.Empty;
		private Font font;
		private string text;
		private EditorView view;
		
		// Only constructed internally
		internal UserMarginPaintEventArgs(Graphics graphics, Rectangle clipRectangle, EditorView editorView, int documentLineIndex, Drawing.Range documentLineDisplayLineIndexRange, int displayLineIndex, Rectangle displayLineBounds) : base(graphics, clipRectangle) {
			this.view = editorView;
			this.documentLineIndex = documentLineIndex;
			this.documentLineDisplayLineIndexRange = documentLineDisplayLineIndexRange;
			this.displayLineIndex = displayLineIndex;
			this.displayLineBounds = displayLineBounds;
		}
		
		/// <summary>
		/// Gets the bounds of the display line being painted.
		/// </summary>
		/// <value>A <see cref="Rectangle"/> representing the bounds of the display line being painted.</value>
		
		public Rectangle DisplayLineBounds { 
			get { return displayLineBounds; }
		}
		
		/// <summary>
		/// Gets the display line index of the display line being painted.
		/// </summary>
		/// <value>An int specifying the index of the display line being painted.</value>
	
		public int DisplayLineIndex { 
			get { return displayLineIndex; }
		}
				
		/// <summary>
		/// Gets the range of display line indexes for the document line.
		/// </summary>
		/// <value>A <see cref="Drawing.Range"/> containing the display line indexes for which the document line has been wrapped.</value>
		
		public Drawing.Range DocumentLineDisplayLineIndexRange {
			get { return this.documentLineDisplayLineIndexRange; }
		}

		/// <summary>
		/// Gets the document line index to which the display line being painted belongs.
		/// </summary>
		/// <value>An int specifying the index of the document line to which the display line being painted belongs.</value>

		public int DocumentLineIndex { 
			get { return this.documentLineIndex; }
		}

		/// <summary>
		/// Gets a boolean indicating whether the display line is the first display line for the document line.
		/// </summary>
		/// <value>True if the display line is the first display line for the document line; otherwise, false.</value>

		public bool IsFirstDisplayLineForDocumentLine {
			get { return (displayLineIndex == this.documentLineDisplayLineIndexRange.Min); }
		}

		/// <summary>
		/// Gets a boolean indicating whether the display line is the last display line for the document line.
		/// </summary>
		/// <value>True if the display line is the last display line for the document line; otherwise, false.</value>

		public bool IsLastDisplayLineForDocumentLine {
			get { return (displayLineIndex == this.documentLineDisplayLineIndexRange.Max); }
		}

		/// <summary>
		/// Gets or sets the Font for the display line.
		/// </summary>
		/// <value>A <see cref="Font"/> indicating the font with which to paint the number.</value>

		public Font Font { 
			get { return font; }
			set { font = value; }
		}

		/// <summary>
		/// Gets or sets the ForeColor for the display line.
		/// </summary>
		/// <value>A <see cref="Color"/> indicating the foreground color with which to paint the number.</value>

		public Color ForeColor { 
			get { return foreColor; }
			set { foreColor = value; }
		}

		/// <summary>
		/// Gets or sets the text to display for the display line.
		/// </summary>
		/// <value>A <see cref="string"/> indicating the text to paint for the margin (line numbers for instance).</value>

		public string Text {
			get { return text; }
			set { text = value; }
		}
		
		/// <summary>
		/// Gets the <see cref="EditorView"/> for which the line number is being painted.
		/// </summary>
		/// <value>The <see cref="EditorView"/> for which the line number is being painted.</value>
		
		public EditorView View {
			get { return view; }
		}
	}
}
