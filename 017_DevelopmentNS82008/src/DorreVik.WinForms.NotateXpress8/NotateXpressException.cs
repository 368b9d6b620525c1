using System;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// The exception NotateXpress throws when the worker reports an error: Number is the worker's result code
	/// (NotateXpressResult), Message its description. ErrorHandler throws one of the classes below for each code.
	/// </summary>
	public class NotateXpressException : Exception
	{
		/// <summary>
		/// Set only by the two-argument constructor and never changed afterwards, so Number is
		/// fixed for the life of the exception.
		/// </summary>
		private int lclNumber;

		/// <summary>
		/// Leaves Number at 0. Use this overload for errors raised by the wrapper itself, so that
		/// callers testing Number != 0 can tell them apart from worker failures.
		/// </summary>
		public NotateXpressException(string message) : base(message)
		{
		}

		/// <summary>
		/// The number is stored exactly as given, with no check against the 3000–3101 codes below.
		/// Any int passed here is what Number will report.
		/// </summary>
		public NotateXpressException(int number, string message) : base(message)
		{
			lclNumber = number;
		}

		/// <summary>
		/// The worker's result code, 0 when the error did not come from the worker
		/// </summary>
		public int Number
		{
			// Read-only. There is no setter, so a caller that catches the exception cannot relabel
			// it before rethrowing.
			get { return lclNumber; }
		}
	}

	/// <summary>3000: Unable to load a required DLL</summary>
	public class UnableLoadAnnotationDllException : NotateXpressException
	{
		/// <summary>
		/// Each subclass takes the number as a parameter rather than fixing it. Number therefore
		/// reports whatever the thrower passed, which need not match the code in the summary above
		/// the class.
		/// </summary>
		public UnableLoadAnnotationDllException(int number, string message) : base(number, message) { }
	}

	/// <summary>3001: Unable to initialize a required DLL</summary>
	public class UnableInitAnnotationDllException : NotateXpressException
	{
		public UnableInitAnnotationDllException(int number, string message) : base(number, message) { }
	}

	/// <summary>3002: Invalid client window handle</summary>
	public class InvalidWindowHandleException : NotateXpressException
	{
		public InvalidWindowHandleException(int number, string message) : base(number, message) { }
	}

	/// <summary>3003: Annotation DLL loaded</summary>
	public class AnnotationDllLoadedException : NotateXpressException
	{
		/// <summary>
		/// This code is still thrown as an exception, so a caller that wants to treat it as
		/// non-fatal has to catch this type specifically.
		/// </summary>
		public AnnotationDllLoadedException(int number, string message) : base(number, message) { }
	}

	/// <summary>3004: No Current Layer</summary>
	public class NoCurrentLayerException : NotateXpressException
	{
		public NoCurrentLayerException(int number, string message) : base(number, message) { }
	}

	/// <summary>3005: Invalid tool</summary>
	public class InvalidToolException : NotateXpressException
	{
		public InvalidToolException(int number, string message) : base(number, message) { }
	}

	/// <summary>3006: Invalid annotation file</summary>
	public class InvalidAnnotationFileException : NotateXpressException
	{
		public InvalidAnnotationFileException(int number, string message) : base(number, message) { }
	}

	/// <summary>3007: Error reading file</summary>
	public class FileReadException : NotateXpressException
	{
		public FileReadException(int number, string message) : base(number, message) { }
	}

	/// <summary>3008: Error writing file</summary>
	public class FileWriteException : NotateXpressException
	{
		public FileWriteException(int number, string message) : base(number, message) { }
	}

	/// <summary>3009: Error opening file</summary>
	public class FileOpenException : NotateXpressException
	{
		public FileOpenException(int number, string message) : base(number, message) { }
	}

	/// <summary>3010: Unable to create storage</summary>
	public class UnableToCreateStorageException : NotateXpressException
	{
		public UnableToCreateStorageException(int number, string message) : base(number, message) { }
	}

	/// <summary>3011: Storage stream error</summary>
	public class StorageStreamException : NotateXpressException
	{
		public StorageStreamException(int number, string message) : base(number, message) { }
	}

	/// <summary>3012: Invalid color type</summary>
	public class InvalidColorTypeException : NotateXpressException
	{
		public InvalidColorTypeException(int number, string message) : base(number, message) { }
	}

	/// <summary>3013: Invalid layer</summary>
	public class InvalidLayerException : NotateXpressException
	{
		public InvalidLayerException(int number, string message) : base(number, message) { }
	}

	/// <summary>3014: Invalid font</summary>
	public class InvalidFontException : NotateXpressException
	{
		public InvalidFontException(int number, string message) : base(number, message) { }
	}

	/// <summary>3015: Invalid attribute</summary>
	public class InvalidAttributeException : NotateXpressException
	{
		public InvalidAttributeException(int number, string message) : base(number, message) { }
	}

	/// <summary>3016: No selection</summary>
	public class NoSelectionException : NotateXpressException
	{
		public NoSelectionException(int number, string message) : base(number, message) { }
	}

	/// <summary>3017: Error during copy</summary>
	public class CopyException : NotateXpressException
	{
		public CopyException(int number, string message) : base(number, message) { }
	}

	/// <summary>3018: Unsupported method</summary>
	public class NotSupportedException : NotateXpressException
	{
		/// <summary>
		/// Inside this namespace the simple name NotSupportedException binds to this class, not to
		/// System.NotSupportedException, even with "using System". Because it derives from
		/// NotateXpressException, a catch for System.NotSupportedException never catches it.
		/// </summary>
		public NotSupportedException(int number, string message) : base(number, message) { }
	}

	/// <summary>3019: Error during Brand</summary>
	public class BrandingException : NotateXpressException
	{
		public BrandingException(int number, string message) : base(number, message) { }
	}

	/// <summary>3020: Maximum layers</summary>
	public class MaxLayersException : NotateXpressException
	{
		public MaxLayersException(int number, string message) : base(number, message) { }
	}

	/// <summary>3021: Error creating layer</summary>
	public class CreateLayerException : NotateXpressException
	{
		public CreateLayerException(int number, string message) : base(number, message) { }
	}

	/// <summary>3022: Invalid orientation</summary>
	public class InvalidOrientationException : NotateXpressException
	{
		public InvalidOrientationException(int number, string message) : base(number, message) { }
	}

	/// <summary>3023: Invalid variant</summary>
	public class InvalidVariantException : NotateXpressException
	{
		public InvalidVariantException(int number, string message) : base(number, message) { }
	}

	/// <summary>3024: Invalid password</summary>
	public class InvalidPasswordException : NotateXpressException
	{
		public InvalidPasswordException(int number, string message) : base(number, message) { }
	}

	/// <summary>3025: Invalid point</summary>
	public class InvalidPointException : NotateXpressException
	{
		public InvalidPointException(int number, string message) : base(number, message) { }
	}

	/// <summary>3026: Item not found</summary>
	public class ItemNotFoundException : NotateXpressException
	{
		public ItemNotFoundException(int number, string message) : base(number, message) { }
	}

	/// <summary>3027: Invalid item type</summary>
	public class InvalidItemTypeException : NotateXpressException
	{
		public InvalidItemTypeException(int number, string message) : base(number, message) { }
	}

	/// <summary>3028: Out of memory</summary>
	public class OutOfMemoryException : NotateXpressException
	{
		/// <summary>
		/// As with NotSupportedException, this name hides System.OutOfMemoryException within the
		/// namespace. It is not a subclass of that type, so a catch for System.OutOfMemoryException
		/// lets this one pass.
		/// </summary>
		public OutOfMemoryException(int number, string message) : base(number, message) { }
	}

	/// <summary>3029: Entry not found</summary>
	public class EntryNotFoundException : NotateXpressException
	{
		public EntryNotFoundException(int number, string message) : base(number, message) { }
	}

	/// <summary>3030: Tool not changed</summary>
	public class NoToolChangeException : NotateXpressException
	{
		public NoToolChangeException(int number, string message) : base(number, message) { }
	}

	/// <summary>3031: No text</summary>
	public class NoTextException : NotateXpressException
	{
		public NoTextException(int number, string message) : base(number, message) { }
	}

	/// <summary>3032: Insufficient points</summary>
	public class InsufficientPointsException : NotateXpressException
	{
		public InsufficientPointsException(int number, string message) : base(number, message) { }
	}

	/// <summary>3033: Invalid context</summary>
	public class InvalidContextException : NotateXpressException
	{
		public InvalidContextException(int number, string message) : base(number, message) { }
	}

	/// <summary>3034: Invalid mode</summary>
	public class InvalidModeException : NotateXpressException
	{
		public InvalidModeException(int number, string message) : base(number, message) { }
	}

	/// <summary>3035: Clipboard error</summary>
	public class ClipboardException : NotateXpressException
	{
		public ClipboardException(int number, string message) : base(number, message) { }
	}

	/// <summary>3036: Invalid context ID</summary>
	public class InvalidContextIdException : NotateXpressException
	{
		public InvalidContextIdException(int number, string message) : base(number, message) { }
	}

	/// <summary>3037: Invalid wang type</summary>
	public class InvalidWangTypeException : NotateXpressException
	{
		public InvalidWangTypeException(int number, string message) : base(number, message) { }
	}

	/// <summary>3038: Duplicate menu ID</summary>
	public class DuplicateMenuIdException : NotateXpressException
	{
		public DuplicateMenuIdException(int number, string message) : base(number, message) { }
	}

	/// <summary>3039: Invalid Menu ID</summary>
	public class InvalidMenuIdException : NotateXpressException
	{
		public InvalidMenuIdException(int number, string message) : base(number, message) { }
	}

	/// <summary>3040: Invalid text orientation</summary>
	public class InvalidTextOrientationException : NotateXpressException
	{
		public InvalidTextOrientationException(int number, string message) : base(number, message) { }
	}

	/// <summary>3041: Invalid cursor type</summary>
	public class InvalidCursorTypeException : NotateXpressException
	{
		public InvalidCursorTypeException(int number, string message) : base(number, message) { }
	}

	/// <summary>3042: Invalid TIFF annotation type</summary>
	public class InvalidTiffAnnTypeException : NotateXpressException
	{
		public InvalidTiffAnnTypeException(int number, string message) : base(number, message) { }
	}

	/// <summary>3043: Invalid Source DIB</summary>
	public class BrandingSourceDibException : NotateXpressException
	{
		public BrandingSourceDibException(int number, string message) : base(number, message) { }
	}

	/// <summary>3044: Invalid hatch style</summary>
	public class InvalidHatchStyleException : NotateXpressException
	{
		public InvalidHatchStyleException(int number, string message) : base(number, message) { }
	}

	/// <summary>3045: Error creating group</summary>
	public class GroupCreationException : NotateXpressException
	{
		public GroupCreationException(int number, string message) : base(number, message) { }
	}

	/// <summary>3046: Invalid group</summary>
	public class InvalidGroupException : NotateXpressException
	{
		public InvalidGroupException(int number, string message) : base(number, message) { }
	}

	/// <summary>3047: Duplicate item</summary>
	public class DuplicateItemException : NotateXpressException
	{
		public DuplicateItemException(int number, string message) : base(number, message) { }
	}

	/// <summary>3048: Invalid item</summary>
	public class InvalidItemException : NotateXpressException
	{
		public InvalidItemException(int number, string message) : base(number, message) { }
	}

	/// <summary>3049: Invalid text justification</summary>
	public class InvalidTextJustificationException : NotateXpressException
	{
		public InvalidTextJustificationException(int number, string message) : base(number, message) { }
	}

	/// <summary>3050: Invalid font scaling</summary>
	public class InvalidFontScalingException : NotateXpressException
	{
		public InvalidFontScalingException(int number, string message) : base(number, message) { }
	}

	/// <summary>3051: Invalid error level</summary>
	public class InvalidErrorLevelException : NotateXpressException
	{
		public InvalidErrorLevelException(int number, string message) : base(number, message) { }
	}

	/// <summary>3052: Invalid parameter</summary>
	public class InvalidParameterException : NotateXpressException
	{
		/// <summary>
		/// The codes stop at 3052 and resume at 3100. Codes in between have no dedicated class
		/// here.
		/// </summary>
		public InvalidParameterException(int number, string message) : base(number, message) { }
	}

	/// <summary>3100: Object not connected</summary>
	public class ObjectNotConnectedException : NotateXpressException
	{
		/// <summary>
		/// The Toolbar methods and the TextToolbarDefaults accessors pass 3100 when they are called
		/// before a NotateId is set or while not Connected. Getters then fall back to a default
		/// value, such as 0, false, Black, Degree0 or a 12-point Courier New font, if no exception
		/// stops them.
		/// </summary>
		public ObjectNotConnectedException(int number, string message) : base(number, message) { }
	}

	/// <summary>3101: Attempt to read/write a single layer in a file</summary>
	public class SaveFileOneLayerException : NotateXpressException
	{
		/// <summary>
		/// The name says SaveFile, but the summary covers reading as well as writing a single
		/// layer.
		/// </summary>
		public SaveFileOneLayerException(int number, string message) : base(number, message) { }
	}
}
