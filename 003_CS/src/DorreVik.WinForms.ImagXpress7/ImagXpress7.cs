using System;
namespace DorreVik.WinForms.ImagXpress7
{
	/// <summary>
	/// Parameter order and types form the callback signatures. Changing them breaks every method
	/// bound to these delegates.
	/// </summary>
	public delegate void ProgressDelegate(int classPtr, int objID, int ImageID, int OperationID, int BytesProcessed, int TotalBytes, int PctDone, bool  bDone, bool  bAsync, int Error);
	public delegate void ToolUseDelegate(int classPtr, int objID, enumIXTool Tool, enumIXToolAction Action, int x, int y);
	public delegate void ToolbarSelectDelegate(int classPtr, int objID, enumIXTool Tool, int User1, int User2);
	public delegate void ScrollDelegate(int classPtr, int objID, short Bar, short Action);
	public delegate void TimerTickDelegate(int classPtr, int objID);
	public enum enumKeys
	{
	    KEYS_ACCELERATORS,
	    KEYS_ACCELERATORS_FORWARD,
	    KEYS_SYSTEM,
	    KEYS_SYSTEM_FORWARD
	}
	/// <summary>
	///		Specifies the image addon behavior.
	/// </summary>
	public enum enumAddOnBehavior
	{
		ADDONBEHAVIOR_ShowEval = 1,
		ADDONBEHAVIOR_FailWithError = 2,
		ADDONBEHAVIOR_ShowEvalTopMost=3,
		/// <summary>
		/// The members below reuse existing values as second names. Enum.GetName and ToString may
		/// return either name for a shared value, and a switch cannot have a case for each. The
		/// same holds for the alias members in the enums that follow.
		/// </summary>
		displayAddOn = ADDONBEHAVIOR_ShowEval,
		IAOAll = ADDONBEHAVIOR_ShowEval,
		CodeWizard = ADDONBEHAVIOR_ShowEval
	}
	/// <summary>   
	///		Specifies the horizontal alignment.
	/// </summary>
	public enum enumAlignH
	{
		ALIGNH_Left =0,
		ALIGNH_Center=1,		
		ALIGNH_Right =2,
		alignHCenter = ALIGNH_Center,
		IAHCenter = ALIGNH_Center,
		Center = ALIGNH_Center
	}
	/// <summary>
	///		Specifies the vertical alignment.
	/// </summary>
	public enum enumAlignV
	{
		ALIGNV_Top =0,
	    ALIGNV_Center = 1,
		ALIGNV_Bottom = 2,
		alignVCenter = ALIGNV_Center,
		IAVCenter = ALIGNV_Center,
		Center = ALIGNV_Center
	}
	/// <summary>
	///		Specifies asychronous priority.
	/// </summary>
	public enum enumAsyncPriority
	{
		/// <summary>
		/// Low is -1, so the priorities still compare in order with &lt; and &gt;: Low &lt; Normal
		/// &lt; High.
		/// </summary>
		ASYNC_Low = -1,
	    ASYNC_Normal = 0,
	    ASYNC_High = 1,
	    asyncPriorityNormal = ASYNC_Normal,
	    IPRLow = ASYNC_Low,
	    Normal = ASYNC_Normal
	}
	/// <summary>
	///		Specifies auto-sizing behavior for the image control.
	/// </summary>
	public enum enumAutoSize
	{
	    ISIZE_CropImageToControl = 0,
	    ISIZE_ResizeControl = 1,
	    ISIZE_ResizeImage = 2,
	    ISIZE_TileImage = 3,
	    ISIZE_BestFit = 4,
	    ISIZE_CropImage = 5,
		ISIZE_FitWidth = 6,
		ISIZE_FitHeight = 7,
		AutoSizePicture = ISIZE_ResizeControl,
		ISFixedToImage = ISIZE_CropImageToControl,
		ISZoomToFitDown = ISIZE_BestFit,
		ScaleFit = ISIZE_BestFit
	}
	/// <summary>
	///		Specifies the buffer blur level.
	/// </summary>
	public enum enumBinarizeBlur	
	{
		BIN_BLUR_NONE = 0,
		BIN_BLUR_GAUSSIAN = 1,		
		BIN_BLUR_SMART = 2
	}
	/// <summary>
	///		Specifies the buffer binarization.
	/// </summary>
	public enum enumBinarizeMode
	{
		BIN_MODE_QUICK_TEXT = 0,
	    BIN_MODE_PHOTO_HALFTONE = 1,
	    BIN_MODE_GRAY = 2
	}
	/// <summary>
	///		Specifies the border style.
	/// </summary>
	public enum enumBorderStyle
	{
	    STYLE_Transparent = 0,
	    STYLE_Solid = 1,
	    STYLE_Dash = 2,
	    STYLE_Dot = 3,
	    STYLE_DashDot = 4,
	    STYLE_DashDotDot = 5,
	    drawSolid = STYLE_Solid,
	    IBStyleSolid = STYLE_Solid,
	    Solid = STYLE_Solid
	}
	/// <summary>
	///		Specifies the border shape.
	/// </summary>
	public enum enumBorderType
	{
	    BORD_None,
		BORD_Inset, 
		BORD_Raised, 
		BORD_Flat, 
		BORD_RaisedResizer, 
		BORD_InsetResizer, 
		BORD_InsetThickResizer,
		/// <summary>
		/// These three names all equal BORD_Flat, which is 3 by position.
		/// </summary>
		borderSingle = BORD_Flat,
		IBTFixedSingle = BORD_Flat,
		SingleLine = BORD_Flat
	}
	/// <summary>
	///		Specifies how to cancel the slideshow.
	/// </summary>
	public enum enumCancelMode
	{
		CM_None,
		CM_ESCKey,
		CM_EnterKey,		
		CM_SpaceKey,
		CM_KeyPress,
		CM_MouseLeft,
		CM_MouseRight,	
		CM_MouseMove,
		CM_KeyOrButton,
		CM_KeyOrMove,
		cancelModeFile = CM_None,
		ICMDisabled = CM_None,
		Disabled = CM_None
	}
	public enum enumCompressInMemory
	{
		CMEM_NONE,
		CMEM_NOFOCUS,
		CMEM_ALWAYS,
		compressInMemoryAlways = CMEM_ALWAYS,
		ipCompressNone = CMEM_NONE,
		Disabled = CMEM_NONE
	}
	/// <summary>
	///		Specifies the method for adjusting contrast
	/// </summary>
	public enum enumContrastMethod
	{
		DefaultContrast,	
		ViewCompatibleContrast	
	}
	public enum enumCopyImageMode
	{
		/// <summary>
		/// Bit flags. The exclusions combine; for example, COPYIMG_EXCLUDE_UNDO |
		/// COPYIMG_EXCLUDE_ANNOT is 5, and 0 excludes nothing.
		/// </summary>
		COPYIMG_NO_EXCLUSION = 0,
		COPYIMG_EXCLUDE_UNDO = 1,
		COPYIMG_EXCLUDE_TAGS = 2,
		COPYIMG_EXCLUDE_ANNOT = 4,
	}
	/// <summary>   
	///		Specifies the type of defect.
	/// </summary>
	public enum enumDefectType 
	{
		DefectTypeLight,	//lighter than surrounding background
		DefectTypeDark		//darker than surrounding background
	}
	/// <summary>   
	///		Specifies the type of deskew.
	/// </summary>
	public enum enumDeskewType
	{
	    DESKEW_Normal,
	    DESKEW_AdjustSize,
	    DESKEW_Preserve_Crop,
	    DESKEW_Preserve_Resize,
	    DESKEW_Preserve_Resample,
	    DESKEW_Preserve_PICResize,
	    DESKEW_Photo_Crop
	}
	/// <summary>
	///		Specifies the type of dithering.
	/// </summary>
	public enum enumDithered
	{
		DI_None,
		DI_Floyd,			
		DI_Ordered,
		DI_Pegasus,
		DI_BinarizeQuickText,
		DI_BinarizePhotoHalftone
	}
	/// <summary>   
	///		Specifies the draw mode.
	/// </summary>  
	public enum enumDrawMode
	{
		/// <summary>
		/// Numbering starts at 1, so 0, the default of an unset field, names no draw mode.
		/// </summary>
		PEN_Blackness = 1,
		PEN_NotMergePen = 2,
		PEN_MaskNotPen = 3,
		PEN_NotCopyPen = 4,
		PEN_MaskPenNot = 5,
		PEN_Invert = 6,
		PEN_Xor = 7,
		PEN_NotMaskPen = 8,
		PEN_MaskPen = 9,
		PEN_NotXorPen = 10,
		PEN_Nop = 11,
		PEN_MergeNotPen = 12,
		PEN_CopyPen = 13,
		PEN_MergePenNot = 14,
		PEN_MergePen = 15,
		PEN_Whiteness = 16,
		CopyPen = PEN_CopyPen,
		IDMCopyPen = PEN_CopyPen
	}	
	/// <summary>
	///		Specifies the ImagXpress Edition name.
	/// </summary>	
	public enum enumEdition
	{
		/// <summary>
		/// Starts at 1, so 0 names no edition.
		/// </summary>
		EDITION_Std = 1,
		EDITION_View = 2,
		EDITION_Prof = 3,
		EDITION_Photo = 4,
		ProfessionalEdition = EDITION_Prof,
		IXPand = EDITION_Prof,
		ProEdition = EDITION_Prof

	}
	/// <summary>
	///		Specifies the evaluation mode.
	/// </summary>
	public enum enumEvaluationMode
	{
		EVAL_Automatic,
		EVAL_Watermark,
		EvaluationNoTimeOut = EVAL_Automatic,
		IEMWait = EVAL_Automatic,
		Watermarks = EVAL_Watermark
	}
	/// <summary>   
	///		Events are defined, which can be handled in any way the user defines.
	/// </summary>
	public enum enumEventID
	{
	    /// <summary>
	    /// Starts at 1 and counts up by one: EVENT_DBLCLICK is 2 and EVENT_SCROLL is 13.
	    /// </summary>
	    EVENT_CLICK = 1,
	    EVENT_DBLCLICK,
	    EVENT_KEYDOWN,
	    EVENT_KEYPRESS,
	    EVENT_KEYUP,
	    EVENT_MOUSEDOWN,
	    EVENT_MOUSEMOVE,
	    EVENT_MOUSEUP,
	    EVENT_NOTIFY,
	    EVENT_OLEDRAGDROP,
	    EVENT_OLEDRAGOVER,
	    EVENT_PROGRESS,
	    EVENT_SCROLL
	}
	/// <summary>
	///		Specifies if the red-eye defect is subtle.
	/// </summary>
	public enum enumEyeGlare
	{
		EyeGlareNone,
		EyeGlareSlight,
		EyeGlareFull
	}
	/// <summary>
	///		Specifies whether the image should be lightened or darkened.
	/// </summary>
	public enum enumEyeShade
	{
		EyeShadeNormal,
		EyeShadeDark,
		EyeShadeLight
	}
	/// <summary>
	///		Specifies the FTP transfer mode.
	/// </summary>
	public enum enumFTPMode
	{
		/// <summary>
		/// PASSIVE is declared first but ACTIVE is 0, so default(enumFTPMode) and an unset field
		/// both mean active mode.
		/// </summary>
		FTP_PASSIVE = 1,
		FTP_ACTIVE = 0,	
		FTPModeActive = FTP_ACTIVE,
		IFTPActive = FTP_ACTIVE,
		Active = FTP_ACTIVE
	}
	/// <summary>
	///		Specifies the image position in Windows fileformat.
	/// </summary>
	public enum enumFileOffsetUse
	{
		FO_IMAGE,
		FO_TIFFII,
		FO_TIFFMM,
		FO_UNKNOWN,
		useFileOffsetNo = FO_IMAGE,
		IFOUUseExpand = FO_IMAGE,
		/// <summary>
		/// Tiff is FO_TIFFII (1), not FO_TIFFMM.
		/// </summary>
		Tiff = FO_TIFFII
	}
	/// <summary>   
	///		Specifies the fill style.
	/// </summary>
	public enum enumFillStyle
	{
		FILL_Solid = 0,
		FILL_Transparent = 1,
		FILL_HorizontalLine = 2,
		FILL_VerticalLine = 3,
		FILL_DownwardDiagonal = 4,
		FILL_UpwardDiagonal = 5,
		FILL_Cross = 6,
		FILL_DiagonalCross = 7,
		drawFillNull = FILL_Transparent,
		IFSFilled = FILL_Solid,
		Transparent = FILL_Transparent
	}
	/// <summary>   
	///		Specifies the GIF file type.
	/// </summary>
	public enum enumGIFType
	{
		GIF89a,	//GIF 89a format
		GIF87a,	//GIF 87a format
		gifGIF87 = GIF87a,
		IGT87a = GIF87a,
		Gif87 = GIF87a
	}	 
	/// <summary>
	///		Specifies the gray rendering mode.
	/// </summary>
	public enum enumGrayMode 
	{ 
		GRAY_Standard, 
		GRAY_Medical,
		GrayModeBlackWhite = GRAY_Standard,
		IGMColor = GRAY_Standard,
		Grayscale = GRAY_Standard
	}
	/// <summary>
	///		Specifies the format of a loaded image (numbered as the matching enumSaveFileType members).
	/// </summary>
	public enum enumImageTypes
	{
		/// <summary>
		/// Values match the enumSaveFileType numbers and skip 6, 30, 31 and 35. Do not renumber,
		/// and do not loop from 0 to the last value expecting every number to be a member.
		/// </summary>
		UnknownFormat = 0,
		TGA = 1,
		PCX = 2,
		GIF = 3,
		TIFFUncompressed = 4,
		BMP = 5,
		WMF = 7,
		JPEG = 8,
		PIC = 9,
		PNG = 10,
		ProgressiveJPEG = 11,
		RLE = 12,
		TIFFRLE = 13,
		TIFFG3OneD = 14,
		TIFFG4 = 15,
		TIFFLZW = 16,
		TIFFPackBits = 17,
		TIFFJPEG = 18,
		TIFFDEFLATE = 19,
		ICO = 20,
		PPM = 21,
		PGM = 22,
		PBM = 23,
		DCX = 24,
		EPIC = 25,
		TIFFG32D = 26,
		EXIF = 27,
		ExifProgressive = 28,
		LJP = 29,
		MOD_CA = 32,
		CALS = 33,
		EPS = 34,
		JP2 = 36,
		WSQ = 37,
		JLS = 38,
		J2KCodeStreamLib = 39,
		PDF = 40,
		WBNP = 41,
		DIB = 42
	}
	public enum enumIPEffect
	{
		/// <summary>
		/// Values come from declaration order (IP_None = 0, IP_Flip = 1, IP_Mirror = 2 and so on).
		/// Add new members only at the end, or every later value moves.
		/// </summary>
		IP_None,
		IP_Flip,
		IP_Mirror,
		IP_Rotate90,
		IP_Rotate180,
		IP_Rotate270,
		IP_Negative,
		IP_ColorDepth24,
		IP_ColorDepth8,
		IP_ColorDepth4,
		IP_ColorDepth1,
		IP_Sharpen,
		IP_Soften,
		IP_Tile,
		IP_RotateAngle,
		IP_LoadImage,
		IP_SaveImage,
		IP_Outline,
		IP_Mosaic,
		IP_Equalize,
		IP_Median,
		IP_Brightness,
		IP_Contrast,
		IP_Resize,
		IP_Crop,
		IP_Emboss,
		IP_Ripple,
		IP_Noise,
		IP_Twist,
		IP_MotionBlur,
		IP_ReplColors,
		IP_Matrix,
		IP_Zoom,
		IP_Perspective,
		IP_AdjustRGB,
		IP_Merge,
		IP_Copy,
		IP_AdjustHSL,
		IP_Gamma,
		IP_Resample,
		IP_AutoContrast,
		IP_Solarize,
		IP_Posterize,
		IP_Parabolic,
		IP_Blend,
		IP_Blur,
		IP_Diffuse,
		IP_PWarp,
		IP_Swirl,
		IP_Buttonize,
		IP_Pinch,
		IP_Dilate,
		IP_Erode,
		IP_Separate,
		IP_PICResize,
		IP_Despeckle,
		IP_Deskew,
		IP_AutoCrop,
		IP_CropBorder,
		IP_ColorCount,
		IP_Binarize, 
		IP_ColorJoin,
		IP_RGBColorCount,
		IP_CreateColorImage,
		IP_CountUniqueColors,
		IP_ApplyGrayscaleTransform,
		IP_RemoveRedeye,
		IP_AutoLevel,
		IP_Unsharpen,
		IP_RemoveNoise,
		IP_RemoveDust,
		IP_RemoveScratches,
		IP_SharpenEx,
		IP_UnsharpenEx,
		IP_SoftenEx
	}
	public enum enumIPTwistRotation
	{
		TR_Rotate90,
		TR_Rotate180,
		TR_Rotate270,
		TR_Random
	}
	/// <summary>
	/// Values that represent pixel measure of dots per inch or centimeter.
	/// </summary>
	public enum enumIRes
	{
		IRes_NA,
		IRes_None,
		IRes_Inch,
		IRes_Cm,
		irInch = IRes_Inch,
		IRCopy = IRes_NA,
		Centimeters = IRes_Cm
	}
	/// <summary>
	///		Events are defined, which can be handled in any way the user defines.
	/// </summary>
	public enum enumIXEVENT_CB_ID 
	{
		CBID_OPEN ,
		CBID_READ ,	
		CBID_CLOSE 
	}
	/// <summary>
	///		Specifies mask keys.
	/// </summary>
	public enum enumIXKeyMask
	{
		/// <summary>
		/// Bit flags for modifier keys. Shift with Ctrl is 1 | 2 = 3.
		/// </summary>
		IXKEY_None = 0,
		IXKEY_Shift = 1,
		IXKEY_Ctrl = 2,
		IXKEY_Alt = 4
	}
	/// <summary>
	///		Specifies mouse button.
	/// </summary>
	public enum enumIXMouseButton
	{
		/// <summary>
		/// Bit flags, so several buttons can be reported together. No member is 0.
		/// </summary>
		IXMOUSEBUTTON_Left = 1,
		IXMOUSEBUTTON_Right = 2,
		IXMOUSEBUTTON_Middle = 4
	}
	/// <summary>
	///		Specifies the tool for mouse control.
	/// </summary>   
    public enum enumIXTool
    {
        TOOL_None = 0,
        TOOL_ZoomIn = 1,
        TOOL_ZoomOut = 2,
        TOOL_ZoomRect = 3,
        TOOL_Hand = 4,
        TOOL_Mag = 5,
        TOOL_Select = 6
    }
	/// <summary>
	///		Specifies the type of action to be performed by the tool.
	/// </summary>
    public enum enumIXToolAction
    {
        TOOLACTION_Clicked,
        TOOLACTION_Begin,
        TOOLACTION_End
    }
	/// <summary>
	///		Specifies the tool shape or the measure of effect.
	/// </summary>   
    public enum enumIXToolAttr
    {
        TOOLATTR_ZoomInFactor  = 0,
        TOOLATTR_ZoomOutFactor  = 1,
        TOOLATTR_MagFactor  = 2,
        TOOLATTR_MagWidth  = 3,
        TOOLATTR_MagHeight  = 4,
        TOOLATTR_MagShape  = 5,
        TOOLATTR_MagBitmask  = 6,
        TOOLATTR_SelectShape = 7
    }
	/// <summary>
	///		Specifies the JBIG2 Encode Mode for Compression
	/// </summary>
	public enum enumJBIG2EncodeModeCompression
	{
		JB2_EncodeMode_AutoDetect = 0,
		JB2_EncodeMode_Lossless_Generic_MQ = 1,
		JB2_EncodeMode_Lossless_Generic_MMR = 2,
		JB2_EncodeMode_Lossless_Text_MQ = 3,
		JB2_EncodeMode_Lossless_Text_MMR = 4,
		JB2_EncodeMode_Lossless_Text_SPM_MQ = 5,
		JB2_EncodeMode_Lossless_Text_SPM_MMR = 6,
		JB2_EncodeMode_Lossy_Text_MQ = 7,
		JB2_EncodeMode_Lossy_Text_MMR = 8,
		JB2_EncodeMode_Lossy_Halftone_MQ = 9,
		JB2_EncodeMode_Lossy_Halftone_MMR = 10
	}
	/// <summary>
	///		Specifies the JBIG2 File Organization for Compression
	/// </summary>
	public enum enumJBIG2FileOrgCompression
	{
		JB2_FileOrg_Default = 0,
		JB2_FileOrg_Sequential = 1,
		JB2_FileOrg_RandomAccess = 2
	}
	/// <summary>
	///		Specifies the type of JP2 compression or encoding.
	/// </summary>
	public enum enumJP2Type
	{
		JP2_LOSSY,
		JP2_LOSSLESS,
		JP2_JP2 = JP2_LOSSY,
		IJTJP2 = JP2_LOSSY,
		None = JP2_LOSSY
	}
	public enum enumLoadMode
	{
		LOAD_Normal,
		LOAD_Raw
	}
	/// <summary>
	///		Specifies the image rotation for loading.
	/// </summary>
	public enum enumLoadRotated
	{
		LR_NONE,	//no rotation
		LR_90DEGREES,
		LR_180DEGREES,
		LR_270DEGREES,
		LR_FLIP,
		LR_MIRROR,
		loadRotatedNo = LR_NONE,
		ILRBase = LR_NONE,
		/// <summary>
		/// EXIFAutoRotate equals LR_NONE (0), so by value it cannot be told apart from no rotation.
		/// </summary>
		EXIFAutoRotate = LR_NONE
	}
	/// <summary>
	///		Specifies the thumbnail size.
	/// </summary>
	public enum enumLoadThumbnail
	{
		THUMBNAIL_None,
		THUMBNAIL_4,
		THUMBNAIL_16,
		THUMBNAIL_64,
		thumbNone = THUMBNAIL_None,
		ITLoadFull = THUMBNAIL_None,
		Disabled = THUMBNAIL_None
	}
	/// <summary>
	///		Specifies the pixel values that correspond to the colors black and white.
	/// </summary>
	public enum enumMEDPhotometricInterpretation
	{
		MEDPI_Monochrome1,
		MEDPI_Monochrome2
	}
	/// <summary>
	///		Specifies context menu ID
	/// </summary>
	public enum enumMenu
	{
		Menu_Context = 1,
		Menu_Toolbar = 2
	}
	/// <summary>
	///		Specifies how to resize the resultant image for the merge operation.
	/// </summary>
	public enum enumMergeSize
	{
		MSZ_Crop,
		MSZ_ResizeArea,
		MSZ_ResizeImage,
		MSZ_TileImage
	}
	/// <summary>
	///		Specifies the method for merging.
	/// </summary>
	public enum enumMergeStyle
	{
	    /// <summary>
	    /// Members up to MST_Superimpose_BottomToTop are numbered by position from 0. Inserting one
	    /// here would shift them and collide with the explicit 12 and 13 below.
	    /// </summary>
	    MST_Normal,
	    MST_IfDarker,
	    MST_IfLighter,
	    MST_Additive,
	    MST_Subtractive,
	    MST_Superimpose,
	    MST_Superimpose_LeftToRight,
	    MST_Superimpose_RightToLeft,
	    MST_Superimpose_VerticalToCenter,
	    MST_Superimpose_VerticalFromCenter,
	    MST_Superimpose_TopToBottom,
	    MST_Superimpose_BottomToTop,
	    /// <summary>
	    /// These two have explicit values out of declaration order. HorizFromCenter is 12 and
	    /// HorizToCenter is 13, continuing from BottomToTop at 11. Keep the numbers if the lines
	    /// are reordered.
	    /// </summary>
	    MST_Superimpose_HorizToCenter = 13,
		MST_Superimpose_HorizFromCenter = 12
	}
	/// <summary>   
	///		Specifies the mouse pointer type.
	/// </summary>
	public enum enumMousePointer
	{
	    MP_Default = 0,
	    MP_Arrow = 1,
	    MP_Cross = 2,
	    MP_IBeam = 3,
	    MP_Icon = 4,
	    MP_Size = 5,
	    MP_SizeNESW = 6,
	    MP_SizeNS = 7,
	    MP_SizeNWSE = 8,
	    MP_SizeEW = 9,
	    MP_UpArrow = 10,
	    MP_Hourglass = 11,
	    MP_Boy = 12,
	    MP_Brush = 13,
	    MP_BPush = 14,
	    MP_Clock = 15,
	    MP_CHand1 = 16,
	    MP_CHand2 = 17,
	    MP_Girl = 18,
	    MP_Hand1 = 19,
	    MP_Hand2 = 20,
	    MP_Hand3 = 21,
	    MP_Hand4 = 22,
	    MP_Hand5 = 23,
	    MP_Hand6 = 24,
	    MP_Hand7 = 25,
	    MP_Help1 = 26,
	    MP_Help2 = 27,
	    MP_Key = 28,
	    MP_Lightning = 29,
	    MP_Magnify = 30,
	    MP_Mouse = 31,
	    MP_NoDrop1 = 32,
	    MP_NoDrop2 = 33,
	    MP_NoDrop3 = 34,
	    MP_Pencil1 = 35,
	    MP_Pencil2 = 36,
	    MP_Phone = 37,
	    MP_Question1 = 38,
	    MP_Question2 = 39,
	    MP_Wand = 40,
	    MP_ArrowHourglass = 41,
	    MP_ArrowQuestion = 42,
	    MP_SizeAll = 43,
		/// <summary>
		/// MP_Custom jumps from 43 to 99, so code that checks a range of pointer values must treat
		/// it separately.
		/// </summary>
		MP_Custom = 99,
		mousePointerDefault = MP_Default,
		IMPDefault = MP_Default,
		Default = MP_Default
	}
	/// <summary>
	///		Specifies action of dropping files to the OLE container.
	/// </summary>
	public enum enumOLEDropMode
	{
		OLEDROP_NONE,
		OLEDROP_MANUAL,
		OLEDROP_AUTOMATIC,
		OLEDropNone = OLEDROP_NONE,
		IODMNone = OLEDROP_NONE,
		None = OLEDROP_NONE
	}
	/// <summary>   
	///		Specifies the palette type.
	/// </summary>
	public enum enumPalette
	{
		IPAL_Optimized,
		IPAL_Fixed,		
		IPAL_Gray,
		IPAL_PalFile,
		IPAL_UserDefined,
		palColorOptimized = IPAL_Optimized,
		IPDefault = IPAL_Optimized,
		LoadPalette = IPAL_PalFile
	}
	/// <summary>   
	///		Specifies the image display behavior for the paletted and non-paletted display.
	/// </summary>
	public enum enumPicDisplayMode
	{
		DM_TrueColor,
		DM_PaletteColor,
		DM_VGAColor,		//16 colors display only
		picDisplayModeCopy = DM_TrueColor,
		IDMCustom = DM_TrueColor,
		ImagePanning = DM_TrueColor
	}
	/// <summary>   
	///		Specifies options for the pixel format and structure.
	/// </summary>
	public enum enumPixelType
	{
		/// <summary>
		/// Every member is a different power of two, so members combine with | without overlap. For
		/// example, PIXTYPE_RGB | PIXTYPE_TopDown is 32 + 67108864 = 67108896. No member is 0, so
		/// an unassigned field of this type holds a value with no name.
		/// </summary>
		PIXTYPE_Gray = 16,
		PIXTYPE_RGB = 32,
		PIXTYPE_BGR = 64,
		PIXTYPE_RGB555 = 128,
		PIXTYPE_RGB565 = 256,
		PIXTYPE_CYMK = 512,
		PIXTYPE_YUV = 1024,
		PIXTYPE_YUYV = 2048,
		PIXTYPE_UYVY = 4096,
		PIXTYPE_YCBCR = 8192,
		PIXTYPE_HighGray = 16384,
		PIXTYPE_HighBit = 32768,
		PIXTYPE_DIB = 1048576,
		PIXTYPE_RAW = 2097152,
		PIXTYPE_Compressed = 4194304,
		PIXTYPE_NonInterleaved = 16777216,
		PIXTYPE_NoDIBPad = 33554432,
		PIXTYPE_TopDown = 67108864,
		PIXTYPE_ColorMapped = 134217728,
		PIXTYPE_ARGB = 268435456,
		PIXTYPE_RGBA = 536870912,
		PIXTYPE_ABGR = 1073741824,
		/// <summary>
		/// -2147483648 is bit 31 (0x80000000) written as an int, because the enum's int base cannot
		/// hold that bit as a positive number.
		/// </summary>
		PIXTYPE_BGRA = -2147483648,
		
