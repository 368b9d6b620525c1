/*
 * Declares the numeric constants of the NotateXpress8 namespace: result codes, event ids and
 * types, tools, item and layer traits, menu ids and the style values set through those traits.
 * NotateXpressResult, EventId and EventType have no access modifier, so they are internal, while
 * the rest are public. Many enums repeat another enum's numbers (SubMenuId reuses the BackStyle,
 * PenStyle, PenFillStyle, HatchStyle, TextJustification and MeasurementUnit values; TopMenuId
 * reuses NotateTrait values), so a cast between them keeps the meaning only while those numbers
 * stay equal. Several members are second names for one value, so a value can't tell which name was
 * used.
 */
using System;

namespace DorreVik.WinForms.NotateXpress8
{
    /// ****************************************************************
    /// NotateXpress
    /// ****************************************************************
    /// Worker Error Enum
    enum NotateXpressResult
                {
            /// <summary>
            /// Ok and Error_None are both 0, so success tests work under either name. The error
            /// codes run without gaps from 3000 to 3052.
            /// </summary>
            Ok = 0,
            Error_None = 0,
            Error_UnableLoadAnnotationDll = 3000,
            Error_UnableInitAnnotationDll = 3001,
            Error_InvalidHwnd = 3002,
            Error_AnnotationDllLoaded = 3003,
            Error_NoCurrentLayer = 3004,
            Error_InvalidToolException = 3005,
            Error_InvalidAnnotation = 3006,
            Error_FileRead = 3007,
            Error_FileWrite = 3008,
            Error_FileOpen = 3009,
            Error_UnableToCreateStorage = 3010,
            Error_StorageStream = 3011,
            Error_InvalidColorType = 3012,
            Error_InvalidLayer = 3013,
            Error_InvalidFont = 3014,
            Error_InvalidAttribute = 3015,
            Error_NoSelection = 3016,
            Error_Copy = 3017,
            Error_NotSupported = 3018,
            Error_Branding = 3019,
            Error_MaxLayers = 3020,
            Error_CreateLayer = 3021,
            Error_InvalidOrientation = 3022,
            Error_InvalidVariant = 3023,
            Error_InvalidPassword = 3024,
            Error_InvalidPoint = 3025,
            Error_ItemNotFound = 3026,
            Error_InvalidItemType = 3027,
            Error_OutOfMemory = 3028,      
            Error_EntryNotFound = 3029,
            Error_NoToolChange = 3030,
            Error_NoText = 3031,
            Error_InsufficientPoints = 3032,
            Error_InvalidContext = 3033,
            Error_InvalidMode = 3034,
            Error_Clipboard = 3035,
            Error_InvalidContextId = 3036,
            Error_InvalidWangType = 3037,
            Error_DuplicateMenuId = 3038,
            Error_InvalidMenuId = 3039,
            Error_InvalidTextOrientation = 3040,
            Error_InvalidCursorType = 3041,
            Error_InvalidTiffAnnType = 3042,
            Error_BrandingSourceDib = 3043,
            Error_InvalidHatchStyle = 3044,
            Error_GroupCreation = 3045,
            Error_InvalidGroup = 3046,
            Error_DuplicateItem = 3047,
			Error_InvalidItem = 3048,
			Error_InvalidTextJustification = 3049,
			Error_InvalidFontScaling = 3050,
			Error_InvalidErrorLevel = 3051,
			Error_InvalidParameter = 3052,

			/// <summary>
			/// After 3052 the numbering jumps to 3100. A cast of any number from 3053 to 3099 gives
			/// a value that no name matches, and ToString prints only the number.
			/// </summary>
			Error_ObjectNotConnected = 3100,
			Error_FileOneLayer = 3101
        };//enum NotateXpressResult

    /// Notate Event Enum
    enum EventId
    {
        /// <summary>
        /// Ids 1 to 12 run without gaps, then the list jumps to 17. No name exists for 13 through
        /// 16, so a switch over these names never matches those numbers.
        /// </summary>
        Event_Annotation        = 1,
        Event_LayerChange       = 2,
        Event_GetLayerPassword  = 3,
        Event_Stamping          = 4,
        Event_RunMode           = 5,
        Event_PaletteMenu       = 6,
        Event_UserDraw          = 7,
        Event_ItemChanged       = 8,
        Event_CurrentLayerChange= 9,
        Event_ContextMenu       = 10,
        Event_UserGroupCreated	= 11,
        Event_UserGroupDestroyed = 12,
        Event_Menu              = 17,
        Event_Toolbar           = 18,
        Event_LayerRestored     = 19,
    };//enum EventId

