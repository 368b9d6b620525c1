using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DorreVik.WinForms.BarcodeXpress5
{
	/// <summary>
	/// Result Class Definition
	/// </summary>
	/// <remarks>
	/// Various results from a call to analyze a barcode region.
	/// </remarks>
	public class Result
	{
		/// <summary>
		/// These fields are assigned only by FillResult. A Result created with the public
		/// constructor keeps the defaults: an empty rectangle and points, zero and false values,
		/// and null strings and arrays.
		/// </summary>
		private Rectangle	area;
		private Point		p1;
		private Point		p2;
		private Point		p3;
		private Point		p4;
		private int			skew;
		private int			confidence;
		private bool		validCheckSum;
		private int			numberCheckSumChars;
		private int			length;
		private string		barcodeValue;
		private char[]		barcodeData;
		private byte[]		barcodeDataAsByte;
		private string 		barcodeName;
		private BarcodeType	barcodeType;

		/// <summary>
		/// Result Class Constructor
		/// </summary>
		/// <remarks>
		/// This is the constructor for the Result Class.
		/// </remarks>
		public Result()
		{
		}

		/// <summary>
		/// The bounding area for the barcode on the source bitmap.
		/// </summary>
		/// <value>
		/// Rectangle
		/// </value>
		/// <remarks>
		/// The bounding area for the barcode on the source bitmap.
		/// </remarks>
		public Rectangle Area
		{
			get
			{
				return area;
			}
		}

		/// <summary>
		/// The first point for the barcode on the source bitmap.
		/// </summary>
		/// <value>
		/// Point
		/// </value>
		/// <remarks>
		/// The first point for the barcode on the source bitmap.
		/// </remarks>
		public Point Point1
		{
			get
			{
				return p1;
			}
		}

		/// <summary>
		/// The second point for the barcode on the source bitmap.
		/// </summary>
		/// <value>
		/// Point
		/// </value>
		/// <remarks>
		/// The second point for the barcode on the source bitmap.
		/// </remarks>
		public Point Point2
		{
			get
			{
				return p2;
			}
		}

		/// <summary>
		/// The third point for the barcode on the source bitmap.
		/// </summary>
		/// <value>
		/// Point
		/// </value>
		/// <remarks>
		/// The third point for the barcode on the source bitmap.
		/// </remarks>
		public Point Point3
		{
			get
			{
				return p3;
			}
		}

		/// <summary>
		/// The fourth point for the barcode on the source bitmap.
		/// </summary>
		/// <value>
		/// Point
		/// </value>
		/// <remarks>
		/// The fourth point for the barcode on the source bitmap.
		/// </remarks>
		public Point Point4
		{
			get
			{
				return p4;
			}
		}

		/// <summary>
		/// The orientation of the barcode.
		/// </summary>
		/// <value>
		/// Integer
		/// </value>
		/// <remarks>
		/// The orientation of the barcode.
		/// </remarks>
		public int Skew
		{
			get
			{
				return skew;
			}
		}

		/// <summary>
		/// The confidence of the barcode on the source bitmap.
		/// </summary>
		/// <value>
		/// Integer
		/// </value>
		/// <remarks>
		/// A value which represents a confidence factor
		/// of a match for a particular barcode.
		/// </remarks>
		public int Confidence
		{
			get
			{
				return confidence;
			}
		}

		/// <summary>
		/// The validity of the barcode on the source bitmap.
		/// </summary>
		/// <value>
		/// Boolean
		/// </value>
		/// <remarks>
		/// The validity of the barcode on the source bitmap.
		/// </remarks>
		public bool ValidCheckSum
		{
			get
			{
				return validCheckSum;
			}
		}

		/// <summary>
		/// The number of checksum chars present in the barcode.
		/// </summary>
		/// <value>
		/// Integer
		/// </value>
		/// <remarks>
		/// The number of checksum chars present in the barcode.
		/// </remarks>
		public int NumberCheckSumChars
		{
			get
			{
				return numberCheckSumChars;
			}
		}

		/// <summary>
		/// The length of the barcode.
		/// </summary>
		/// <value>
		/// Integer
		/// </value>
		/// <remarks>
		/// The length of the barcode.
		/// </remarks>
		public int Length
		{
			get
			{
				return length;
			}
		}

		/// <summary>
		/// The value of the barcode.
		/// </summary>
		/// <value>
		/// String
		/// </value>
		/// <remarks>
		/// The value of the barcode.
		/// </remarks>
		public string BarcodeValue
		{
			get
			{
				return barcodeValue;
			}
		}

		/// <summary>
		/// The bytes that make up the barcode.
		/// </summary>
		/// <value>
		/// Array of Chars
		/// </value>
		/// <remarks>
		/// The bytes that make up the barcode.
		/// </remarks>
		public char[] BarcodeData
		{
			get
			{
				// Returns the internal array itself, not a copy, so a caller that changes it
				// changes this Result.
				return barcodeData;
			}
		}

			
		/// <summary>
		/// The bytes that make up the barcode as uchar.
		/// </summary>
		/// <value>
		/// Array of bytes
		/// </value>
		/// <remarks>
		/// The bytes that make up the barcode as uchar.
		/// </remarks>
		public byte[] BarcodeDataAsByte
		{
			get
			{
				// Returns the internal array itself, not a copy, as with BarcodeData.
				return barcodeDataAsByte;
			}
		}

		/// <summary>
		/// The name of the barcode.
		/// </summary>
		/// <value>
		/// String
		/// </value>
		/// <remarks>
		/// The name of the barcode.
		/// </remarks>
		public string BarcodeName
		{
			get
			{
				return barcodeName;
			}
		}

		/// <summary>
		/// The type of the barcode.
		/// </summary>
		/// <value>
		/// <see cref="BarcodeType"><c>BarcodeType</c></see>
		/// </value>
		/// <remarks>
		/// The type of the barcode.
		/// </remarks>
		public BarcodeType BarcodeType
		{
			get
			{
				return barcodeType;
			}
		}

		#region InternalCode

		/// <summary>
		/// Reads every field for result index from the worker on the given handle. The index must
		/// be below the count returned by the Analyze call that was just made on that handle.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal BarcodeStatus FillResult(IntPtr BarcodeId, int index)
		{
			int retVal = 0;

			int resultX = 0;
			int resultY = 0;
			int resultWidth = 0;
			int resultHeight = 0;
			retVal = WorkerImports.WorkerGetResultArea( BarcodeId, index, 
				out resultX, out resultY, out resultWidth, out resultHeight ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
			
			// Built from the worker's x, y, width and height, in that order, just as Reader.Area
			// does.
			area = new Rectangle ( 
				resultX,
				resultY,
				resultWidth,
				resultHeight );

			int resultPoint1X = 0;
			int resultPoint1Y = 0;
			retVal = WorkerImports.WorkerGetResultPoint1( BarcodeId, index, 
				out resultPoint1X, out resultPoint1Y ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
			
			p1 = new Point ( 
				resultPoint1X,
				resultPoint1Y);

			int resultPoint2X = 0;
			int resultPoint2Y = 0;
			retVal = WorkerImports.WorkerGetResultPoint2( BarcodeId, index, 
				out resultPoint2X, out resultPoint2Y ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
			
			p2 = new Point ( 
				resultPoint2X,
				resultPoint2Y);

			int resultPoint3X = 0;
			int resultPoint3Y = 0;
			retVal = WorkerImports.WorkerGetResultPoint3( BarcodeId, index, 
				out resultPoint3X, out resultPoint3Y ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
			
			p3 = new Point ( 
				resultPoint3X,
				resultPoint3Y);

			int resultPoint4X = 0;
			int resultPoint4Y = 0;
			retVal = WorkerImports.WorkerGetResultPoint4( BarcodeId, index, 
				out resultPoint4X, out resultPoint4Y ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
			
			p4 = new Point ( 
				resultPoint4X,
				resultPoint4Y);

			retVal = WorkerImports.WorkerGetResultSkew( BarcodeId, index, 
				out skew ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
				
			retVal = WorkerImports.WorkerGetResultConfidence( BarcodeId, index, 
				out confidence ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
		
			int checkSum = 0;
			retVal = WorkerImports.WorkerGetResultValidCheckSum( BarcodeId, index, 
				out checkSum ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
			
			// Any nonzero value counts as a valid checksum.
			if ( checkSum != 0 )
			{
				validCheckSum = true;
			}
			else
			{
				validCheckSum = false;
			}
					
			retVal = WorkerImports.WorkerGetResultNumberCheckSumChars( BarcodeId, index, 
				out numberCheckSumChars ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}

			// Length has to be read before the two data loops, because it sizes both arrays; a
			// length of zero leaves both arrays empty.
			retVal = WorkerImports.WorkerGetResultLength( BarcodeId, index, 
				out length ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}

			IntPtr resultValue = IntPtr.Zero;
			retVal = WorkerImports.WorkerGetResultValue( BarcodeId, index, 
				out resultValue ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
			
			// PtrToStringAnsi decodes with the system ANSI code page and returns null for a zero
			// pointer. Non-ASCII content can therefore differ from BarcodeDataAsByte, which keeps
			// the raw bytes.
			barcodeValue = Marshal.PtrToStringAnsi( resultValue );

			// Has one slot per character for indexes 0 to length - 1, and each slot is filled by
			// its own worker call.
			barcodeData = new char[length];
			char resultData;
			for ( int i = 0; i < length; i++ )
			{
				retVal = WorkerImports.WorkerGetResultData( BarcodeId, index, i, out resultData ); 
				barcodeData.SetValue( resultData, i );
			}
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
			
			barcodeDataAsByte = new byte[length];
			byte resultByte;
			for ( int i = 0; i < length; i++ )
			{
				retVal = WorkerImports.WorkerGetResultDataAsByte( 
					BarcodeId, index, i, out resultByte ); 
				
				// Each byte is checked on its own; if the handler returns after a failure, that
				// slot keeps its default of 0.
				if(retVal==(int)BarcodeStatus.Status_OK)
				{
					barcodeDataAsByte.SetValue( resultByte, i );
				}
				else
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
			}

			IntPtr name = IntPtr.Zero;
			retVal = WorkerImports.WorkerGetResultName( BarcodeId, index, out name ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
			
			// The name is decoded the same way as the value, so a zero pointer gives null.
			barcodeName = Marshal.PtrToStringAnsi( name );

			int type = 0;
			retVal = WorkerImports.WorkerGetResultType( BarcodeId, index, 
				out type ); 
			
			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError ( retVal ); 
			}
			
			// A type code with no matching member is stored as UnknownBarcode. This differs from
			// the Reader getters, which cast raw values directly.
			switch ( type )
			{
				case (int)BarcodeType.UnknownBarcode:
					barcodeType = BarcodeType.UnknownBarcode;
					break;
				case (int)BarcodeType.Industry2of5Barcode:
					barcodeType = BarcodeType.Industry2of5Barcode;
					break;
				case (int)BarcodeType.Interleaved2of5Barcode:
					barcodeType = BarcodeType.Interleaved2of5Barcode;
					break;
				case (int)BarcodeType.IATA2of5Barcode:
					barcodeType = BarcodeType.IATA2of5Barcode;
					break;
				case (int)BarcodeType.DataLogic2of5Barcode:
					barcodeType = BarcodeType.DataLogic2of5Barcode;
					break;
				case (int)BarcodeType.Invert2of5Barcode:
					barcodeType = BarcodeType.Invert2of5Barcode;
					break;
				case (int)BarcodeType.BCDMatrixBarcode:
					barcodeType = BarcodeType.BCDMatrixBarcode;
					break;
				case (int)BarcodeType.Matrix2of5Barcode:
					barcodeType = BarcodeType.Matrix2of5Barcode;
					break;
				case (int)BarcodeType.Code32Barcode:
					barcodeType = BarcodeType.Code32Barcode;
					break;
				case (int)BarcodeType.Code39Barcode:
					barcodeType = BarcodeType.Code39Barcode;
					break;
				case (int)BarcodeType.CodabarBarcode:
					barcodeType = BarcodeType.CodabarBarcode;
					break;
				case (int)BarcodeType.Code93Barcode:
					barcodeType = BarcodeType.Code93Barcode;
					break;
				case (int)BarcodeType.Code128Barcode:
					barcodeType = BarcodeType.Code128Barcode;
					break;
				case (int)BarcodeType.EAN13Barcode:
					barcodeType = BarcodeType.EAN13Barcode;
					break;
				case (int)BarcodeType.EAN8Barcode:
					barcodeType = BarcodeType.EAN8Barcode;
					break;
				case (int)BarcodeType.UPCABarcode:
					barcodeType = BarcodeType.UPCABarcode;
					break;
				case (int)BarcodeType.UPCEBarcode:
					barcodeType = BarcodeType.UPCEBarcode;
					break;
				case (int)BarcodeType.Add5Barcode:
					barcodeType = BarcodeType.Add5Barcode;
					break;
				case (int)BarcodeType.Add2Barcode:
					barcodeType = BarcodeType.Add2Barcode;
					break;
				case (int)BarcodeType.EAN128Barcode:
					barcodeType = BarcodeType.EAN128Barcode;
					break;
				case (int)BarcodeType.PatchCodeBarcode:
					barcodeType = BarcodeType.PatchCodeBarcode;
					break;
				case (int)BarcodeType.PostNetBarcode:
					barcodeType = BarcodeType.PostNetBarcode;
					break;
				case (int)BarcodeType.PDF417Barcode:
					barcodeType = BarcodeType.PDF417Barcode;
					break;
				case (int)BarcodeType.DataMatrixBarcode:
					barcodeType = BarcodeType.DataMatrixBarcode;
					break;
				case (int)BarcodeType.Code39ExtendedBarcode:
					barcodeType = BarcodeType.Code39ExtendedBarcode;
					break;
				case (int)BarcodeType.Code93ExtendedBarcode:
					barcodeType = BarcodeType.Code93ExtendedBarcode;
					break;
				case (int)BarcodeType.QRCodeBarcode:
					barcodeType = BarcodeType.QRCodeBarcode;
					break;
				case (int)BarcodeType.IntelligentMailBarcode:
					barcodeType = BarcodeType.IntelligentMailBarcode;
					break;
				case (int)BarcodeType.RoyalPost4StateBarcode:
					barcodeType = BarcodeType.RoyalPost4StateBarcode;
					break;
				case (int)BarcodeType.AustralianPost4StateBarcode:
					barcodeType = BarcodeType.AustralianPost4StateBarcode;
					break;
				case (int)BarcodeType.AztecBarcode:
					barcodeType = BarcodeType.AztecBarcode;
					break;
				default:
					barcodeType = BarcodeType.UnknownBarcode;
					break;
			}

			// Reaching the end always returns Status_OK. Errors are raised only through the error
			// handler, and Reader.Analyze ignores this return value.
			return BarcodeStatus.Status_OK;
		}

		#endregion	
	}
}
