using System;
using System.Drawing;
namespace DorreVik.WinForms.NotateXpress8
{
/////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// RulerTool class - represents a <see cref = "DorreVik.WinForms.NotateXpress8.Element">Element</see> in a LayerCollection
/// </summary>
/// <remarks>
///    
///    <para><B>Requirements:</B> &nbsp;</para>
///   <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
///   <para>Class: <B>RulerTool</B></para>
///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
/// 
/// <example>
/// 
/// <para>[Visual Basic Code]</para>
/// <code>
/// 'Create a new RulerTool
/// Dim RulerTool1 As RulerTool = New RulerTool
/// 
/// 'Add the Element the layer
/// Layer1.Elements.Add(RulerTool1)
/// 
/// </code>
/// <para>[C# Code]</para>
/// <code>
/// //Create a new RulerTool
/// RulerTool RulerTool1 = new RulerTool();
/// 
/// //Add the Element the layer
/// Layer1.Elements.Add(RulerTool1);
/// 
/// </code>
/// </example>
/// 
/// </remarks>
/// 
/// <seealso cref="DorreVik.WinForms.NotateXpress8.Element"><B>Element</B></seealso>
/// <seealso cref="DorreVik.WinForms.NotateXpress8.Layer"><B>Layer</B></seealso>
/// <seealso cref="DorreVik.WinForms.NotateXpress8.LayerCollection"><B>LayerCollection</B></seealso>
/// 
//////////////////////////////////////////////////////////////////////////////////////////
/// 
public class RulerTool : Element
{
    //attribute cache   
    //3110  RULER_ATTR_PEN_WIDTH	
    private int lclPenWidth = 2;
    //3111  RULER_ATTR_GAUGE_LENGTH
    private int lclGaugeLength = 30;
    //3112  RULER_ATTR_PRECISION
    private int lclPrecision = 2;
    //3115	RULER_ATTR_RULER_LENGTH
    private float lclRulerLength = 0.0F;
    //3088	RULER_ATTR_SHOW_ABBREV	
    private bool lclShowAbbreviation = false;
    //3090	RULER_ATTR_SHOW_LENGTH	
    private bool lclShowLength = true;
    //3093	RULER_ATTR_SHOW_GAUGE	
    private bool lclShowGauge = true;
    //3116  RULER_ATTR_LOG_FONT	
    private Font lclLogFont = new Font("Times New Roman", 15);
    //1     NX_ATTR_PEN_COLOR
    private Color lclPenColor = new Color();
    //2	    NX_ATTR_TEXT_COLOR
    private Color lclTextColor = new Color();
    //3	    NX_ATTR_BACK_COLOR	
    private Color lclBackColor = new Color();
    //16	NX_ATTR_BACK_STYLE	
    private BackStyle lclBackStyle = BackStyle.Transparent;
    //14	NX_ATTR_ENDPTSTYLE		
    private EndPointStyle lclEndPointStyle = EndPointStyle.Plain;
    //26	NX_ATTR_PEN_STYLE
    private PenStyle lclPenStyle = PenStyle.Solid;
    //27  PenFillStyle
    private PenFillStyle lclPenFillStyle = PenFillStyle.Opaque;
    //3089	RULER_ATTR_MEASURE_UNTIS
    private MeasurementUnit lclMeasurementUnit = MeasurementUnit.Inches;

    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// RulerTool class constructor
    /// </summary>
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Instantiate the RulerTool.
    /// Dim RulerTool1 As RulerTool = New RulerTool
    /// 
    /// 'Add the RulerTool to the layer
    /// Layer1.Elements.Add(RulerTool1)
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Instantiate the RulerTool.
    /// RulerTool RulerTool1 = new RulerTool();
    /// 
    /// //Add the RulerTool to the layer
    /// Layer1.Elements.Add(RulerTool1);
    /// 
    /// </code>
    /// </example>
    /// 
    /// </remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.Element"><B>Element</B></seealso>
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.Layer"><B>Layer</B></seealso>
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.LayerCollection"><B>LayerCollection</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public RulerTool()
    {

        // initial default colors
        lclPenColor = Color.Blue;
        // Field initializers leave the three colors as Color.Empty, which ToWin32 would send as 0.
        // Together with the pen color above, these assignments make an unattached tool start with
        // a blue pen, black text and a white background.
        lclTextColor = Color.Black;
        lclBackColor = Color.White;

    }

