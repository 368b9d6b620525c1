using System;

namespace DorreVik.WinForms.BarcodeXpress5
{
	/// <summary>
	/// The barcode symbologies. Each value is a single bit, so that the types
	/// the Reader looks for are passed to the worker as one mask.
	/// </summary>
	public enum BarcodeType
	{
		/// <summary>
		/// UnknownBarcode holds no bit, so a mask of 0 asks for no type. The enum has no Flags
		/// attribute, so ToString on a combined mask prints the number.
		/// </summary>
		UnknownBarcode = 0,
		Industry2of5Barcode = 1 << 0,
		Interleaved2of5Barcode = 1 << 1,
		IATA2of5Barcode = 1 << 2,
		DataLogic2of5Barcode = 1 << 3,
		Invert2of5Barcode = 1 << 4,
		BCDMatrixBarcode = 1 << 5,
		Matrix2of5Barcode = 1 << 6,
		Code32Barcode = 1 << 7,
		Code39Barcode = 1 << 8,
		CodabarBarcode = 1 << 9,
		Code93Barcode = 1 << 10,
		Code128Barcode = 1 << 11,
		EAN13Barcode = 1 << 12,
		EAN8Barcode = 1 << 13,
		UPCABarcode = 1 << 14,
		UPCEBarcode = 1 << 15,
		Add5Barcode = 1 << 16,
		Add2Barcode = 1 << 17,
		EAN128Barcode = 1 << 18,
		PatchCodeBarcode = 1 << 19,
		PostNetBarcode = 1 << 20,
		PDF417Barcode = 1 << 21,
		DataMatrixBarcode = 1 << 22,
		Code39ExtendedBarcode = 1 << 23,
		Code93ExtendedBarcode = 1 << 24,
		QRCodeBarcode = 1 << 25,
		IntelligentMailBarcode = 1 << 26,
		RoyalPost4StateBarcode = 1 << 27,
		AustralianPost4StateBarcode = 1 << 28,
		/// <summary>
		/// Aztec uses bit 29. Bits 30 and 31 remain, and 1 &lt;&lt; 31 is negative in an int.
		/// </summary>
		AztecBarcode = 1 << 29,

		// the names of the Workflow activities
		Unknown = UnknownBarcode,
		/// <summary>
		/// These names alias the values above and add no bits. Where two names share a value,
		/// ToString may return either. PatchCode, PostNet, PDF417, DataMatrix, QRCode, the 4-state
		/// types and Aztec have no alias here.
		/// </summary>
		INDUSTRIAL_2_5 = Industry2of5Barcode,
		INTERLEAVED_2_5 = Interleaved2of5Barcode,
		IATA_2_5 = IATA2of5Barcode,
		DATA_LOGIC_2_5 = DataLogic2of5Barcode,
		INVERTED_2_5 = Invert2of5Barcode,
		BCD_MATRIX = BCDMatrixBarcode,
		MATRIX_2_5 = Matrix2of5Barcode,
		CODABAR = CodabarBarcode,
		CODE_32 = Code32Barcode,
		CODE_39 = Code39Barcode,
		CODE_39_EXTENDED = Code39ExtendedBarcode,
		CODE_93 = Code93Barcode,
		CODE_93_EXTENDED = Code93ExtendedBarcode,
		CODE_128 = Code128Barcode,
		EAN_13 = EAN13Barcode,
		EAN_8 = EAN8Barcode,
		EAN_128 = EAN128Barcode,
		UPC_A = UPCABarcode,
		UPC_E = UPCEBarcode,
		ADD_ON_2 = Add2Barcode,
		ADD_ON_5 = Add5Barcode
	}

	/// <summary>
	/// Status returned by the worker.
	/// </summary>
	internal enum BarcodeStatus
	{
		/// <summary>
		/// CreateBitmap treats every other worker return value as an error.
		/// </summary>
		Status_OK = 0
	}

	/// <summary>
	/// The ink color of the barcodes to read.
	/// </summary>
	public enum InkColorInfo
	{
		PrintedDarkColor
	}

	/// <summary>
	/// The orientation of the barcodes to read.
	/// </summary>
	public enum OrientationInfo
	{
		HorizontalTopToBottom
	}

	/// <summary>
	/// The detail written to the debug log: 0=Production, 1=Development.
	/// </summary>
	public enum ErrorLevelInfo
	{
		/// <summary>
		/// Prod is 0 and ErrorATransient is 1, matching the levels in the summary.
		/// </summary>
		Prod,
		ErrorATransient
	}

	/// <summary>
	/// How the component behaves while it is not licensed.
	/// </summary>
	public enum EvaluationChoice
	{
		/// <summary>
		/// The values are explicit, so reordering the members keeps them.
		/// </summary>
		TrialDialog = 0,
		Timeout = 1,
		Watermark = 2
	}

	/// <summary>
	/// The licensed edition.
	/// </summary>
	public enum LicenseChoice
	{
		Default
	}

	/// <summary>
	/// The custom decode mode of Australian Post 4-state barcodes.
	/// </summary>
	public enum AustralianPostCustomDecodeType
	{
		AustralianPostCustom2
	}

	/// <summary>
	/// The DataMatrix (ECC 200) symbol sizes, rows by columns.
	/// </summary>
	public enum DataMatrixSizes
	{
		/// <summary>
		/// Values are implicit: the 24 square sizes are 0 to 23 and the six rectangles are 24 to
		/// 29. The value goes to the worker as an int and comes back the same way, so the order
		/// must not change.
		/// </summary>
		Rows10Columns10,
		Rows12Columns12,
		Rows14Columns14,
		Rows16Columns16,
		Rows18Columns18,
		Rows20Columns20,
		Rows22Columns22,
		Rows24Columns24,
		Rows26Columns26,
		Rows32Columns32,
		Rows36Columns36,
		Rows40Columns40,
		Rows44Columns44,
		Rows48Columns48,
		Rows52Columns52,
		Rows64Columns64,
		Rows72Columns72,
		Rows80Columns80,
		Rows88Columns88,
		Rows96Columns96,
		Rows104Columns104,
		Rows120Columns120,
		Rows132Columns132,
		Rows144Columns144,
		Rows8Columns18,
		Rows8Columns32,
		Rows12Columns26,
		Rows12Columns36,
		Rows16Columns36,
		Rows16Columns48
	}
}
