/*
 * Turns a native result code into a typed .NET exception and throws it, returning silently only
 * when the code is Ok. The shorter public overloads fill in defaults: an empty message, a null
 * inner exception and append set to true. The object-based overload turns the instance into a Type
 * and falls back to ImagXpress when it is null. It then hands off to the five-argument Type
 * overload, which does the work. That overload flips negative codes to positive and picks a
 * built-in message and, for some codes, a standard inner exception. It adds the caller's message
 * and lets CreateATypedException pick the exception class from the Type. Callers should treat any
 * call with a non-Ok result as one that never returns.
 */
namespace DorreVik.WinForms.ImagXpress8
{
	using System;
	using System.Globalization;
	using System.Resources;
	using System.Reflection;
	
	// ErrorHandler class
	//
	// The single HandleError static method wraps the MFC ImagXpress error code in a
	// .NET exception. The result code is converted into a .NET exception and thrown.
	
	// ErrorHandler ctor
	//
	// The default (private) constructor prevents this class from being constructed.
	
	// Also note that the native error codes (in ImagXpressQ.h) are negated, and so must be
	// negated again to check against the new result codes(in NativeMethods.cs)
	
	internal class ErrorHandler
	{
		// ErrorHandler ctor, cannot be constructed, only used as static class
		private ErrorHandler () { }

		// No inner exception overloads
		public static void HandleError (object obj, Result result)
        {
            // Passes an empty message, so with append defaulted to true the thrown text is only
            // the built-in sentence for the code, such as "Error opening the file.\n".
            HandleError(obj, result, string.Empty);
        }

        /// <summary>
        /// Same defaults as the object overload, but the caller names the Type directly, which
        /// skips the null check on the instance.
        /// </summary>
        public static void HandleError(System.Type type, Result result)
        {
            HandleError(type, result, string.Empty);
        }

		// No append overloads
        public static void HandleError(object obj, Result result, string message)
        {
            // Passing null as the inner exception lets the switch below build its code-specific
            // inner exception, such as an IOException for file errors.
            HandleError(obj, result, message, null, true);
		}

        public static void HandleError(System.Type type, Result result, string message)
        {
            HandleError(type, result, message, null, true);
        }

		/// <summary>
		/// A non-null innerException passed here takes priority: each case below builds its own
		/// inner exception only when this one is null.
		/// </summary>
		public static void HandleError(object obj, Result result, 
			string message, Exception innerException)
        {
            HandleError(obj, result, message, innerException, true);
        }

        public static void HandleError(System.Type type, Result result,
            string message, Exception innerException)
        {
            HandleError(type, result, message, innerException, true);
        }

		// Below here is where the work is done

		public static void HandleError(object obj, Result result, 
			string message, Exception innerException, bool append) 
		{
			// The Type chosen here is only used to select the exception class in
			// CreateATypedException.
			System.Type type = null;

            if(obj != null)
            {
                // GetType returns the runtime type, and CreateATypedException compares types with
                // ==. So an instance of a class derived from ImageX, Processor or ImageXView does
                // not match and gets the generic ImagXpressException.
                type = obj.GetType();
            }
            else
            {
                // A null sender falls back to ImagXpress, which matches none of the three specific
                // branches and so yields an ImagXpressException.
                type = typeof(ImagXpress);
            }
	
            HandleError(type, result, message, innerException, append);
		}

