using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DorreVik.WinForms.BarcodeXpress5
{
	/// <summary>
	/// WriterDataMatrix class definition
	/// </summary>
	/// <remarks>
	/// Use the WriterDataMatrix class to create DataMatrix barcode images.
	/// </remarks>
	public class WriterDataMatrix : Writer
	{
		private bool adjustBarWidth;
		private bool autoSize = true;
		private string barcodeValue = "";
		private int height;
		private int width;
		private int horizontalWhiteSpace = 10;
		private int verticalWhiteSpace = 10;
		private int minimumBarWidth = 3;
		private int minimumBarHeight = 3;
		/// <summary>
		/// -1 lies outside the members, so it cannot collide with a real size.
		/// </summary>
		private DataMatrixSizes rowsAndColumns = (DataMatrixSizes)(-1);
		private DataMatrixSizes rowsAndColumnsCreated = (DataMatrixSizes)(-1);
		private int barWidth;
		private int requiredWidth;
		private int requiredHeight;

		/// <summary>
		/// WriterDataMatrix class constructor.
		/// </summary>
		/// <param name="barcodeXpress">The BarcodeXpress component the writer works with.</param>
		public WriterDataMatrix( BarcodeXpress barcodeXpress ) : base( barcodeXpress )
		{
		}

		/// <summary>
		/// Gets/Sets whether the modules are made as large as Width and Height allow (AutoSize off).
		/// </summary>
		public bool AdjustBarWidth
		{
			get { return adjustBarWidth; }
			set { adjustBarWidth = value; }
		}

		/// <summary>
		/// Gets/Sets whether the bitmap takes the size the barcode requires instead of Width and Height.
		/// </summary>
		public bool AutoSize
		{
			get { return autoSize; }
			set { autoSize = value; }
		}

		/// <summary>
		/// Gets/Sets the text to encode.
		/// </summary>
		public string BarcodeValue
		{
			get { return barcodeValue; }
			set { barcodeValue = value; }
		}

		/// <summary>
		/// Gets/Sets the data to encode as bytes; it stands in for BarcodeValue, one character a byte.
		/// </summary>
		public byte[] BarcodeData
		{
			get
			{
				byte[] data = new byte[barcodeValue == null ? 0 : barcodeValue.Length];
				for ( int i = 0; i < data.Length; i++ )
				{
					// Each char is cast to a byte, so only its low 8 bits are kept. The setter
					// widens bytes back to chars one for one.
					data[i] = (byte)barcodeValue[i];
				}
				return data;
			}
			set
			{
				char[] chars = new char[value == null ? 0 : value.Length];
				for ( int i = 0; i < chars.Length; i++ )
				{
					chars[i] = (char)value[i];
				}
				barcodeValue = new string( chars );
			}
		}

		/// <summary>
		/// Gets/Sets the height of the bitmap in pixels when AutoSize is off.
		/// </summary>
		public int Height
		{
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// Gets/Sets the width of the bitmap in pixels when AutoSize is off.
		/// </summary>
		public int Width
		{
			get { return width; }
			set { width = value; }
		}

		/// <summary>
		/// Gets/Sets the white space left and right of the barcode in pixels.
		/// </summary>
		public int HorizontalWhiteSpace
		{
			get { return horizontalWhiteSpace; }
			set { horizontalWhiteSpace = value; }
		}

		/// <summary>
		/// Gets/Sets the white space above and below the barcode in pixels.
		/// </summary>
		public int VerticalWhiteSpace
		{
			get { return verticalWhiteSpace; }
			set { verticalWhiteSpace = value; }
		}

		/// <summary>
		/// Gets/Sets the smallest width of a module in pixels.
		/// </summary>
		public int MinimumBarWidth
		{
			get { return minimumBarWidth; }
			set { minimumBarWidth = value; }
		}

		/// <summary>
		/// Gets/Sets the smallest height of a module in pixels.
		/// </summary>
		public int MinimumBarHeight
		{
			get { return minimumBarHeight; }
			set { minimumBarHeight = value; }
		}

		/// <summary>
		/// Gets/Sets the symbol size; (DataMatrixSizes)(-1) picks the smallest square symbol that holds the data.
		/// </summary>
		public DataMatrixSizes RowsAndColumns
		{
			get { return rowsAndColumns; }
			set { rowsAndColumns = value; }
		}

		/// <summary>
		/// The symbol size of the last bitmap created.
		/// </summary>
		public DataMatrixSizes RowsAndColumnsCreated
		{
			get { return rowsAndColumnsCreated; }
		}

		/// <summary>
		/// The module width in pixels of the last bitmap created.
		/// </summary>
		public int BarWidth
		{
			get { return barWidth; }
		}

		/// <summary>
		/// The width in pixels the last barcode created requires, white space included.
		/// </summary>
		public int RequiredWidth
		{
			get { return requiredWidth; }
		}

		/// <summary>
		/// The height in pixels the last barcode created requires, white space included.
		/// </summary>
		public int RequiredHeight
		{
			get { return requiredHeight; }
		}

		/// <summary>
		/// CreateBitmap method definition
		/// </summary>
		/// <returns>A 1-bpp Bitmap holding the DataMatrix barcode.</returns>
		/// <remarks>
		/// Encodes BarcodeValue and draws it with the module sizes and white space set, centred in the bitmap.
		/// </remarks>
		public Bitmap CreateBitmap()
		{
			int created;
			bool[,] modules;
			int retVal = WorkerImports.WorkerCreateDataMatrix( BarcodeId, barcodeValue, (int)rowsAndColumns,
				out created, out modules );

			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError( retVal );
			}
			// Stored after the status check. The rows and columns below come from the module
			// array, not from this value.
			rowsAndColumnsCreated = (DataMatrixSizes)created;

			// Dimension 0 of modules is rows and dimension 1 is columns.
			int rows = modules.GetLength( 0 );
			int columns = modules.GetLength( 1 );
			int moduleWidth = minimumBarWidth;
			int moduleHeight = minimumBarHeight;
			// Sizes below 1 would divide by zero in the module lookup below, so they are reported
			// first with 9002.
			if ( moduleWidth < 1 || moduleHeight < 1 )
			{
				ErrorHandler.HandleBarcodeError( 9002 );
			}
			if ( adjustBarWidth && !autoSize )
			{
				// the largest modules of the same proportion that fit
				int scale = Math.Min( ( width - 2 * horizontalWhiteSpace ) / ( columns * moduleWidth ),
					( height - 2 * verticalWhiteSpace ) / ( rows * moduleHeight ) );
				// Example: Width 200, white space 10 and 10 columns of 3 pixels give (200-20)/30 =
				// 6, so modules become 18 pixels and the barcode fills 180 pixels. A scale of 0 or
				// 1 keeps the minimum sizes, and the size checks below then report a bitmap that
				// is too small.
				if ( scale > 1 )
				{
					moduleWidth *= scale;
					moduleHeight *= scale;
				}
			}
			barWidth = moduleWidth;
			requiredWidth = columns * moduleWidth + 2 * horizontalWhiteSpace;
			requiredHeight = rows * moduleHeight + 2 * verticalWhiteSpace;

			// With AutoSize on, the checks below always pass, since the bitmap is exactly the
			// required size.
			int bitmapWidth = autoSize ? requiredWidth : width;
			int bitmapHeight = autoSize ? requiredHeight : height;
			if ( bitmapWidth < requiredWidth )
			{
				ErrorHandler.HandleBarcodeError( 9008 );
			}
			if ( bitmapHeight < requiredHeight )
			{
				ErrorHandler.HandleBarcodeError( 9009 );
			}

			//White 1-bpp bitmap (palette black, white), the dark modules cleared to black.
			Bitmap bitmap = new Bitmap( bitmapWidth, bitmapHeight, PixelFormat.Format1bppIndexed );
			// WriteOnly leaves the buffer content undefined, so every byte, row padding included,
			// is written from the array below.
			BitmapData bd = bitmap.LockBits( new Rectangle( 0, 0, bitmapWidth, bitmapHeight ),
				ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed );
			// Stride is the row length in bytes, padded to a multiple of 4, so the array covers
			// the whole locked buffer.
			byte[] bits = new byte[bd.Stride * bitmapHeight];
			for ( int i = 0; i < bits.Length; i++ )
			{
				bits[i] = 0xFF;
			}
			// Integer halving puts any odd pixel of spare room on the right or bottom. With
			// AutoSize on, left equals HorizontalWhiteSpace.
			int left = ( bitmapWidth - columns * moduleWidth ) / 2;
			int top = ( bitmapHeight - rows * moduleHeight ) / 2;
			for ( int y = 0; y < rows * moduleHeight; y++ )
			{
				for ( int x = 0; x < columns * moduleWidth; x++ )
				{
					if ( modules[y / moduleHeight, x / moduleWidth] )
					{
						// Bit 7 of each byte is the leftmost pixel. Example: pixel x = 11 lies in
						// byte 1 with mask 0x80 >> 3 = 0x10; clearing that bit selects palette
						// index 0, black.
						bits[( top + y ) * bd.Stride + ( ( left + x ) >> 3 )] &= (byte)~( 0x80 >> ( ( left + x ) & 7 ) );
					}
				}
			}
			// The copy must come before UnlockBits, which writes the locked buffer back to the
			// bitmap.
			Marshal.Copy( bits, 0, bd.Scan0, bits.Length );
			bitmap.UnlockBits( bd );

			return bitmap;
		}
	}
}
