using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Resources;
using System.Drawing;

namespace DorreVik.WinForms.ImagXpress8
{
	/// <summary>
	/// internal rectangle (int's)
	/// </summary>
	internal struct ProcessorRect 
	{
        internal int x;
        internal int y;
        internal int width;
        internal int height;
	}

	/// <summary>
	/// internal ImagXpress.Net Resolution struct
	/// </summary>
	internal struct ResolutionData
	{
        /// <summary>
        /// These numbers have meaning only together with units, so change both at once. In a
        /// default instance the size is 0 by 0 and units is GraphicsUnit.World, the enum's zero
        /// value.
        /// </summary>
        internal SizeF dimensions;
        internal GraphicsUnit units;
	}

	/// <summary>
	/// Save options data
	/// </summary>
	internal struct SaveOptionsData
	{
		internal ImageXFormat format;
        internal bool saveToBuffer;
        /// <summary>
        /// Copying this struct copies only the pointer value, so every copy refers to the same
        /// native memory.
        /// </summary>
        internal IntPtr bufferHandle;
        internal bool useEmbeddedColorManagement;
        internal string icmTargetProfileName;
        internal RenderIntent icmIntent;
	}

	/// <summary>
	/// Save options DCX data
	/// </summary>
	internal struct SaveOptionsDcxData
	{
        internal bool multiPage;
	}

	/// <summary>
	/// Save options ICO data
	/// </summary>
	internal struct SaveOptionsIconData
	{
		internal bool multiPage;
	}

	/// <summary>
	/// Save options EXIF data
	/// </summary>
	internal struct SaveOptionsExifData
	{
		internal int thumbnailSize;
	}

	/// <summary>
	/// Save options GIF data
	/// </summary>
	internal struct SaveOptionsGifData
	{
		internal bool interlaced;
        internal GifType type;
		internal TransparencyMatch transparencyMatch;
		/// <summary>
		/// In a default-initialised struct this is Color.Empty, which does not compare equal to
		/// Color.Black.
		/// </summary>
		internal Color transparencyColor;
	}

	/// <summary>
	/// Save options PNG data
	/// </summary>
	internal struct SaveOptionsPngData
	{
		internal bool interlaced;
		internal TransparencyMatch transparencyMatch;
        /// <summary>
        /// Left as Color.Empty when the struct is default-initialised; that is not the same value
        /// as black.
        /// </summary>
        internal Color transparencyColor;
	}

	/// <summary>
	/// Save options JPEG data
	/// </summary>
	internal struct SaveOptionsJpegData
	{
        internal bool cosited;
		internal int chrominance;
		internal int luminance;
		internal SubSampling subSampling;
		internal bool progressive;
		internal bool grayscale;
        internal ColorSpace colorSpace;
	}

	/// <summary>
	/// Save options JP2 data
	/// </summary>
	internal struct SaveOptionsJp2Data
	{
        internal ProgressionOrder order;
		internal Jp2Type type;
		internal int compressSize;
		internal Size tileSize;
		internal bool grayscale;
	}

    /// <summary>
    /// Save options LJP data
    /// </summary>
    internal struct SaveOptionsLjpData
    {
        internal LjpType type;
    }

    /// <summary>
    /// Save options JLS data
    /// </summary>
    internal struct SaveOptionsJlsData
    {
        internal int near;
        internal int interleave;
        internal int maxValue;
        internal int point;
    }

	/// <summary>
	/// Save options Portable data
	/// </summary>
	internal struct SaveOptionsPortableData
	{
		internal PortableType type;
	}

	/// <summary>
	/// Save options TIFF data
	/// </summary>
	internal struct SaveOptionsTiffData
	{
		internal ByteOrder byteOrder;
		internal int rowsPerStrip;
		internal Compression compression;
        internal ColorSpace colorSpace;
        internal bool multiPage;
        internal bool bUseIFDOffset;
        /// <summary>
        /// Signed 32-bit, so the offset cannot exceed 2,147,483,647; a larger position cannot be
        /// stored here.
        /// </summary>
        internal Int32 dwIFDOffset;
	}

	/// <summary>
	/// Save options Waterless Scalar Quantization (WSQ) data
	/// </summary>
	internal struct SaveOptionsWsqData
	{
		internal double quantization;
		internal int black;
		internal int white;
	}

	/// <summary>
	/// Save options PIC data
	/// </summary>
	internal struct SaveOptionsPicData
	{
		/// <summary>
		/// Null in a default-initialised instance, not an empty string.
		/// </summary>
		internal string password;
	}

	/// <summary>
	/// Save options PDF data
	/// </summary>
	internal struct SaveOptionsPdfData
	{
        internal bool swapBlackAndWhite;
		internal Compression compression;
		internal ColorSpace colorSpace;
        internal bool multiPage;
	}

    /// <summary>
    /// Save options Jbig2 data
    /// </summary>
    internal struct SaveOptionsJbig2Data
    {
        internal Jbig2EncodeModeCompression compression;
        internal Jbig2FileOrganization fileOrganization;
        internal int loosenessCompression;
        internal bool invertedRegion;
    }

    /// <summary>
    /// Save options Annotations data.
    /// </summary>
    internal struct SaveOptionsAnnotationsData
    {
        internal bool save;
        /// <summary>
        /// IntPtr.Zero in a default instance; copies of the struct share whatever this points to.
        /// </summary>
        internal IntPtr viewPointer;
    }

    /// <summary>
    /// Scroll Event Info.
    /// </summary>
    internal struct ScrollEventInfo 
    {
        internal int nDeltaX;
        internal int nDeltaY;
    }

    /// <summary>
    /// Tool used Event Info.
    /// </summary>
    internal struct ToolUseEventInfo 
    {
        internal Tool tool;
        internal ToolAction action;
        internal int x;
        internal int y;
    }

    /// <summary>
    /// Toolbar Event Info.
    /// </summary>
    internal struct ToolbarEventInfo 
    {
        internal Tool tool;
        internal int user1;
        internal int user2;
    }

    /// <summary>
    /// Toolbar Close Event Info.
    /// </summary>
    internal struct ToolbarCloseEventInfo 
    {
        /// <summary>
        /// Only the handle value is held; copies of this struct name the same window.
        /// </summary>
        internal IntPtr windowHandle;
    }

    /// <summary>
    /// ViewStatus Event Info.
    /// </summary>
    internal struct ViewStatusEventInfo 
    {
        internal IxEventViewStatusType type;
        internal int data;
    }

    /// <summary>
    /// Toolbar Open Event Info.
    /// </summary>
    internal struct ToolbarOpenEventInfo 
    {
        internal IntPtr windowHandle;
    }

    /// <summary>
    /// Event ProgressEventInfo
    /// </summary>
    internal struct ProgressEventInfo
    {        
        internal Operation operation;
        internal int percent;
        /// <summary>
        /// Signed 32-bit, so counts above 2,147,483,647 bytes cannot be represented here or in
        /// totalBytes.
        /// </summary>
        internal int bytesProcessed;
        internal int totalBytes;
        internal int error;
        internal bool done;
        internal bool async;
    }
} // namespace DorreVik.WinForms.ImagXpress8;
