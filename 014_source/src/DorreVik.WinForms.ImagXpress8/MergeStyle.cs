namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the different merging styles to be used within 
	/// <see cref="ImageX.Merge(ImageX, int, int, System.Drawing.Image, int, int, System.Drawing.Rectangle, MergeStyle, MergeSize, ImageX)"/>.
	/// </summary>
	public enum MergeStyle: int
	{
		/// <summary>
		/// Zero, so default(MergeStyle) is Normal.
		/// </summary>
		Normal = 0,

		IfDarker = 1,

		IfLighter = 2,

		Additive = 3,

		Subtractive = 4,

		Superimpose = 5,

		SuperimposeLeftToRight = 6,

		SuperimposeRightToLeft = 7,

		SuperimposeVerticalToCenter = 8,

		SuperimposeVerticalFromCenter = 9,

		SuperimposeTopToBottom = 10,

		SuperimposeBottomToTop = 11,

		SuperimposeHorizFromCenter = 12,

		SuperimposeHorizToCenter = 13,

		/// <summary>
		/// The Superimpose variants occupy 5 to 13, and the Alpha styles follow at 14 to 17.
		/// </summary>
		AlphaForeGroundOverBackGround = 14,

		AlphaBackGroundOverForeGround = 15,

		AlphaMostOpaque = 16,

		AlphaLeastOpaque = 17
	}
}
