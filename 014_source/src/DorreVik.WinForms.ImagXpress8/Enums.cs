using System;
using System.Drawing;

namespace DorreVik.WinForms.ImagXpress8
{
    /// <summary>
    /// Operation of an image.
    /// </summary>
    public enum Operation
    {
        /// <summary>
        /// Values are implicit and follow declaration order, so None is 0 and the default.
        /// Inserting or reordering a member renumbers every later one, which changes any value
        /// already stored or compared as an int.
        /// </summary>
        None,
        Flip,
        Mirror,
        /// <summary>
        /// Rotate90 here is 3, which matches neither RotateAngle.Rotate90 (1) nor
        /// TwistRotation.Rotate90 (0). Convert between these enums by name, never by casting.
        /// </summary>
        Rotate90,
        Rotate180,
        Rotate270,
        Negative,
        ColorDepth24,
        ColorDepth8,
        /// <summary>
        /// Reduce the colors to 16 (4-bits per pixel).
        /// </summary>
        ColorDepth4,
        ColorDepth1,
        Sharpen,
        /// <summary>
        /// Reduce the sharpness of an image.
        /// </summary>
        Soften,
        Tile,
        RotateAngle,
        LoadImage,
        SaveImage,
        Outline,
        Mosaic,
        Equalize,
        Median,
        Brightness,
        Contrast,
        Resize,
        Crop,
        Emboss,
        Ripple,
        Noise,
        Twist,
        MotionBlur,
        ReplColors,
        Matrix,
        Zoom,
        Perspective,
        AdjustRgb,
        Merge,
        Copy,
        AdjustHsl,
        Gamma,
        Resample,
        AutoContrast,
        Solarize,
        Posterize,
        Parabolic,
        Blend,
        Blur,
        Diffuse,
        PolynomialWarp,
        Swirl,
        Buttonize,
        Pinch,
        Dilate,
        Erode,
        Separate,
        PicResize,
        Despeckle,
        Deskew,
        AutoCrop,
        CropBorder,
        ColorCount,
        Binarize,
        ColorJoin,
        RgbColorCount,
        CreateColorImage,
        CountUniqueColors,
        ApplyGrayscaleTransform,
        RemoveRedeye,
        AutoLevel,
        Unsharpen,
        RemoveNoise,
        RemoveDust,
        RemoveScratches,
        SharpenEx,
        UnsharpenEx,
        SoftenEx,
        DocumentDeskew,
        DocumentDespeckle,
        DocumentLineRemoval,
        DocumentDilate,
        DocumentErode,
        DocumentZoomSmooth,
        DocumentShear,
        DocumentBlobRemoval,
        DocumentBlankPageDetect,
        DocumentBorderCrop,
        AdjustColorBalance,
        AdjustLightness,
        AutoColorBalance,
        AutoLightness,
        AutoRemoveRedeye
    };

    /// <summary>
    /// The precision levels used when eliminating redeye from your image.
    /// </summary>
    public enum RedeyePrecision
    {
        /// <summary>
        /// Use this setting to achieve a precise and selective level of redeye removal.  
        /// </summary>
        Precise,
        /// <summary>
        /// Use this setting to improve your threshold to remove more redeye surface area.
        /// </summary>
        Imprecise,
        /// <summary>
        /// May provide a better threshold on images containing a moderate amount of redeye.
        /// </summary>
        ImpreciseRuddy
    };

    /// <summary>
    /// The amount of glare associated with the redeye in your image).
    /// </summary>
    public enum RedeyeGlare
    {
        /// <summary>
        /// No glare in your image.
        /// </summary>
        None,
        /// <summary>
        /// Little glare in your image.
        /// </summary>
        Slight,
        /// <summary>
        /// Excessive glare in your image.
        /// </summary>
        Full
    };

    /// <summary>
    /// The color sensitivity used when eliminating redeye from your image.  Depending
    /// on the darkness of the redeye in your image, you can manipulate this value to 
    /// remove redeye in your image.
    /// </summary>
    public enum RedeyeShade
    {
        /// <summary>
        /// This setting provides the normal tolerance for redeye and is used for 
        /// standard redeye in your image.
        /// </summary>
        Normal,
        /// <summary>
        /// This setting provides a light tolerance and is used in small dark images where
        /// Normal settings tend to be a little too dark for the detected red eye threshold.
        /// </summary>
        Light,
        /// <summary>
        /// This setting provides a darker tolerance and is used in small dark images where
        /// Normal settings may not accurately identify the redeye threshold.
        /// </summary>
        Dark
    };

