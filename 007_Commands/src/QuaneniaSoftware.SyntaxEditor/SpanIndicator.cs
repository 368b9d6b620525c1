namespace QuaneniaSoftware.SyntaxEditor
{

/// <summary>
/// Represents an indicator that marks a span of text.
/// </summary>
	public abstract class SpanIndicator : Indicator, ITextRange
	{
	
		// Member variables
		private SpanIndicatorLayer _layer;
		private TextRange          _textRange;

		internal void SetLayer(SpanIndicatorLayer value)
		{
			_layer = value;
		}


	/// <summary>
	/// Initializes a new instance of the SpanIndicator class.
	/// </summary>
	/// <param name="name">The name that uniquely identifies the indicator.</param>
		public SpanIndicator(string name) : base(name)
		{
			_textRange = TextRange.Deleted;
		}

		TextRange ITextRange.TextRange 
		{
			get 
			{
				return _textRange;
			}
			set 
			{
				value.Normalize();
				_textRange = value;
			}
		}

	/// <summary>
	/// Gets a value indicating whether the indicator applies to empty text ranges.
	/// </summary>
	/// <value><b>true</b> if the indicator applies to empty text ranges; otherwise, <b>false</b>.</value>
		virtual protected internal bool AllowZeroLength 
		{
			get 
			{
				// Default to returning the ExpandOnBoundaries property value
				return ExpandOnBoundaries;
			}
		}
	
	/// <summary>
	/// Applies any adornment changes of the indicator using the style information available in the resolver.
	/// </summary>
	/// <param name="resolver">A <see cref="HighlightingStyleResolver" /> providing access to information and methods necessary for updating the style of the parent language element.</param>
		virtual protected internal void ApplyHighlightingStyleAdornments(HighlightingStyleResolver resolver)
		{
			// Do nothing by default
		}
		
		/// <summary>
		/// Applies any color changes of the indicator using the style information available in the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver" /> providing access to information and methods necessary for updating the style of the parent language element.</param>
		virtual protected internal void ApplyHighlightingStyleColors(HighlightingStyleResolver resolver)
		{
			// Do nothing by default
		}
	
		/// <summary>
		/// Applies any font changes of the indicator using the style information available in the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver" /> providing access to information and methods necessary for updating the style of the parent language element.</param>
		virtual protected internal void ApplyHighlightingStyleFont(HighlightingStyleResolver resolver)
		{
			// Do nothing by default
		}

	/// <summary>
	/// Gets the display priority loaded from the underlying <see cref="SpanIndicatorLayer" />.
	/// </summary>
		public override int DisplayPriority 
		{
			get 
			{
				if (_layer != null)
					return _layer.DisplayPriority;
				return 0;
			}
		}

	/// <summary>
	/// Draws the glyph.
	/// </summary>
	/// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
	/// <param name="bounds">The bounds of the drawing region.</param>
		public override void DrawGlyph(System.Windows.Forms.PaintEventArgs e, System.Drawing.Rectangle bounds)
		{
			// Default to doing nothing
		}
		
		/// <summary>
		/// Draws ruler marks for a display line.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
		/// <param name="view">The view through which the indicator is displayed and being rendered.</param>
		/// <param name="bounds">The bounds of the drawing region.</param>
		/// <param name="displayLineIndex">The index of the display line being rendered.</param>
		/// <param name="textRange">The range of text being rendered.</param>
		virtual protected internal void DrawMarks(System.Windows.Forms.PaintEventArgs e, EditorView view, System.Drawing.Rectangle bounds, int displayLineIndex, TextRange textRange)
		{
			// Default to doing nothing
		}
		
	/// <summary>
	/// Gets a value indicating whether the indicator expands when inserting text on either edge of its <see cref="SpanIndicator.TextRange" />.
	/// </summary>
	/// <value>
	/// <b>true</b> if the indicator expands when inserting text on either edge of its <see cref="SpanIndicator.TextRange" />; otherwise, <b>false</b>.
	///  </value>
		virtual protected internal bool ExpandOnBoundaries 
		{
			get 
			{
				// Default to returning false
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
				// Just return false by default
				return false;
			}
		}

	/// <summary>
	/// Gets a value indicating whether the indicator is bound to a document via <see cref="SpanIndicatorLayer" /> and <see cref="SpanIndicatorLayerCollection" />.
	/// </summary>
		public override bool IsBound 
		{
			get 
			{
				return (_layer != null);
			}
		}
	
	/// <summary>
	/// Gets a reference to the <see cref="SpanIndicatorLayer" /> to which the span indicator belongs.
	/// </summary>
		public SpanIndicatorLayer Layer 
		{
			get 
			{
				return _layer;
			}
		}

	/// <summary>
	/// Gets the range of text to which the indicator applies.
	/// </summary>
		public TextRange TextRange 
		{
			get 
			{
				return _textRange;
			}
		}
	
	/// <summary>
	/// Returns a string that represents the current span indicator.
	/// </summary>
	/// <returns>A string that represents the current span indicator.</returns>
		public override string ToString()
		{
			return " [Name=" + string.Format("{0}, TextRange=[{1}, {2}]", Name, _textRange.StartOffset, _textRange.EndOffset) + "]";
		}

	}

}
