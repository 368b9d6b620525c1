namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the various Compression type used on image data.
	/// </summary>
	public enum Compression: int
	{
		Unknown = -1,

		NoCompression = 0,

		/// <summary>
		/// Native shares 0 with NoCompression, so the two compare equal.
		/// </summary>
		Native = 0,

		Rle = 1,

		Lzw = 2,

		PackBits = 3,

		Deflate = 4,

		Group3Fax1d = 5,

		Group3Fax2d = 6,

		Group4 = 7,

		Jpeg = 8,

		Jpeg7 = 9,

		Jbig2 = 10
	}
	
}