    /// <summary>
    /// Type of Paletting
    /// </summary>
    public enum PaletteType
    {
        /// <summary>
        /// This value tells Imagxpress that you want to reduce the number of colors in the form.
        /// </summary>
        Optimized,

        /// <summary>
        /// This value tells Imagxpress that you want to reduce the number of colors in the form using fixed palette.
        /// </summary>
        Fixed,

        /// <summary>
        /// This value tells Imagxpress that you want to reduce the number of colors to just gray tones.
        /// </summary>
        Gray,

        /// <summary>
        /// This value tells Imagxpress that you want to reduce the number of colors from a loaded palette file(*.pal).
        /// </summary>
        PalFile,

        /// <summary>
        /// This value tells Imagxpress that you want to reduce the number of colors to a user defined palette.
        /// </summary>
        UserDefined
    };

    /// <summary>
    /// Rendering intents for color managed image operations
    /// </summary>
    public enum RenderIntent
    {
        /// <summary>
        /// Specifies that the RenderIntent should be Images.
        /// </summary>
        Images, 

        /// <summary>
        /// Specifies that the RenderIntent should be Business.
        /// </summary>
        Business,

        /// <summary>
        /// Specifies that the RenderIntent should be Graphics.
        /// </summary>
        Graphics,

        /// <summary>
        /// Specifies that the RenderIntent should be Absolute Colormetric.
        /// </summary>
        AbsoluteColormetric
    };

    /// <summary>
    /// Define separation types.
    /// </summary>
    public enum SeparationType 
    { 
        /// <summary>
        /// Specifies that the image should be separated using RGB color model.
        /// </summary>
        Rgb,

        /// <summary>
        /// Specifies that the image should be separated using the HSL color model.
        /// </summary>
        Hsl,

        /// <summary>
        /// Specifies that the image should be separated using the CMY color model.
        /// </summary>
        Cmy,

        /// <summary>
        /// Specifies that the image should be separated using the CMYK color model.
        /// </summary>
        Cmyk,

        /// <summary>
        /// Specifies that the image should be separated using the RGBA color model.
        /// </summary>
        Rgba
    };

    /// <summary>
    /// The ResizeType specifies what type of resizing shall be performed for given values.
    /// </summary>
    public enum ResizeType 
    { 
        /// <summary>
        /// Specifies that the image should be resized using a high quality method.
        /// </summary>
        Quality, 
    
        /// <summary>
        /// Specifies that the image should be resized using a fast method.
        /// </summary> 
        Fast 
    };

    /// <summary>
    /// The SharpenFilter specifies what type of sharpening shall be performed.
    /// </summary>
    public enum SharpenFilter 
    { 	
        /// <summary>
        /// The digit in a name is not its value: SharpenFilter1 is 0 and SharpenFilter3 is 2.
        /// </summary>
        SharpenFilter1,
        SharpenFilter2,
        SharpenFilter3 
    };

    /// <summary>
    /// The Soften specifies what type of soften shall be performed.
    /// </summary>
    public enum SoftenFilter 
    { 
        /// <summary>
        /// Numbering here starts at SoftenFilter0, so the digit and the value agree: SoftenFilter2
        /// is 2.
        /// </summary>
        SoftenFilter0,
        SoftenFilter1,
        SoftenFilter2,
        SoftenFilter3
    };

    /// <summary>
    /// The Sharpen specifies what type of unsharpen shall be performed.
    /// </summary>
    public enum UnsharpenFilter 
    { 
        /// <summary>
        /// As with SharpenFilter, UnsharpenFilter1 is 0 and UnsharpenFilter3 is 2.
        /// </summary>
        UnsharpenFilter1,
        UnsharpenFilter2,
        UnsharpenFilter3
    };

