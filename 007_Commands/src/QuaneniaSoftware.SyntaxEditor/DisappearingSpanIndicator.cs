namespace QuaneniaSoftware.SyntaxEditor
{

/// <summary>
/// Represents an indicator that marks a span of text and then disappears after a period of time.
/// </summary>
	public class DisappearingSpanIndicator : SpanIndicator
	{
	
		// Member variables
		private System.Drawing.Color _backColor;
		private int                  _durationInMilliseconds;
		private System.Drawing.Color _foreColor;
		private System.Windows.Forms.Timer _timer;
        
	/// <summary>
	/// Initializes a new instance of the DisappearingSpanIndicator class.
	/// </summary>
	/// <param name="milliseconds">The time in milliseconds that the indicator will persist before it disappears.</param>
		public DisappearingSpanIndicator(int milliseconds) : this(DefaultName, System.Drawing.Color.Black, System.Drawing.Color.Empty, milliseconds) 
		{
		}

	/// <summary>
	/// Initializes a new instance of the DisappearingSpanIndicator class.
	/// </summary>
	/// <param name="name">The name that uniquely identifies the indicator.</param>
	/// <param name="foreColor">The foreground color.</param>
	/// <param name="backColor">The background color.</param>
	/// <param name="milliseconds">The time in milliseconds that the indicator will persist before it disappears.</param>
		public DisappearingSpanIndicator(string name, System.Drawing.Color foreColor, System.Drawing.Color backColor, int milliseconds) : base(name)
		{
			_foreColor = foreColor;
			_backColor = backColor;
			_durationInMilliseconds = milliseconds;
			InitializeTimer();
			_timer.Enabled = true;
		}

	/// <summary>
	/// Removes the indicator from its layer when the timer elapses.
	/// </summary>
		private void timer_Tick(object sender, System.EventArgs e) 
		{
			_timer.Enabled = false;
			
			// Get a reference to the owning layer
			SpanIndicatorLayer layer = this.Layer;
			if (layer != null)
			{
				lock (layer.Document.SpanIndicatorLayers.SyncRoot) 
				{
					layer.Remove(this);
					if (layer.Count == 0)
						layer.Document.SpanIndicatorLayers.Remove(layer);
				} 
			}
			
		}

	/// <summary>
	/// Initializes the internal timer.
	/// </summary>
		private void InitializeTimer()
		{
			// Dispose
			if (_timer != null)
			{
				try 
				{
					_timer.Enabled = false;
					_timer.Tick -= new System.EventHandler(timer_Tick);
					_timer.Dispose();
					_timer = null;
				} 
				catch 
				{
				}
			}
			
			// Create the timer
			_timer = new System.Windows.Forms.Timer();
			_timer.Enabled = false;
			_timer.Interval = _durationInMilliseconds;
			_timer.Tick += new System.EventHandler(timer_Tick);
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
		/// Applies any font changes of the indicator using the style information available in the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver" /> providing access to information and methods necessary for updating the style of the parent language element.</param>
		protected internal override void ApplyHighlightingStyleFont(HighlightingStyleResolver resolver)
	    {
			// Update style
			resolver.SetBold(true);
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
				return "Disappearing";
			}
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
				return true;
			}
		}

	}

}
