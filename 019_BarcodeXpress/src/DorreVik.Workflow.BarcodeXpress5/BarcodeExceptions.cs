using System;

namespace DorreVik.Workflow.BarcodeXpress5
{
	/// <summary>
	/// An error of a barcode activity; Number is the error code of the barcode component and InnerException holds
	/// the component's exception.
	/// </summary>
	public class BarcodeException : Exception
	{
		/// <summary>
		/// Set once by the constructor and only read after, so it always holds the code the
		/// component reported when the exception was made.
		/// </summary>
		private int number;

		/// <summary>
		/// Message and inner exception go straight to Exception. The error code is kept separately
		/// because Exception has no place for it.
		/// </summary>
		public BarcodeException(int number, string message, Exception innerException)
			: base(message, innerException)
		{
			this.number = number;
		}

		/// <summary>
		/// The error code of the barcode component.
		/// </summary>
		public int Number
		{
			get { return number; }
		}
	}

	/// <summary>The barcode component ran out of memory.</summary>
	public class OutOfMemoryException : BarcodeException
	{
		/// <summary>
		/// This type shares its short name with System.OutOfMemoryException. Inside this namespace,
		/// a catch of OutOfMemoryException by short name binds to this class, not to the runtime's,
		/// because types in the enclosing namespace win over names brought in by using directives.
		/// </summary>
		public OutOfMemoryException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>A parameter is invalid; ParameterName names it.</summary>
	public class InvalidParameterException : BarcodeException
	{
		private string parameterName;

		/// <summary>
		/// The parameter name comes before the inner exception, unlike the argument order of the
		/// other exception types. Keep this order in mind when calling or adding overloads.
		/// </summary>
		public InvalidParameterException(int number, string message, string parameterName, Exception innerException)
			: base(number, message, innerException)
		{
			// Stored as passed. Null is neither checked nor replaced.
			this.parameterName = parameterName;
		}

		/// <summary>
		/// The activity property whose value the component refused.
		/// </summary>
		public string ParameterName
		{
			get { return parameterName; }
		}
	}

	/// <summary>A parameter is out of range; ParameterName names it.</summary>
	public class ParameterOutOfRangeException : BarcodeException
	{
		/// <summary>
		/// Declared beside InvalidParameterException, not derived from it, so a catch of
		/// InvalidParameterException does not catch this type. Both have to be caught to handle
		/// every refused parameter.
		/// </summary>
		private string parameterName;

		public ParameterOutOfRangeException(int number, string message, string parameterName, Exception innerException)
			: base(number, message, innerException)
		{
			// Stored as passed. Null is neither checked nor replaced.
			this.parameterName = parameterName;
		}

		/// <summary>
		/// The activity property whose value the component refused.
		/// </summary>
		public string ParameterName
		{
			get { return parameterName; }
		}
	}

	/// <summary>The barcode component cannot read barcodes from the bitmap given (it reads 1 bit per pixel bitmaps).</summary>
	public class InvalidBitmapException : BarcodeException
	{
		/// <summary>
		/// This type and the ones below add nothing to BarcodeException. The type itself is what
		/// lets a caller catch one kind of component error and not the others.
		/// </summary>
		public InvalidBitmapException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The barcode component could not read the bitmap.</summary>
	public class UnableReadBitmapException : BarcodeException
	{
		public UnableReadBitmapException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The barcode type is not supported.</summary>
	public class UnsupportedBarcodeTypeException : BarcodeException
	{
		public UnsupportedBarcodeTypeException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>A result index is out of range.</summary>
	public class InvalidIndexException : BarcodeException
	{
		public InvalidIndexException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The barcode value cannot be encoded.</summary>
	public class InvalidBarcodeValueException : BarcodeException
	{
		public InvalidBarcodeValueException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The width set is too small for the barcode.</summary>
	public class InsufficientWidthException : BarcodeException
	{
		public InsufficientWidthException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The height set is too small for the barcode.</summary>
	public class InsufficientHeightException : BarcodeException
	{
		public InsufficientHeightException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The value cannot be written as a UPC-E barcode.</summary>
	public class UnableCreateUPCEException : BarcodeException
	{
		public UnableCreateUPCEException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The licence is invalid.</summary>
	public class InvalidLicenseException : BarcodeException
	{
		public InvalidLicenseException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The barcode component timed out.</summary>
	public class TimeoutErrorException : BarcodeException
	{
		public TimeoutErrorException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>No image is available.</summary>
	public class ImageNotAvailableException : BarcodeException
	{
		public ImageNotAvailableException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>An internal error of the barcode component.</summary>
	public class InternalErrorException : BarcodeException
	{
		public InternalErrorException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The search area lies outside the image.</summary>
	public class InvalidAreaException : BarcodeException
	{
		public InvalidAreaException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The data cannot be encoded as PDF417.</summary>
	public class PDF417EncodingException : BarcodeException
	{
		public PDF417EncodingException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The row count is invalid for the barcode type.</summary>
	public class RowCountException : BarcodeException
	{
		public RowCountException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The column count is invalid for the barcode type.</summary>
	public class ColumnCountException : BarcodeException
	{
		public ColumnCountException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The data is too large for the barcode symbol size.</summary>
	public class LargeDataSizeException : BarcodeException
	{
		public LargeDataSizeException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The error correction level is invalid.</summary>
	public class InvalidErrorCorrectionLevelException : BarcodeException
	{
		public InvalidErrorCorrectionLevelException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}

	/// <summary>The error correction level is too high for the data to fit the symbol.</summary>
	public class ErrorCorrectionLevelTooHighException : BarcodeException
	{
		public ErrorCorrectionLevelTooHighException(int number, string message, Exception innerException)
			: base(number, message, innerException) { }
	}
}