        public static void HandleError(System.Type type, Result result,
            string message, Exception innerException, bool append)
        {
            // tempmessage stays empty when append is false, so the final text is then only the
            // caller's message, and any inner exception built below gets an empty message.
            string tempmessage = string.Empty;
			Exception exception = null;

            // This is the only path that returns normally; every other result ends in the throw at
            // the bottom.
            if(result == Result.Ok)
			{
				return;
			}

            // Native codes arrive negated, so a value such as (Result)(-5) becomes (Result)5 here
            // before the switch compares it with the positive Result members. Codes that are
            // already positive pass through unchanged.
            if(result < Result.Ok)
            {
                result = (Result)(-(int)result);
            }

			// Test for ResultCode and generate appropriate exception

			switch (result)
			{
				// Every case follows the same pattern: it sets the built-in text only when append
				// is true, then builds a standard inner exception only if the caller gave none.
				// Cases without the second step leave innerException as passed.
				case Result.ErrorFileOpen:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Error opening the file.\n");
					}
					if (innerException == null) 
					{
						// The IOException(string, int) constructor stores the integer as the
						// HResult. The file-related cases use different integers (1000, 1005,
						// 1006, 1011, 1020), so the inner exception tells them apart even when the
						// text is empty.
						innerException = new System.IO.IOException(tempmessage, 1000);
					}
					break;

				// This case and ErrorInvalidFormat produce the same text. Only the result code
				// passed to the exception constructor separates them.
				case Result.ErrorFormatUnknown:
					if (append)
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"File format unsupported.\n");
					}
					break;