    /// Notate Event Type Enum
    enum EventType
    {
        /// <summary>
        /// 1006 is skipped, and the group and layer events sit apart at 2001 and 2002.
        /// </summary>
        Add = 1001,
        Move = 1002,
        Delete = 1003,
        Select = 1004,
        EndSelect = 1005,
        Dirty = 1007,
        Tool = 1008,
        Stamp = 1009,
        Click = 1010,
        MouseDown = 1011,
        MouseUp = 1012,
        DoubleClick = 1013,
        RightClick = 1014,
        ToolChange = 1015,
        MouseMove = 1016,
        EnterTextEdit = 1017,
        ExitTextEdit = 1018,
		GroupSelected = 2001,
		LayerAdd = 2002,

		// the names NotateXpress.cs uses
		AnnotationAdd = Add,
		/// <summary>
		/// Each alias has the same number as its target, so Enum.ToString on such a value may
		/// return either name. Compare values, not names.
		/// </summary>
		AnnotationMove = Move,
		AnnotationDelete = Delete,
		AnnotationSelect = Select,
		AnnotationEndSelect = EndSelect,
		TextEditStart = EnterTextEdit,
		TextEditEnd = ExitTextEdit
    };//enum EventType

    /// <summary>
    /// Edit is 0, so a zeroed field or default(AnnotationMode) reads as Edit.
    /// </summary>
    public enum AnnotationMode { Edit = 0, Interactive = 1 };
    public enum AnnotationType { ImagingForWindows = 0, NotateXpress = 1, TMSSequoia = 2};
    /// <summary>
    /// Only NoTool and PointerTool have explicit values. Every later tool counts up by one from
    /// 0x1000: TextTool is 0x1001 and RulerTool is 0x100B. Inserting or reordering a member here
    /// renumbers every tool after it.
    /// </summary>
    public enum AnnotationTool   {
             NoTool = 0,
             PointerTool = 0x1000,
             TextTool,
             RectangleTool,
             EllipseTool,
             PolygonTool,
             PolyLineTool,
             LineTool,
             FreehandTool,
             StampTool,
             ImageTool,
             ButtonTool,
             RulerTool,

             // the names the element and toolbar classes use
             AnnoNone = NoTool,
             Text = TextTool,
             Rectangle = RectangleTool,
             Ellipse = EllipseTool,
             Polygon = PolygonTool,
             /// <summary>
             /// AnnoPolygonFixed and Polygon both equal PolygonTool (0x1004), so the two can't be
             /// told apart at run time.
             /// </summary>
             AnnoPolygonFixed = PolygonTool,
             Polyline = PolyLineTool,
             Line = LineTool,
             FreeHand = FreehandTool,
             Stamp = StampTool,
             Image = ImageTool,
             Button = ButtonTool,
             Ruler = RulerTool
         };

    public enum WangType { TypedText = 7, Note = 10 };

    /// <summary>
    /// Inches to Kilometers run 2049 to 2059 (0x801 to 0x80B), 2060 is skipped, and Pixels and
    /// Twips take 2061 and 2062. SubMenuId's ruler entries use the same numbers.
    /// </summary>
    public enum MeasurementUnit
         {
             /* for Conversions */
             Inches = 2049,
             Feet = 2050,
             Yards = 2051,
             Miles = 2052,
             MicroMeters = 2053,
             Millimeters = 2054,
             Centimeters = 2055,
             Decimeters = 2056,
             Meters = 2057,
             Dekameters = 2058,
             Kilometers = 2059,

             /* for Annotation */
             Pixels = 2061,
             Twips = 2062
         };

    ///****************************************************************
    /// BackStyle
    /// ****************************************************************
    /// Background style
    public enum BackStyle
         {
             /// <summary>
             /// Same numbers as SubMenuId.BackStyleTransparent through BackStyleTranslucent, so a
             /// chosen menu id casts straight to a BackStyle.
             /// </summary>
             Transparent = 3001,
             Opaque = 3002,
             Translucent = 3003
         };

