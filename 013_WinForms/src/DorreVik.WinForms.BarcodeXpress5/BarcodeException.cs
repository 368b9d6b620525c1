using System;

namespace DorreVik.WinForms.BarcodeXpress5
{
	/// <summary>
	/// The exception thrown for a worker error; Number is the worker's error code.
	/// </summary>
	public class BarcodeException : Exception
	{
		private int number;

		/// <summary>
		/// Codes without a subclass of their own arrive as this base type. Number is then the only
		/// way to tell them apart.
		/// </summary>
		public BarcodeException(int number, string message) : base(message)
		{
			this.number = number;
		}

		/// <summary>
		/// The error code of the worker.
		/// </summary>
		public int Number
		{
			get
			{
				return number;
			}
		}
	}

	/// <summary>Out of memory.</summary>
	public class OutOfMemoryException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9000. It shares its name with System.OutOfMemoryException, and
		/// inside this namespace the short name means this class.
		/// </summary>
		public OutOfMemoryException(int number, string message) : base(number, message) { }
	}

	/// <summary>Invalid parameter.</summary>
	public class InvalidParameterException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9001.
		/// </summary>
		public InvalidParameterException(int number, string message) : base(number, message) { }
	}

	/// <summary>Parameter out of range.</summary>
	public class ParameterOutOfRangeException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9002.
		/// </summary>
		public ParameterOutOfRangeException(int number, string message) : base(number, message) { }
	}

	/// <summary>Invalid bitmap.</summary>
	public class InvalidBitmapException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9003.
		/// </summary>
		public InvalidBitmapException(int number, string message) : base(number, message) { }
	}

	/// <summary>Unable to read bitmap.</summary>
	public class UnableReadBitmapException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9004.
		/// </summary>
		public UnableReadBitmapException(int number, string message) : base(number, message) { }
	}

	/// <summary>Unsupported barcode type.</summary>
	public class UnsupportBarcodeTypeException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9005.
		/// </summary>
		public UnsupportBarcodeTypeException(int number, string message) : base(number, message) { }
	}

	/// <summary>Invalid index.</summary>
	public class InvalidIndexException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9006.
		/// </summary>
		public InvalidIndexException(int number, string message) : base(number, message) { }
	}

	/// <summary>Invalid barcode value.</summary>
	public class InvalidBarcodeValueException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9007.
		/// </summary>
		public InvalidBarcodeValueException(int number, string message) : base(number, message) { }
	}

	/// <summary>Insufficient barcode width.</summary>
	public class InsufficientWidthException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9008.
		/// </summary>
		public InsufficientWidthException(int number, string message) : base(number, message) { }
	}

	/// <summary>Insufficient barcode height.</summary>
	public class InsufficientHeightException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9009.
		/// </summary>
		public InsufficientHeightException(int number, string message) : base(number, message) { }
	}

	/// <summary>Unable to create a UPC-E barcode.</summary>
	public class UnableCreateUPCEException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9010.
		/// </summary>
		public UnableCreateUPCEException(int number, string message) : base(number, message) { }
	}

	/// <summary>Invalid license.</summary>
	public class InvalidLicenseException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9011.
		/// </summary>
		public InvalidLicenseException(int number, string message) : base(number, message) { }
	}

	/// <summary>Timeout error.</summary>
	public class TimeoutErrorException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9012.
		/// </summary>
		public TimeoutErrorException(int number, string message) : base(number, message) { }
	}

	/// <summary>Image not available.</summary>
	public class ImageNotAvailableException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9013.
		/// </summary>
		public ImageNotAvailableException(int number, string message) : base(number, message) { }
	}

	/// <summary>Internal error.</summary>
	public class InternalErrorException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9014.
		/// </summary>
		public InternalErrorException(int number, string message) : base(number, message) { }
	}

	/// <summary>Area outside the required range.</summary>
	public class InvalidAreaException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9015.
		/// </summary>
		public InvalidAreaException(int number, string message) : base(number, message) { }
	}

	/// <summary>PDF417 encoding error.</summary>
	public class PDF417EncodingException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9100.
		/// </summary>
		public PDF417EncodingException(int number, string message) : base(number, message) { }
	}

	/// <summary>Invalid row count.</summary>
	public class RowCountException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9101.
		/// </summary>
		public RowCountException(int number, string message) : base(number, message) { }
	}

	/// <summary>Invalid column count.</summary>
	public class ColumnCountException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9102.
		/// </summary>
		public ColumnCountException(int number, string message) : base(number, message) { }
	}

	/// <summary>Data too large for the symbol size.</summary>
	public class LargeDataSizeException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9104.
		/// </summary>
		public LargeDataSizeException(int number, string message) : base(number, message) { }
	}

	/// <summary>Invalid error correction level.</summary>
	public class InvalidErrorCorrectionLevelException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9105.
		/// </summary>
		public InvalidErrorCorrectionLevelException(int number, string message) : base(number, message) { }
	}

	/// <summary>Error correction level too high.</summary>
	public class ErrorCorrectionLevelTooHighException : BarcodeException
	{
		/// <summary>
		/// Thrown for worker code 9106.
		/// </summary>
		public ErrorCorrectionLevelTooHighException(int number, string message) : base(number, message) { }
	}
}