				// The memory-lock and memory-allocation cases both produce an OutOfMemoryException
				// inner exception; only their text differs.
				case Result.ErrorMemoryLock:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Failed to lock memory.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.OutOfMemoryException(tempmessage);
					}
					break;

				case Result.ErrorFileRead:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Error reading the file.\n");
					}
					if (innerException == null) 
					{
						// A read failure gets a FileLoadException rather than the IOException used
						// for open, create and write failures.
						innerException = new System.IO.FileLoadException(tempmessage);
					}
					break;

				case Result.ErrorMemoryAlloc:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Out of memory.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.OutOfMemoryException(tempmessage);
					}
					break;

				case Result.ErrorCreateFile:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Error creating the file.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.IO.IOException(tempmessage, 1005);
					}
					break;

				case Result.ErrorFileWrite:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Error writing to file.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.IO.IOException(tempmessage, 1006);
					}
					break;

				// No inner exception is built here, so innerException stays null unless the caller
				// supplied one.
				case Result.ErrorNoImage:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"No image available to perform operation on.\n");
					}
					break;

				case Result.ErrorInvalidFormat:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"File format unsupported.\n");
					}
					break;

				case Result.ErrorInvalidOption:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid option specified.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.ArgumentException(tempmessage);
					}
					break;

				case Result.ErrorCanceled:
					if (append)
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Operation on image canceled.\n");
					}
					break;

				case Result.ErrorInvalidPaletteFile:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid Palette File.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.IO.IOException(tempmessage, 1011);
					}
					break;

				case Result.ErrorPaletteIndexOutOfRange:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Palette Index Out of Range.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.IndexOutOfRangeException(tempmessage);
					}
					break;

				case Result.ErrorClipboardPaste:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Clipboard Paste failed.\n");
					}
					break;

				case Result.ErrorClipboardCopy:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Clipboard Copy failed.\n");
					}
					break;

				// A wrong PIC password is reported with a CryptographicException inner exception.
				case Result.ErrorInvalidPicPassword:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid PIC Password.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.Security.Cryptography.CryptographicException(tempmessage);
					}
					break;

				// The angle, radius, crop and property-value cases, and the invalid-option case
				// above, all map to an ArgumentException inner exception carrying the same text.
				case Result.ErrorBadAngle:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Bad Angle Value.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.ArgumentException(tempmessage);
					}
					break;

				case Result.ErrorBadRadius:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Bad Radius Value.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.ArgumentException(tempmessage);
					}
					break;

				case Result.ErrorInvalidCrop:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid Cropping Values.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.ArgumentException(tempmessage);
					}
					break;

				case Result.ErrorInvalidPropertyValue:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid Property Value.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.ArgumentException(tempmessage);
					}
					break;

				case Result.ErrorInvalidFileName:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid file name.\n");
					}
					if (innerException == null) 
					{
						innerException = new System.IO.IOException(tempmessage, 1020);
					}
					break;

				case Result.ErrorCaptureFailed:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Capture failed.\n");
					}
					break;

				case Result.ErrorInvalidLicense:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid License.\n");
					}
					break;

				case Result.ErrorNoLicense:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"No License.\n");
					}
					break;
				case Result.ErrorInvalidWebIntegratorLicense:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid Web Integrator License.\n");
					}
					break;
				case Result.ErrorInvalidAddOnLicense:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid Add-on License.\n");
					}
					break;
				case Result.ErrorLoadWatermarkImage:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Unable to load watermark image.\n");
					}
					break;

				case Result.ErrorUnableToCrop:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Unable to crop.\n");
					}
					break;

				case Result.ErrorNoWindow:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"No window.\n");
					}
					break;

				case Result.ErrorJpegCommentNotFound:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Jpeg comment not found.\n");
					}
					break;

				case Result.ErrorJpegCommentAddFailure:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Jpeg comment failed to add.\n");
					}
					break;

				case Result.ErrorTagNotFound:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Tag not found.\n");
					}
					break;

				case Result.ErrorTagItemNotFound:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Tag item not found.\n");
					}
					break;

				case Result.ErrorInvalidHandle:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid handle.\n");
					}
					break;

				case Result.ErrorInvalidPointer:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid pointer.\n");
					}
					break;

				case Result.ErrorInvalidAreaOrRegion:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid area or region.\n");
					}
					break;

				case Result.ErrorInvalidImageId:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid image Id.\n");
					}
					break;

				case Result.ErrorNoCurrentBuffer:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"No current image.\n");
					}
					break;

				// ErrorBufferAccessTimeout further down uses this same text, so the message alone
				// does not say which timeout occurred.
				case Result.ErrorImageAccessTimeout:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Image Access Timeout.\n");
					}
					break;

				case Result.ErrorResumeThreadFailure:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Processor thread failed to resume.\n");
					}
					break;

				case Result.ErrorShutdown:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Error shutting down.\n");
					}
					break;

				case Result.ErrorOperationNotApplicableForRawImages:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Operation not applicable for raw images.\n");
					}
					break;

				case Result.ErrorInternalFailure:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Internal failure.\n");
					}
					break;

				case Result.ErrorBufferAccessTimeout:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Image Access Timeout.\n");
					}
					break;

				case Result.ErrorEventResponse:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Event response erro.\n");
					}
					break;

				case Result.ErrorThreadCreation:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Processor thread failed to create.\n");
					}
					break;

				case Result.ErrorImageHasTasksPending:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Image has tasks pending.\n");
					}
					break;

				// Internet-related codes from here through InternetHTTPNoConnection wrap an
				// InternetException that carries its own result code alongside the text.
				case Result.ErrorLoadLibraryFailForWinInet:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Failed to load WinInet library.\n");
					}
					if (innerException == null) 
					{
						innerException = new InternetException(Result.ErrorLoadLibraryFailForWinInet, tempmessage);
					}
					break;

				case Result.ErrorFtp:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Ftp error.\n");
					}
					if (innerException == null) 
					{
						innerException = new InternetException(Result.ErrorFtp, tempmessage);
					}
					break;

				case Result.ErrorInternetInValidCA:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Internet Invalid CA.\n");
					}
					if (innerException == null) 
					{
						innerException = new InternetException(Result.ErrorInternetInValidCA, tempmessage);
					}
					break;

				case Result.ErrorInternetPostIsNonSecure:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Internet post is non-secure.\n");
					}
					if (innerException == null) 
					{
						innerException = new InternetException(Result.ErrorInternetPostIsNonSecure, tempmessage);
					}
					break;

				case Result.ErrorInternetSecurityCertificateCNInvalid:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Internet security certificate CN is invalid.\n");
					}
					if (innerException == null) 
					{
						innerException = new InternetException(Result.ErrorInternetSecurityCertificateCNInvalid, tempmessage);
					}
					break;

				case Result.ErrorInternetSecurityCertificateDateInvalid:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Internet security certificate date is invalid.\n");
					}
					if (innerException == null) 
					{
						innerException = new InternetException(Result.ErrorInternetSecurityCertificateDateInvalid, tempmessage);
					}
					break;

				case Result.ErrorInternetHttpToHttpsOnRedirect:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Internet HTTP to HTTPS On redirect.\n");
					}
					if (innerException == null) 
					{
						innerException = new InternetException(Result.ErrorInternetHttpToHttpsOnRedirect, tempmessage);
					}
					break;

				case Result.InternetHTTPNoConnection:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"No Internet HTTP Connection.\n");
					}
					if (innerException == null) 
					{
						innerException = new InternetException(Result.InternetHTTPNoConnection, tempmessage);
					}
					break;

				// ICM-related codes wrap an IcmException that carries the result code, in the same
				// pattern as the internet cases.
				case Result.ErrorInvalidIcmProfile:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid ICM Profile.\n");
					}
					if (innerException == null) 
					{
						innerException = new IcmException(Result.ErrorInvalidIcmProfile, tempmessage);
					}
					break;

				case Result.ErrorMissingOrBadCmykProfile:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Missing or Bad CMYK Profile.\n");
					}
					if (innerException == null) 
					{
						innerException = new IcmException(Result.ErrorMissingOrBadCmykProfile, tempmessage);
					}
					break;

				case Result.ErrorIcmNotEnabled:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"ICM not enabled.\n");
					}
					if (innerException == null) 
					{
						innerException = new IcmException(Result.ErrorIcmNotEnabled, tempmessage);
					}
					break;

				case Result.ErrorNoResources:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"No resources.\n");
					}
					break;

				case Result.ErrorPrintNotSupported:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Print not supported.\n");
					}
					break;

				case Result.ErrorPrintOutOfRange:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Print out of range.\n");
					}
					break;

				// The last few cases (Tiff tag, PDF, bit depth) only set text and never build an
				// inner exception.
				case Result.TiffTagAddError:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Adding Tiff Tag Failed.\n");
					}
					break;

				case Result.UnsupportedPDF:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"PDF Format Unsupported.\n");
					}
					break;

				case Result.InvalidBitDepth:
					if (append) 
					{
						tempmessage = string.Format(CultureInfo.CurrentUICulture,"Invalid Bit Depth.\n");
					}
					break;

				// Any code not listed above ends up here, including values that match no Result
				// member. In that case the enum's ToString produces the number itself rather than
				// a name, so the text reads "General ImagXpress error: " followed by the digits.
				default:
                    // CultureInfo("") is the invariant culture, passed so the name is formatted
                    // without depending on the user's locale.
                    CultureInfo BaseCulture = new CultureInfo("");
					string errorCodeName = result.ToString(BaseCulture);
					if (append) 
					{
                        tempmessage = string.Format(CultureInfo.CurrentUICulture, "General ImagXpress error: {0}\n",
                            errorCodeName);
					}
					break;
			}

			// append the users message to the 'error code'message
			tempmessage += message;

			// create the Exception
			exception = CreateATypedException(type, innerException, result, tempmessage);

			// throw it!
			throw(exception);
		}
		
        /// <summary>
        /// Picks the exception class by exact Type match: ImageX, Processor and ImageXView each get
        /// their own exception class, and every other Type gets ImagXpressException. Each branch
        /// receives the same result, message and inner exception. The result is the normalized,
        /// positive code, not the raw negated native value.
        /// </summary>
        private static Exception CreateATypedException(System.Type type, Exception innerException, 
			Result result, string message) 
		{
			Exception exception = null;
            if (type == typeof(ImageX))
            {
                exception = new ImageXException(result, message, innerException);
            }
            else if (type == typeof(Processor))
            {
                exception = new ProcessorException(result, message, innerException);
            }
            else if (type == typeof(ImageXView))
            {
                exception = new ImageXViewException(result, message, innerException);
            }
            else
            {
                exception = new ImagXpressException(result, message, innerException);
            }
			// Every branch above assigns exception, so the value returned here is never null and
			// the caller's throw always has an object to throw.
			return exception;
		}
	}
	// class ErrorHandler
}