	/// <summary>
	/// The RippleDirection specifies the ripple effect.
	/// </summary>
	public enum RippleDirection 
	{
		Horizontal,
		Vertical,
		Both
	};

	/// <summary>
	/// The RotateAngle specifies a rotation, flip or mirror of the image.
	/// </summary>
	public enum RotateAngle
	{
		/// <summary>
		/// Rotate0 is 0, and RotateFlip and RotateMirror follow the three rotations as 4 and 5.
		/// </summary>
		Rotate0,
		Rotate90,
		Rotate180,
		Rotate270,
		RotateFlip,
		RotateMirror,
		/// <summary>
		/// RA000 aliases Rotate0, so ToString on the value 0 may return either name.
		/// </summary>
		RA000 = Rotate0
	};

	/// <summary>
	/// The TwistRotation specifies the Twist effect.
	/// </summary>
	public enum TwistRotation
	{
		/// <summary>
		/// There is no zero rotation here, so the default value 0 is Rotate90.
		/// </summary>
		Rotate90,
		Rotate180,
		Rotate270,
		RotateRandom
	};

    /// <summary>
    /// The RegionType specifies what type of Region to use for cropping etc.
    /// </summary>
    public enum RegionType
    { 
        /// <summary>
        /// Specifies that the Region should use a rectangle.
        /// </summary> 
        Rectangle,

        /// <summary>
        /// Specifies that the Region should use an elliptical shape.
        /// </summary>
        Elliptical,
    
        /// <summary>
        /// Specifies that the Region should use a polygon.
        /// </summary> 
        Polygon
    };

	/// <summary>
	/// The ZoomToFitType specifies how the image is fitted to the view.
	/// </summary>
	public enum ZoomToFitType
	{
		/// <summary>
		/// Specifiies to fit the width.
		/// </summary>
		FitWidth,

		/// <summary>
		/// Specifiies to fit the height.
		/// </summary>
		FitHeight,

		/// <summary>
		/// Specifiies to fit the best.
		/// </summary>
		FitBest
	};

    /// <summary>
    /// The PerspectiveType specifies the direction of the Perspective effect.
    /// </summary>
    public enum PerspectiveType 
    { 
        /// <summary>
        /// Specifies to use a top-left to bottom-right effect.
        /// </summary>
        TopToBottom,

        /// <summary>
        /// Specifies to use a bottom-left to top-right effect.
        /// </summary>
        BottomToTop,

        /// <summary>
        /// Specifies to use a left-right effect.
        /// </summary>
        LeftToRight,

        /// <summary>
        /// Specifies to use a right-left effect.
        /// </summary>
        RightToLeft
    };

	/// <summary>
	/// The 'ScrollBars' specifies what scroll bar settings to use.
	/// </summary>
	public enum ScrollBars
	{
		/// <summary>
		/// This type shares its name with System.Windows.Forms.ScrollBars. Inside this namespace an
		/// unqualified ScrollBars resolves to this enum; code that imports both namespaces must
		/// qualify it.
		/// </summary>
		None,
		Horizontal,
		Vertical,
		Both
	};

	/// <summary>
	/// A 'Tool' specifies what portion of the control shall be considered 'active'.
	/// </summary>
	public enum Tool
	{
		/// <summary>
		/// Specifies that none of the region shall be considered 'active'.
		/// </summary>
		None,

		/// <summary>
        /// Specifies that a portion of the region about a user-defined point shall be zoomed in about.
		/// </summary>
		ZoomIn,

		/// <summary>
		/// Specifies that a portion of the region about a user-defined point shall be zoomed out.
		/// </summary>
		ZoomOut,
        
		/// <summary>
		/// Specifies that the window shall be zoomed to show a (tool-configurable) user-defined rectangle as the 'active region'..
		/// </summary>
		ZoomRect,
        
		/// <summary>
		/// Specifies that the image may be dragged around.
		/// </summary>
		Hand,
        
		/// <summary>
		/// Specifies that an enlarged version of the (tool-configurable) region about a user-defined point shall be viewable.
		/// </summary>
		Magnify,
        
		/// <summary>
		/// Specifies that a (tool-configurable) user-selected area of the currently active image shall be displayed with a border. The events associated with the selection shall be fired.
		/// </summary>
		Select
	};