		/// <summary>
		/// These low bits (1, 2, 4, 8) are all below PIXTYPE_Gray (16), so they can be added to any
		/// of the format bits above.
		/// </summary>
		PIXTYPE_Alpha = 8,
		PIXTYPE_Float = 4,
		PIXTYPE_Signed = 2,
		PIXTYPE_BigEndian = 1
	}

	/// <summary>   
	///		Specifies the type of new text file.
	/// </summary>
	public enum enumPortableType
	{
		PT_Binary,
		PT_Ascii,
		PortableBinary = PT_Binary,
		ipPORTABLE_ASCII = PT_Ascii,
		/// <summary>
		/// RawPBM, RawPGM and RawPPM all equal PT_Binary (0), so the value alone cannot tell the
		/// three apart.
		/// </summary>
		RawPBM = PT_Binary,
		RawPGM = PT_Binary,
		RawPPM = PT_Binary
	}
	/// <summary>
	///		Specifies the JP2 progression order for compression
	/// </summary>	
	public enum enumProgressionOrder
	{
		PO_DEFAULT = 0,
        PO_LRCP = 1,
        PO_RLCP = 2,
        PO_RPCL = 3,
        PO_PCRL = 4,
        PO_CPRL = 5,
        JP2_LRCP = PO_LRCP,
        IPOLRCP = PO_LRCP,
        LRCP = PO_LRCP
	}
	public enum enumPropertyLocations
	{
		PROPLOC_COMPONENT,
		PROPLOC_BUFFER,
	}
	/// <summary>
	///		Specifies the degree to correct the red-eye defect.
	/// </summary>
	public enum enumRedeyePrecision
	{
		RedeyePrecise,
		RedeyeImprecise1,
		RedeyeImprecise2
	}
	/// <summary>
	///		Specifies the rendering intention of the image.
	/// </summary>
	public enum enumRenderIntent
	{
	    RI_GM_IMAGES,
	    RI_GM_BUSINESS,
	    RI_GM_GRAPHICS,
		RI_GM_ABS_COLORIMETRIC
	}
	/// <summary>
	///		Specifies the graphic resampling algorithm to be used when resizing images.
	/// </summary>
	public enum enumResizeType
	{
		RT_Fast,
		RT_Resample,
		RT_PICQuality
	}
	/// <summary>
	///		Specifies the format of the image when saving.
	/// </summary>
	public enum enumSaveFileType
	{
		/// <summary>
		/// Values are fixed and not contiguous; 30, 31 and 34 are unused. Here 35 is FT_RAW, while
		/// in enumImageTypes 34 is EPS and 35 is unused, so a numeric cast between the two holds
		/// only for values both define. FT_DEFAULT is 0, so default(enumSaveFileType) is
		/// FT_DEFAULT.
		/// </summary>
		FT_DEFAULT = 0,
		FT_TGA = 1,
		FT_PCX = 2,
		FT_GIF = 3,
		FT_TIFF = 4,
		FT_BMP = 5,
		FT_WPG = 6,
		FT_WMF = 7,
		FT_JPEG = 8,
		FT_PIC = 9,
		FT_PNG = 10,
		FT_PJPEG = 11,
		FT_RLE = 12,
		FT_TIFF_RLE = 13,
		FT_TIFF_G3 = 14,
		FT_TIFF_G4 = 15,
		FT_TIFF_LZW = 16,
		FT_TIFF_PB = 17,
		FT_TIFF_JPEG = 18,
		FT_TIFF_DEFL = 19,
		FT_ICO = 20,
		FT_PPM = 21,
		FT_PGM = 22,
		FT_PBM = 23,
		FT_DCX = 24,
		FT_EPIC = 25,
		FT_TIFF_G3_2D = 26,
		FT_EXIF = 27,
		FT_PEXIF = 28,
		FT_LJP = 29,
		FT_MODCA = 32,
		FT_CALS = 33,
		FT_RAW = 35,
		FT_JP2 = 36,
		FT_WSQ = 37,
		FT_JLS = 38,
		FT_J2K = 39,
		FT_PDF = 40,
		FT_WBMP = 41,
		FT_DIB = 42,
		FT_TIFF_CMYK = 43,
		FT_JPEG_CMYK = 44,
		FT_JB2 = 45,
		TIFF = FT_TIFF,
		PDF = FT_PDF,
		ISFAuto = FT_DEFAULT,
		Automatic = FT_DEFAULT
	}
	/// <summary>
	///		Specifies the JPEG chroma subsampling.
	/// </summary>
	public enum enumSaveJPEGSubSampling
	{
		SS_111,
		SS_211,
		SS_411,
		/// <summary>
		/// SS_211v is 3, placed after SS_411 at 2, because numbering follows declaration order and
		/// not the name.
		/// </summary>
		SS_211v,
		JPEG_SUBSAMP_411 = SS_411,
		ISS411 = SS_411,
		Sub41 = SS_411
	}
	/// <summary>
	///		Specifies the LJP method.
	/// </summary>
	public enum enumSaveLJPCompMethod
	{
		LJPMETHOD_JPEG,
		LJP_LOSSLESS = LJPMETHOD_JPEG,
		ISM = LJPMETHOD_JPEG,
		USER = LJPMETHOD_JPEG
	}
	/// <summary>
	///		Specifies the LJP type.
	/// </summary>		
	public enum enumSaveLJPCompType
	{
		LJPTYPE_RGB,
		LJPTYPE_YCBCR,
		LJP_LOSSY = LJPTYPE_RGB,
		ISJPEGLS = LJPTYPE_RGB,
		LOSSLESS = LJPTYPE_RGB
	}
	/// <summary>
	///		Specifies the type of image compression.
	/// </summary>		
	public enum enumSavePDFCompression
	{
		PDF_Uncompressed = 0,
		PDF_CCITTFAX4,
		PDF_Compress_G3_1D,
		PDF_Compress_G3_2D,
		PDF_Compress_G4,
		PDF_Compress_JBIG2,
		PDF_Compress_SequentialJPEG,
		PDF_Compress_CMYK_JPEG,
		/// <summary>
		/// With implicit numbering, PDF_Compress_Default is 8, not 0.
		/// default(enumSavePDFCompression) is PDF_Uncompressed.
		/// </summary>
		PDF_Compress_Default,
		SavePDFCompressionG4 = PDF_Compress_G4,
		IPDFCompressCCITT = PDF_CCITTFAX4,
		None = PDF_Uncompressed
	}
	/// <summary>
	///		Specifies the image Tiff byte order.
	/// </summary>
	public enum enumSaveTIFFByteOrder
	{
		TIFF_INTEL,
		TIFF_MOTOROLA,
		ipByteOrderIntel = TIFF_INTEL,
		IntelByteOrder = TIFF_INTEL
	}
	/// <summary>
	///		Specifies the image Tiff compression.
	/// </summary>
	public enum enumSaveTIFFCompression
	{
		TIFF_Uncompressed,
		TIFF_CCITTRLE,
		TIFF_CCITTFAX3,
		TIFF_CCITTFAX4,
		TIFF_LZW,
		TIFF_PackBits,
		TIFF_JPEG,
		TIFF_Deflate,
		TIFF_CCITTFAX3_2D,
		compressTiffUncompressed = TIFF_Uncompressed,
		compressTiffG4Fax = TIFF_CCITTFAX4,
		ipCompressionNone = TIFF_Uncompressed,
		None = TIFF_Uncompressed
	}
	/// <summary>   
	///		Specifies the scrollbar type.
	/// </summary>
	public enum enumScrollBars
	{
		SB_None,
		SB_Horizontal,
		SB_Vertical,
		SB_Both,
		ScrollbarsNone = SB_None,
		IBScrollBothAlways = SB_Both,
		None = SB_None
	}
	/// <summary>   
	///		Specifies the sharpen filter.
	/// </summary>
	public enum enumSharpenFilter
	{
		SharpenFilter1,
		SharpenFilter2,
		SharpenFilter3
	}
	/// <summary>   
	///		Specifies the blur filter.
	/// </summary>
	public enum enumSoftenFilter
	{
		SoftenFilter1,
		SoftenFilter2,
		SoftenFilter3,
		SoftenFilter4
	}
   	/// <summary>   
	///		Specifies the translation direction
	/// </summary>
	public enum enumTranslate
	{
		TRANS_ViewToPixel,
		TRANS_PixelToView
	}	

/// <summary>
	///		Specifies the color transparency type.
	/// </summary>
	public enum enumTransparencyMatch
	{
		TRANSPARENT_None,
		TRANSPARENT_ClosestMatch,
		TRANSPARENT_ExactMatch,
		TransparencyMatchOff = TRANSPARENT_None,
		IXTColorExact = TRANSPARENT_ExactMatch,
		NotTransparent = TRANSPARENT_None
	}