    /// ****************************************************************
    /// NotateTraits
    /// ****************************************************************
    public enum NotateTrait {	
		// Item Properties
		PenColor = 0x0001,
        /// <summary>
        /// Each trait has an explicit value, and numbers missing from the list, such as 0x0006,
        /// 0x000D and 0x0012, have no name.
        /// </summary>
        TextColor = 0x0002,
        BackColor = 0x0003,
        FillColor = 0x0004,
        PenWidth = 0x0005,
        BoundingRectangle = 0x0007,
        HighlightBack = 0x0008,
        HighlightFill = 0x0009,
        Text = 0x000A,
        LogFont = 0x000B,
        NumPoints = 0x000C,
        EndPointStyle = 0x000E,
        TransparentColor = 0x000F,
        BackStyle    = 0x0010,
        DibPtr = 0x0011,
		
		/// <summary>
		/// Locked (0x13) and ShowHandles (0x18) are declared ahead of AutoSize (0x14). Because
		/// every value is explicit, declaration order does not change any number.
		/// </summary>
		Locked = 0x0013,
		ShowHandles = 0x0018,
        AutoSize = 0x0014,
        Visible = 0x0015,    
              
        BevelLightColor = 0x0016,
        BevelShadowColor = 0x0017,

        // New to release 8.0
        Moveable = 0x0019,
        PenStyle = 0x001A,
        PenFillStyle = 0x001B,
        TextOrientation = 0x001C,
        Selected = 0x001D,
        Sizeable = 0x0021,
        CreateTime = 0x0022,
        UserDraw = 0x0024,
        TextLocked = 0x0025,
        HatchStyle = 0x0026,
        HatchColor = 0x0027,
        TextJustification = 0x0029,

		// the names the polygon classes use
		BookBackStyle = BackStyle,
		/// <summary>
		/// Inside the enum, a simple name resolves to a member of this enum. So BookBackStyle is
		/// NotateTrait.BackStyle (0x10), not the BackStyle enum, BookHatchStyle is 0x26 and
		/// PolyPtCount is 0x0C.
		/// </summary>
		BookHatchStyle = HatchStyle,
		PolyPtCount = NumPoints,

		// overloaded traits
        ElementType = 0x0080,
        /// <summary>
        /// The overloaded traits sit in their own 0x0080 block, apart from the per-item properties
        /// below 0x0030.
        /// </summary>
        ToolType = 0x0081,
        InteractMode = 0x0082,
        SaveAnnotations = 0x0084,
        LoadAnnotations = 0x0086,
        FontScaling = 0x0087,
		MleCompatible = 0x0088,
		UnicodeMode = 0x008A,

		RecalibrateXdpi = 0x008C,
		RecalibrateYdpi = 0x008D,

        // Layer traits
        LayerName = 0x0200,
        /// <summary>
        /// Layer traits use 0x0200 and 0x0300 and don't overlap any item trait number.
        /// </summary>
        Active = 0x0201,
        Author = 0x0300,
        Comments = 0x0301,
        Subject = 0x0302,
        Title = 0x0303,
        Description = 0x0304,

        Points = 0x0400,
        UserLong = 0x0500,
        UserString = 0x0501,
        /// <summary>
        /// Each unit abbreviation trait is the matching MeasurementUnit value plus 0x20. For
        /// example, InchesAbbreviation 0x0821 is Inches 0x0801 + 0x20.
        /// </summary>
        Abbreviation         = 0x0820,
        InchesAbbreviation      = 0x0821,
        /// <summary>
        /// The values from here to KilometersAbbreviation are implicit, counting up from 0x0821:
        /// FeetAbbreviation is 0x0822 and KilometersAbbreviation is 0x082B.
        /// </summary>
        FeetAbbreviation,
        YardsAbbreviation,
        MilesAbbreviation,
        MicroMetersAbbreviation,
        MillimetersAbbreviation,
        CentimetersAbbreviation,
        DecimetersAbbreviation,
        MetersAbbreviation,
        DekametersAbbreviation,
        KilometersAbbreviation,

        /// <summary>
        /// Explicit again, which skips 0x082C in the same way MeasurementUnit skips 2060. This
        /// keeps the plus-0x20 match: Pixels 0x080D becomes 0x082D.
        /// </summary>
        PixelsAbbreviation = 0x082D,
        TwipsAbbreviation        = 0x082E,