	/// <summary>
	/// A 'ToolAction' specifies what action the user-defined tool has used.
	/// </summary>
	public enum ToolAction
	{
		/// <summary>
		/// Clicked is 0 and so the default.
		/// </summary>
		Clicked,
		Begin,
		End
	};

	/// <summary>
	/// The 'ToolAttribute' specifies which attribute shall be configured.
	/// </summary>
	public enum ToolAttribute
	{
		ZoomInFactor,
		ZoomOutFactor,
		MagFactor,
		MagWidth,
		MagHeight,
		MagShape,
		MagBitmask,
		SelectShape
	};

	/// <summary>
	/// Translate type from pixel to view coordinate or from view to pixel coordinate.
	/// </summary>
	public enum TranslateType
	{
		/// <summary>
		/// Translate from view to pixel coordinate.
		/// </summary>
		ViewToPixel,
		
		/// <summary>
		/// Translate from pixel to view coordinate.
		/// </summary>
		PixelToView
	};

    /// <summary>
    /// The result of an ImagXpress operation.
    /// </summary>
    public enum Result
    {		
        /// <summary>
        /// Ok is 0, so default(Result) reads as success. ErrorNone is the same value under a second
        /// name.
        /// </summary>
        Ok,
        ErrorNone = Ok,
        /// <summary>
        /// Error codes run without gaps from 1000 to 1063. A new code goes after the last one so
        /// that no existing number moves.
        /// </summary>
        ErrorFileOpen = 1000,         
        ErrorFormatUnknown = 1001,    
        ErrorMemoryLock = 1002,       
        ErrorFileRead = 1003,         
        ErrorMemoryAlloc = 1004,      
        ErrorCreateFile = 1005,       
        ErrorFileWrite = 1006,        
        ErrorNoImage = 1007,          
        ErrorInvalidFormat = 1008,    
        ErrorInvalidOption = 1009,
        ErrorCanceled = 1010,         
        ErrorInvalidPaletteFile = 1011,
        ErrorPaletteIndexOutOfRange = 1012,
        ErrorClipboardPaste = 1013,   
        ErrorClipboardCopy = 1014,
        ErrorInvalidPicPassword = 1015,
        ErrorBadAngle = 1016,
        ErrorBadRadius = 1017,
        ErrorInvalidCrop = 1018,
        ErrorInvalidPropertyValue = 1019,
        ErrorInvalidFileName = 1020, 
        ErrorCaptureFailed = 1021,
        ErrorInvalidLicense = 1022,
        ErrorNoLicense = 1023,
        ErrorInvalidWebIntegratorLicense = 1024,
        ErrorInvalidAddOnLicense = 1025,
        ErrorLoadWatermarkImage = 1026,
        ErrorUnableToCrop = 1027,
        ErrorNoWindow = 1028,
        ErrorJpegCommentNotFound  = 1029,
        ErrorJpegCommentAddFailure = 1030, 
        ErrorTagNotFound = 1031,
        ErrorTagItemNotFound = 1032,
        ErrorInvalidHandle = 1033,
        ErrorInvalidPointer = 1034,
        ErrorInvalidAreaOrRegion = 1035,
        ErrorInvalidImageId = 1036,
        ErrorNoCurrentBuffer = 1037,
        ErrorImageAccessTimeout = 1038,
        ErrorResumeThreadFailure = 1039,
        ErrorShutdown = 1040,
        ErrorOperationNotApplicableForRawImages = 1041,
        ErrorInternalFailure = 1042,
        ErrorBufferAccessTimeout = 1043,
        ErrorEventResponse = 1044,
        ErrorThreadCreation = 1045,
        ErrorImageHasTasksPending = 1046,

        /// <summary>
        /// Codes 1047 to 1054 concern internet transfers. InternetHTTPNoConnection has no Error
        /// prefix but lies in the same error range.
        /// </summary>
        ErrorLoadLibraryFailForWinInet = 1047,
        ErrorFtp = 1048,
        ErrorInternetInValidCA = 1049,
        ErrorInternetPostIsNonSecure = 1050,
        ErrorInternetSecurityCertificateCNInvalid = 1051,
        ErrorInternetSecurityCertificateDateInvalid = 1052,
        ErrorInternetHttpToHttpsOnRedirect = 1053,
        InternetHTTPNoConnection = 1054,

