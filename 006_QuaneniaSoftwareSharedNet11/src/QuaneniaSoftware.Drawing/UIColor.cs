namespace QuaneniaSoftware.Drawing {
  /// <summary>
  /// Contains helper functions for working with colors.
  /// </summary>
  public struct UIColor {
    private System.Drawing.Color colorData;

    /// <summary>
    /// Initializes a new instance of the <see cref="UIColor"/> structure.
    /// </summary>
    /// <param name="color">The wrapped <see cref="System.Drawing.Color"/>.</param>
    private UIColor(System.Drawing.Color color) {
      this.colorData = color;
    }

    /// <summary>
    /// Converts this <see cref="UIColor"/> to a <see cref="System.Drawing.Color"/>.
    /// </summary>
    /// <returns>The <see cref="System.Drawing.Color"/> that represents this <see cref="UIColor"/>.</returns>
    public System.Drawing.Color ToColor() {
      return colorData;
    }

    /// <summary>
    /// Converts this <see cref="UIColor"/> to a zero based enum value.
    /// </summary>
    /// <returns>The element of the <see cref="System.Drawing.KnownColor"/> enumeration that this <see cref="UIColor"/> represents.</returns>
    /// <remarks>If the color is not a known color, 0 is returned.</remarks>
    public System.Drawing.KnownColor ToKnownColor() {
      return colorData.ToKnownColor();
    }

    /// <summary>
    /// Converts this <see cref="UIColor"/> to a web HTML hex color value.
    /// </summary>
    /// <returns>An HTML hex color string.</returns>
    public string ToWebColor() {
      string redHex, greenHex, blueHex;
      byte component;
      const string zero = "0";
      component = colorData.R;
      redHex = component.ToString("X");
      component = colorData.G;
      greenHex = component.ToString("X");
      component = colorData.B;
      blueHex = component.ToString("X");
      if (redHex.Length == 1)
        redHex = zero + redHex;
      if (greenHex.Length == 1)
        greenHex = zero + greenHex;
      if (blueHex.Length == 1)
        blueHex = zero + blueHex;
      return string.Format("#{0}{1}{2}", redHex, greenHex, blueHex);
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
    public override string ToString() {
      return "Color: " + colorData;
    }

    //========================================================================

    /// <summary>
    /// Gets an array of standard custom colors.
    /// </summary>
    /// <returns>An array of standard custom colors.</returns>
    /// <remarks>
    /// <para>This array is convenient for assigning standard custom colors to a <see cref="System.Windows.Forms.ColorDialog"/>.</para>
    /// </remarks>
    public static System.Drawing.Color[] GetStandardCustomColors() {
      return new System.Drawing.Color[] {
                                          System.Drawing.Color.FromArgb(255, 255, 255),
                                          System.Drawing.Color.FromArgb(255, 192, 192),
                                          System.Drawing.Color.FromArgb(255, 224, 192),
                                          System.Drawing.Color.FromArgb(255, 255, 192),
                                          System.Drawing.Color.FromArgb(192, 255, 192),
                                          System.Drawing.Color.FromArgb(192, 255, 255),
                                          System.Drawing.Color.FromArgb(192, 192, 255),
                                          System.Drawing.Color.FromArgb(255, 192, 255),
                                          System.Drawing.Color.FromArgb(224, 224, 224),
                                          System.Drawing.Color.FromArgb(255, 128, 128),
                                          System.Drawing.Color.FromArgb(255, 192, 128),
                                          System.Drawing.Color.FromArgb(255, 255, 128),
                                          System.Drawing.Color.FromArgb(128, 255, 128),
                                          System.Drawing.Color.FromArgb(128, 255, 255),
                                          System.Drawing.Color.FromArgb(128, 128, 255),
                                          System.Drawing.Color.FromArgb(255, 128, 255),
                                          System.Drawing.Color.FromArgb(192, 192, 192),
                                          System.Drawing.Color.FromArgb(255, 0, 0),
                                          System.Drawing.Color.FromArgb(255, 128, 0),
                                          System.Drawing.Color.FromArgb(255, 255, 0),
                                          System.Drawing.Color.FromArgb(0, 255, 0),
                                          System.Drawing.Color.FromArgb(0, 255, 255),
                                          System.Drawing.Color.FromArgb(0, 0, 255),
                                          System.Drawing.Color.FromArgb(255, 0, 255),
                                          System.Drawing.Color.FromArgb(128, 128, 128),
                                          System.Drawing.Color.FromArgb(192, 0, 0),
                                          System.Drawing.Color.FromArgb(192, 64, 0),
                                          System.Drawing.Color.FromArgb(192, 192, 0),
                                          System.Drawing.Color.FromArgb(0, 192, 0),
                                          System.Drawing.Color.FromArgb(0, 192, 192),
                                          System.Drawing.Color.FromArgb(0, 0, 192),
                                          System.Drawing.Color.FromArgb(192, 0, 192),
                                          System.Drawing.Color.FromArgb(64, 64, 64),
                                          System.Drawing.Color.FromArgb(128, 0, 0),
                                          System.Drawing.Color.FromArgb(128, 64, 0),
                                          System.Drawing.Color.FromArgb(128, 128, 0),
                                          System.Drawing.Color.FromArgb(0, 128, 0),
                                          System.Drawing.Color.FromArgb(0, 128, 128),
                                          System.Drawing.Color.FromArgb(0, 0, 128),
                                          System.Drawing.Color.FromArgb(128, 0, 128),
                                          System.Drawing.Color.FromArgb(0, 0, 0),
                                          System.Drawing.Color.FromArgb(64, 0, 0),
                                          System.Drawing.Color.FromArgb(128, 64, 64),
                                          System.Drawing.Color.FromArgb(64, 64, 0),
                                          System.Drawing.Color.FromArgb(0, 64, 0),
                                          System.Drawing.Color.FromArgb(0, 64, 64),
                                          System.Drawing.Color.FromArgb(0, 0, 64),
                                          System.Drawing.Color.FromArgb(64, 0, 64)
                                        };
    }

    /// <summary>
    /// Gets an array of system colors.
    /// </summary>
    /// <returns>An array of system colors.</returns>
    /// <remarks>
    /// <para>This array is convenient for assigning system colors to a <see cref="System.Windows.Forms.ColorDialog"/>.</para>
    /// </remarks>
    public static System.Drawing.Color[] GetSystemColors() {
      return new System.Drawing.Color[] {
                                          System.Drawing.SystemColors.ActiveBorder,
                                          System.Drawing.SystemColors.ActiveCaption,
                                          System.Drawing.SystemColors.ActiveCaptionText,
                                          System.Drawing.SystemColors.AppWorkspace,
                                          System.Drawing.SystemColors.Control,
                                          System.Drawing.SystemColors.ControlDark,
                                          System.Drawing.SystemColors.ControlDarkDark,
                                          System.Drawing.SystemColors.ControlLight,
                                          System.Drawing.SystemColors.ControlLightLight,
                                          System.Drawing.SystemColors.ControlText,
                                          System.Drawing.SystemColors.Desktop,
                                          System.Drawing.SystemColors.GrayText,
                                          System.Drawing.SystemColors.Highlight,
                                          System.Drawing.SystemColors.HighlightText,
                                          System.Drawing.SystemColors.HotTrack,
                                          System.Drawing.SystemColors.InactiveBorder,
                                          System.Drawing.SystemColors.InactiveCaption,
                                          System.Drawing.SystemColors.InactiveCaptionText,
                                          System.Drawing.SystemColors.Info,
                                          System.Drawing.SystemColors.InfoText,
                                          System.Drawing.SystemColors.Menu,
                                          System.Drawing.SystemColors.MenuText,
                                          System.Drawing.SystemColors.ScrollBar,
                                          System.Drawing.SystemColors.Window,
                                          System.Drawing.SystemColors.WindowFrame,
                                          System.Drawing.SystemColors.WindowText
                                        };
    }

    /// <summary>
    /// Gets an array of web colors.
    /// </summary>
    /// <returns>An array of web colors.</returns>
    /// <remarks>
    /// <para>This array is convenient for assigning web colors to a <see cref="System.Windows.Forms.ColorDialog"/>.</para>
    /// </remarks>
    public static System.Drawing.Color[] GetWebColors() {
      return new System.Drawing.Color[] {
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Transparent),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Black),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DimGray),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Gray),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkGray),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Silver),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightGray),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Gainsboro),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.WhiteSmoke),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.White),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.RosyBrown),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.IndianRed),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Brown),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Firebrick),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightCoral),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Maroon),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkRed),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Red),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Snow),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MistyRose),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Salmon),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Tomato),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkSalmon),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Coral),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.OrangeRed),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightSalmon),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Sienna),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.SeaShell),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Chocolate),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.SaddleBrown),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.SandyBrown),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.PeachPuff),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Peru),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Linen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Bisque),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkOrange),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.BurlyWood),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Tan),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.AntiqueWhite),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.NavajoWhite),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.BlanchedAlmond),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.PapayaWhip),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Moccasin),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Orange),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Wheat),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.OldLace),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.FloralWhite),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkGoldenrod),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Cornsilk),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Gold),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Khaki),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LemonChiffon),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.PaleGoldenrod),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkKhaki),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Beige),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightGoldenrodYellow),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Olive),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Yellow),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightYellow),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Ivory),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.OliveDrab),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.YellowGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkOliveGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.GreenYellow),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Chartreuse),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LawnGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkSeaGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ForestGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LimeGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.PaleGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Green),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Lime),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Honeydew),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.SeaGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MediumSeaGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.SpringGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MintCream),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MediumSpringGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MediumAquamarine),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Aquamarine),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Turquoise),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightSeaGreen),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MediumTurquoise),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkSlateGray),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.PaleTurquoise),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Teal),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkCyan),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Aqua),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Cyan),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightCyan),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Azure),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkTurquoise),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.CadetBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.PowderBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DeepSkyBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.SkyBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightSkyBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.SteelBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.AliceBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DodgerBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.SlateGray),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightSlateGray),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightSteelBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.CornflowerBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.RoyalBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MidnightBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Lavender),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Navy),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MediumBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Blue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.GhostWhite),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.SlateBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkSlateBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MediumSlateBlue),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MediumPurple),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.BlueViolet),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Indigo),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkOrchid),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkViolet),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MediumOrchid),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Thistle),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Plum),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Violet),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Purple),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DarkMagenta),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Magenta),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Fuchsia),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Orchid),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MediumVioletRed),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.DeepPink),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.HotPink),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LavenderBlush),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.PaleVioletRed),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Crimson),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Pink),
                                          System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightPink)
                                        };
    }

    //========================================================================

    /// <summary>
    /// Gets the alpha-component value for this <see cref="UIColor"/>.
    /// </summary>
    /// <value>The alpha-component value for this color.</value>
    public byte Alpha {
      get { return this.colorData.A; }
      set { this.colorData = System.Drawing.Color.FromArgb(value, this.colorData.R, this.colorData.G, this.colorData.B); }
    }

    /// <summary>
    /// Gets the blue-component value for this <see cref="UIColor"/>.
    /// </summary>
    /// <value>The blue-component value for this color.</value>
    public byte Blue {
      get { return this.colorData.B; }
      set { this.colorData = System.Drawing.Color.FromArgb(this.colorData.A, this.colorData.R, this.colorData.G, value); }
    }

    /// <summary>
    /// Gets the brightness of this <see cref="UIColor"/>.
    /// </summary>
    /// <value>The brightness value for this color which has a range from 0.0 to 1.0.</value>
    public float Brightness {
      get { return UIColor.Hsb.FromColor(this.colorData).GetBrightness(); }
      set {
        UIColor.Hsb hsbColor = UIColor.Hsb.FromColor(this.colorData);
        hsbColor.SetBrightness(value);
        this.colorData = System.Drawing.Color.FromArgb(this.colorData.A, UIColor.Hsb.ToColor2(hsbColor));
      }
    }

    /// <summary>
    /// Gets the green-component value for this <see cref="UIColor"/>.
    /// </summary>
    /// <value>The green-component value for this color.</value>
    public byte Green {
      get { return this.colorData.G; }
      set { this.colorData = System.Drawing.Color.FromArgb(this.colorData.A, this.colorData.R, value, this.colorData.B); }
    }

    /// <summary>
    /// Gets the hue of this <see cref="UIColor"/>.
    /// </summary>
    /// <value>The hue value for this color which has a range from 0.0 to 360.0.</value>
    public float Hue {
      get { return UIColor.Hsb.FromColor(this.colorData).GetHue(); }
      set {
        UIColor.Hsb hsbColor = UIColor.Hsb.FromColor(this.colorData);
        hsbColor.SetHue(value);
        this.colorData = System.Drawing.Color.FromArgb(this.colorData.A, UIColor.Hsb.ToColor2(hsbColor));
      }
    }

    /// <summary>
    /// Gets the red-component value for this <see cref="UIColor"/>.
    /// </summary>
    /// <value>The red-component value for this color.</value>
    public byte Red {
      get { return this.colorData.R; }
      set { this.colorData = System.Drawing.Color.FromArgb(this.colorData.A, value, this.colorData.G, this.colorData.B); }
    }

    /// <summary>
    /// Gets the saturation of this <see cref="UIColor"/>.
    /// </summary>
    /// <value>The saturation value for this color which has a range from 0.0 to 1.0.</value>
    public float Saturation {
      get { return UIColor.Hsb.FromColor(this.colorData).GetSaturation(); }
      set {
        UIColor.Hsb hsbColor = UIColor.Hsb.FromColor(this.colorData);
        hsbColor.SetSaturation(value);
        this.colorData = System.Drawing.Color.FromArgb(this.colorData.A, UIColor.Hsb.ToColor2(hsbColor));
      }
    }

    //========================================================================

    /// <summary>
    /// Returns a value indicating whether the specified object is an <see cref="System.Drawing.Color"/> equivalent to this <see cref="UIColor"/>.
    /// </summary>
    /// <param name="obj">The object to test.</param>
    /// <returns><c>true</c> if the specified object is equivalent to this <see cref="UIColor"/>; otherwise, <c>false</c>.</returns>
    public bool Equals(System.Drawing.Color obj) {
      return this.colorData == obj;
    }

    /// <summary>
    /// Returns a value indicating whether the specified object is a <see cref="UIColor"/> equivalent to this <see cref="UIColor"/>.
    /// </summary>
    /// <param name="obj">The object to test.</param>
    /// <returns><c>true</c> if the specified object is equivalent to this <see cref="UIColor"/>; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj) {
      if (obj == null)
        return false;
      if (obj is UIColor) {
        UIColor left = this;
        UIColor right = (UIColor)obj;
        return left.colorData == right.colorData;
      }
      return false;
    }

    /// <summary>
    /// Creates a <see cref="UIColor"/> with the specified hue, saturation, and brightness.
    /// </summary>
    /// <param name="hue">The hue.</param>
    /// <param name="saturation">The saturation.</param>
    /// <param name="brightness">The brightness.</param>
    /// <returns>The new <see cref="UIColor"/>.</returns>
    public static UIColor FromAhsb(float hue, float saturation, float brightness) {
      return new UIColor(UIColor.Hsb.ToColor2(new UIColor.Hsb(hue, saturation, brightness)));
    }

    /// <summary>
    /// Creates a <see cref="UIColor"/> with the specified alpha, hue, saturation and brightness.
    /// </summary>
    /// <param name="alpha">The alpha value.</param>
    /// <param name="hue">The hue.</param>
    /// <param name="saturation">The saturation.</param>
    /// <param name="brightness">The brightness.</param>
    /// <returns>The new <see cref="UIColor"/>.</returns>
    public static UIColor FromAhsb(int alpha, float hue, float saturation, float brightness) {
      return new UIColor(System.Drawing.Color.FromArgb(alpha, UIColor.Hsb.ToColor2(new UIColor.Hsb(hue, saturation, brightness))));
    }

    /// <summary>
    /// Creates a <see cref="UIColor"/> from the specified <see cref="System.Drawing.Color"/>.
    /// </summary>
    /// <param name="color">The existing <see cref="System.Drawing.Color"/>.</param>
    /// <returns>The new <see cref="UIColor"/>.</returns>
    public static UIColor FromArgb(System.Drawing.Color color) {
      return new UIColor(color);
    }

    /// <summary>
    /// Creates a <see cref="UIColor"/> from the specified red, green, and blue values.
    /// </summary>
    /// <param name="red">The red value (0 to 255).</param>
    /// <param name="green">The green value (0 to 255).</param>
    /// <param name="blue">The blue value (0 to 255).</param>
    /// <returns>The new <see cref="UIColor"/>.</returns>
    public static UIColor FromArgb(int red, int green, int blue) {
      return new UIColor(System.Drawing.Color.FromArgb(red, green, blue));
    }

    /// <summary>
    /// Creates a <see cref="UIColor"/> from the specified alpha, red, green, and blue values.
    /// </summary>
    /// <param name="alpha">The alpha value (0 to 255).</param>
    /// <param name="red">The red value (0 to 255).</param>
    /// <param name="green">The green value (0 to 255).</param>
    /// <param name="blue">The blue value (0 to 255).</param>
    /// <returns>The new <see cref="UIColor"/>.</returns>
    public static UIColor FromArgb(int alpha, int red, int green, int blue) {
      return new UIColor(System.Drawing.Color.FromArgb(alpha, red, green, blue));
    }

    /// <summary>
    /// Creates a <see cref="UIColor"/> as a mix between two colors.
    /// </summary>
    /// <param name="color1">The first color.</param>
    /// <param name="color2">The second color.</param>
    /// <param name="percentage">The % mix from color1 to color2.</param>
    /// <returns>The new mixed <see cref="UIColor"/>.</returns>
    public static UIColor FromMix(System.Drawing.Color color1, System.Drawing.Color color2, float percentage) {
      byte redComponent = (byte)(color1.R - ((color1.R - color2.R) * percentage));
      byte greenComponent = (byte)(color1.G - ((color1.G - color2.G) * percentage));
      byte blueComponent = (byte)(color1.B - ((color1.B - color2.B) * percentage));
      return new UIColor(System.Drawing.Color.FromArgb(redComponent, greenComponent, blueComponent));
    }

    /// <summary>
    /// Creates a <see cref="UIColor"/> from the specified <see cref="System.Drawing.KnownColor"/>.
    /// </summary>
    /// <param name="color">The <see cref="System.Drawing.KnownColor"/>.</param>
    /// <returns>The new <see cref="UIColor"/>.</returns>
    public static UIColor FromKnownColor(System.Drawing.KnownColor color) {
      return new UIColor(System.Drawing.Color.FromKnownColor(color));
    }

    /// <summary>
    /// Creates a <see cref="UIColor"/> from the specified name of a predefined color.
    /// </summary>
    /// <param name="name">The string name of the color.</param>
    /// <returns>The new <see cref="UIColor"/>.</returns>
    public static UIColor FromName(string name) {
      return new UIColor(System.Drawing.Color.FromName(name));
    }

    /// <summary>
    /// Creates a <see cref="UIColor"/> from the specified web HTML color string.
    /// </summary>
    /// <param name="color">The string HTML color (such as '#FF0000' or 'red').</param>
    /// <returns>The new <see cref="UIColor"/>.</returns>
    public static UIColor FromWebColor(string color) {
      if (color.StartsWith("#")) {
        if (color.Length != 7)
          throw new System.ArgumentException(string.Format(QuaneniaSoftware.Products.Shared.AssemblyInfo.Instance.Resources.GetString("Error_InvalidColor"), color));

        int redComponent = System.Convert.ToInt32(color.Substring(1, 2), 16);
        int greenComponent = System.Convert.ToInt32(color.Substring(3, 2), 16);
        int blueComponent = System.Convert.ToInt32(color.Substring(5, 2), 16);
        return new UIColor(System.Drawing.Color.FromArgb(redComponent, greenComponent, blueComponent));
      }
      return new UIColor(System.Drawing.Color.FromName(color));
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current <see cref="UIColor"/>.</returns>
    public override int GetHashCode() {
      return this.colorData.GetHashCode();
    }

    /// <summary>
    /// Determines whether the two specified <see cref="UIColor"/> objects have the same value.
    /// </summary>
    /// <param name="left">A <see cref="UIColor"/>.</param>
    /// <param name="right">A <see cref="UIColor"/>.</param>
    /// <returns><c>true</c> if the two <see cref="UIColor"/> objects have the same value; otherwise, <c>false</c>.</returns>
    public static bool operator ==(UIColor left, UIColor right) {
      return left.Equals(right);
    }

    /// <summary>
    /// Determines whether the two specified <see cref="UIColor"/> objects have different values.
    /// </summary>
    /// <param name="left">A <see cref="UIColor"/>.</param>
    /// <param name="right">A <see cref="UIColor"/>.</param>
    /// <returns><c>true</c> if the two <see cref="UIColor"/> objects have different values; otherwise, <c>false</c>.</returns>
    public static bool operator !=(UIColor left, UIColor right) {
      return !(left == right);
    }

    //========================================================================

    /// <summary>
    /// Represents a color in the HSB color spectrum.
    /// </summary>
    internal struct Hsb {
      private float brightness, hue, saturation;

      /// <summary>
      /// Initializes a new instance of the <see cref="UIColor.Hsb"/> structure.
      /// </summary>
      /// <param name="hue">The hue.</param>
      /// <param name="saturation">The saturation.</param>
      /// <param name="brightness">The brightness.</param>
      public Hsb(float hue, float saturation, float brightness) {
        this.hue = hue;
        this.saturation = saturation;
        this.brightness = brightness;
      }

      /// <summary>
      /// Gets the brightness.
      /// </summary>
      /// <returns>The brightness.</returns>
      internal float GetBrightness() {
        return this.brightness;
      }

      /// <summary>
      /// Sets the brightness.
      /// </summary>
      /// <param name="value">The brightness.</param>
      /// <remarks>The value is limited to 0.0 - 1.0.</remarks>
      internal void SetBrightness(float value) {
        this.brightness = System.Math.Max(0f, System.Math.Min(1f, value));
      }

      /// <summary>
      /// Gets the hue.
      /// </summary>
      /// <returns>The hue.</returns>
      internal float GetHue() {
        return this.hue;
      }

      /// <summary>
      /// Sets the hue.
      /// </summary>
      /// <param name="value">The hue.</param>
      /// <remarks>The value is limited to 0.0 - 360.0.</remarks>
      internal void SetHue(float value) {
        this.hue = System.Math.Max(0f, System.Math.Min(360f, value));
      }

      /// <summary>
      /// Gets the saturation.
      /// </summary>
      /// <returns>The saturation.</returns>
      internal float GetSaturation() {
        return this.saturation;
      }

      /// <summary>
      /// Sets the saturation.
      /// </summary>
      /// <param name="value">The saturation.</param>
      /// <remarks>The value is limited to 0.0 - 1.0.</remarks>
      internal void SetSaturation(float value) {
        this.saturation = System.Math.Max(0f, System.Math.Min(1f, value));
      }

      /// <summary>
      /// Converts to <see cref="System.Drawing.Color"/> in RGB space.
      /// </summary>
      /// <param name="hsb">The source <see cref="UIColor.Hsb"/>.</param>
      /// <returns>The native <see cref="System.Drawing.Color"/> value.</returns>
      public static System.Drawing.Color ToColor2(UIColor.Hsb hsb) {
        int red, green, blue;
        RGBFromHSB(hsb.GetHue(), hsb.GetSaturation(), hsb.GetBrightness(), out red, out green, out blue);
        return System.Drawing.Color.FromArgb(red, green, blue);
      }

      /// <summary>
      /// Converts a <see cref="System.Drawing.Color"/> structure to an instance of a <see cref="UIColor.Hsb"/> structure.
      /// </summary>
      /// <param name="color">The color to convert.</param>
      /// <returns>A <see cref="UIColor.Hsb"/> structure that results from the conversion.</returns>
      public static UIColor.Hsb FromColor(System.Drawing.Color color) {
        float hue, saturation, brightness;
        HSBFromRGB((int)color.R, (int)color.G, (int)color.B, out hue, out saturation, out brightness);
        return new UIColor.Hsb(hue, saturation, brightness);
      }

      /// <summary>
      /// Converts 0..255 red, green and blue values into a hue in 0..360 and a saturation and brightness in 0..1.
      /// </summary>
      private static void HSBFromRGB(int red, int green, int blue, out float hue, out float saturation, out float brightness) {
        float redFloat = (float)red / 255f;
        float greenFloat = (float)green / 255f;
        float blueFloat = (float)blue / 255f;

        float min = System.Math.Min(redFloat, System.Math.Min(greenFloat, blueFloat));
        float max = System.Math.Max(redFloat, System.Math.Max(greenFloat, blueFloat));
        float delta = max - min;

        hue = 0f;
        saturation = 0f;
        brightness = ((max + min) * 0.5f);

        if (max != min) {
          if (brightness < 0.5f)
            saturation = (max - min) / (max + min);
          else
            saturation = (max - min) / (2.0f - max - min);

          if (redFloat == max)
            hue = 0f + ((greenFloat - blueFloat) / delta);
          else if (greenFloat == max)
            hue = 2f + ((blueFloat - redFloat) / delta);
          else if (blueFloat == max)
            hue = 4f + ((redFloat - greenFloat) / delta);

          hue *= 60f;
          if (hue < 0.0f)
            hue += 360f;
        }
        else {
          saturation = 0f;
          hue = 0f;
        }
      }

      /// <summary>
      /// Converts a hue in 0..360 and a saturation and brightness in 0..1 into 0..255 red, green and blue values.
      /// </summary>
      private static void RGBFromHSB(float hue, float saturation, float brightness, out int red, out int green, out int blue) {
        hue /= 60f;
        float redFloat, greenFloat, blueFloat;
        if (saturation == 0f) {
          redFloat = brightness;
          greenFloat = brightness;
          blueFloat = brightness;
        }
        else {
          float lower;
          if (brightness <= 0.5f)
            lower = brightness * (1f - saturation);
          else
            lower = brightness - saturation * (1f - brightness);

          float upper = 2f * brightness - lower;

          if (hue < 1f) {
            redFloat = upper;
            if (hue < 0f) { // should not be necessary, but used just in case.
              greenFloat = lower;
              blueFloat = greenFloat - hue * (upper - lower);
            }
            else {
              blueFloat = lower;
              greenFloat = hue * (upper - lower) + blueFloat;
            }
          }
          else if (hue < 2f) {
            greenFloat = upper;
            blueFloat = lower;
            redFloat = blueFloat - (hue - 2f) * (upper - lower);
          }
          else if (hue < 3f) {
            greenFloat = upper;
            redFloat = lower;
            blueFloat = (hue - 2f) * (upper - lower) + redFloat;
          }
          else if (hue < 4f) {
            blueFloat = upper;
            redFloat = lower;
            greenFloat = redFloat - (hue - 4f) * (upper - lower);
          }
          else if (hue < 5f) {
            blueFloat = upper;
            greenFloat = lower;
            redFloat = (hue - 4f) * (upper - lower) + greenFloat;
          }
          else {
            redFloat = upper;
            greenFloat = lower;
            blueFloat = greenFloat - (hue - 6f) * (upper - lower);
          }
        }
        red = (int)System.Math.Min(System.Math.Max(redFloat * 255f, 0), 255);
        green = (int)System.Math.Min(System.Math.Max(greenFloat * 255f, 0), 255);
        blue = (int)System.Math.Min(System.Math.Max(blueFloat * 255f, 0), 255);
      }
    }
  }
}