	/// <summary>   
	///		Specifies the unsharpen filter.
	/// </summary>
	public enum enumUnsharpenFilter
	{
		UnsharpenFilter1,
		UnsharpenFilter2,
		UnsharpenFilter3
	}
	/// <summary>   
	///		Specifies the zoom fit.
	/// </summary>
    public enum enumZoomFit
    {
        ZOOMFIT_WIDTH,
        ZOOMFIT_HEIGHT,
        ZOOMFIT_BEST
    }
	/// <summary>
	///		Lists extended return codes used from the twain get image functions
	/// </summary>
	public enum ixRESULT 
	{
		/// <summary>
		/// Codes 1000 to 1022 are positive but are all ixERROR_TWPRO errors. Test for success by
		/// comparing with ixOK (0), not by checking the sign.
		/// </summary>
		ixERROR_TWPRO_DSINVALIDOP			= 1022,
		ixERROR_TWPRO_NOIMAGE				= 1021,
		ixERROR_TWPRO_NOTAVAILABLE			= 1020,
		ixERROR_TWPRO_BADBITDEPTH			= 1019,
        ixERROR_TWPRO_PIC					= 1018,
		ixERROR_TWPRO_CLIPBOARD				= 1017,
        ixERROR_TWPRO_WRONGCAPTYPE			= 1016,
        ixERROR_TWPRO_BADINDEX				= 1015,
        ixERROR_TWPRO_TSEQERROR				= 1014,
		ixERROR_TWPRO_FTP					= 1013,
		ixERROR_TWPRO_NONETFILES			= 1012,
		ixERROR_TWPRO_NOPICFILES			= 1011,
		ixERROR_TWPRO_NODIB					= 1010,
		ixERROR_TWPRO_BADVALUE				= 1009,
		ixERROR_TWPRO_BADLENGTH				= 1008,
		ixERROR_TWPRO_FORMATNOTSUPPORTED	= 1007,
		ixERROR_TWPRO_FILEWRITE				= 1006,
		ixERROR_TWPRO_CREATEFILE			= 1005,
		ixERROR_TWPRO_CANCELED				= 1004,
		ixERROR_TWPRO_MEMORYALLOC			= 1003,
		ixERROR_TWPRO_FILEOPEN				= 1002,
		ixERROR_TWPRO_TINIT					= 1001,
		ixERROR_TWPRO_TWAIN					= 1000,
		ixERROR_TWPRO_NONE					= 0,
		ixERROR_TIFFTAG_ADDERROR			= -603,
		ixERROR_TIFFTAG_ITEMNOTFOUND        = -602,
		ixERROR_TIFFTAG_TAGNOTFOUND          = -601,
		ixERROR_PRINT_OUT_OF_RANGE          = -501,
		ixERROR_PRINT_NOT_SUPPORTED         = -500,
		ixERROR_NORESOURCES					= -301,
        ixERROR_ICM_NOT_ENABLED             = -202,
        ixERROR_MISSING_OR_BAD_CMYK_PROFILE = -201,
        ixERROR_INVALID_PROFILE             = -200,
        ixERROR_INTERNET_HTTP_NO_CONNECTION = -105,
        ixERROR_INTERNET_HTTP_TO_HTTPS_ON_REDIR = -104,
        ixERROR_INTERNET_SEC_CERT_DATE_INVALID = -103,
        ixERROR_INTERNET_SEC_CERT_CN_INVALID = -102,
        ixERROR_INTERNET_POST_IS_NON_SECURE = -101,
        ixERROR_INTERNET_INVALID_CA         = -100,
        ixERROR_BITMAP_TO_DIB_CONVERSION    = -65,
        ixERROR_LOAD_WATERMARK_IMAGE        = -64,
        ixERROR_INVALID_ADD_ON_LICENSE      = -63,
        ixERROR_INVALID_WEB_INT_LICENSE     = -62,
		ixERROR_NO_LICENSE					= -61,
		ixERROR_OPERATION_NA_FOR_RAWDATA	= -60,
		ixERROR_SHUTDOWN = -59,
		ixERROR_RESUME_THREAD_ERROR = -58,
		ixERROR_IMAGE_HAS_TASKS_PENDING		= -57,
		ixERROR_PROCESSOR_THREAD_CREATION   = -56,
		ixERROR_EVENT_RESPONSE              = -55,
		ixERROR_BUFFER_ACCESS_TIMEOUT		= -54,
		ixERROR_IMAGE_ACCESS_TIMEOUT		= -53,
		ixERROR_NOCURRENTBUFFER             = -52,
		ixERROR_INVALID_AREA_OR_REGION		= -51,
		ixERROR_INVALID_POINTER             = -50,
		ixERROR_INVALID_IMAGE_ID			= -49,
		ixERROR_INVALID_HANDLE				= -48,
		ixERROR_INTERNAL_ERROR              = -47,
		ixERROR_OPTION_NOTINSTALLED			= -46,
		ixERROR_SAVETOBUFFER_FAILED			= -45,
		ixERROR_JPEGCOMMENTADDERROR			= -44,
		ixERROR_JPEGCOMMENTNOTFOUND			= -43,
		ixERROR_NOWINDOW					= -42,
		ixERROR_UNABLETODELETEPAGE			= -41,
	    ixERROR_UNABLETOCROP				= -40,
		ixERROR_LOADLIBTWAIN				= -39,
		ixERROR_INVALIDLICENSE              = -38,
		ixERROR_CAPTURE_FAILED              = -37,
		ixERROR_LLIMAGR6                    = -36,
		ixERROR_UNABLE_TO_DESKEW            = -35,
		ixERROR_INVALIDFILENAME             = -34,
		ixERROR_FTP                         = -33,
		ixERROR_LLWININET                   = -32,
		ixERROR_INVALID_PROPERTY_VALUE      = -31,
		ixERROR_NO_UNODIB                   = -30,
		ixERROR_INVALIDCROP                 = -29,
		ixERROR_BAD_RADIUS                  = -28,
		ixERROR_BAD_ANGLE                   = -27,
		ixERROR_NO_CAPTURE                  = -26,		
		ixERROR_NO_DIB = -25,//0xFFFFFFE7
        ixERROR_NO_IMAGE = ixERROR_NO_DIB,
        ixERROR_PALINDEX_OUT_OF_RANGE		= -24,
		ixERROR_PIXEL_OUT_OF_RANGE          = -23,
		ixERROR_INVALIDPICPASSWORD          = -22,
		ixERROR_INVALIDPAGE					= -21,
		ixERROR_LZWACCESSERROR				= -20,
		ixERROR_UNABLETOSETPICTURE          = -19,
		ixERROR_LOADLIBTIF					= -18,
		ixERROR_FORMATNOTSUPPORTED			= -17,
		ixERROR_CLIPBOARDCOPY				= -16,
		ixERROR_CLIPBOARDPASTE				= -15,
		ixERROR_INVALIDEXT					= -14,
		ixERROR_INVALIDPALETTEFILE			= -13,
		ixERROR_INVALIDOPTION				= -12,
		ixERROR_INVALIDFORMAT				= -11,
		ixERROR_FILEWRITE					= -10,
		ixERROR_CREATEFILE					= -9,
		ixERROR_CANCELED					= -8,
		ixERROR_MEMORYALLOC					= -7,
		ixERROR_FILEREAD                    = -6,
		ixERROR_QUANTIZE                    = -5,
		ixERROR_DITHER                      = -4,
		ixERROR_MEMORYLOCK					= -3,
		ixERROR_FORMATUNKNOWN               = -2,
		ixERROR_FILEOPEN                    = -1,
		/// <summary>
		/// ixERROR_NONE and ixOK share 0, and ixERROR_NO_IMAGE shares -25 with ixERROR_NO_DIB.
		/// ToString on these values may print either name, and a switch cannot have a case for both
		/// names of one value.
		/// </summary>
		ixERROR_NONE						= 0,
		ixOK								= 0
	}	/// <summary>
	///		Specifies the current status of the image buffer.
	/// </summary>	
	public enum ixSTATUS 
	{
		/// <summary>
		/// Status values are bit flags. BUFSTATUS_EMPTY means no bits are set, so test it with
		/// equality and test every other state with a bitwise AND. BUFSTATUS_ERROR is bit 28,
		/// separate from the state bits 0x1 to 0x800, so it can be set alongside any of them.
		/// </summary>
		BUFSTATUS_EMPTY = 0,
		BUFSTATUS_DEFINED = 0x1,
		BUFSTATUS_OPENED = 0x2,
		BUFSTATUS_DECODED = 0x4,
		BUFSTATUS_DECODING = 0x8,

		BUFSTATUS_ERROR = 0x10000000,

		BUFSTATUS_WAIT = 0x10,
		BUFSTATUS_CANCELED = 0x20,
		BUFSTATUS_SHUTDOWN = 0x40,
		BUFSTATUS_IMAGEPROCESSING = 0x100,
		BUFSTATUS_IMAGEPROCESSED = 0x200,
		BUFSTATUS_SAVING = 0x400,
		BUFSTATUS_SAVED = 0x800
		}

}