        /// <summary>
        /// Codes 1055 to 1057 concern color profiles and ICM.
        /// </summary>
        ErrorInvalidIcmProfile = 1055,
        ErrorMissingOrBadCmykProfile = 1056,
        ErrorIcmNotEnabled = 1057,

        ErrorNoResources = 1058,
        ErrorPrintNotSupported = 1059,
        ErrorPrintOutOfRange = 1060,
        /// <summary>
        /// TiffTagAddError, UnsupportedPDF and InvalidBitDepth are failures like every non-zero
        /// code here, though their names carry no Error prefix.
        /// </summary>
        TiffTagAddError = 1061, 
        UnsupportedPDF = 1062, 
        InvalidBitDepth = 1063 
    };    

    /// <summary>
    /// Defines the direction of a shearing operation.
    /// </summary>
    public enum ShearType
    {
        /// <summary>
        /// Vertical is explicitly 0 and Horizontal follows as 1.
        /// </summary>
        Vertical = 0,
        Horizontal
    }    

    /// <summary>
    /// Defines the transparency color matching options.
    /// </summary>
    public enum TransparencyMatch
    {
        /// <summary>
        /// None is 0 and the default, so transparency matching is off unless set.
        /// </summary>
        None,
        Closest,
        Exact
    }

    /// <summary>
    /// Defines the GIF types.
    /// </summary>
    public enum GifType
    {
        /// <summary>
        /// Gif87 is 0 and Gif89 is 1. Gif87a, Gif89a and Standard only alias them, so Standard
        /// selects the same value as Gif89.
        /// </summary>
        Gif87,
        Gif89,
        Gif87a = Gif87,
        Gif89a = Gif89,
        Standard = Gif89
    }

    /// <summary>
    /// Defines the ME_JPEGLib instance you are using. 
    /// </summary>
    public enum JpegEncode
    {
        /// <summary>
        /// Baseline is 0 and the default.
        /// </summary>
        Baseline,
        JpegLIB
    }

    /// <summary>
    /// The 'JpegQuantTable' selects what luminance quantization levels to use.
    /// </summary>
    public enum JpegQuantTable
    {
        /// <summary>
        /// UserDefined is the last member, 26. A table added before it would renumber it.
        /// </summary>
        CCity514, 
        MedNoiseImages, 
        JPEGOptimal, 
        ABSlowQuality, 
        ABMedQuality, 
        ABHigherQuality, 
        EightQuality, 
        ABFinestDetail, 
        CellAnimation, 
        CNGLineart, 
        HPFaxLQ, 
        HPFaxHQ, 
        CCIDIAQ, 
        CCIDIABW, 
        Dense, 
        Perceptual, 
        Favor_Chrominance, 
        SpecialDesc_3, 
        LowVarianceSq, 
        Grayscale, 
        Portrait, 
        Landscape, 
        Negatives50i, 
        FlatColors, 
        PrintedPage, 
        SpecialDesc1, 
        UserDefined
    }

    /// <summary>
    /// The 'SubSampling' specifies the appropriate image sub-sampling to use when saving.
    /// </summary>
    public enum SubSampling
    {
        /// <summary>
        /// SubSampling211v is 3. The aliases after it reuse 1 and 2 and add no values.
        /// </summary>
        SubSampling111,
        SubSampling211,
        SubSampling411,
        SubSampling211v,
        Subsampling_422 = SubSampling211,
        Ratio422 = SubSampling211,
        SS411 = SubSampling411
    }

