namespace QuaneniaSoftware.SyntaxEditor
{

	using QuaneniaSoftware.Drawing;

/// <summary>
/// Represents an indicator that marks the location of the current statement in the debugger.
/// </summary>
	public class CurrentStatementSpanIndicator : SpanIndicator
	{
	
        // Member variables
		private System.Drawing.Color _backColor;
		private System.Drawing.Color _foreColor;
        
	/// <summary>
	/// Initializes a new instance of the CurrentStatementSpanIndicator class.
	/// </summary>
		public CurrentStatementSpanIndicator() : this(DefaultName, System.Drawing.Color.Black, System.Drawing.Color.FromArgb(255, 238, 98))
		{
		}

	/// <summary>
	/// Initializes a new instance of the CurrentStatementSpanIndicator class.
	/// </summary>
	/// <param name="name">The name that uniquely identifies the indicator.</param>
	/// <param name="foreColor">The foreground color.</param>
	/// <param name="backColor">The background color.</param>
		public CurrentStatementSpanIndicator(string name, System.Drawing.Color foreColor, System.Drawing.Color backColor) : base(name)
		{
			_foreColor = foreColor;
			_backColor = backColor;
		}

		/// <summary>
		/// Applies any color changes of the indicator using the style information available in the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver" /> providing access to information and methods necessary for updating the style of the parent language element.</param>
		protected internal override void ApplyHighlightingStyleColors(HighlightingStyleResolver resolver)
	    {
			// Update colors
			resolver.SetBackColor(_backColor);
			resolver.SetForeColor(_foreColor);
	    }

		/// <summary>
		/// Gets or sets the color used to highlight document content.
		/// </summary>
		/// <value>The color used to highlight document content.</value>
		public System.Drawing.Color BackColor
		{
			get 
			{
				return _backColor;
			}
			set 
			{
				_backColor = value;
			}
		}

	/// <summary>
	/// Gets the value of the name that uniquely identifies the indicator.
	/// </summary>
	/// <value>The value of the name that uniquely identifies the indicator.</value>
		public static string DefaultName
		{
			get 
			{
				return "CurrentStatement";
			}
		}
    
		/// <summary>
		/// Draws the glyph.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
		/// <param name="bounds">The bounds of the drawing region.</param>
		public override void DrawGlyph(System.Windows.Forms.PaintEventArgs e, System.Drawing.Rectangle bounds)
	    {
	        // Create a rectangle for the glyph
	        int size = System.Math.Min(bounds.Width - 3, bounds.Height - 2);
	        System.Drawing.Rectangle diamondRectangle = new System.Drawing.Rectangle(bounds.Left + (bounds.Width - size) / 2, bounds.Top + (bounds.Height - size) / 2, size, size);
            diamondRectangle.Inflate(-1, -1);
            if (diamondRectangle.Height % 2 == 0)
                diamondRectangle.Height -= 1;
            
            // Draw the graphic
            System.Drawing.Drawing2D.SmoothingMode smoothingMode = e.Graphics.SmoothingMode;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddLines(new System.Drawing.Point[] {
                                                         new System.Drawing.Point(diamondRectangle.Right - 1, diamondRectangle.Top + diamondRectangle.Height / 2),
                                                         new System.Drawing.Point(diamondRectangle.Left + diamondRectangle.Width / 2, diamondRectangle.Bottom - 1),
                                                         new System.Drawing.Point(diamondRectangle.Left + diamondRectangle.Width / 2, diamondRectangle.Bottom - diamondRectangle.Height / 3 - 1),
                                                         new System.Drawing.Point(diamondRectangle.Left, diamondRectangle.Bottom - diamondRectangle.Height / 3 - 1),
                                                         new System.Drawing.Point(diamondRectangle.Left, diamondRectangle.Top + diamondRectangle.Height / 3),
                                                         new System.Drawing.Point(diamondRectangle.Left + diamondRectangle.Width / 2, diamondRectangle.Top + diamondRectangle.Height / 3),
                                                         new System.Drawing.Point(diamondRectangle.Left + diamondRectangle.Width / 2, diamondRectangle.Top),
                                                         new System.Drawing.Point(diamondRectangle.Right - 1, diamondRectangle.Top + diamondRectangle.Height / 2)
                                                     });
            path.CloseFigure();
            
            UIColor beginUIColor = QuaneniaSoftware.Drawing.UIColor.FromArgb(_backColor);
            beginUIColor.Brightness = System.Math.Min(1.0f, beginUIColor.Brightness * 1.5f);
            UIColor endUIColor = QuaneniaSoftware.Drawing.UIColor.FromArgb(_backColor);
            endUIColor.Brightness *= 0.7f;
            
            // Fill arrow
            System.Drawing.Brush brush = new TwoColorLinearGradient(beginUIColor.ToColor(), endUIColor.ToColor(), 45.0f, TwoColorLinearGradientStyle.AccentTL).GetBrush(diamondRectangle, Sides.All);
            e.Graphics.FillPath(brush, path);
            brush.Dispose();
            
            // Draw arrow outline
            endUIColor.Brightness *= 0.7f;
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(150, endUIColor.ToColor()));
            e.Graphics.DrawPath(pen, path);
            pen.Dispose();
            
            // Clean up
            path.Dispose();
            e.Graphics.SmoothingMode = smoothingMode;
	    }
		
		/// <summary>
		/// Gets or sets the color of the foreground text.
		/// </summary>
		/// <value>The color of the foreground text.</value>
		public System.Drawing.Color ForeColor
		{
			get 
			{
				return _foreColor;
			}
			set 
			{
				_foreColor = value;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the indicator will change the font or forecolor.
		/// </summary>
		public override bool HasFontChange
		{
			get 
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the indicator has a glyph.
		/// </summary>
		public override bool HasGlyph
		{
			get 
			{
				return true;
			}
		}

	}

}
