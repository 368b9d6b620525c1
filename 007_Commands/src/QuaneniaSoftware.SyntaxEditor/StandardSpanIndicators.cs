using System;
using System.Drawing;
using System.Windows.Forms;

using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>Represents a breakpoint indicator.</summary>
	public class BreakpointSpanIndicator: SpanIndicator {
		/// <summary>
		/// The glyph is drawn from backColor alone; foreColor reaches only the text, through
		/// ApplyHighlightingStyleColors.
		/// </summary>
		private Color backColor;
		private Color foreColor;

		/// <summary>Initializes a new instance of the BreakpointSpanIndicator class.</summary>
		public BreakpointSpanIndicator(): this(DefaultName, Color.White, Color.Maroon) {}
		/// <summary>
		/// Defaults to true, so a new breakpoint draws its shaded interior until Enabled is
		/// cleared.
		/// </summary>
		private bool enabled = true;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="T:BreakpointSpanIndicator"/> class.
		/// </summary>
		/// <param name="name">The name used to identify the <see cref="T:BreakpointSpanIndicator"/>.</param>
		/// <param name="foreColor">The foreground T:Color.</param>
		/// <param name="backColor">The background T:Color.</param>
		public BreakpointSpanIndicator(string name, Color foreColor, Color backColor): base(name){
			// The parameters run foreground then background, so the parameterless constructor
			// gives white text on a maroon background.
			this.foreColor = foreColor;
			this.backColor = backColor;
		}

		/// <summary>Applies the colors of the <see cref="T:SpanIndicator"/> to the specified resolver.</summary>
		/// <param name="resolver">An <see cref="T:HighlightingStyleResolver"/> describing a style resolver used to handle the application of styles from multiple sources.</param>
		protected internal override void ApplyHighlightingStyleColors(HighlightingStyleResolver resolver){
			// Both colors are always set, replacing whatever colors the resolver held for the
			// span.
			resolver.SetBackColor(backColor);
			resolver.SetForeColor(foreColor);
		}

		/// <summary>Gets or sets the background color.</summary>
		public Color BackColor {
			get{ return this.backColor; }
			set{ this.backColor = value; }
		}

		/// <summary>
		/// Gets the name used to identify a <see cref="BreakpointSpanIndicator"/>.
		/// </summary>
		/// <value>The name used to identify a <see cref="BreakpointSpanIndicator"/>.</value>
		public static string DefaultName {
			get{
				// The parameterless constructor uses this string as the indicator name, so
				// changing it renames every default breakpoint indicator.
				return "Breakpoint";
			}
		}

		/// <summary>Renders the span indicator's glyph.</summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> describing the event data.</param>
		/// <param name="bounds">The bounds in which the glyph should be drawn.</param>
		public override void DrawGlyph(PaintEventArgs e, Rectangle bounds){
			// The circle is centred in the bounds, with 3 pixels of width and 2 of height held
			// back. For 16 by 14 bounds the diameter is min(13, 12) = 12, and the circle sits 2
			// pixels in from the left and 1 down from the top.
			int diameter = Math.Min(bounds.Width - 3, bounds.Height - 2);
			Rectangle rect = new Rectangle(
				bounds.Left + (bounds.Width - diameter)/2,
				bounds.Top + (bounds.Height - diameter)/2,
				diameter, diameter
			);

			// Draw the glyph
			System.Drawing.Drawing2D.SmoothingMode origSmoothingMode = e.Graphics.SmoothingMode;

            // The original mode is saved above and restored at the end, so later drawing on the
            // shared Graphics keeps its own setting.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// The outline is drawn whether or not the breakpoint is enabled; a disabled breakpoint
			// shows only this ring.
			Pen pen = new Pen(this.backColor);
			e.Graphics.DrawEllipse(pen, rect);
			pen.Dispose();

			if (this.enabled){
				// Draw an interior shine
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				path.AddEllipse(rect);
                System.Drawing.Drawing2D.PathGradientBrush pathBrush = new System.Drawing.Drawing2D.PathGradientBrush(path);
				pathBrush.CenterColor = UIColor.FromMix(ControlPaint.Light(this.backColor), Color.White, 0.7f).ToColor();
				pathBrush.SurroundColors = new Color[] { UIColor.FromMix(this.backColor, Color.White, 0.2f).ToColor() };
				// Putting the gradient centre a third of the way in from the top-left corner gives
				// an off-centre highlight. For a 12 pixel circle it sits 4 pixels right of and 4
				// below the rectangle origin.
				pathBrush.CenterPoint = new Point(rect.X + (int)(rect.Width / 3), rect.Y + (int)(rect.Height / 3));
				// A path gradient brush paints only inside its path, so filling the bounding
				// rectangle yields a filled circle.
				e.Graphics.FillRectangle(pathBrush, rect);
				pathBrush.Dispose();
				path.Dispose();
			}

			e.Graphics.SmoothingMode = origSmoothingMode;
		}

		/// <summary>Gets or sets whether the breakpoint is enabled.</summary>
		public bool Enabled {
			get{ return this.enabled; }
			set{ this.enabled = value; }
		}

		/// <summary>Gets or sets the foreground color.</summary>
		public Color ForeColor {
			get{ return this.foreColor; }
			set{ this.foreColor = value; }
		}

		/// <summary>Gets whether the <see cref="T:SpanIndicator"/> contains a font change.</summary>
		public override bool HasFontChange {
			// This indicator changes colors only, never the font.
			get{ return false; }
		}

		/// <summary>Gets whether the <see cref="SpanIndicator"/> has a glyph defined.</summary>
		public override bool HasGlyph {
			get{ return true; }
		}
	}

	/// <summary>Represents a span indicator with a wave line.</summary>
	public class WaveLineSpanIndicator: SpanIndicator {
		/// <summary>
		/// Wave line indicators change no colors; they only add an underline in this color.
		/// </summary>
		private Color underlineColor;

		/// <summary>Initializes a new instance of the WaveLineSpanIndicator class.</summary>
		/// <param name="name">The name used to identify the <see cref="T:SpanIndicator"/>.</param>
		/// <param name="underlineColor">The color for the underline.</param>
		public WaveLineSpanIndicator(string name, Color underlineColor): base(name){
			this.underlineColor = underlineColor;
		}

		/// <summary>Applies the adornments of the <see cref="T:SpanIndicator"/> to the specified resolver.</summary>
		/// <param name="resolver">An <see cref="T:HighlightingStyleResolver"/> describing a style resolver used to handle the application of styles from multiple sources.</param>
		protected internal override void ApplyHighlightingStyleAdornments(HighlightingStyleResolver resolver){
			// Line style and weight are fixed; only the color differs between the subclasses
			// below.
			resolver.ApplyUnderline(this.underlineColor, HighlightingStyleLineStyle.Wave, HighlightingStyleLineWeight.Single);
		}

		/// <summary>Gets whether the <see cref="T:SpanIndicator"/> contains a font change.</summary>
		public override bool HasFontChange {
			get{ return false; }
		}

		/// <summary>Gets or sets the color of the underline.</summary>
		public Color UnderlineColor {
			get{ return this.underlineColor; }
			set{ this.underlineColor = value; }
		}
	}

	/// <summary>Represents a span indicator with a wave line to indicate a compiler error.</summary>
	public class CompilerErrorSpanIndicator: WaveLineSpanIndicator {

		/// <summary>Initializes a new instance of the CompilerErrorSpanIndicator class.</summary>
		public CompilerErrorSpanIndicator(): base(DefaultName, Color.Blue) {}

		/// <summary>
		/// Gets the name used to identify a <see cref="CompilerErrorSpanIndicator"/>.
		/// </summary>
		/// <value>The name used to identify a <see cref="CompilerErrorSpanIndicator"/>.</value>
		public static string DefaultName {
			get{
				// Used as the name by the parameterless constructor. CompilerErrorSpanIndicator
				// and SpellingErrorSpanIndicator both underline in blue, so this name is what
				// tells them apart.
				return "CompilerError";
			}
		}
	}

	/// <summary>Represents a span indicator with a wave line to indicate a syntax error.</summary>
	public class SyntaxErrorSpanIndicator: WaveLineSpanIndicator {

		/// <summary>Initializes a new instance of the SyntaxErrorSpanIndicator class.</summary>
		public SyntaxErrorSpanIndicator(): base(DefaultName, Color.Red) {}

		/// <summary>
		/// Gets the name used to identify a <see cref="SyntaxErrorSpanIndicator"/>.
		/// </summary>
		/// <value>The name used to identify a <see cref="SyntaxErrorSpanIndicator"/>.</value>
		public static string DefaultName {
			get{
				// Used as the name of every instance made by the parameterless constructor.
				return "SyntaxError";
			}
		}
	}

	/// <summary>Represents a span indicator with a wave line to indicate a spelling error.</summary>
	public class SpellingErrorSpanIndicator: WaveLineSpanIndicator {

		/// <summary>Initializes a new instance of the SpellingErrorSpanIndicator class.</summary>
		public SpellingErrorSpanIndicator(): base(DefaultName, Color.Blue) {}

		/// <summary>
		/// Gets the name used to identify a <see cref="SpellingErrorSpanIndicator"/>.
		/// </summary>
		/// <value>The name used to identify a <see cref="SpellingErrorSpanIndicator"/>.</value>
		public static string DefaultName {
			get{
				// Used as the name of every instance made by the parameterless constructor.
				return "SpellingError";
			}
		}
	}

	/// <summary>Represents a span indicator with a wave line to indicate a grammar error.</summary>
	public class GrammarErrorSpanIndicator: WaveLineSpanIndicator {

		/// <summary>Initializes a new instance of the GrammarErrorSpanIndicator class.</summary>
		public GrammarErrorSpanIndicator(): base(DefaultName, Color.Green) {}

		/// <summary>
		/// Gets the name used to identify a <see cref="GrammarErrorSpanIndicator"/>.
		/// </summary>
		/// <value>The name used to identify a <see cref="GrammarErrorSpanIndicator"/>.</value>
		public static string DefaultName {
			get{
				// Used as the name of every instance made by the parameterless constructor.
				return "GrammarError";
			}
		}
	}

	/// <summary>Represents a generic <see cref="T:HighlightingStyle"/> indicator.</summary>
	public class HighlightingStyleSpanIndicator: SpanIndicator {
		/// <summary>
		/// Must be non-null before any Apply method or HasFontChange is used, because they
		/// dereference it without a check.
		/// </summary>
		private HighlightingStyle highlightingStyle;

		/// <summary>Initializes a new instance of the <see cref="T:HighlightingStyleSpanIndicator"/> class.</summary>
		/// <param name="name">The name used to identify the <see cref="T:SpanIndicator"/>.</param>
		/// <param name="highlightingStyle">The <see cref="T:HighlightingStyle" /> to apply for the <see cref="T:SpanIndicator"/>.</param>
		public HighlightingStyleSpanIndicator(string name, HighlightingStyle highlightingStyle): base(name){
			this.highlightingStyle = highlightingStyle;
		}

		/// <summary>Applies the adornments of the <see cref="T:HighlightingStyle" /> to the specified resolver.</summary>
		/// <param name="resolver">An <see cref="T:HighlightingStyleResolver"/> describing a style resolver used to handle the application of styles from multiple sources.</param>
		protected internal override void ApplyHighlightingStyleAdornments(HighlightingStyleResolver resolver){
			// Adornments and font are forwarded only when the style defines them, so an empty
			// style leaves the resolver's current values in place. Colors are always forwarded.
			if (this.highlightingStyle.HasAdornments)
				resolver.ApplyHighlightingStyleAdornments(this.highlightingStyle);
		}

		/// <summary>Applies the colors of the <see cref="T:HighlightingStyle" /> to the specified resolver.</summary>
		/// <param name="resolver">An <see cref="T:HighlightingStyleResolver"/> describing a style resolver used to handle the application of styles from multiple sources.</param>
		protected internal override void ApplyHighlightingStyleColors(HighlightingStyleResolver resolver){
			resolver.ApplyHighlightingStyleColors(this.highlightingStyle);
		}

		/// <summary>Applies the font of the <see cref="T:HighlightingStyle" /> to the specified resolver.</summary>
		/// <param name="resolver">An <see cref="T:HighlightingStyleResolver"/> describing a style resolver used to handle the application of styles from multiple sources.</param>
		protected internal override void ApplyHighlightingStyleFont(HighlightingStyleResolver resolver){
			if (this.highlightingStyle.HasFontChange)
				resolver.ApplyHighlightingStyleFont(this.highlightingStyle);
		}

		/// <summary>Gets whether the <see cref="T:SpanIndicator"/> contains a font change.</summary>
		public override bool HasFontChange {
			// Follows the current style, so replacing HighlightingStyle can change this result.
			get{ return this.highlightingStyle.HasFontChange; }
		}

		/// <summary>Gets or sets the <see cref="T:HighlightingStyle"/> to apply for the indicator.</summary>
		public HighlightingStyle HighlightingStyle {
			get{ return this.highlightingStyle; }
			set{ this.highlightingStyle = value; }
		}
	}

	/// <summary>Represents a read-only indicator.</summary>
	public class ReadOnlySpanIndicator: SpanIndicator {
		/// <summary>The key of the span indicator layer whose read-only indicators protect text from changes.</summary>
		public const string LayerKey = "ReadOnly";

		/// <summary>
		/// The parameterless constructor uses SystemColors.Control, so the default shading follows
		/// the system control color.
		/// </summary>
		private Color backColor;

		/// <summary>Initializes a new instance of the <see cref="T:ReadOnlySpanIndicator"/> class.</summary>
		public ReadOnlySpanIndicator(): this(DefaultName, SystemColors.Control){}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ReadOnlySpanIndicator"/> class.
		/// </summary>
		/// <param name="name">The name used to identify the <see cref="T:ReadOnlySpanIndicator"/>.</param>
		/// <param name="backColor">The background T:Color.</param>
		public ReadOnlySpanIndicator(string name, Color backColor): base(name) {
			this.backColor = backColor;
		}

		/// <summary>Applies the colors of the <see cref="T:SpanIndicator"/> to the specified resolver.</summary>
		/// <param name="resolver">An <see cref="T:HighlightingStyleResolver"/> describing a style resolver used to handle the application of styles from multiple sources.</param>
		protected internal override void ApplyHighlightingStyleColors(HighlightingStyleResolver resolver){
			// Only the background is set, leaving the text color to other sources.
			resolver.SetBackColor(this.backColor);
		}

		/// <summary>
		/// Gets the name used to identify a <see cref="ReadOnlySpanIndicator"/>.
		/// </summary>
		/// <value>The name used to identify a <see cref="ReadOnlySpanIndicator"/>.</value>
		public static string DefaultName {
			get{
				// Holds the same string as LayerKey, but the two are separate constants: changing
				// one does not change the other.
				return "ReadOnly";
			}
		}

		/// <summary>Gets whether the <see cref="T:SpanIndicator"/> contains a font change.</summary>
		public override bool HasFontChange {
			get{ return false; }
		}
	}

}
