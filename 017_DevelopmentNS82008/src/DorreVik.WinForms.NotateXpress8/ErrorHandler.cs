/*
 * Turns numeric result codes into thrown .NET exceptions. The int overload casts its argument to
 * NotateXpressResult and forwards it to the enum overload, whose switch picks one exception type
 * per known code. Each known code gets a fixed number and message: 3000 to 3052 in sequence, then
 * 3100 and 3101 for the last two cases. Any code the switch does not list falls to a generic
 * NotateXpressException that carries the raw code. Every path through the switch throws, so a call
 * never returns normally, and callers should only make it once a result is known to be an error.
 */
using System;
using System.Runtime.InteropServices;

namespace DorreVik.WinForms.NotateXpress8
{
	//internal error handling class
	internal class ErrorHandler
	{
		/// <summary>
		/// Private so the class cannot be instantiated; its members are used only through the
		/// static methods.
		/// </summary>
		private ErrorHandler()
		{
		}

		/// <summary>
		/// Gives the control-level "not connected" error the same underlying integer as
		/// NotateXpressResult.Error_ObjectNotConnected, so a value of either enum converts to the
		/// other by a plain cast.
		/// </summary>
		internal enum NotateXpressControlError
		{
			NotateXpressNotConnected = (int)NotateXpressResult.Error_ObjectNotConnected
		}

		/// <summary>
		/// Entry point for raw integer results; throws in every case, like the enum overload.
		/// </summary>
		public static void HandleNotateError(int errorNumber)
		{
			// An int-to-enum cast does no range check, so an integer with no matching
			// NotateXpressResult member still arrives here and is handled by the default branch.
			HandleNotateError((NotateXpressResult)errorNumber);
		}

