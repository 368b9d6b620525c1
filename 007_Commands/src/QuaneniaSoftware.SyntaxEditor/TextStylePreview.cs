using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// A control that paints a highlighting style preview box.  This box expands to fit whatever content is in
	/// the <see cref="Text"/> property.
	/// </summary>
	[ToolboxBitmap(typeof(TextStylePreview))]
	[ToolboxItem(true)]
	public class TextStylePreview : UIControl {

		HighlightingStyle hStyle = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="TextStylePreview"/> class.
		/// </summary>
		public TextStylePreview() {
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.Text = "AaBbCcXxYyZz";
			this.ResetBackColor();
			this.ResetFont();
			this.ResetForeColor();
		}

		/// <summary>
		/// Gets or sets the background color for the control.
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }
		/// <summary>
		/// Resets the <see cref="BackColor"/> property to its default value. 
		/// </summary>
		public override void ResetBackColor() { this.BackColor = SystemColors.Window; }
		/// <summary>
		/// Determines whether the <see cref="BackColor"/> property value should be serialized. 
		/// </summary>
		protected virtual bool ShouldSerializeBackColor() { return (this.BackColor != SystemColors.Window); }

		/// <summary>
		/// Gets the default size of the control.
		/// </summary>
		protected override Size DefaultSize { get { return new Size(200, 300); } }

		/// <summary>
		/// Gets or sets the font of the text displayed by the control.
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override Font Font { get { return base.Font; } set { base.Font = value; } }
		/// <summary>
		/// Resets the <see cref="Font"/> property to its default value. 
		/// </summary>
		public override void ResetFont() { this.Font = new Font("Arial", 10); }
		/// <summary>
		/// Determines whether the <see cref="Font"/> property value should be serialized. 
		/// </summary>
		protected virtual bool ShouldSerializeFont() { return ((this.Font == null) || (!this.Font.Equals(new Font("Arial", 10)))); }

		/// <summary>
		/// Gets or sets the <see cref="HighlightingStyle"/> being applied to the content.
		/// </summary>
		/// <value>A <see cref="HighlightingStyle"/> instance.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HighlightingStyle HighlightingStyle {
			get { return this.hStyle; }
			set {
				hStyle = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Performs the actual rendering of the control.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnRender(PaintEventArgs e) {
			// Get the style resolver
			HighlightingStyleResolver resolver = new HighlightingStyleResolver(this.Font, 
				(this.BackColor != Color.Empty ? this.BackColor : SystemColors.Window));
			resolver.SetForeColor(SystemColors.ControlText);
			resolver.UseCurrentData = false;
			resolver.ResetMergedData(true);

			// Resolve against HighlightingStyle
			if (this.hStyle != null) {
				resolver.ApplyHighlightingStyleColors(this.hStyle);
				if (this.hStyle.HasFontChange) resolver.ApplyHighlightingStyleFont(this.hStyle);
				if (this.hStyle.HasAdornments) resolver.ApplyHighlightingStyleAdornments(this.hStyle);
			}

			// Set the text to resolve
			resolver.SetCurrentText(this.Text, 0, 0);

			// Fill the background if necessary
			SolidBrush backBrush;
			if (resolver.BackColor != Color.Empty) {
				backBrush = new SolidBrush(resolver.BackColor);
				e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
				backBrush.Dispose();
			} else e.Graphics.FillRectangle(SystemBrushes.Window, this.ClientRectangle);

			// Create the rendering objects
			FontStyle style = FontStyle.Regular;
			if (resolver.Bold) style |= FontStyle.Bold;
			if (resolver.Italic) style |= FontStyle.Italic;
			Font font = new Font(resolver.FontFamilyName, resolver.FontSize, style);
			int descent = (int) Math.Round((font.Size * font.FontFamily.GetCellDescent(font.Style))) / font.FontFamily.GetEmHeight(font.Style);
			StringFormat format = DrawingHelper.GetStringFormat(StringAlignment.Center, StringAlignment.Center, StringTrimming.None, false, false);
			SolidBrush foreBrush = new SolidBrush(resolver.ForeColor);

			// Measure the text...
			SizeF textSize = e.Graphics.MeasureString(this.Text, font, int.MaxValue, format);
			Rectangle textRectangle = Rectangle.Ceiling(new RectangleF(this.ClientRectangle.Left + (float) ((this.ClientRectangle.Width - Math.Round(textSize.Width)) / 2), this.ClientRectangle.Top + (float) ((this.ClientRectangle.Height - Math.Round(textSize.Height))/ 2), textSize.Width, textSize.Height));
			e.Graphics.DrawString(this.Text, font, foreBrush, textRectangle, format);
			foreBrush.Dispose();
			format.Dispose();
			font.Dispose();

			// Set up text rectangle to use for line position...
			textRectangle.Inflate(1,1);

			// Render lines...
			Pen linePen;
			HighlightingStyleResolver.StyleRun line;
			for (int i = 0; i < resolver.LineCount; i++) {
				line = resolver.GetRunStyle(i);
				linePen = new Pen(line.GetColor());
				
				// Apply line style
				switch (line.GetLineStyle()) {
					case HighlightingStyleLineStyle.Dot:
						linePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						break;
					case HighlightingStyleLineStyle.Dash:
						linePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						break;
					case HighlightingStyleLineStyle.DashDot:
						linePen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
						break;
				}
				
				// Render a border...
				if (line.HasNoLine()) {
					bool isRounded = ((line.GetCornerStyle() == HighlightingStyleBorderCornerStyle.SinglePixelRounded) && (linePen.DashStyle == DashStyle.Solid));
					e.Graphics.DrawLine(linePen, textRectangle.Left, textRectangle.Top + (isRounded ? 1 : 0), textRectangle.Left, textRectangle.Bottom - (isRounded ? 1 : 0) - 1);
					e.Graphics.DrawLine(linePen, textRectangle.Left  + (isRounded ? 1 : 0), textRectangle.Top, textRectangle.Right - (isRounded ? 1 : 0) - 1, textRectangle.Top);
					e.Graphics.DrawLine(linePen, textRectangle.Right - 1, textRectangle.Top + (isRounded ? 1 : 0), textRectangle.Right - 1, textRectangle.Bottom - (isRounded ? 1 : 0) - 1);
					e.Graphics.DrawLine(linePen, textRectangle.Left + (isRounded ? 1 : 0), textRectangle.Bottom - 1, textRectangle.Right - (isRounded ? 1 : 0) - 1, textRectangle.Bottom - 1);
				} else {

					// Render a line...
					int y = textRectangle.Bottom - descent;
					if (!line.HasAlternateFlag()) y -= ((y - textRectangle.Top) / 2) - 1;  // Strikethrough is (y - top) / 2
					if (line.GetLineStyle() == HighlightingStyleLineStyle.Wave) {
						if (y + 1 >= textRectangle.Bottom) y--;
						for (int x = textRectangle.Left; x < textRectangle.Right; x += 2) {
							if (x % 4 == 0) e.Graphics.DrawLine(linePen, x, y + 1, x + 1, y);
							else e.Graphics.DrawLine(linePen, x, y - 1, x + 1, y);
							if ((x % 4) == 1) {e.Graphics.DrawLine(linePen, x, y, x + 1, y - 1); x++;}
							else if ((x % 4) == 3) {e.Graphics.DrawLine(linePen, x, y, x + 1, y + 1); x++;}
						}
					} else {
						if (line.GetLineWeight() == HighlightingStyleLineWeight.Double) {
							e.Graphics.DrawLine(linePen, textRectangle.Left, y - 1, textRectangle.Right - 1, y - 1);
							e.Graphics.DrawLine(linePen, textRectangle.Left, y + 1, textRectangle.Right - 1, y + 1);
						} else e.Graphics.DrawLine(linePen, textRectangle.Left, y, textRectangle.Right - 1, y);
					}
				}
				linePen.Dispose();
			}

			e.Graphics.DrawRectangle(SystemPens.ControlDark, this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
		}

		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
		[DefaultValue("AaBbCcXxYyZz")]
		public override string Text {
			get { return base.Text; }
			set {
				if (base.Text == value) return;
				base.Text = value;
				this.Invalidate();
			}
		}
	}
}