    /// <summary>
    /// Tiff Compression modes
    /// </summary>
    public enum Compression
    {
        /// <summary>
        /// Default is 0 and None is 1, so an unset Compression is Default, not None.
        /// </summary>
        Default,
        None,
        Flate,
        Lzw,
        PackBits,
        Group3_1D,
        Group3_2D,
        Group4,
        Jpeg,
        OldJpeg,
        Jbig,
        Jbig2,
        Jbig2Generic,
        Jbig2Text,
        Jbig2Huffman,
        /// <summary>
        /// This member is 15 by position and Rle is set to 16 explicitly. A new implicit member
        /// inserted before Unknown would take 16 and collide with Rle.
        /// </summary>
        ImagexpressXImagexpressXImagexpressXImagexpressXImagxpress,
        /// <summary>
        /// Unknown is -1, the only negative value. NoCompression, Uncompressed and Native all alias
        /// None (1).
        /// </summary>
        Unknown = -1,
        NoCompression = None,
        Uncompressed = None,
        Native = None,
        Rle = 16,
        Deflate = Flate,
        Group3Fax1d = Group3_1D,
        Group3Fax2d = Group3_2D,
        Jpeg7 = Jpeg
    }

	/// <summary>
	/// The 'ByteOrder' specifies the byte order in the file.
	/// </summary>
	public enum ByteOrder
	{
		/// <summary>
		/// Intel is little-endian and Motorola big-endian. Default and MSBFirst are aliases, not
		/// further choices.
		/// </summary>
		Intel,
		Motorola,
		Default = Intel,
		MSBFirst = Motorola
	}

    /// <summary>
    /// The 'PortableType' specifies the file format.
    /// </summary>
    public enum PortableType
    {
        Binary,
        Ascii
    }

    /// <summary>
    /// Jpeg 2000 Encode Options
    /// </summary>
    public enum Jp2Type
    {
        /// <summary>
        /// None and Default are both 0. Lossy (3) and Lossless (4) are set explicitly and continue
        /// after JP2 (2).
        /// </summary>
        None,
        J2K,
        JP2,
        Default = None,
        Lossy = 3,
        Lossless = 4
    }

    /// <summary>
    /// Jpeg 2000 Progression order.
    /// </summary>
    public enum ProgressionOrder
    {
        /// <summary>
        /// Default is 0, and LRCP aliases the value 1.
        /// </summary>
        Default,
        LayerResolutionComponentPosition,
        ResolutionLayerComponentPosition,
        ResolutionPositionComponentLayer,
        PositionComponentResolutionLayer,
        ComponentPositionResolutionLayer,
        LRCP = LayerResolutionComponentPosition
    }

    /// <summary>
    /// Ljp Encoded types
    /// </summary>
    public enum LjpType
    {
        /// <summary>
        /// Values run Lossless 0, LossLess 1, Rgb 2, Ycbcr 3. The two lossless names differ only in
        /// case and hold different values. ISO aliases 0.
        /// </summary>
        Lossless,
        LossLess,
        ISO = Lossless,
        Rgb = 2,
        Ycbcr = 3
    }

    /// <summary>
    /// The 'ColorSpace' specifies the color space to save Jpeg, Jpeg 2000, or PDF files.
    /// </summary>
    public enum ColorSpace
    {
        /// <summary>
        /// None, Unknown and Default are all 0. Rgb, Cmyk and YCbCrRec709 alias RGB, CMYK and YCC.
        /// </summary>
        None,
        RGB,
        CMY,
        CMYK,
        YIQ,
        YUV,
        YCC,
        YCC420,
        YCC422,
        YCCK,
        YPbPr422,
        YPbPr444,
        YPbPr4224,
        SRGB,
        MONOGRAY,
        SYCC,
        SYCC420,
        SYCC422,
        Unknown = None,
        Default = None,
        Rgb = RGB,
        Cmyk = CMYK,
        YCbCrRec709 = YCC
    }

    /// <summary>
    /// The 'Jbig2EncodeModeCompression' specifies the JBIG2 compression.
    /// </summary>
    public enum Jbig2EncodeModeCompression
    {
        /// <summary>
        /// The first three members are 0 to 2 by position, and the explicit values continue from 3
        /// to 12. Generic and LosslessGenericMq alias 0, and LossyTextMq aliases 2.
        /// </summary>
        LosslessGeneric,
        LossyGenericArith,
        LossyText,
        Generic = LosslessGeneric,
        AutoDetect = 3,
        LosslessGenericMq = LosslessGeneric,
        LosslessGenericMmr = 4,
        LosslessTextMq = 5,
        LosslessTextMmr = 6,
        LosslessTextSpmMq = 7,
        LosslessTextSpmMmr = 8,
        LossyTextMq = LossyText,
        LossyTextMmr = 9,
        LossyHalftoneMq = 10,
        LossyHalftoneMmr = 11,
        GenericRegionTemplate3 = 12
    }

