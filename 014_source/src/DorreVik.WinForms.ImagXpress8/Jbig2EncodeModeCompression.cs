namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// Specifies the compression mode used when encoding Jbig2 images.
	/// </summary>
	public enum Jbig2EncodeModeCompression: int
	{
		/// <summary>
		/// Zero, so default(Jbig2EncodeModeCompression) is AutoDetect.
		/// </summary>
		AutoDetect = 0,

		LosslessGenericMq = 1,

		LosslessGenericMmr = 2,

		LosslessTextMq = 3,

		LosslessTextMmr = 4,

		LosslessTextSpmMq = 5,

		LosslessTextSpmMmr = 6,

		LossyTextMq = 7,

		LossyTextMmr = 8,

		LossyHalftoneMq = 9,

		LossyHalftoneMmr = 10
	}
}
