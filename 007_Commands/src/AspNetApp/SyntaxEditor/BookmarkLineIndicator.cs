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
			get => defaultDisplayPriority;
            set => defaultDisplayPriority = value;
        }

		/// <summary>
		/// Gets the name to use by default for the indicator's name.
		/// </summary>
		public static string DefaultName {
			get { return "BookmarkLine-"; }
        }
	}
}
