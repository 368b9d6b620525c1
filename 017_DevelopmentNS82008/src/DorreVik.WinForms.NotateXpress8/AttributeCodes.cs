/*
 * Gives the worker's attribute, tool and result codes several extra sets of names. Every enum
 * member and constant here takes its value from NotateTrait, AnnotationTool or NotateXpressResult.
 * Members with the same source value are therefore equal once cast to int, whichever enum they
 * come from. HelperNX converts between the worker's integer flags and bool.
 */
using System;

namespace DorreVik.WinForms.NotateXpress8
{
	/// ****************************************************************
	/// The names under which the element, toolbar and defaults classes
	/// send the worker's attribute codes, tool ids and return codes;
	/// the values are those of NotateTrait, AnnotationTool and
	/// NotateXpressResult in AnnotationEnumerations.cs
	/// ****************************************************************

	internal enum ElementProperties
	{
		/// <summary>
		/// (int)NX_PROPERTY_PENWIDTH equals (int)NotateTrait.PenWidth, the form
		/// ElementCollection.Add passes to the worker's attribute setters.
		/// </summary>
		NX_PROPERTY_PENWIDTH = (int)NotateTrait.PenWidth,
		NX_PROPERTY_TEXTCOLOR = (int)NotateTrait.TextColor,
		NX_PROPERTY_BACKCOLOR = (int)NotateTrait.BackColor,
		NX_PROPERTY_TEXT = (int)NotateTrait.Text,
		NX_PROPERTY_LOCKED = (int)NotateTrait.Locked,
		NX_PROPERTY_AUTOSIZE = (int)NotateTrait.AutoSize,
		NX_PROPERTY_VISIBLE = (int)NotateTrait.Visible,
		/// <summary>
		/// The light and shadow colours map to the bevel traits, not to TextColor or BackColor.
		/// </summary>
		NX_PROPERTY_LIGHTCOLOR = (int)NotateTrait.BevelLightColor,
		NX_PROPERTY_SHADOWCOLOR = (int)NotateTrait.BevelShadowColor,
		NX_PROPERTY_SHOWHANDLES = (int)NotateTrait.ShowHandles,
		NX_PROPERTY_MOVEABLE = (int)NotateTrait.Moveable,
		NX_PROPERTY_SELECTED = (int)NotateTrait.Selected,
		NX_PROPERTY_SIZEABLE = (int)NotateTrait.Sizeable,
		NX_PROPERTY_CREATETIME = (int)NotateTrait.CreateTime,
		NX_PROPERTY_USERLONG = (int)NotateTrait.UserLong,
		NX_PROPERTY_USERSTRING = (int)NotateTrait.UserString,
		/// <summary>
		/// Maps to NotateTrait.Fixed, the trait ElementCollection.Add sets from element.Fixed.
		/// </summary>
		NX_PROPERTY_FIXEDSIZE = (int)NotateTrait.Fixed
	}

	internal enum NxpAttribute
	{
		NXATTR_PEN_COLOR = (int)NotateTrait.PenColor,
		NXATTR_TEXT_COLOR = (int)NotateTrait.TextColor,
		NXATTR_BACKGROUND_COLOR = (int)NotateTrait.BackColor,
		NXATTR_LINE_WIDTH = (int)NotateTrait.PenWidth,
		NXATTR_HIGHLIGHTBACK = (int)NotateTrait.HighlightBack,
		NXATTR_TEXT_TEXT = (int)NotateTrait.Text,
		NXATTR_BACKCOLOR_STYLE = (int)NotateTrait.BackStyle,
		NXATTR_AUTOSIZE = (int)NotateTrait.AutoSize,
		NXATTR_TEXT_ORIENTATION = (int)NotateTrait.TextOrientation,
		NXATTR_TEXT_LOCKED = (int)NotateTrait.TextLocked,
		NXATTR_HATCH_STYLE = (int)NotateTrait.HatchStyle,
		NXATTR_HATCH_COLOR = (int)NotateTrait.HatchColor,
		NXATTR_TEXT_JUSTIFICATION = (int)NotateTrait.TextJustification,
		NXATTR_WANGTYPE = (int)NotateTrait.WangType,
		NXATTR_TMS_TEXT = (int)NotateTrait.TMSNote
	}

	internal enum NxpToolAttribute
	{
		/// <summary>
		/// Has the same names and values as NxpAttribute, without TextLocked, TextJustification,
		/// WangType and TMSNote.
		/// </summary>
		NXATTR_PEN_COLOR = (int)NotateTrait.PenColor,
		NXATTR_TEXT_COLOR = (int)NotateTrait.TextColor,
		NXATTR_BACKGROUND_COLOR = (int)NotateTrait.BackColor,
		NXATTR_LINE_WIDTH = (int)NotateTrait.PenWidth,
		NXATTR_HIGHLIGHTBACK = (int)NotateTrait.HighlightBack,
		NXATTR_TEXT_TEXT = (int)NotateTrait.Text,
		NXATTR_BACKCOLOR_STYLE = (int)NotateTrait.BackStyle,
		NXATTR_AUTOSIZE = (int)NotateTrait.AutoSize,
		NXATTR_TEXT_ORIENTATION = (int)NotateTrait.TextOrientation,
		NXATTR_HATCH_STYLE = (int)NotateTrait.HatchStyle,
		NXATTR_HATCH_COLOR = (int)NotateTrait.HatchColor
	}

