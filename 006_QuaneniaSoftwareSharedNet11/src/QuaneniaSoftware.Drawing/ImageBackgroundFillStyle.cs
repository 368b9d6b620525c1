namespace QuaneniaSoftware.Drawing {
    
	/// <summary>
	/// Enumerates the types of painting styles possible when drawing an <see cref="System.Drawing.Image"/> as a background.
	/// </summary>
	public enum ImageBackgroundFillStyle {

		/// <summary>
		/// Tile image to fill upper left.
		/// </summary>
		Tile,

		/// <summary>
		/// Tile image to fill across left/right.
		/// </summary>
		TileFlipX,

		/// <summary>
		/// Tile image to fill downward top/bottom.
		/// </summary>
		TileFlipY,

		/// <summary>
		/// Tile image to fill every direction.
		/// </summary>
		TileFlipXY,

		/// <summary>
		/// Stretch the image to fill the ares, while fitting within the ends caps.
		/// </summary>
		Stretch
	}

}