        /// <summary>
        /// MeasureChoice (0x0841) is listed before ShowAbbreviation (0x0840). TopMenuId repeats
        /// these five numbers and Fixed.
        /// </summary>
        MeasureChoice            = 0x0841,
        ShowAbbreviation         = 0x0840,
        ShowLength              = 0x0842,
        GaugeLength              = 0x0843,
        Precision               = 0x0844,
        ShowGauge                = 0x0845,

        Fixed                   = 0x0880,

		WangType = 0x8F6F,
		TMSNote = 0x9000
	};//public enum NotateTrait {	

    /// ****************************************************************
    /// MenuId for Event_ContextMenu | Event_Menu
    /// ****************************************************************
    public enum TopMenuId
    {
    // Main menu Id's
         PenColor = 1,
         /// <summary>
         /// Each attribute menu id equals the NotateTrait value of the same attribute. For example,
         /// Font is 11, which is LogFont 0x000B, and TextJustification is 41, which is 0x0029.
         /// </summary>
         TextColor = 2,
         BackColor = 3,
         FillColor = 4,
         PenWidth = 5,
         Font = 11,
         TransparentColor = 15,
         BackStyle = 16,
         Locked = 19,
         BevelLightColor= 22,
         BevelShadowColor= 23,

    // NEW Menu Ids for 8.0
         Moveable=25,
        PenStyle=26,
        PenFillStyle=27,
        TextOrientation=28,
        Sizeable=33,
        TextLocked=37,
        HatchStyle=38,
        HatchColor=39,
        TextJustification=41,

        /// <summary>
        /// Edit commands take 1000 and up, and the z-order and nudge commands start at 1536
        /// (0x600). Neither range meets the trait-based ids above.
        /// </summary>
        Cut = 1000,
         Copy = 1001,
         Paste = 1002,
         Delete = 1007,
         SeparatorBar = 1010,
         NudgeUp = 1536,
         NudgeDown = 1537,
         BringItemToFront = 1538,
         SendItemToBack = 1539,

         MeasureChoice            = 0x0841,
         ShowAbbreviation         = 0x0840,
         ShowLength              = 0x0842,
         ShowGauge                = 0x0845,

         Fixed                   = 0x0880
     }

     public enum SubMenuId
     {
                /// <summary>
                /// PenWidthN is 2000 + N, so a width from 0 to 9 maps to its menu id by addition.
                /// </summary>
                PenWidth0 = 2000,
                PenWidth1 = 2001,
                PenWidth2 = 2002,
                PenWidth3 = 2003,
                PenWidth4 = 2004,
                PenWidth5 = 2005,
                PenWidth6 = 2006,
                PenWidth7 = 2007,
                PenWidth8 = 2008,
                PenWidth9 = 2009,

                /// <summary>
                /// Only RulerInches is explicit, so the next ten members run 0x0802 to 0x080B.
                /// These are exactly MeasurementUnit's Feet to Kilometers.
                /// </summary>
                RulerInches      = 0x0801,
                RulerFeet,
                RulerYards,
                RulerMiles,
                RulerMicroMeters,
                RulerMillimeters,
                RulerCentimeters,
                RulerDecimeters,
                RulerMeters,
                RulerDekameters,
                RulerKilometers,

                /// <summary>
                /// Restarting at 0x080D keeps RulerPixels and RulerTwips equal to
                /// MeasurementUnit.Pixels (2061) and Twips (2062).
                /// </summary>
                RulerPixels    = 0x080D,
                RulerTwips,

                BackStyleTransparent = 3001,
                BackStyleOpaque = 3002,
                BackStyleTranslucent = 3003,

                /// <summary>
                /// Implicit increments give 5001 to 5004, the same numbers as the PenStyle enum.
                /// </summary>
                PenStyleSolid             = 5000,
                PenStyleDash,
                PenStyleDot,
                PenStyleDashDot,
                PenStyleDashDotDot,

                /// <summary>
                /// The values descend and each is explicit. They match PenFillStyle member for
                /// member.
                /// </summary>
                PenFillStyleOpaque        = 5513,
                PenFillStyleTranslucent   = 5509,
                PenFillStyleInvert        = 5507,

                /// <summary>
                /// HatchStyleNone is 5999, and the implicit values after it run 6000 to 6005,
                /// matching HatchStyle.
                /// </summary>
                HatchStyleNone            = 5999,
                HatchStyleHorizontal,
                HatchStyleVertical,
                HatchStyleForwardDiagonal,
                HatchStyleBackwardDiagonal,
                HatchStyleCross,
                HatchStyleDiagonalCross,

