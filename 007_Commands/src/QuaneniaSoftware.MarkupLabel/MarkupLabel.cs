using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace QuaneniaSoftware.MarkupLabel {

	/// <summary>
	/// Represents a label that shows text with a small markup: <c>&lt;b&gt;</c>, <c>&lt;i&gt;</c>, <c>&lt;u&gt;</c>,
	/// <c>&lt;br/&gt;</c>, <c>&lt;span style="color: ..."&gt;</c>, links (<c>&lt;a href="..."&gt;</c>) and images
	/// (<c>&lt;img src="..."/&gt;</c>), whose image is asked for with the <see cref="DownloadImage"/> event.
	/// </summary>
	public class MarkupLabel : Control {

		/// <summary>
		/// Represents a piece of laid-out markup: a word, a space, an image or a line break.
		/// </summary>
		private class Run {
			/// <summary>
			/// Each run has exactly one of Text, Image or LineBreak set.
			/// </summary>
			internal string Text;
			internal FontStyle Style;
			internal Color Color;
			internal MarkupLabelElement Link;
			internal MarkupLabelElement Image;
			internal bool LineBreak;
			internal Rectangle Bounds;
		}

		private ArrayList runs = new ArrayList();
		private int maxWidth;
		private Size contentSize;
		private bool layoutValid;

		/// <summary>
		/// Occurs when an image of the markup is needed.
		/// </summary>
		public event MarkupLabelDownloadImageEventHandler DownloadImage;

		/// <summary>
		/// Occurs when a link of the markup is clicked.
		/// </summary>
		public event MarkupLabelLinkClickEventHandler LinkClick;

		/// <summary>
		/// Initializes a new instance of the <c>MarkupLabel</c> class.
		/// </summary>
		public MarkupLabel() {
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// Gets or sets the greatest width of the text, at which it wraps; <c>0</c> means no limit.
		/// </summary>
		public int MaxWidth {
			get { return maxWidth; }
			set {
				maxWidth = value;
				layoutValid = false;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the markup text.
		/// </summary>
		public override string Text {
			get { return base.Text; }
			set {
				base.Text = value;
				this.Parse(value == null ? String.Empty : value);
				layoutValid = false;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Returns the size that the laid-out markup needs.
		/// </summary>
		/// <returns>The size, in pixels.</returns>
		public Size GetPreferredSize() {
			using (Graphics g = this.CreateGraphics())
				this.Layout(g);
			return contentSize;
		}

		/// <summary>
		/// Splits the markup into runs.
		/// </summary>
		private void Parse(string markup) {
			runs.Clear();
			Stack styles = new Stack();
			FontStyle style = FontStyle.Regular;
			Color color = Color.Empty;
			MarkupLabelElement link = null;
			StringBuilder word = new StringBuilder();
			int index = 0;
			while (index < markup.Length) {
				char c = markup[index];
				if (c == '<') {
					int end = markup.IndexOf('>', index);
					// With an unclosed '<', the rest of the markup is read as the tag, and index =
					// end + 1 ends the loop.
					if (end == -1)
						end = markup.Length;
					this.AddWord(word, style, color, link);
					string tag = markup.Substring(index + 1, end - index - 1).Trim();
					bool closing = tag.StartsWith("/");
					string name = tag.TrimStart('/').TrimEnd('/').Trim();
					int space = name.IndexOf(' ');
					string attributes = (space == -1 ? String.Empty : name.Substring(space + 1));
					name = (space == -1 ? name : name.Substring(0, space)).ToLower();
					// <br> and <img> are handled before the closing check, so "</br>" also breaks
					// the line and neither tag pushes state.
					if (name == "br") {
						Run run = new Run();
						run.LineBreak = true;
						runs.Add(run);
					}
					else if (name == "img") {
						Run run = new Run();
						// An image inside a link takes that link, so clicking the image raises
						// LinkClick.
						run.Image = new MarkupLabelElement(GetAttribute(attributes, "src"), null);
						run.Link = link;
						runs.Add(run);
					}
					else if (closing) {
						// A closing tag pops the latest saved state whatever its name. An
						// unmatched closing tag is ignored.
						if (styles.Count > 0) {
							object[] state = (object[])styles.Pop();
							style = (FontStyle)state[0];
							color = (Color)state[1];
							link = (MarkupLabelElement)state[2];
						}
					}
					else if (!tag.EndsWith("/")) {
						// Every opening tag that is not self-closed saves the state, even a span
						// or an unknown name, so each needs its own closing tag to restore it.
						styles.Push(new object[] { style, color, link });
						switch (name) {
							case "b": case "strong": style |= FontStyle.Bold; break;
							case "i": case "em": style |= FontStyle.Italic; break;
							case "u": style |= FontStyle.Underline; break;
							case "a": link = new MarkupLabelElement(null, GetAttribute(attributes, "href")); break;
						}
						string colorName = GetAttribute(attributes, "color");
						string styleText = GetAttribute(attributes, "style");
						// A color attribute wins over style. For style="color: red; x", the value
						// taken is "red".
						if ((colorName == null) && (styleText != null) && (styleText.ToLower().IndexOf("color:") != -1))
							colorName = styleText.Substring(styleText.ToLower().IndexOf("color:") + 6).Split(';')[0].Trim();
						if (colorName != null) {
							// A color that cannot be parsed leaves the current color unchanged.
							try { color = ColorTranslator.FromHtml(colorName); }
							catch {}
						}
					}
					index = end + 1;
					continue;
				}
				if (c == '&') {
					int end = markup.IndexOf(';', index);
					// An entity may span at most 6 characters from '&' to ';', as in "&nbsp;". For
					// an unknown name, end is set back to index, so '&' is kept as a literal
					// character and only one character is consumed.
					if ((end != -1) && (end - index <= 6)) {
						switch (markup.Substring(index + 1, end - index - 1)) {
							case "lt": c = '<'; break;
							case "gt": c = '>'; break;
							case "amp": c = '&'; break;
							case "quot": c = '"'; break;
							case "nbsp": c = '\u00A0'; break;
							default: end = index; break;
						}
						// For a known entity the reader moves to the ';', and the index++ below
						// steps past it.
						index = end;
					}
				}
				if ((c == ' ') || (c == '\n') || (c == '\t')) {
					this.AddWord(word, style, color, link);
					if (c == '\n') {
						Run run = new Run();
						run.LineBreak = true;
						runs.Add(run);
					}
					else {
						// Spaces and tabs each become a separate " " run, so wrapping falls
						// between words and repeated spaces are kept.
						word.Append(' ');
						this.AddWord(word, style, color, link);
					}
				}
				else if (c != '\r')
					word.Append(c);
				index++;
			}
			// Flush the last word, which no separator ended.
			this.AddWord(word, style, color, link);
		}

		/// <summary>
		/// Adds the collected characters as a run.
		/// </summary>
		private void AddWord(StringBuilder word, FontStyle style, Color color, MarkupLabelElement link) {
			if (word.Length == 0)
				return;
			Run run = new Run();
			run.Text = word.ToString();
			// Runs inside a link are always underlined.
			run.Style = style | (link != null ? FontStyle.Underline : FontStyle.Regular);
			run.Color = color;
			run.Link = link;
			runs.Add(run);
			word.Length = 0;
		}

		/// <summary>
		/// Returns the value of an attribute of a tag, or <c>null</c>.
		/// </summary>
		private static string GetAttribute(string attributes, string name) {
			// The attribute name is matched without regard to case; the value keeps its case. A
			// quoted value ends at the same quote, or takes the rest if unclosed; an unquoted
			// value ends at the first space.
			int index = attributes.ToLower().IndexOf(name + "=");
			if (index == -1)
				return null;
			string value = attributes.Substring(index + name.Length + 1).Trim();
			if ((value.Length > 0) && ((value[0] == '"') || (value[0] == '\''))) {
				int end = value.IndexOf(value[0], 1);
				return (end == -1 ? value.Substring(1) : value.Substring(1, end - 1));
			}
			int space = value.IndexOf(' ');
			return (space == -1 ? value : value.Substring(0, space));
		}

		/// <summary>
		/// Lays out the runs, wrapping them at the greatest width.
		/// </summary>
		private void Layout(Graphics g) {
			// The layout stays cached until Text, MaxWidth or Font changes; a resize alone does
			// not redo it.
			if (layoutValid)
				return;
			int x = 0;
			int y = 0;
			int lineHeight = this.Font.Height;
			int width = 0;
			foreach (Run run in runs) {
				if (run.LineBreak) {
					x = 0;
					y += lineHeight;
					// Line height restarts at the font height on every line and grows to the
					// tallest run on it.
					lineHeight = this.Font.Height;
					continue;
				}
				Size size;
				if (run.Image != null) {
					Image image = this.GetImage(run.Image);
					// An image that is not available takes no space.
					size = (image != null ? image.Size : Size.Empty);
				}
				else {
					using (Font font = new Font(this.Font, run.Style))
						size = TextRenderer.MeasureText(g, run.Text, font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
				}
				// Wrap only with a limit set and never at the start of a line, so a run wider than
				// MaxWidth stays on its own line. A single-space run never wraps and may reach
				// past the limit. Image runs have null Text, so they can wrap.
				if ((maxWidth > 0) && (x > 0) && (x + size.Width > maxWidth) && (run.Text != " ")) {
					x = 0;
					y += lineHeight;
					lineHeight = this.Font.Height;
				}
				run.Bounds = new Rectangle(x, y, size.Width, size.Height);
				x += size.Width;
				width = Math.Max(width, x);
				lineHeight = Math.Max(lineHeight, size.Height);
			}
			// The 2 extra pixels hold the 1-pixel offset used by OnPaint and OnMouseUp. For
			// example, runs 100 wide on one 13-pixel line give 102 x 15.
			contentSize = new Size(width + 2, y + lineHeight + 2);
			layoutValid = true;
		}

		/// <summary>
		/// Returns the image of an image element, asking for it with the <see cref="DownloadImage"/> event.
		/// </summary>
		private Image GetImage(MarkupLabelElement element) {
			// The event is raised only while no image is stored, so an image left null by a
			// handler is asked for again at the next layout or paint.
			if ((element.Image == null) && (this.DownloadImage != null)) {
				MarkupLabelDownloadImageEventArgs e = new MarkupLabelDownloadImageEventArgs(element);
				this.DownloadImage(this, e);
				element.Image = e.Image;
			}
			return element.Image;
		}

		/// <summary>
		/// Raises the <see cref="LinkClick"/> event when a link is clicked.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			foreach (Run run in runs) {
				// Undo the 1-pixel paint offset before hit-testing. Only the first link run under
				// the mouse raises LinkClick.
				if ((run.Link != null) && (run.Bounds.Contains(e.X - 1, e.Y - 1))) {
					if (this.LinkClick != null)
						this.LinkClick(this, new MarkupLabelLinkClickEventArgs(run.Link));
					return;
				}
			}
		}

		/// <summary>
		/// Lays out the markup again after the font changed.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnFontChanged(EventArgs e) {
			// Cleared before the base call, so the repaint it causes lays out with the new font.
			layoutValid = false;
			base.OnFontChanged(e);
		}

		/// <summary>
		/// Draws the markup.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e) {
			using (SolidBrush brush = new SolidBrush(this.BackColor))
				e.Graphics.FillRectangle(brush, this.ClientRectangle);
			this.Layout(e.Graphics);
			foreach (Run run in runs) {
				Rectangle bounds = run.Bounds;
				bounds.Offset(1, 1);
				if (run.Image != null) {
					Image image = this.GetImage(run.Image);
					if (image != null)
						e.Graphics.DrawImage(image, bounds.Location);
				}
				else if (run.Text != null) {
					// Link text is always blue; Color.Empty means the control's ForeColor.
					Color color = (run.Link != null ? Color.Blue : (run.Color.IsEmpty ? this.ForeColor : run.Color));
					using (Font font = new Font(this.Font, run.Style))
						TextRenderer.DrawText(e.Graphics, run.Text, font, bounds.Location, color, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
				}
			}
		}

	}

	/// <summary>
	/// Represents a link or image element of the markup of a <see cref="MarkupLabel"/>.
	/// </summary>
	public class MarkupLabelElement {

		private string src;
		private string href;
		private Image image;

		/// <summary>
		/// Initializes a new instance of the <c>MarkupLabelElement</c> class.
		/// </summary>
		/// <param name="src">The source of an image element.</param>
		/// <param name="href">The target of a link element.</param>
		internal MarkupLabelElement(string src, string href) {
			// Null src and href are stored as empty strings, so the properties never return null.
			this.src = (src == null ? String.Empty : src);
			this.href = (href == null ? String.Empty : href);
		}

		/// <summary>Gets the target of a link element.</summary>
		public string HRef { get { return href; } }

		/// <summary>Gets or sets the image of an image element.</summary>
		internal Image Image { get { return image; } set { image = value; } }

		/// <summary>Gets the source of an image element.</summary>
		public string Src { get { return src; } }

	}

	/// <summary>
	/// Provides data for the <see cref="MarkupLabel.DownloadImage"/> event.
	/// </summary>
	public class MarkupLabelDownloadImageEventArgs : EventArgs {

		private MarkupLabelElement element;
		private Image image;

		/// <summary>
		/// Initializes a new instance of the <c>MarkupLabelDownloadImageEventArgs</c> class.
		/// </summary>
		/// <param name="element">The image element whose image is needed.</param>
		public MarkupLabelDownloadImageEventArgs(MarkupLabelElement element) {
			this.element = element;
		}

		/// <summary>Gets the image element whose image is needed.</summary>
		public MarkupLabelElement Element { get { return element; } }

		/// <summary>Gets or sets the image.</summary>
		public Image Image { get { return image; } set { image = value; } }

	}

	/// <summary>
	/// Represents the method that handles the <see cref="MarkupLabel.DownloadImage"/> event.
	/// </summary>
	public delegate void MarkupLabelDownloadImageEventHandler(object sender, MarkupLabelDownloadImageEventArgs e);

	/// <summary>
	/// Provides data for the <see cref="MarkupLabel.LinkClick"/> event.
	/// </summary>
	public class MarkupLabelLinkClickEventArgs : EventArgs {

		private MarkupLabelElement element;

		/// <summary>
		/// Initializes a new instance of the <c>MarkupLabelLinkClickEventArgs</c> class.
		/// </summary>
		/// <param name="element">The link element that was clicked.</param>
		public MarkupLabelLinkClickEventArgs(MarkupLabelElement element) {
			this.element = element;
		}

		/// <summary>Gets the link element that was clicked.</summary>
		public MarkupLabelElement Element { get { return element; } }

	}

	/// <summary>
	/// Represents the method that handles the <see cref="MarkupLabel.LinkClick"/> event.
	/// </summary>
	public delegate void MarkupLabelLinkClickEventHandler(object sender, MarkupLabelLinkClickEventArgs e);

}
