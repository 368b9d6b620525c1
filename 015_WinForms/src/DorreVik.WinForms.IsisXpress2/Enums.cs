namespace DorreVik.WinForms.IsisXpress2
{
	using System;

	/// <summary>
	/// Options of the driver's setup dialog (Scanner.Setup)
	/// </summary>
	[Flags]
	public enum SetupOptions
	{
		/// <summary>
		/// Values are single bits so options combine with |. Normal is 0, meaning no option, and (x
		/// &amp; Normal) == Normal holds for every x.
		/// </summary>
		Normal = 0x0000,
		Binary = 0x0001,
		Area = 0x0002,
		Return = 0x0004,
		AreaPreview = 0x0008
	}

	/// <summary>
	/// The scanner setting that Setting addresses (Setting.ScanSetting)
	/// </summary>
	public enum ScanSettingInfo
	{
		XResolution,
		YResolution,
		PageSize,
		Brightness,
		Contrast,
		XPosition,
		YPosition,
		ImageWidth,
		ImageLength,
		ResUnit,
		Source,
		ScanAhead,
		ScanAheadMaxPages,
		ScanAheadPages,
		SamplesPerPixel,
		BitsPerSample,
		AdvancedTag
	}

	/// <summary>
	/// Level of the error messages (IsisXpress.ErrorLevel)
	/// </summary>
	public enum ErrorLevelInfo
	{
		/// <summary>
		/// ErrorLevel casts these to and from int for the worker, so Production is 0, Development 1
		/// and Detailed 2. Reordering changes what the worker receives.
		/// </summary>
		Production,
		Development,
		Detailed
	}

	/// <summary>
	/// Kind of value a scanner setting holds (Setting.DataType)
	/// </summary>
	public enum DataTypeInfo
	{
		RangeLong,
		ListLong,
		ListString,
		String,
		Long,
		Rational,
		ListRational,
		RangeRational
	}

	/// <summary>
	/// Type of the files scanned pages are saved to (Output.FileType)
	/// </summary>
	public enum FileTypeInfo
	{
		TiffRaw,
		TiffPackBits,
		TiffG3,
		TiffG3M,
		TiffG4,
		JpegColor,
		JpegGray,
		Dcx
	}

	/// <summary>
	/// Evaluation behavior of an unlicensed control (Licensing.EvaluationMode)
	/// </summary>
	public enum EvaluationChoice
	{
		TrialDialog,
		Timeout
	}
}
