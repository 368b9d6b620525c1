using System.Drawing;
using System.Drawing.Design;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents an indicator of a bookmarked line in a document.
	/// </summary>
	public class BookmarkLineIndicator : LineIndicator {

	// Private Fields (1) 

		private static int defaultDisplayPriority = 100;

	// Private Fields (2) 

		private Color	backColor;
		private Color	borderColor;

	// Public Constructors (2) 

		/// <summary>
		/// Initializes a new instance of the <c>BookmarkLineIndicator</c> class.
		/// </summary>
		public BookmarkLineIndicator() : this(DefaultName, DefaultDisplayPriority, Color.FromArgb(82, 119, 193), Color.FromArgb(157, 187, 243)) {

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BookmarkLineIndicator"/> class.
		/// </summary>
		/// <param name="name">The name to uniquely identify the indicator.</param>
		/// <param name="displayPriority">The priority with which the indicator will be displayed.</param>
		/// <param name="borderColor">The rectangle border color.</param>
		/// <param name="backColor">The rectangle fill color.</param>
		public BookmarkLineIndicator(string name, int displayPriority, Color borderColor, Color backColor) : base(name, displayPriority) {
			this.backColor = backColor;
			this.borderColor = borderColor;
		}

	// Public Methods (1) 

		/// <summary>
		/// Draws the glyph: a rounded rectangle filled with the back color and outlined with the border color.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
		/// <param name="bounds">The bounds of the drawing region.</param>
		public override void DrawGlyph(System.Windows.Forms.PaintEventArgs e, Rectangle bounds) {
			// The glyph is a square that fits inside the bounds with a 3 px horizontal and 2 px
			// vertical margin, then is shortened by 2. Example: 16x14 bounds give size = min(13,
			// 12) = 12, placed at (+2, +1) with a size of 12x10.
			int size = System.Math.Min(bounds.Width - 3, bounds.Height - 2);
			Rectangle glyphBounds = new Rectangle(bounds.Left + (bounds.Width - size) / 2, bounds.Top + (bounds.Height - size) / 2, size, size - 2);
			// The fill is inset one pixel on every side so it lies inside the outline drawn below.
			using (SolidBrush brush = new SolidBrush(backColor))
				e.Graphics.FillRectangle(brush, glyphBounds.Left + 1, glyphBounds.Top + 1, glyphBounds.Width - 2, glyphBounds.Height - 2);
			using (Pen pen = new Pen(borderColor)) {
				// Each edge stops one pixel short of the corners, so the corner pixels stay
				// unpainted and the box looks rounded. Right and Bottom are exclusive, hence the
				// -1 on the far edges.
				e.Graphics.DrawLine(pen, glyphBounds.Left + 1, glyphBounds.Top, glyphBounds.Right - 2, glyphBounds.Top);
				e.Graphics.DrawLine(pen, glyphBounds.Left + 1, glyphBounds.Bottom - 1, glyphBounds.Right - 2, glyphBounds.Bottom - 1);
				e.Graphics.DrawLine(pen, glyphBounds.Left, glyphBounds.Top + 1, glyphBounds.Left, glyphBounds.Bottom - 2);
				e.Graphics.DrawLine(pen, glyphBounds.Right - 1, glyphBounds.Top + 1, glyphBounds.Right - 1, glyphBounds.Bottom - 2);
			}
		}

	// Public Properties (4) 

		/// <summary>
		/// Gets or sets the color to fill the background of the rectangle.
		/// </summary>
		public Color BackColor {
			get => backColor;
            set => backColor = value;
        }

		/// <summary>
		/// Gets or sets the color of the border.
		/// </summary>
		public Color BorderColor {
			get => borderColor;
            set => borderColor = value;
        }

		/// <summary>
		/// Gets or sets the default display priority.
		/// </summary>
		public static int DefaultDisplayPriority {
			// The parameterless constructor reads this when it runs, so a change affects only
			// indicators created afterwards.
			get => defaultDisplayPriority;
            set => defaultDisplayPriority = value;
        }

		/// <summary>
		/// Gets the name to use by default for the indicator's name.
		/// </summary>
		public static string DefaultName {
			// Every indicator created with the parameterless constructor gets this same name.
			get { return "BookmarkLine-"; }
        }
	}
}