	internal enum E_ATTRIBUTE
	{
		/// <summary>
		/// Lists the same fifteen traits as NxpAttribute in the same order, so a value cast from
		/// one enum to the other through int keeps its trait.
		/// </summary>
		E_ATTRIBUTE_PEN_COLOR = (int)NotateTrait.PenColor,
		E_ATTRIBUTE_TEXT_COLOR = (int)NotateTrait.TextColor,
		E_ATTRIBUTE_BACK_COLOR = (int)NotateTrait.BackColor,
		E_ATTRIBUTE_PEN_WIDTH = (int)NotateTrait.PenWidth,
		E_ATTRIBUTE_HIGHLIGHT_BACK = (int)NotateTrait.HighlightBack,
		E_ATTRIBUTE_TEXT = (int)NotateTrait.Text,
		E_ATTRIBUTE_BACK_STYLE = (int)NotateTrait.BackStyle,
		E_ATTRIBUTE_AUTOSIZE = (int)NotateTrait.AutoSize,
		E_ATTRIBUTE_ORIENTATION = (int)NotateTrait.TextOrientation,
		E_ATTRIBUTE_TEXT_LOCKED = (int)NotateTrait.TextLocked,
		E_ATTRIBUTE_HATCH_STYLE = (int)NotateTrait.HatchStyle,
		E_ATTRIBUTE_HATCH_COLOR = (int)NotateTrait.HatchColor,
		E_ATTRIBUTE_TEXT_JUSTIFICATION = (int)NotateTrait.TextJustification,
		E_ATTRIBUTE_WANGTYPE = (int)NotateTrait.WangType,
		E_ATTRIBUTE_NOTE = (int)NotateTrait.TMSNote
	}

	internal enum ELEMENT_ATTRIBUTES
	{
		LNXA_PIC_PEN_COLOR = (int)NotateTrait.PenColor,
		/// <summary>
		/// The fill colour here is the FillColor trait, while EA_LONG_FILL_COLOR below is
		/// BackColor, so the two enums give different codes for a fill colour.
		/// </summary>
		LNXA_PIC_FILL_COLOR = (int)NotateTrait.FillColor,
		LNXA_PIC_PEN_WIDTH = (int)NotateTrait.PenWidth,
		LNXA_PIC_POINTNUM = (int)NotateTrait.NumPoints,
		LNXA_PIC_BACKSTYLE = (int)NotateTrait.BackStyle,
		LNXA_PIC_PEN_STYLE = (int)NotateTrait.PenStyle,
		LNXA_PIC_PEN_FILLSTYLE = (int)NotateTrait.PenFillStyle,
		LNXA_PIC_HATCHSTYLE = (int)NotateTrait.HatchStyle,
		LNXA_PIC_HATCH_COLOR = (int)NotateTrait.HatchColor
	}

	internal enum ElementAttributeLong
	{
		EA_LONG_PEN_COLOR = (int)NotateTrait.PenColor,
		EA_LONG_TEXT_COLOR = (int)NotateTrait.TextColor,
		/// <summary>
		/// Fill colour and fill style map to BackColor and BackStyle.
		/// </summary>
		EA_LONG_FILL_COLOR = (int)NotateTrait.BackColor,
		EA_LONG_PEN_WIDTH = (int)NotateTrait.PenWidth,
		EA_LONG_FILL_STYLE = (int)NotateTrait.BackStyle,
		EA_LONG_AUTOSIZE = (int)NotateTrait.AutoSize,
		EA_LONG_TEXT_ORIENTATION = (int)NotateTrait.TextOrientation,
		EA_LONG_HATCH_STYLE = (int)NotateTrait.HatchStyle,
		EA_LONG_HATCH_COLOR = (int)NotateTrait.HatchColor
	}

	internal enum ElementAttributeString
	{
		EA_STRING_TEXT = (int)NotateTrait.Text
	}

	internal enum ElementAttributeBool
	{
		/// <summary>
		/// The text outline flag is the HighlightBack trait.
		/// </summary>
		EA_BOOL_TEXT_OUTLINE = (int)NotateTrait.HighlightBack
	}