    /// <summary>
    /// The 'Jbig2FileOrganization' specifies the JBIG2 file organziation.
    /// </summary>
    public enum Jbig2FileOrganization
    {
        /// <summary>
        /// Embedded, Standalone and PdfEmbedded are 0 to 2. Sequential and RandomAccess continue at
        /// 3 and 4, and Standard aliases Sequential.
        /// </summary>
        Embedded,
        Standalone,
        PdfEmbedded,
        Default = Embedded,
        Sequential = 3,
        RandomAccess = 4,
        Standard = Sequential
    }

    /// <summary>
	/// The 'ResolutionUnits' specifies the units used in the image resolution.
	/// </summary>
	public enum ResolutionUnits
	{
		/// <summary>
		/// NotAvailable is 0 and so the default, distinct from None (1).
		/// </summary>
		NotAvailable,
		None,
		Inch,
		Cm
	}

    /// <summary>
    /// The 'ParabolicType' specifies which 'side' of the parabola to use.
    /// </summary>
    public enum ParabolicType
    {
        Convex,
        Concave
    }

    /// <summary>
    /// Interface 'format type' tags.
    /// </summary>
    public enum TagTypes
    {
        /// <summary>
        /// The values 1 to 12 are the TIFF field type codes. 0 is not a member, so
        /// default(TagTypes) names no type.
        /// </summary>
        Byte = 1,
        Ascii = 2,
        Short = 3,
        Long = 4,
        Rational = 5,
        Sbyte = 6,
        Undefine = 7,
        Sshort = 8,
        Slong = 9,
        Srational = 10,
        Float = 11,
        Double = 12,
        /// <summary>
        /// Every name from here on aliases one of the twelve codes above. WChar and SWChar share
        /// their values with Short and Sshort.
        /// </summary>
        ASCII = Ascii,
        WChar = Short,
        DWord = Long,
        SByte = Sbyte,
        Undefined = Undefine,
        SWChar = Sshort,
        SDWord = Slong,
        SRational = Srational,
        TAG_BYTE = Byte,
        TAG_ASCII = Ascii,
        TAG_USHORT = Short,
        TAG_ULONG = Long,
        TAG_URATIONAL = Rational,
        TAG_SBYTE = Sbyte,
        TAG_UNDEFINED = Undefine,
        TAG_SSHORT = Sshort,
        TAG_SLONG = Slong,
        TAG_SRATIONAL = Srational,
        TAG_FLOAT = Float,
        TAG_DOUBLE = Double
    }

    /// <summary>
    /// Values are set explicitly from 0 to 3, so reordering the members does not change them.
    /// </summary>
    internal enum CompressedExtension
    {
        Default = 0,
        Cmp = 1,
        Bmp = 2,
        J2k = 3
    }

    /// <summary>
    /// White is 0 and Black is 1, so the default mask shade is White.
    /// </summary>
    internal enum MaskShade
    {
        White = 0,
        Black = 1
    }

    /// <summary>
    /// Torn tag deinterlace options.
    /// </summary>
    public enum DeinterlaceOption
    {
        /// <summary>
        /// Values are explicit from 0 to 4. Automatic is 0 and so the default.
        /// </summary>
        Automatic = 0,
        Order_1_2 = 1,
        Order_2_1 = 2,
        Order_Random = 3,
        No_Deinterlace = 4
    }

    /// <summary>
    /// The ThumbnailSize specifies what the size of TIFF thumbnail will be.
    /// </summary>
    public enum ThumbnailSize
    {
        /// <summary>
        /// None is 0 and the default. Each later member divides by four again: a quarter, a
        /// sixteenth, a sixty-fourth.
        /// </summary>
        None,
        OneQuarter,    /* one quarter */
        OneSixteenth,  /* one sixteenth */
        OneSixtyFourth /* one sixty-fourth */
    }
} // namespace DorreVik.WinForms.ImagXpress8;
