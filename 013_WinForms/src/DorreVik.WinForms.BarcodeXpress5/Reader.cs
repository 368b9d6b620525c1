using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace DorreVik.WinForms.BarcodeXpress5
{
	/// <summary>
	/// Reader class definition
	/// </summary>
	/// <remarks>
	/// Use the Reader class to read barcodes. Identify regions on an image which may contain barcodes.
	/// </remarks>
	public class Reader
	{
		/// <summary>
		/// Native handle passed as the first argument to every worker call in this class; it stays
		/// zero until the constructor assigns it.
		/// </summary>
		private IntPtr BarcodeId = IntPtr.Zero;

        /// <summary>
        /// Reader class constructor.
        /// </summary>
        public Reader( IntPtr instanceID )
		{
			// The handle is stored as given, with no check, and is later passed to each Result so
			// it can read back analysis output by index.
			BarcodeId = instanceID;
		}

		/// <summary>
		/// Analyze method definition
		/// </summary>
		/// <param name="bitmap">The Bitmap object to analyze for barcodes.</param>
		/// <returns>Result[] - An array barcode results.</returns>
		/// <remarks>
		/// The Analyze method is the core method in the Reader class. This method reads 
		/// the bitmap image to find and analyze all barcodes contained within the image.
		/// </remarks>
		public Result[] Analyze( Bitmap bitmap )
		{
			int retVal = 0;
			int count = 0;
						
			// Checked before PixelFormat is read, so a null argument fails here rather than on a
			// member access.
			if( bitmap == null )
			{
				throw new ArgumentNullException( "bitmap" );
			}

			// Only 1 bit per pixel indexed bitmaps are passed to the worker. Any other format goes
			// to the error handler with 9003; count is still zero then, so if the handler returns,
			// an empty array comes back.
			if( bitmap.PixelFormat == PixelFormat.Format1bppIndexed )
			{
				//Lock the bitmap and it's pixel data so that the unmanaged code
				//can access it via pointer.
				Rectangle r = new Rectangle( 0, 0, bitmap.Width, bitmap.Height );
				// The pixel buffer stays locked until UnlockBits below, and Scan0 is only valid
				// while the lock is held, so the native call must come between the two.
				BitmapData bd = bitmap.LockBits( r, ImageLockMode.ReadWrite, 
					PixelFormat.Format1bppIndexed );

				//Initialize the invertPalette field, if the palette exists.
				// and it currently has 2 colors
				int invertPalette = 0;

				// The flag is set only when palette index 0 is brighter than index 1. For example,
				// a palette of { White, Black } has brightness 1.0 and 0.0, giving 1, while {
				// Black, White } gives 0. A palette without exactly two entries leaves it 0.
				if ( bitmap.Palette.Entries.Length == 2 )
				{
					Color c0 = (Color)bitmap.Palette.Entries.GetValue( 0 );
					Color c1 = (Color)bitmap.Palette.Entries.GetValue( 1 );
					if ( c0.GetBrightness() > c1.GetBrightness() )
					{
						invertPalette = 1;
					}
				}

				//Analyze the bitmap using the unmanaged code.
				retVal = WorkerImports.WorkerAnalyzeBarcodeBitmap1bpp( BarcodeId, 
					bd.Height, bitmap.Width, bd.Stride, invertPalette, bd.Scan0, 
					out count );

				//Unlock the bitmap - free up the pixel data since we've now
				// read all of the barcodes.
				bitmap.UnlockBits( bd );
  
				//Handle any errors.
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError( retVal );
				}
			}
			else
			{
				ErrorHandler.HandleBarcodeError( 9003 );
			}
						
			//Return the array of barcode results.
			Result[] results = new Result[count];
			// Each Result reads its data from the worker by index on the same handle, so the
			// results must be built from the analysis just run. A count of zero yields an empty
			// array, not null.
			for ( int i = 0; i < count; i++ )
			{
				Result r = new Result();
				r.FillResult( BarcodeId, i );
				results.SetValue( r, i );
			}
			
			return results;
		}

		/// <summary>
		/// Analyze method definition
		/// </summary>
		/// <param name="hdIB">The HBITMAP to analyze for barcodes.</param>
		/// <returns>Result[] - An array barcode results.</returns>
		/// <remarks>
		/// The Analyze method is the core method in the Reader class. This method reads 
		/// the bitmap image to find and analyze all barcodes contained within the image.
		/// </remarks>
		public Result[] Analyze( int hdIB )
		{
			int retVal = 0;
			int count = 0;

			// The image is passed as a bitmap handle in an int, so no format check or locking is
			// done here; the worker reports any problem through retVal.
			retVal = WorkerImports.WorkerAnalyzeBarcode( BarcodeId, hdIB, out count ); 

			if ( retVal != (int)BarcodeStatus.Status_OK )
			{
				ErrorHandler.HandleBarcodeError( retVal );
			}

			Result[] results = new Result[count];
			for ( int i = 0; i < count; i++ )
			{
				Result r = new Result();
				r.FillResult( BarcodeId, i );
				results.SetValue( r, i );
			}
			
			return results;
		}

		/// <summary>
		/// AppendCheckSum property definition
		/// </summary>
		/// <value>
		/// Boolean, Get and Set methods.
		/// </value>
		/// <remarks>
		/// <para>
		/// Gets/Sets whether to append checksum
		/// </para>
		/// </remarks>
		public bool AppendCheckSum
		{
			get
			{
				int retVal = 0;
				int val = 0;
				
				retVal = WorkerImports.WorkerGetAppendCheckSum( BarcodeId,out val ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				// Any nonzero value from the worker reads as true.
				return Convert.ToBoolean (val);			
			}


			set 
			{
				int retVal = 0;
				

				// Convert.ToInt32 sends true as 1 and false as 0.
				retVal = WorkerImports.WorkerSetAppendCheckSum( BarcodeId, Convert.ToInt32 (value) ); 
				
				if ( retVal !=  (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return;
			}
		}

		/// <summary>
		/// MaximumBarcodes property definition
		/// </summary>
		/// <value>
		/// int, Get and Set methods.
		/// </value>
		/// <remarks>
		/// :  The number of barcodes that the Reader will attempt to read.
		/// <para>
		/// Gets/Sets the maximum number of barcodes to attempt to read.
		/// </para>
		/// </remarks>
		public int MaximumBarcodes
		{
			get
			{
				int retVal = 0;
				int val = 0;

				retVal = WorkerImports.WorkerGetMaximumBarcodes( BarcodeId, out val ); 

				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError( retVal );
				}

				return val;
			}

			set
			{
				int retVal = 0;

				retVal = WorkerImports.WorkerSetMaximumBarcodes( BarcodeId, value );
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError( retVal );
				}
			}
		}

		/// <summary>
		/// InkColor property definition
		/// </summary>
		/// <value>
		/// See remarks for full list.
		/// </value>
		/// <remarks>
		/// :  See InkColorInfo Enumerator
		/// <para>
		/// Gets/Sets the preferred ink color to decode
		/// </para>
		/// </remarks>
		public InkColorInfo InkColor
		{
			get
			{
				int retVal = 0;
				int val = 0;
				
				retVal = WorkerImports.WorkerGetInkColor( BarcodeId, out val ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				// The raw int is cast without validation, so a value the enum does not define is
				// returned unchanged.
				return (InkColorInfo)val;			
			}


			set 
			{
				int retVal = 0;
				

				// Convert.ToInt32 on an enum sends its underlying numeric value.
				retVal = WorkerImports.WorkerSetInkColor( BarcodeId, Convert.ToInt32 (value) ); 
				
				if ( retVal !=  (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return;
			}
		}

		/// <summary>
		/// IncludeControlCharacters property definition
		/// </summary>
		/// <value>
		/// Boolean, Get and Set methods.
		/// </value>
		/// <remarks>
		/// <para>
		/// Gets/Sets whether to include control characters in the result.
		/// </para>
		/// </remarks>
		public bool IncludeControlCharacters
		{
			get
			{
				int retVal = 0;
				int val = 0;
				
				retVal = WorkerImports.WorkerGetIncludeControlCharacters( BarcodeId, out val ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return Convert.ToBoolean (val);			
			}


			set 
			{
				int retVal = 0;

				retVal = WorkerImports.WorkerSetIncludeControlCharacters( BarcodeId, Convert.ToInt32 (value) ); 
				
				if ( retVal !=  (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return;
			}
		}

		/// <summary>
		/// Orientation property definition
		/// </summary>
		/// <value>
		/// See remarks for full list.
		/// </value>
		/// <remarks>
		/// :  See OrientationInfo Enumerator
		/// <para>
		/// Gets/Sets the orientation of barcodes to look for
		/// </para>
		/// </remarks>
		public OrientationInfo Orientation
		{
			get
			{
				int retVal = 0;
				int val = 0;
				
				retVal = WorkerImports.WorkerGetOrientation( BarcodeId, out val ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return (OrientationInfo)val;			
			}


			set 
			{
				int retVal = 0;

				retVal = WorkerImports.WorkerSetOrientation( BarcodeId, Convert.ToInt32 (value) ); 
				
				if ( retVal !=  (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return;
			}
		}

		/// <summary>
		/// ReturnPossibleBarcodes property definition
		/// </summary>
		/// <value>
		/// Boolean, Get and Set methods.
		/// </value>
		/// <remarks>
		/// <para>
		/// Gets/Sets whether to return a barcode that we could not decode, we will attempt to give you as much data as possible
		/// </para>
		/// </remarks>
		public bool ReturnPossibleBarcodes
		{
			get
			{
				int retVal = 0;
				int val = 0;
				
				retVal = WorkerImports.WorkerGetReturnPossibleBarcodes( BarcodeId, out val ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return Convert.ToBoolean (val);			
			}


			set 
			{
				int retVal = 0;

				retVal = WorkerImports.WorkerSetReturnPossibleBarcodes( BarcodeId, Convert.ToInt32 (value) ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return;
			}
		}

		/// <summary>
		/// Area property definition
		/// </summary>
		/// <value>
		/// <see cref="System.Drawing.Rectangle">Rectangle Struct</see>.
		/// </value>
		/// <remarks>
		/// <para>
		/// Gets/Sets the specific area within which to locate a 
		/// barcode on an image by indicating the top left point 
		/// coordinate and the width and height from that point.
		/// Analysis will begin at this point and extend to the 
		/// width and height specified.
		/// </para>
		/// </remarks>
		public Rectangle Area
		{
			get
			{
				int retVal = 0;
				// Only height has an initializer, but all four are out arguments, so the call
				// assigns every one of them before they are used.
				int x, y, width, height = 0;
				
				retVal = WorkerImports.WorkerGetArea( BarcodeId, out x, out y, out width, out height ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal );
				}

				Rectangle r = new Rectangle(x, y, width, height);
				return r;			
			}


			set 
			{
				int retVal = 0;

				// The rectangle is sent as origin plus size, not as right and bottom edges.
				retVal = WorkerImports.WorkerSetArea( BarcodeId, value.X, value.Y, value.Width, value.Height ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return;
			}
		}

		/// <summary>
		/// BarcodeTypes property definition
		/// </summary>
		/// <value>
		/// Array of <see cref="DorreVik.WinForms.BarcodeXpress5.BarcodeType">BarcodeType Enumerator</see> values. See remarks for full list.
		/// </value>
		/// <remarks>
		/// <para>
		/// Gets/Sets an array of the barcode types to look for
		/// </para>
		/// </remarks>
		public Array BarcodeTypes
		{
			get
			{
				int retVal = 0;
				int types;
				int k = 0;

				retVal = WorkerImports.WorkerGetBarcodeTypes( BarcodeId, out types ); 

				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError( retVal ); 
				}

				int i;
				// One slot for each bit of the 32-bit mask, so k can never run past the end of the
				// array.
				Array barcodeTypes = new BarcodeType[32];
				for( i = 0; i < barcodeTypes.Length; i++ )
				{
					// The mask isolates one bit at a time, and a case matches only when a
					// BarcodeType value equals that single bit. For example, types = 5 produces a
					// match attempt at i = 0 (value 1) and at i = 2 (value 4). At i = 31 the mask
					// is int.MinValue.
					switch( types & (int)( 1 << i ) )
					{
						case (int)BarcodeType.Industry2of5Barcode:
							barcodeTypes.SetValue( BarcodeType.Industry2of5Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.Interleaved2of5Barcode:
							barcodeTypes.SetValue( BarcodeType.Interleaved2of5Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.IATA2of5Barcode:
							barcodeTypes.SetValue( BarcodeType.IATA2of5Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.DataLogic2of5Barcode:
							barcodeTypes.SetValue( BarcodeType.DataLogic2of5Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.Invert2of5Barcode:
							barcodeTypes.SetValue( BarcodeType.Invert2of5Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.BCDMatrixBarcode:
							barcodeTypes.SetValue( BarcodeType.BCDMatrixBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.Matrix2of5Barcode:
							barcodeTypes.SetValue( BarcodeType.Matrix2of5Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.Code32Barcode:
							barcodeTypes.SetValue( BarcodeType.Code32Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.Code39Barcode:
							barcodeTypes.SetValue( BarcodeType.Code39Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.CodabarBarcode:
							barcodeTypes.SetValue( BarcodeType.CodabarBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.Code93Barcode:
							barcodeTypes.SetValue( BarcodeType.Code93Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.Code128Barcode:
							barcodeTypes.SetValue( BarcodeType.Code128Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.EAN13Barcode:
							barcodeTypes.SetValue			( BarcodeType.EAN13Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.EAN8Barcode:
							barcodeTypes.SetValue( BarcodeType.EAN8Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.UPCABarcode:
							barcodeTypes.SetValue( BarcodeType.UPCABarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.UPCEBarcode:
							barcodeTypes.SetValue			( BarcodeType.UPCEBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.Add5Barcode:
							barcodeTypes.SetValue			( BarcodeType.Add5Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.Add2Barcode:
							barcodeTypes.SetValue( BarcodeType.Add2Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.EAN128Barcode:
							barcodeTypes.SetValue( BarcodeType.EAN128Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.PatchCodeBarcode:
							barcodeTypes.SetValue( BarcodeType.PatchCodeBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.PostNetBarcode:
							barcodeTypes.SetValue( BarcodeType.PostNetBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.PDF417Barcode:
							barcodeTypes.SetValue( BarcodeType.PDF417Barcode, k ); 
							k++;
							break;
						case (int)BarcodeType.DataMatrixBarcode:
							barcodeTypes.SetValue( BarcodeType.DataMatrixBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.Code39ExtendedBarcode:
							barcodeTypes.SetValue( BarcodeType.Code39ExtendedBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.Code93ExtendedBarcode:
							barcodeTypes.SetValue( BarcodeType.Code93ExtendedBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.QRCodeBarcode:
							barcodeTypes.SetValue( BarcodeType.QRCodeBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.IntelligentMailBarcode:
							barcodeTypes.SetValue( BarcodeType.IntelligentMailBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.RoyalPost4StateBarcode:
							barcodeTypes.SetValue( BarcodeType.RoyalPost4StateBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.AustralianPost4StateBarcode:
							barcodeTypes.SetValue( BarcodeType.AustralianPost4StateBarcode, k ); 
							k++;
							break;
						case (int)BarcodeType.AztecBarcode:
							barcodeTypes.SetValue( BarcodeType.AztecBarcode, k ); 
							k++;
							break;
						// Bits that are clear, or that have no matching BarcodeType, add nothing
						// to the list.
						default:
							break;
					}
				}
				
				//If no barcode is selected, return an array with a single
				// unknown barcode
				if ( k == 0 )
				{
					barcodeTypes.SetValue( BarcodeType.UnknownBarcode, 0 ); 
					k = 1;
				}
				
				//Copy the selected barcode to the "real" array to be passed back to the
				// user
				Array barcodeArray = new BarcodeType[k];
				System.Array.Copy( barcodeTypes, 0, barcodeArray, 0, k );
				return barcodeArray;
				
			}


			set 
			{
				int retVal = 0;
				int types = 0;
									
				// A null array goes to the error handler with 9001 and returns without calling the
				// worker.
				if ( value == null)
				{
					ErrorHandler.HandleBarcodeError( 9001 ); 
					return;
				}
				
				// Only the first dimension is read, and each element must unbox as a BarcodeType
				// or the cast throws.
				int count = value.GetLength(0);
							
				for ( int i = 0; i < count; i++ )
				{
					BarcodeType type = (BarcodeType)value.GetValue( i );
					// Values are summed rather than OR-ed, so each type should appear only once; a
					// repeated entry adds its value a second time.
					switch ( type )
					{
						case BarcodeType.Industry2of5Barcode:
							types += (int)BarcodeType.Industry2of5Barcode;
							break;
						case BarcodeType.Interleaved2of5Barcode:
							types += (int)BarcodeType.Interleaved2of5Barcode;
							break;
						case BarcodeType.IATA2of5Barcode:
							types += (int)BarcodeType.IATA2of5Barcode;
							break;
						case BarcodeType.DataLogic2of5Barcode:
							types += (int)BarcodeType.DataLogic2of5Barcode;
							break;
						case BarcodeType.Invert2of5Barcode:
							types += (int)BarcodeType.Invert2of5Barcode;
							break;
						case BarcodeType.BCDMatrixBarcode:
							types += (int)BarcodeType.BCDMatrixBarcode;
							break;
						case BarcodeType.Matrix2of5Barcode:
							types += (int)BarcodeType.Matrix2of5Barcode;
							break;
						case BarcodeType.Code32Barcode:
							types += (int)BarcodeType.Code32Barcode;
							break;
						case BarcodeType.Code39Barcode:
							types += (int)BarcodeType.Code39Barcode;
							break;
						case BarcodeType.CodabarBarcode:
							types += (int)BarcodeType.CodabarBarcode;
							break;
						case BarcodeType.Code93Barcode:
							types += (int)BarcodeType.Code93Barcode;
							break;
						case BarcodeType.Code128Barcode:
							types += (int)BarcodeType.Code128Barcode;
							break;
						case BarcodeType.EAN13Barcode:
							types += (int)BarcodeType.EAN13Barcode;
							break;
						case BarcodeType.EAN8Barcode:
							types += (int)BarcodeType.EAN8Barcode;
							break;
						case BarcodeType.UPCABarcode:
							types += (int)BarcodeType.UPCABarcode;
							break;
						case BarcodeType.UPCEBarcode:
							types += (int)BarcodeType.UPCEBarcode;
							break;
						case BarcodeType.Add5Barcode:
							types += (int)BarcodeType.Add5Barcode;
							break;
						case BarcodeType.Add2Barcode:
							types += (int)BarcodeType.Add2Barcode;
							break;
						case BarcodeType.EAN128Barcode:
							types += (int)BarcodeType.EAN128Barcode;
							break;
						case BarcodeType.PatchCodeBarcode:
							types += (int)BarcodeType.PatchCodeBarcode;
							break;
						case BarcodeType.PostNetBarcode:
							types += (int)BarcodeType.PostNetBarcode;
							break;
						case BarcodeType.PDF417Barcode:
							types += (int)BarcodeType.PDF417Barcode;
							break;
						case BarcodeType.DataMatrixBarcode:
							types += (int)BarcodeType.DataMatrixBarcode;
							break;
						case BarcodeType.Code39ExtendedBarcode:
							types += (int)BarcodeType.Code39ExtendedBarcode;
							break;
						case BarcodeType.Code93ExtendedBarcode:
							types += (int)BarcodeType.Code93ExtendedBarcode;
							break;
						case BarcodeType.QRCodeBarcode:
							types += (int)BarcodeType.QRCodeBarcode;
							break;
						case BarcodeType.IntelligentMailBarcode:
							types += (int)BarcodeType.IntelligentMailBarcode;
							break;
						case BarcodeType.RoyalPost4StateBarcode:
							types += (int)BarcodeType.RoyalPost4StateBarcode;
							break;
						case BarcodeType.AustralianPost4StateBarcode:
							types += (int)BarcodeType.AustralianPost4StateBarcode;
							break;
						case BarcodeType.AztecBarcode:
							types += (int)BarcodeType.AztecBarcode;
							break;
						// UnknownBarcode and any value not listed add nothing, so an empty array
						// sends a mask of 0.
						default:
							break;
					}
				}
				
				retVal = WorkerImports.WorkerSetBarcodeTypes( BarcodeId, types ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return;
			}
		}

		/// <summary>
		/// CPUOptimizationEnabled property definition
		/// </summary>
		/// <value>
		/// Boolean, Get and Set methods.
		/// </value>
		/// <remarks>
		/// <para>
		/// Gets/Sets whether CPU instructions can be used to speed up barcode reading.
		/// </para>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool CPUOptimizationEnabled
		{
			// The attribute above only hides this property from the editor; it is still public and
			// callable.
			get
			{
				int retVal = 0;
				int val = 0;
				
				retVal = WorkerImports.WorkerGetCPUOptimizationEnabled( BarcodeId, out val ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return Convert.ToBoolean (val);			
			}


			set 
			{
				int retVal = 0;
				
				retVal = WorkerImports.WorkerSetCPUOptimizationEnabled( BarcodeId, Convert.ToInt32 (value) ); 
				
				if ( retVal !=  (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return;
			}
		}

		/// <summary>
		/// AustralianPostCustomDecodeMode property definition
		/// </summary>
		/// <value>
		/// See remarks for full list.
		/// </value>
		/// <remarks>
		/// :  See AustralianPostCustomDecodeType Enumerator
		/// <para>
		/// Gets/Sets the Australian Post custom decode mode
		/// </para>
		/// </remarks>
		public AustralianPostCustomDecodeType AustralianPostCustomDecodeMode
		{
			get
			{
				int retVal = 0;
				int val = 0;
				
				retVal = WorkerImports.WorkerGetAustralianPostCustomDecodeMode( BarcodeId, out val ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return (AustralianPostCustomDecodeType) val;			
			}


			set 
			{
				int retVal = 0;

				retVal = WorkerImports.WorkerSetAustralianPostCustomDecodeMode( BarcodeId, Convert.ToInt32 (value) ); 
				
				if ( retVal !=  (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return;
			}
		}

		/// <summary>
		/// ScanDistance property definition
		/// </summary>
		/// <value>
		/// int, Get and Set methods.
		/// </value>
		/// <remarks>
		/// <para>
		/// Gets/Sets the scan distance used for barcode detection.
		/// The scan distance option allows you to control the distance
		/// in whole pixels between trace lines used to find barcodes.
		/// </para>
		/// </remarks>
		public int ScanDistance
		{
			get
			{
				int retVal = 0;
				int val = 0;
				
				// Named ScanDistance here, but it maps to the worker's trace distance getter and
				// setter.
				retVal = WorkerImports.WorkerGetTraceDistance( BarcodeId, out val ); 
				
				if ( retVal != (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return val;			
			}


			set 
			{
				int retVal = 0;

				retVal = WorkerImports.WorkerSetTraceDistance( BarcodeId, value ); 
				
				if ( retVal !=  (int)BarcodeStatus.Status_OK )
				{
					ErrorHandler.HandleBarcodeError ( retVal ); 
				}
				
				return;
			}
		}
	}
}