	internal enum ToolAttributeLong
	{
		TA_LONG_TOOL_PEN_COLOR = (int)NotateTrait.PenColor,
		TA_LONG_TOOL_TEXT_COLOR = (int)NotateTrait.TextColor,
		TA_LONG_TOOL_FILL_COLOR = (int)NotateTrait.BackColor,
		TA_LONG_TOOL_PEN_WIDTH = (int)NotateTrait.PenWidth,
		TA_LONG_TOOL_END_POINTS = (int)NotateTrait.EndPointStyle,
		TA_LONG_TOOL_FILL_STYLE = (int)NotateTrait.BackStyle,
		TA_LONG_TOOL_PEN_STYLE = (int)NotateTrait.PenStyle,
		TA_LONG_TOOL_FILL_PEN = (int)NotateTrait.PenFillStyle,
		/// <summary>
		/// The ruler units are the MeasureChoice trait.
		/// </summary>
		TA_LONG_RULER_UNITS = (int)NotateTrait.MeasureChoice,
		TA_LONG_RULER_GAUGE_LENGTH = (int)NotateTrait.GaugeLength,
		TA_LONG_RULER_PRECISION = (int)NotateTrait.Precision
	}

	internal enum ToolAttributeBool
	{
		TA_BOOL_RULER_ABBREVIATION = (int)NotateTrait.ShowAbbreviation,
		TA_BOOL_RULER_LENGTH = (int)NotateTrait.ShowLength,
		TA_BOOL_RULER_GAUGE = (int)NotateTrait.ShowGauge
	}

	internal enum ToolType
	{
		/// <summary>
		/// Equals Elements.NX_RULER; likewise TOOL_ELLIPSE and TOOL_FREEHAND below equal NX_ELLIPSE
		/// and NX_FREEHAND.
		/// </summary>
		TOOL_RULER = (int)AnnotationTool.RulerTool
	}

	internal enum TOOL_IDS
	{
		TOOL_ELLIPSE = (int)AnnotationTool.EllipseTool,
		TOOL_FREEHAND = (int)AnnotationTool.FreehandTool
	}

	internal class Tool
	{
		/// <summary>
		/// Reached as Tool.NotateToolNames.TOOL_OBJECT_LINE, with the same value as
		/// Elements.NX_LINE.
		/// </summary>
		internal enum NotateToolNames
		{
			TOOL_OBJECT_LINE = (int)AnnotationTool.LineTool
		}
	}

	internal enum Elements
	{
		/// <summary>
		/// ElementCollection.Add writes AnnotationTool values into the worker's ToolType attribute,
		/// and Reload reads that attribute back as an int for CreateAnElement, so these members
		/// compare directly with it.
		/// </summary>
		NX_TEXT = (int)AnnotationTool.TextTool,
		NX_RECTANGLE = (int)AnnotationTool.RectangleTool,
		NX_ELLIPSE = (int)AnnotationTool.EllipseTool,
		NX_POLYGON = (int)AnnotationTool.PolygonTool,
		NX_POLYLINE = (int)AnnotationTool.PolyLineTool,
		NX_LINE = (int)AnnotationTool.LineTool,
		NX_FREEHAND = (int)AnnotationTool.FreehandTool,
		NX_STAMP = (int)AnnotationTool.StampTool,
		NX_IMAGE = (int)AnnotationTool.ImageTool,
		NX_BUTTON = (int)AnnotationTool.ButtonTool,
		NX_RULER = (int)AnnotationTool.RulerTool
	}

	internal class Notate
	{
		/// <summary>
		/// RcOK, NotateConstants.Successful and NotateError.SUCCESS are all NotateXpressResult.Ok;
		/// NotConnected, NX_ERROR_NOTATE_NOT_OPEN and eWarnNXNotInitialized are all
		/// Error_ObjectNotConnected.
		/// </summary>
		internal const int RcOK = (int)NotateXpressResult.Ok;
		internal const int NotConnected = (int)NotateXpressResult.Error_ObjectNotConnected;
	}

	internal enum NotateConstants
	{
		Successful = (int)NotateXpressResult.Ok
	}

	internal enum NotateError
	{
		SUCCESS = (int)NotateXpressResult.Ok,
		NX_ERROR_NOTATE_NOT_OPEN = (int)NotateXpressResult.Error_ObjectNotConnected
	}

	internal enum WRKR_ERROR_CODES
	{
		eWarnNXNotInitialized = (int)NotateXpressResult.Error_ObjectNotConnected
	}

	internal class HelperNX
	{
		/// <summary>
		/// Any nonzero value gives true, so -1 and 5 both map to true.
		/// </summary>
		internal static bool Int322Bool(int value)
		{
			return 0 != value;
		}

		/// <summary>
		/// Gives exactly 1 or 0, so Bool2Int32(Int322Bool(5)) is 1, not 5; ElementCollection.Add
		/// uses this for the flag attributes it sets.
		/// </summary>
		internal static int Bool2Int32(bool value)
		{
			return value ? 1 : 0;
		}
	}
}
