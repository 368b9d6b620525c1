using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents a fill that paints an image, tiled or stretched.
	/// </summary>
	public class ImageBackgroundFill : BackgroundFill {

		private Image image;
		private ImageBackgroundFillStyle style;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageBackgroundFill"/> class.
		/// </summary>
		public ImageBackgroundFill() : this(null, ImageBackgroundFillStyle.Tile) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageBackgroundFill"/> class.
		/// </summary>
		/// <param name="image">The <see cref="Image"/> to paint.</param>
		/// <param name="style">The <see cref="ImageBackgroundFillStyle"/> to paint it with.</param>
		public ImageBackgroundFill(Image image, ImageBackgroundFillStyle style) {
			this.image = image;
			this.style = style;
		}

		/// <summary>
		/// Gets or sets the image to paint.
		/// </summary>
		[Category("Appearance"), Description("The image to paint."), DefaultValue(null)]
		[Editor(typeof(QuaneniaSoftware.Drawing.Design.ImageEditor), typeof(UITypeEditor))]
		public Image Image {
			get {
				return this.image;
			}
			set {
				if (this.image != value) {
					this.image = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets how the image is painted.
		/// </summary>
		[Category("Appearance"), Description("How the image is painted."), DefaultValue(ImageBackgroundFillStyle.Tile)]
		public ImageBackgroundFillStyle Style {
			get {
				return this.style;
			}
			set {
				if (this.style != value) {
					this.style = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Creates a copy of the fill.
		/// </summary>
		/// <returns>A new <see cref="BackgroundFill"/> with the same values.</returns>
		public override BackgroundFill Clone() {
			// The clone holds the same Image instance as this fill, not a copy of it.
			return new ImageBackgroundFill(this.image, this.style);
		}

		/// <summary>
		/// Paints part of the fill of an area.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to paint on.</param>
		/// <param name="drawBounds">The <see cref="Rectangle"/> to paint.</param>
		/// <param name="bounds">The <see cref="Rectangle"/> that the image is laid out in.</param>
		public override void Draw(Graphics g, Rectangle drawBounds, Rectangle bounds) {
			// Without an image nothing is painted, and whatever lies under the area stays visible.
			if (this.image == null)
				return;
			// Stretch scales the image to the whole area and clips to drawBounds, so a partial
			// paint shows the matching slice. The caller's clip is restored afterwards.
			if (this.style == ImageBackgroundFillStyle.Stretch) {
				Region clip = g.Clip;
				g.SetClip(drawBounds, CombineMode.Intersect);
				g.DrawImage(this.image, bounds);
				g.Clip = clip;
				return;
			}
			// Tile, and any style not listed below, tiles without flipping.
			WrapMode wrapMode = WrapMode.Tile;
			switch (this.style) {
				case ImageBackgroundFillStyle.TileFlipX:
					wrapMode = WrapMode.TileFlipX;
					break;
				case ImageBackgroundFillStyle.TileFlipY:
					wrapMode = WrapMode.TileFlipY;
					break;
				case ImageBackgroundFillStyle.TileFlipXY:
					wrapMode = WrapMode.TileFlipXY;
					break;
			}
			TextureBrush brush = new TextureBrush(this.image, wrapMode);
			// Moving the texture to the corner of bounds makes the tiles start there instead of at
			// the Graphics origin, so partial paints of one area stay aligned.
			brush.TranslateTransform(bounds.Left, bounds.Top);
			g.FillRectangle(brush, drawBounds);
			brush.Dispose();
		}

		/// <summary>
		/// Returns whether the specified object is an <see cref="ImageBackgroundFill"/> with the same image and style.
		/// </summary>
		/// <param name="obj">The object to compare.</param>
		/// <returns><c>true</c> if the fills are equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj) {
			ImageBackgroundFill fill = obj as ImageBackgroundFill;
			// Images are compared by reference, so two Image objects with the same pixels count as
			// different.
			return (fill != null) && (fill.image == this.image) && (fill.style == this.style);
		}

		/// <summary>
		/// Serves as a hash function for the fill.
		/// </summary>
		/// <returns>A hash code for the fill.</returns>
		public override int GetHashCode() {
			// Only the style is hashed, because the image is compared by reference and may be
			// null. Equal fills always share a style, so their hashes match.
			return this.style.GetHashCode();
		}

	}

}