		public static void HandleNotateError(NotateXpressResult Result)
		{
			// Each case throws immediately, so no case needs a break; the number given to each
			// exception is fixed here and does not come from the enum value.
			switch(Result)
			{
				case NotateXpressResult.Error_UnableLoadAnnotationDll:
					throw new UnableLoadAnnotationDllException(3000, "Unable to load a required DLL");

				case NotateXpressResult.Error_UnableInitAnnotationDll:
					throw new UnableInitAnnotationDllException(3001, "Unable to initialize a required DLL");

				case NotateXpressResult.Error_InvalidHwnd:
					throw new InvalidWindowHandleException(3002, "Invalid client window handle");

				case NotateXpressResult.Error_AnnotationDllLoaded:
					throw new AnnotationDllLoadedException(3003, "Annotation DLL loaded");

				case NotateXpressResult.Error_NoCurrentLayer:
					throw new NoCurrentLayerException(3004, "No Current Layer");

				case NotateXpressResult.Error_InvalidToolException:
					throw new InvalidToolException(3005, "Invalid tool");

				case NotateXpressResult.Error_InvalidAnnotation:
					throw new InvalidAnnotationFileException(3006, "Invalid annotation file");

				case NotateXpressResult.Error_FileRead:
					throw new FileReadException(3007, "Error reading file");

				case NotateXpressResult.Error_FileWrite:
					throw new FileWriteException(3008, "Error writing file");

				case NotateXpressResult.Error_FileOpen:
					throw new FileOpenException(3009, "Error opening file");

				case NotateXpressResult.Error_UnableToCreateStorage:
					throw new UnableToCreateStorageException(3010, "Unable to create storage");

				case NotateXpressResult.Error_StorageStream:
					throw new StorageStreamException(3011, "Storage stream error");

				case NotateXpressResult.Error_InvalidColorType:
					throw new InvalidColorTypeException(3012, "Invalid color type");

				case NotateXpressResult.Error_InvalidLayer:
					throw new InvalidLayerException(3013, "Invalid layer");

				case NotateXpressResult.Error_InvalidFont:
					throw new InvalidFontException(3014, "Invalid font");

				case NotateXpressResult.Error_InvalidAttribute:
					throw new InvalidAttributeException(3015, "Invalid attribute");

				case NotateXpressResult.Error_NoSelection:
					throw new NoSelectionException(3016, "No selection");

				case NotateXpressResult.Error_Copy:
					throw new CopyException(3017, "Error during copy");

				case NotateXpressResult.Error_NotSupported:
					throw new NotSupportedException(3018, "Unsupported method");

				case NotateXpressResult.Error_Branding:
					throw new BrandingException(3019, "Error during Brand");

				case NotateXpressResult.Error_MaxLayers:
					throw new MaxLayersException(3020, "Maximum layers");

				case NotateXpressResult.Error_CreateLayer:
					throw new CreateLayerException(3021, "Error creating layer");

				case NotateXpressResult.Error_InvalidOrientation:
					throw new InvalidOrientationException(3022, "Invalid orientation");

				case NotateXpressResult.Error_InvalidVariant:
					throw new InvalidVariantException(3023, "Invalid variant");

				case NotateXpressResult.Error_InvalidPassword:
					throw new InvalidPasswordException(3024, "Invalid password");

				case NotateXpressResult.Error_InvalidPoint:
					throw new InvalidPointException(3025, "Invalid point");

				case NotateXpressResult.Error_ItemNotFound:
					throw new ItemNotFoundException(3026, "Item not found");

				case NotateXpressResult.Error_InvalidItemType:
					throw new InvalidItemTypeException(3027, "Invalid item type");

				case NotateXpressResult.Error_OutOfMemory:
					throw new OutOfMemoryException(3028, "Out of memory");

				case NotateXpressResult.Error_EntryNotFound:
					throw new EntryNotFoundException(3029, "Entry not found");

				case NotateXpressResult.Error_NoToolChange:
					throw new NoToolChangeException(3030, "Tool not changed");

				case NotateXpressResult.Error_NoText:
					throw new NoTextException(3031, "No text");

				case NotateXpressResult.Error_InsufficientPoints:
					throw new InsufficientPointsException(3032, "Insufficient points");

				case NotateXpressResult.Error_InvalidContext:
					throw new InvalidContextException(3033, "Invalid context");

				case NotateXpressResult.Error_InvalidMode:
					throw new InvalidModeException(3034, "Invalid mode");

				case NotateXpressResult.Error_Clipboard:
					throw new ClipboardException(3035, "Clipboard error");

				case NotateXpressResult.Error_InvalidContextId:
					throw new InvalidContextIdException(3036, "Invalid context ID");

				case NotateXpressResult.Error_InvalidWangType:
					throw new InvalidWangTypeException(3037, "Invalid wang type");

				case NotateXpressResult.Error_DuplicateMenuId:
					throw new DuplicateMenuIdException(3038, "Duplicate menu ID");

				case NotateXpressResult.Error_InvalidMenuId:
					throw new InvalidMenuIdException(3039, "Invalid Menu ID");

				case NotateXpressResult.Error_InvalidTextOrientation:
					throw new InvalidTextOrientationException(3040, "Invalid text orientation");

				case NotateXpressResult.Error_InvalidCursorType:
					throw new InvalidCursorTypeException(3041, "Invalid cursor type");

				case NotateXpressResult.Error_InvalidTiffAnnType:
					throw new InvalidTiffAnnTypeException(3042, "Invalid TIFF annotation type");
					
				case NotateXpressResult.Error_BrandingSourceDib:
					throw new BrandingSourceDibException(3043, "Invalid Source DIB");

				case NotateXpressResult.Error_InvalidHatchStyle:
					throw new InvalidHatchStyleException(3044, "Invalid hatch style");

				case NotateXpressResult.Error_GroupCreation:
					throw new GroupCreationException(3045, "Error creating group");

				case NotateXpressResult.Error_InvalidGroup:
					throw new InvalidGroupException(3046, "Invalid group");

				case NotateXpressResult.Error_DuplicateItem:
					throw new DuplicateItemException(3047, "Duplicate item");

				case NotateXpressResult.Error_InvalidItem:
					throw new InvalidItemException(3048, "Invalid item");

				case NotateXpressResult.Error_InvalidTextJustification:
					throw new InvalidTextJustificationException(3049, "Invalid text justification");

				case NotateXpressResult.Error_InvalidFontScaling:
					throw new InvalidFontScalingException(3050, "Invalid font scaling");

				case NotateXpressResult.Error_InvalidErrorLevel:
					throw new InvalidErrorLevelException(3051, "Invalid error level");

				case NotateXpressResult.Error_InvalidParameter:
					throw new InvalidParameterException(3052, "Invalid parameter");

				// The connection and single-layer errors take numbers 3100 and 3101, leaving a gap
				// after 3052 rather than continuing the sequence.
				case NotateXpressResult.Error_ObjectNotConnected:
					throw new ObjectNotConnectedException(3100,"Object not connected");
				
				case NotateXpressResult.Error_FileOneLayer:
					throw new SaveFileOneLayerException(3101,"Attempt to read/write a single layer in a file");

				// Reached for any code with no case above, including integers that match no named
				// enum member.
				default:
				
					String message, param;
					// An empty culture name yields the invariant culture, so the text does not
					// depend on the current thread's culture.
					System.Globalization.CultureInfo info = new System.Globalization.CultureInfo("");
					// Enum.ToString gives the member name, or the number as a string when the
					// value matches no member, so an undefined code such as 9999 becomes "9999".
					message = Result.ToString(info);
					// For a value named Error_Foo the message reads "General NotateXpress error
					// --> Error_Foo", with the double space kept as written.
					param = "General NotateXpress error  --> " + message;
					// Unlike the cases above, the exception number here is the original result
					// code itself, so callers can still recover the underlying value.
					throw new NotateXpressException((int)Result,param);
			}
		} // end HandleNotateError
		
	}
}