                TextJustificationLeft      = 7000,
                TextJustificationRight,
                TextJustificationCenter,

                /// <summary>
                /// Each menu id is 7100 plus the angle in degrees: 7190, 7280 and 7370.
                /// TextOrientation instead stores tenths of a degree.
                /// </summary>
                TextOrientation0          = 7100,               /* normal text orientation */
                TextOrientation90         = 7190,               /* normal text rotated 90 degrees counter-clockwise */
                TextOrientation180        = 7280,               /* normal text flipped upside down */
                TextOrientation270        = 7370,               /* normal text rotated 270 degrees (rotated 90 degrees clockwise) */
     }//public enum SubMenuId


    public enum ErrorLevelInfo
    {
        /// <summary>
        /// Values climb with the amount of detail, from 0 up to 2.
        /// </summary>
        Production = 0,
        Development = 1,
        Detailed = 2
    }

    /// ****************************************************************
    /// Pen Style
    /// ****************************************************************
    public enum PenStyle
    {
        /// <summary>
        /// Same numbers as SubMenuId's PenStyle entries, so a menu id from 5000 to 5004 casts
        /// directly.
        /// </summary>
        Solid = 5000,
        Dash = 5001,
        Dot = 5002,
        DashDot = 5003,
        DashDotDot = 5004
    };

    /// ****************************************************************
    /// Pen Fill Style
    /// ****************************************************************
    public enum PenFillStyle
    {
        Opaque = 5513,
        Translucent = 5509,
        Invert = 5507
    };

    /// ****************************************************************
    /// Text Orientation
    /// ****************************************************************
    public enum TextOrientation
    {
        /// <summary>
        /// Each value is the angle times ten. For example, Degree90 is 900, which differs from the
        /// SubMenuId menu id 7190.
        /// </summary>
        Degree0 = 0,               /* normal text orientation */
        Degree90 = 900,               /* normal text rotated 90 degrees counter-clockwise */
        Degree180 = 1800,               /* normal text flipped upside down */
        Degree270 = 2700               /* normal text rotated 270 degrees (rotated 90 degrees clockwise) */
    };

    /// ****************************************************************
    /// Gauge Endpoint Style
    /// ****************************************************************
    public enum EndPointStyle
    {
        /// <summary>
        /// Used with the EndPointStyle trait (0x000E). Plain is 0, so an unset field reads as
        /// Plain.
        /// </summary>
        Plain = 0,
        Arrow = 1,
    }

    /// ****************************************************************
    /// Text Justification
    /// ****************************************************************
    public enum TextJustification
    {
        Left = 7000,
        Right = 7001,
        Center = 7002
    };

    /// ****************************************************************
    /// Menu Type
    /// ****************************************************************
    public enum MenuType
    {
        /// <summary>
        /// Counts from 1, so 0 has no name.
        /// </summary>
        Context = 1,
        Toolbar = 2,
    };

    /// ****************************************************************
    /// The Hatch Style
    /// ****************************************************************
    public enum HatchStyle
    {
         /// <summary>
         /// None sits at 5999, one below Horizontal, and the rest run without gaps to 6005.
         /// </summary>
         None = 5999,
         Horizontal = 6000,
         Vertical = 6001,
         ForwardDiagonal = 6002,
         BackwardDiagonal = 6003,
         Cross = 6004,
         DiagonalCross = 6005
    };

    /// ****************************************************************
    /// The Cursor Selection state 
    /// ****************************************************************
    public enum CursorSelection
    {
        /// <summary>
        /// Numbered from 0 in the order the names are listed.
        /// </summary>
        Creating = 0,
        Selecting = 1,
        Moving = 2
    }

    /// ****************************************************************
    /// Font Scaling 
    /// ****************************************************************
    public enum FontScaling 
    {
        /// <summary>
        /// Used with the FontScaling trait (0x0087). Normal is 0, so a default value means no
        /// scaling by resolution.
        /// </summary>
        Normal	    = 0,
		ResolutionY = 1,
	}

    /// ****************************************************************
    /// Auto Size Properties 
    /// ****************************************************************
    public enum AutoSize
    {
        /// <summary>
        /// Used with the AutoSize trait (0x0014). None is 0, the default value.
        /// </summary>
        None = 0,
        ToContents = 1
    }
}//namespace DorreVik.WinForms.NotateXpress8
