/*
 * Lists the file formats. Unknown and Default both equal 0, and each of the last five names
 * repeats an earlier value (Icon is Ico, which is 24). A switch therefore cannot have a case for
 * both names of one value, and ToString may return either name for it.
 */
namespace DorreVik.WinForms.ImagXpress8
{	
	/// <summary>
	/// Specifies the FileFormat type used in the image.
	/// </summary>
	public enum ImageXFormat: int
	{
		Unknown = 0,

		Default = 0,

		Bmp = 1,

		Tiff = 2,

		Pdf = 3,

		Jpeg = 4,

		Exif = 5,

		Modca = 6,

		Cals = 7,

		LosslessJpeg = 8,

		JpegLs = 9,

		Pic = 10,

		Epic = 11,

		Gif = 12,

		Png = 13,

		Tga = 14,

		Pcx = 15,

		Dcx = 16,

		Dib = 17,

		Wpg = 18,

		Wmf = 19,

		Emf = 20,

		Jpeg2000 = 21,

		Jpeg2000Headless = 22,

		WirelessBmp = 23,

		Ico = 24,

		Ppm = 25,

		Pgm = 26,

		Pbm = 27,

		Eps = 28,

		Wavelett = 29,

		Wsq = 30,

		Pcd = 31,

		Raw = 32,

		Jbig2 = 33,

		CameraRaw = 34,

		Icon = Ico,

		Jls = JpegLs,

		Jp2 = Jpeg2000,

		Ljp = LosslessJpeg,

		WSQ = Wsq
	}
}
