using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents an indicator that uses an outlined rectangle (smart tag) to indicate the special region.
	/// </summary>
	public class SmartTagSpanIndicator : SpanIndicator {

		private Color			borderColor;
		private SmartTag	smartTag;

		/// <summary>
		/// Initializes a new instance of the <see cref="SmartTagSpanIndicator"/> class.
		/// </summary>
		/// <param name="smartTag">A <see cref="SmartTag"/>.</param>
		public SmartTagSpanIndicator(SmartTag smartTag)
			: this(SmartTagSpanIndicator.DefaultName, smartTag, Color.Red) {
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SmartTagSpanIndicator"/> class.
		/// </summary>
		/// <param name="smartTag">A <see cref="SmartTag"/>.</param>
		/// <param name="borderColor">A <see cref="Color"/> that is the border color of the indicator.</param>
		public SmartTagSpanIndicator(SmartTag smartTag, Color borderColor)
			: this(SmartTagSpanIndicator.DefaultName, smartTag, borderColor) {
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SmartTagSpanIndicator"/> class.
		/// </summary>
		/// <param name="name">The name of the indicator.</param>
		/// <param name="smartTag">A <see cref="SmartTag"/>.</param>
		/// <param name="borderColor">A <see cref="Color"/> that is the border color of the indicator.</param>
		public SmartTagSpanIndicator(string name, SmartTag smartTag, Color borderColor)
			: base(name) {
			this.smartTag		= smartTag;
			this.borderColor	= borderColor;
		}
		
		/// <summary>
		/// Gets or sets the border color of the indicator.
		/// </summary>
		/// <value>
		/// A <see cref="Color"/> that is the border color of the indicator.
		/// The default value is <see cref="Color.Red"/>.
		/// </value>
		public Color BorderColor {
			get {
				return this.borderColor;
			}
			set {
				this.borderColor = value;
			}
		}

		/// <summary>
		/// Gets the default name of the indicator.
		/// </summary>
		/// <value>
		/// The default name of the indicator.
		/// </value>
		public static string DefaultName {
			get {
				return "SmartTag";
			}
		}

		/// <summary>
		/// Draws the optional indicator marks.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <param name="view">A <see cref="EditorView"/> to which to draw indicator marks.</param>
		/// <param name="bounds">A <see cref="Rectangle"/> that represents the client display bounds of the marks line.</param>
		/// <param name="displayLineIndex">The display line index of the line indicate draw marks for.</param>
		/// <param name="textRange">A <see cref="TextRange"/> that represents the line indicator text range clipped to the display line's text range.</param>
		protected internal override void DrawMarks(PaintEventArgs e, EditorView view, Rectangle bounds, int displayLineIndex, TextRange textRange) {

			if (textRange.Length > 0) {
				// If this is the last characters indicated with this indicator
				if (this.TextRange.EndOffset == textRange.EndOffset) {
					Rectangle r = view.GetCharacterBounds(textRange.EndOffset - 1);
					Pen solidPen = new Pen(this.borderColor);
					DrawingHelper.DrawRectangle(e.Graphics, new Rectangle(r.Left, r.Bottom - 3, r.Width, 3), solidPen);
					solidPen.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Returns whether a change to the indicator font is detected.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if a font change is detected; otherwise, <see langword="false"/>.
		/// </value>
		public override bool HasFontChange {
			get {
				return false;
			}
		}

		/// <summary>
		/// Gets the smart tag instance associated with this indicator.
		/// </summary>
		/// <value>
		/// The smart tag instance associated with this indicator.
		/// </value>
		public SmartTag SmartTag {
			get {
				return this.smartTag;
			}
		}
	}

	/// <summary>
	/// Represents a hover indicator that is used to mimic Microsoft Word 2002's smart tag display.
	/// </summary>
	public class SmartTag {

		private Image		image;
		private string	key;
		private object	tag;
		private string	toolTipText;

		/// <summary>
		/// Initializes a new instance of the <see cref="SmartTag"/> class.
		/// </summary>
		/// <param name="key">A <see cref="System.String"/> that is the key used to identify the smart tag type.</param>
		/// <param name="image">An <see cref="Image"/> to display in the indicator.</param>
		/// <param name="toolTipText">A <see cref="System.String"/> that is the tool tip text of the indicator.</param>
		public SmartTag(string key, Image image, string toolTipText) {
			this.key			= key;
			this.image			= image;
			this.toolTipText	= toolTipText;
		}

		/// <summary>
		/// Gets or sets the image displayed for the smart tag.
		/// </summary>
		/// <value>
		/// A <see cref="Bitmap"/> with transparent background that represents the smart tag.
		/// </value>
		public Image Image {
			get {
				return this.image;
			}
			set {
				this.image = value;
			}
		}

		/// <summary>
		/// Gets the smart tag key.
		/// </summary>
		/// <value>
		/// The smart tag's key.
		/// </value>
		public string Key {
			get {
				return this.key;
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="System.Object"/> containing data to be associated with the smart tag.
		/// </summary>
		/// <value>
		/// A <see cref="System.Object"/> that contains data to be associated with the smart tag.
		/// The default is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).
		/// </value>
		public object Tag {
			get {
				return this.tag;
			}
			set {
				this.tag = value;
			}
		}

		/// <summary>
		/// Gets or sets the tool tip text of the smart tag.
		/// </summary>
		/// <value>
		/// A <see cref="String"/> that is the tool tip text of the smart tag.  This value can be <see langword="null"/> (<c>Nothing</c> in Visual Basic).
		/// </value>
		public string ToolTipText {
			get {
				return this.toolTipText;
			}
			set {
				this.toolTipText = value;
			}
		}
	}
}