    /// <summary>
    /// Writes every cached attribute to the native element ElementId under InternalNotateID.
    /// Setters only cache while NotateId is zero, so this is where those values reach the element.
    /// Each id used here must match the one the matching property uses: pen width 5, gauge length
    /// 2115, precision 2116, abbreviation 2112, show length 2114, show gauge 2117, units 2113,
    /// colors 1/2/3, back style 16, end points 14, pen style 26, fill 27. If the ids differ, the
    /// cached value lands in an attribute its property never reads back. This path passes no
    /// LayerId, unlike the property accessors.
    /// </summary>
    protected internal override void SetSpecificElement(int InternalNotateID)
    {
        //3110  RULER_ATTR_PEN_WIDTH
        int err = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, ElementId, 5, lclPenWidth);
        // A nonzero return is the native error code. Each attribute has its own check, so whether
        // a failure stops the remaining writes depends on HandleNotateError.
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        //3111  RULER_ATTR_GAUGE_LENGTH
        err = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, ElementId, 2115, lclGaugeLength);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        //3112  RULER_ATTR_PRECISION
        err = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, ElementId, 2116, lclPrecision);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        //3088	RULER_ATTR_SHOW_ABBREV
        err = WorkerImports.WrkrPrgSetElementAttributeBool(InternalNotateID, ElementId, 2112, lclShowAbbreviation);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        //3090	RULER_ATTR_SHOW_LENGTH	
        err = WorkerImports.WrkrPrgSetElementAttributeBool(InternalNotateID, ElementId, 2114, lclShowLength);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        //3093	RULER_ATTR_SHOW_GAUGE	
        err = WorkerImports.WrkrPrgSetElementAttributeBool(InternalNotateID, ElementId, 2117, lclShowGauge);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        // 3116  RULER_ATTR_LOG_FONT
        IntPtr lFont = lclLogFont.ToHfont();
        // ToHfont creates a new GDI font handle from lclLogFont. That handle is released with
        // DeleteObject once the native call returns, so the element must not keep using the handle
        // afterwards.
        err = WorkerImports.WrkrElementSetFont(InternalNotateID, ElementId, lFont);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }
        // Releases the handle made by ToHfont above. Each call to this method creates a new one.
        WorkerImports.DeleteObject(lFont);

        //1     NX_ATTR_PEN_COLOR
        int oleColor = 0;
        // ToWin32 packs the color as 0x00BBGGRR and drops alpha. Color.Blue (R 0, G 0, B 255)
        // becomes 0x00FF0000, which is 16711680. Color.Red becomes 255.
        oleColor = System.Drawing.ColorTranslator.ToWin32(lclPenColor);
        err = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, ElementId, 1, oleColor);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        //2	    NX_ATTR_TEXT_COLOR
        oleColor = System.Drawing.ColorTranslator.ToWin32(lclTextColor);
        err = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, ElementId, 2, oleColor);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        //3	    NX_ATTR_BACK_COLOR	
        oleColor = System.Drawing.ColorTranslator.ToWin32(lclBackColor);
        err = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, ElementId, 3, oleColor);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        //16	NX_ATTR_BACK_STYLE	
        err = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, ElementId, 16, (int)lclBackStyle);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        //14	NX_ATTR_ENDPTSTYLE
        err = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, ElementId, 14, (int)lclEndPointStyle);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }
        //26	NX_ATTR_PEN_STYLE	
        err = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, ElementId, 26, (int)lclPenStyle);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        //27  NX_ATTR_PENFILL_STYLE	
        err = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, ElementId, 27, (int)lclPenFillStyle);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

        //3089	RULER_ATTR_MEASURE_UNTIS
        err = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, ElementId, 2113, (int)lclMeasurementUnit);
        if (0 != err)
        {
            ErrorHandler.HandleNotateError(err);
        }

    }


    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// SetAbbreviation 
    /// </summary>     
    /// 
    ///<param name = "measurementUnit">measurement unit to set</param>
    ///<param name = "abbreviation">abbreviation measurement unit</param>
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    ///
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.SetAbbreviation(MeasurementUnit.HundredthsOfAnInch, "HundredthsOfAnInch")
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.SetAbbreviation(MeasurementUnit.HundredthsOfAnInch, "HundredthsOfAnInch");
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    public void SetAbbreviation(DorreVik.WinForms.NotateXpress8.MeasurementUnit measurementUnit, string abbreviation)
    {
        // The abbreviation is a default attribute of the whole NotateId, not of this element. No
        // LayerId or ElementId is passed, so it changes the text for that unit on every element
        // sharing the NotateId. Nothing is cached, so while detached the call stores nothing and
        // only reports 3100.
        if (0 != NotateId)
        {
            // The attribute id is the unit value plus 32 (2081 - 2049). A unit value of 2049 maps
            // to 2081, 2050 maps to 2082, and so on. The arithmetic only lands in that run when
            // MeasurementUnit values start at 2049. Any other value gives an id outside it.
            int err = 0;
            //3117  NXR_ATTR_MEASURE_INCHES
            //3118  NXR_ATTR_MEASURE_MILLIMETERS
            //3119  NXR_ATTR_MEASURE_PIXELS
            //3120  NXR_ATTR_MEASURE_POINTS
            //3121  NXR_ATTR_MEASURE_TWIPS
            //3122  NXR_ATTR_MEASURE_FT_IN
            //3123  NXR_ATTR_MEASURE_METERS
            //3124  NXR_ATTR_MEASURE_HTHS_IN
            err = WorkerImports.WrkrSetDefaultAttributeString(NotateId, 2081 + (int)measurementUnit - 2049, abbreviation);
            if (0 != err)
            {
                ErrorHandler.HandleNotateError(err);
                return;
            }
        }
        else
        {
            ErrorHandler.HandleNotateError(3100);
            return;
        }
    }


    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// GetAbbreviation 
    /// </summary>     
    /// 
    ///<param name = "measurementUnit">measurement unit to get</param>
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    ///
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default hundreths of an inch
    /// MsgBox("Hundreths of an inch:" + RulerTool1.GetAbbreviation(MeasurementUnit.HundredthsOfAnInch))
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default hundreths of an inch
    /// MessageBox.Show("Hundreths of an inch:" + RulerTool1.GetAbbreviation(MeasurementUnit.HundredthsOfAnInch));
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public string GetAbbreviation(DorreVik.WinForms.NotateXpress8.MeasurementUnit measurementUnit)
    {
        // Starts empty and is passed by ref. This value is returned when detached. After a failed
        // read it holds whatever the call left in it.
        string Abbreviation = "";
        if (0 != NotateId)
        {
            // Uses the same unit-to-id mapping as SetAbbreviation, so the two must change
            // together.
            int err = 0;
            //3117  NXR_ATTR_MEASURE_INCHES
            //3118  NXR_ATTR_MEASURE_MILLIMETERS
            //3119  NXR_ATTR_MEASURE_PIXELS
            //3120  NXR_ATTR_MEASURE_POINTS
            //3121  NXR_ATTR_MEASURE_TWIPS
            //3122  NXR_ATTR_MEASURE_FT_IN
            //3123  NXR_ATTR_MEASURE_METERS
            //3124  NXR_ATTR_MEASURE_HTHS_IN
            err = WorkerImports.WrkrGetDefaultAttributeString(NotateId, 2081 + (int)measurementUnit - 2049, ref Abbreviation);
            if (0 != err)
            {
                ErrorHandler.HandleNotateError(err);
            }
        }
        else
        {
            ErrorHandler.HandleNotateError(3100);
        }
        return Abbreviation;
    }


    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// PenWidth property - the width of the pen used to draw the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.PenWidth = 4
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.PenWidth = 4;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public int PenWidth
    {
        get
        {
            if (0 != NotateId)
            {
                // With NotateId zero no native call is made, and the cache alone is the property's
                // state. When attached, the cache field is the out target, so each read overwrites
                // it with the element's current value. Later detached reads return that value.
                int err = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, 5, out lclPenWidth);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }

            return lclPenWidth;
        }
        set
        {
            // The cache is updated first and unconditionally. A value set while detached is kept
            // for SetSpecificElement; when attached, it is also pushed straight to the element.
            // Every setter in this class follows this order.
            lclPenWidth = value;

            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, 5, value);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// GaugeLength property - the length of the ticks along the ruler
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.GaugeLength = 30
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.GaugeLength = 30;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public int GaugeLength
    {
        get
        {
            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, 2115, out lclGaugeLength);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }

            return lclGaugeLength;
        }
        set
        {

            lclGaugeLength = value;

            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, 2115, value);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Precision property - the number of significant digits used in the measurement display
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.Precision = 2
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.Precision = 2;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public int Precision
    {
        get
        {
            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, 2116, out lclPrecision);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }

            return lclPrecision;
        }
        set
        {
            lclPrecision = value;

            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, 2116, value);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// ShowAbbreviation property - turns on the particular unit of measurement acronyms when
    /// displaying the length of the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.ShowAbbreviation = True
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.ShowAbbreviation = true;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public bool ShowAbbreviation
    {
        get
        {
            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrGetObjectAttributeBool(NotateId, LayerId, ElementId, 2112, out lclShowAbbreviation);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
            return lclShowAbbreviation;
        }
        set
        {
            lclShowAbbreviation = value;

            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrSetObjectAttributeBool(NotateId, LayerId, ElementId, 2112, value);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }


    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// ShowLength property - turns on and off the textual display of the length of the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.ShowLength = True
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.ShowLength = true;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public bool ShowLength
    {
        get
        {
            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrGetObjectAttributeBool(NotateId, LayerId, ElementId, 2114, out lclShowLength);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }

            return lclShowLength;
        }
        set
        {

            lclShowLength = value;

            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrSetObjectAttributeBool(NotateId, LayerId, ElementId, 2114, value);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }


    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// ShowGauge property - turns on and off additional checkmarks along the line length and
    /// its width that represent the length measurements
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.ShowGauge = True
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.ShowGauge = true;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public bool ShowGauge
    {
        get
        {
            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrGetObjectAttributeBool(NotateId, LayerId, ElementId, 2117, out lclShowGauge);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }

            return lclShowGauge;
        }
        set
        {
            lclShowGauge = value;

            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrSetObjectAttributeBool(NotateId, LayerId, ElementId, 2117, value);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// TextFont property - the font used to display the length of the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// Dim MyFont as New System.Drawing.Font("Arial",11,FontStyle.Regular)
    /// RulerTool1.TextFont = MyFont
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// System.Drawing.Font MyFont =  new System.Drawing.Font("Arial",11,FontStyle.Regular);
    /// RulerTool1.TextFont = MyFont;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////

    public Font TextFont
    {
        get
        {
            if (0 != NotateId)
            {
                // 3116  RULER_ATTR_LOG_FONT
                int err = 0;
                IntPtr lFont;
                err = WorkerImports.WrkrPrgGetItemFont(NotateId, LayerId, ElementId, out lFont);

                // A new Font is built from the returned handle on every attached read, and it
                // replaces lclLogFont. Callers get a different object each time, so fonts should
                // be compared by value, not by reference.
                lclLogFont = Font.FromHfont(lFont);

                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }

            return lclLogFont;
        }
        set
        {
            // Stores the caller's Font object itself, not a copy. A null value throws
            // NullReferenceException at ToHfont below when attached, or later in
            // SetSpecificElement when not.
            lclLogFont = value;

            if (0 != NotateId)
            {
                int err;
                IntPtr lFont = lclLogFont.ToHfont();
                err = WorkerImports.WrkrPrgSetItemFont(NotateId, LayerId, ElementId, lFont);
                // The handle is released before the error is reported, so it is freed whether or
                // not the write succeeded. Every ToHfont call makes a fresh handle, and without
                // this release each write would hold one more GDI object.
                WorkerImports.DeleteObject(lFont);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }

        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// PenColor property - the color of the pen used to draw the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.PenColor = System.Drawing.Color.Red
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.PenColor = System.Drawing.Color.Red;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public Color PenColor
    {
        get
        {
            if (0 != NotateId)
            {
                int ole_col;
                int err = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, 1, out ole_col);
                // FromOle reads back the same 0x00BBGGRR layout. Alpha isn't carried, so a partly
                // transparent color reads back fully opaque. The cache is replaced before err is
                // checked, so a failed read still overwrites it with whatever ole_col holds.
                lclPenColor = System.Drawing.ColorTranslator.FromOle(ole_col);

                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }

            return lclPenColor;
        }
        set
        {

            lclPenColor = value;

            if (0 != NotateId)
            {
                // ToWin32 sends the color's current RGB. A system color such as
                // SystemColors.Window is therefore written as a fixed value, not as a system-color
                // reference.
                int err = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, 1, System.Drawing.ColorTranslator.ToWin32(lclPenColor));
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// TextColor property - the color of the text used to display the length of the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.TextColor = System.Drawing.Color.Red
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.TextColor = System.Drawing.Color.Red;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public Color TextColor
    {
        get
        {
            if (0 != NotateId)
            {
                int ole_col;
                int err = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, 2, out ole_col);
                lclTextColor = System.Drawing.ColorTranslator.FromOle(ole_col);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }

            return lclTextColor;
        }
        set
        {
            lclTextColor = value;

            if (0 != NotateId)
            {

                int err = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, 2, System.Drawing.ColorTranslator.ToWin32(lclTextColor));
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// BackColor property - the color of the background of the length display for the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///    <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.BackColor = System.Drawing.Color.Red
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.BackColor = System.Drawing.Color.Red;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public Color BackColor
    {
        get
        {
            if (0 != NotateId)
            {
                int ole_col;
                int err = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, 3, out ole_col);
                lclBackColor = System.Drawing.ColorTranslator.FromOle(ole_col);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }

            return lclBackColor;
        }
        set
        {
            lclBackColor = value;

            if (0 != NotateId)
            {

                int err = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, 3, System.Drawing.ColorTranslator.ToWin32(lclBackColor));
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }


    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// BackStyle property - whether the background of the length display box is opaque or transparent
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///    <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.BackStyle = BackStyle.Opaque
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.BackStyle = BackStyle.Opaque;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public BackStyle BackStyle
    {
        get
        {
            // local transfer for marshalling
            int bStyle = (int)(lclBackStyle);
            // bStyle starts from the cache so that, when detached, the cast below returns the
            // cached style unchanged. When attached, the out argument replaces it.
            if (0 != NotateId)
            {
                // local transfer for marshalling
                bStyle = (int)(lclBackStyle);
                int err = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, 16, out bStyle);

                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
            // The cast runs whether or not the read succeeded, and it has no range check. A native
            // code with no matching member becomes an undefined BackStyle value rather than an
            // error.
            lclBackStyle = (BackStyle)bStyle;
            return lclBackStyle;
        }
        set
        {
            lclBackStyle = value;

            if (0 != NotateId)
            {

                // The enum goes across as its raw numeric code. The same holds for every enum
                // attribute in this class, so member values must equal the native codes. The
                // getters cast the returned code straight back.
                int err = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, 16, (int)(value));
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }

            }
        }
    }


    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// EndPointStyle property - the particular style on the ends of the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///    <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.EndPointStyle = EndPointStyle.OpenArrow
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.EndPointStyle = EndPointStyle.OpenArrow;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public EndPointStyle EndPointStyle
    {
        get
        {
            if (0 != NotateId)
            {
                int endStyle;
                int err = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, 14, out endStyle);
                // Unlike BackStyle, PenStyle and PenFillStyle, the cache changes only on a
                // successful read. A failed read therefore returns the last known style.
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
                else
                {
                    lclEndPointStyle = (EndPointStyle)endStyle;
                }
            }

            return lclEndPointStyle;
        }
        set
        {
            lclEndPointStyle = value;

            if (0 != NotateId)
            {

                int err = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, 14, (int)(value));
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }
    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// PenStyle property - the style of the pen used to draw the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///    <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.PenStyle = PenStyle.Solid
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.PenStyle = PenStyle.Solid;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public PenStyle PenStyle
    {
        get
        {
            // local transfer for marshalling
            int pStyle = (int)(lclPenStyle);
            if (0 != NotateId)
            {
                // local transfer for marshalling
                pStyle = (int)(lclPenStyle);
                int err = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, 26, out pStyle);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
                // Runs even after a failed read, so the cache takes whatever pStyle holds once the
                // call returns. PenFillStyle follows the same rule.
                lclPenStyle = (PenStyle)(pStyle);
            }

            return lclPenStyle;
        }
        set
        {
            lclPenStyle = value;

            if (0 != NotateId)
            {

                int err = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, 26, (int)(value));
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }


    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// PenFillStyle property - the fill style of the pen used to draw the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.PenFillStyle = PenFillStyle.Opaque
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.PenFillStyle = PenFillStyle.Opaque;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    public PenFillStyle PenFillStyle
    {
        get
        {
            int fillStyle = (int)(lclPenFillStyle);
            if (0 != NotateId)
            {
                fillStyle = (int)(lclPenFillStyle);
                int err = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, 27, out fillStyle);

                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
                lclPenFillStyle = (PenFillStyle)(fillStyle);

            }

            return lclPenFillStyle;
        }
        set
        {
            lclPenFillStyle = value;

            if (0 != NotateId)
            {
                int err = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, 27, (int)(value));
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// MeasurementUnit property - the measurement used when display the length of the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///    <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// RulerTool1.MeasurementUnit = MeasurementUnit.Inches
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// RulerTool1.MeasurementUnit = MeasurementUnit.Inches;
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public MeasurementUnit MeasurementUnit
    {
        get
        {
            if (0 != NotateId)
            {
                int unit;
                int err = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, 2113, out unit);
                // Like EndPointStyle, the cached unit is replaced only when the read succeeds.
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
                else
                {
                    lclMeasurementUnit = (MeasurementUnit)unit;
                }
            }

            return lclMeasurementUnit;

        }
        set
        {
            lclMeasurementUnit = value;

            if (0 != NotateId)
            {

                int err = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, 2113, (int)(value));
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// RulerLength property - the measurement of the length of the ruler line
    /// </summary>     
    /// 
    /// <remarks>
    /// 
    ///    <para><B>Requirements:</B></para>
    ///    <para>Namespace: <B><see cref = "DorreVik.WinForms.NotateXpress8">DorreVik.WinForms.NotateXpress8</see></B></para>
    ///   <para>Class: <B>RulerTool</B></para>
    ///    <para>Software Requirements: NotateXpress Bitmap Editor</para>
    /// 
    /// <example>
    /// 
    /// <para>[Visual Basic Code]</para>
    /// <code>
    /// 'Get the default attributes for ruler tool
    /// MsgBox("RulerLength: " + RulerTool1.RulerLength)
    /// 
    /// </code>
    /// <para>[C# Code]</para>
    /// <code>
    /// //Get the default attributes for ruler tool
    /// MessageBox.Show("RulerLength: " + RulerTool1.RulerLength);
    /// 
    /// </code>
    /// </example> 
    /// 
    ///</remarks>
    /// 
    /// <seealso cref="DorreVik.WinForms.NotateXpress8.RulerTool"><B>RulerTool</B></seealso>
    /// 
    //////////////////////////////////////////////////////////////////////////////////////////
    /// 
    public float RulerLength
    {
        get
        {
            if (0 != NotateId)
            {
                // Read-only: the length comes only from the element. lclRulerLength stays 0.0
                // until the first attached read, and SetSpecificElement never writes it. Detached
                // reads return the last length seen.
                int err = WorkerImports.WrkrPrgGetRulerLength(NotateId, LayerId, ElementId, out lclRulerLength);
                if (0 != err)
                {
                    ErrorHandler.HandleNotateError(err);
                }
            }

            return lclRulerLength;
        }
    }
}
}
