/*
 * Reads and writes the ruler tool's settings in the native worker, with one property per setting.
 * Each accessor first checks Connected from the base class. If it is false, the accessor reports
 * code 3100 through ErrorHandler.HandleNotateError, and a getter returns a fixed fallback. When
 * connected, LayerBased picks between the per-layer calls, which take NotateId and LayerId, and
 * the default-attribute calls, which take only NotateId. Values cross as ints or bools keyed by
 * ToolType.TOOL_RULER and an attribute id, and a nonzero return code goes to HandleNotateError.
 * Nothing is stored here, so every get asks the worker again.
 */
using System;
using System.Drawing;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// RulerToolbarDefaults class
	/// </summary>
	public class RulerToolbarDefaults:BaseToolbarDefaults
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public RulerToolbarDefaults()
			:base()
		{
			
		}
		/// <summary>
		/// PenWidth property
		/// </summary>
		public int PenWidth
		{
			// Pen width comes back as a plain int through the out parameter. No conversion or
			// range check is applied here, so whatever the worker holds is returned as is.
			get
			{
				// ret starts at 0 so the variable is definitely assigned on every path through the
				// getter.
				int ret=0;
				if(this.Connected)
				{
					int rc=0;
					// When LayerBased is true, the call targets the ruler attribute on the layer
					// named by LayerId. When it is false, it uses the default-attribute import,
					// which takes no layer id.
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_WIDTH, 
							out ret);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_WIDTH, 
							out ret);
					}

					// A nonzero code is handed to the shared error handler. If that handler
					// returns rather than throws, execution carries on and ret is returned anyway.
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					return ret;
				}
				else
				{
					// Code 3100 is reported whenever the base class is not connected. The getter
					// then yields 0 without touching the worker.
					ErrorHandler.HandleNotateError(3100);
					return 0;
				}
				
			}
			// The setter mirrors the getter, with the same attribute id and the same LayerBased
			// choice, and passes value through unchanged.
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_WIDTH, 
							value);
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_WIDTH, 
							value);
					}

					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					// When not connected, the value is not written anywhere. Only code 3100 is
					// reported.
					ErrorHandler.HandleNotateError(3100);
				}

			}
		}
		/// <summary>
		/// TextFont property
		/// </summary>
		public Font TextFont
		{
			// The font is exchanged as a GDI font handle, not through the long-attribute calls.
			// There are separate imports for the layer font and the default ruler font.
			get
			{
				int rc=0;
				IntPtr fonthandle;
				// Courier New 12 is the fallback returned when not connected. When connected, it
				// is replaced by the font built from the worker's handle.
				Font returnrc = new Font("Courier New",12);
				if(this.Connected)
				{
					if(this.LayerBased)
					{
						// On the layer path, TOOL_RULER selects the ruler's font among the tools
						// on that layer.
						rc=WorkerImports.WrkrGetLayerFont(this.NotateId, 
							this.LayerId,
							(int)ToolType.TOOL_RULER ,
							out fonthandle);
					}
					else
					{
						// The default path uses a ruler-specific import that needs no tool type.
						rc=WorkerImports.WrkrGetDefaultRulerFont(this.NotateId, 
							out fonthandle);
					}

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}

					// Font.FromHfont builds a managed Font from the handle the worker filled in.
					returnrc = Font.FromHfont(fonthandle);

					return returnrc;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return returnrc;
				}
			}
			// value must not be null, because ToHfont is called on it directly and a null Font
			// throws NullReferenceException before any worker call.
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						// ToHfont creates a new GDI font handle from the managed Font, and this
						// setter is responsible for it.
						IntPtr fonthandle = value.ToHfont();
						rc=WorkerImports.WrkrSetLayerFont(this.NotateId, 
							this.LayerId,
							(int)ToolType.TOOL_RULER ,
							fonthandle);

						// The handle is deleted only after the worker call has used it, so each
						// set creates and frees one GDI object.
						WorkerImports.DeleteObject(fonthandle);
					}
					else
					{
						IntPtr fonthandle = value.ToHfont();

						rc=WorkerImports.WrkrSetDefaultRulerFont(this.NotateId, 
							fonthandle);

						WorkerImports.DeleteObject(fonthandle);
					}

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
		/// <summary>
		/// PenColor property
		/// </summary>
		public Color PenColor
		{
			// Colors are held in the worker as Win32 COLORREF ints. ColorTranslator.FromOle turns
			// the int back into a Color: 0x000000FF (255) gives red, and 0x00FF0000 gives blue.
			get
			{	
				Color returnrc = new Color();
				int returncolor=0;
				// Black is the value returned when not connected. The new Color() on the line
				// above is replaced straight away.
				returnrc = Color.Black;
				
				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_COLOR, 
							out returncolor);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_COLOR, 
							out returncolor);
					}

					// FromOle is applied to the int the out parameter received, before the return
					// code is examined.
					returnrc = ColorTranslator.FromOle(returncolor);

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					return returnrc;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return returnrc;
				}
				
			}
			// ColorTranslator.ToWin32 packs red into the low byte, then green, then blue. For
			// example, Color.Red becomes 255 and Color.Blue becomes 16711680, which is the layout
			// FromOle reads back in the getter.
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_COLOR, 
							ColorTranslator.ToWin32(value));
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_COLOR, 
							ColorTranslator.ToWin32(value));
					}
					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}

			}
		}
		/// <summary>
		/// TextColor property
		/// </summary>
		public Color TextColor
		{
			// TextColor makes the same COLORREF round trip as PenColor, but under the text color
			// attribute id.
			get
			{	
				Color returnrc = new Color();
				int textcolor=0;
				returnrc = Color.Black;

				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_TEXT_COLOR, 
							out textcolor);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_TEXT_COLOR, 
							out textcolor);
					}

					returnrc = ColorTranslator.FromOle(textcolor);

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					return returnrc;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return returnrc;
				}
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_TEXT_COLOR, 
							ColorTranslator.ToWin32(value));
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_TEXT_COLOR, 
							ColorTranslator.ToWin32(value));
					}
					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
		/// <summary>
		/// BackColor property
		/// </summary>
		public Color BackColor
		{
			// BackColor maps to the ruler's fill color attribute; there is no separate background
			// id.
			get
			{	
				Color returnrc = new Color();
				int backcolor=0;
				returnrc = Color.Black;

				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_COLOR, 
							out backcolor);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_COLOR, 
							out backcolor);
					}

					returnrc = ColorTranslator.FromOle(backcolor);

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					return returnrc;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return returnrc;
				}
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_COLOR, 
							ColorTranslator.ToWin32(value));
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_COLOR, 
							ColorTranslator.ToWin32(value));
					}

					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}

			}
		}
		/// <summary>
		/// BackStyle property
		/// </summary>
		public BackStyle BackStyle
		{
			// BackStyle travels as the enum's integer value and is cast back without a check. A
			// worker value with no matching member therefore comes back as that bare number.
			get
			{
				BackStyle ret;
				int backstyle=0;
				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_STYLE, 
							out backstyle);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_STYLE, 
							out backstyle);
					}

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					ret = (BackStyle)backstyle;

					return ret;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					// default(BackStyle) is the enum value 0, whatever member name that has.
					return default(BackStyle);
				}
				
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_STYLE, 
							(int)value);
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_STYLE, 
							(int)value);
					}

					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}

			}
		}
		/// <summary>
		/// PenStyle property
		/// </summary>
		public PenStyle PenStyle
		{
			// PenStyle uses the same int-to-enum round trip as BackStyle, under the pen style
			// attribute.
			get
			{
				PenStyle ret;
				int penstyle=0;
				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_STYLE, 
							out penstyle);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_STYLE, 
							out penstyle);
					}

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					ret = (PenStyle)penstyle;

					return ret;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return default(PenStyle);
				}
				
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_STYLE, 
							(int)value);
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_PEN_STYLE, 
							(int)value);
					}
					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
		/// <summary>
		/// PenFillStyle property
		/// </summary>
		public PenFillStyle PenFillStyle
		{
			// PenFillStyle maps to the fill pen attribute id, not to the fill style id that
			// BackStyle uses.
			get
			{
				PenFillStyle ret;
				int penfillstyle=0;
				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_PEN, 
							out penfillstyle);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_PEN, 
							out penfillstyle);
					}

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					ret = (PenFillStyle)penfillstyle;

					return ret;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return default(PenFillStyle);
				}
				
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_PEN, 
							(int)value);
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_FILL_PEN, 
							(int)value);
					}

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
		/// <summary>
		/// EndPointStyle property
		/// </summary>
		public EndPointStyle EndPointStyle
		{
			// EndPointStyle is stored as an int under the end points attribute.
			get
			{
				EndPointStyle ret;
				int endpointstyle=0;
				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_END_POINTS, 
							out endpointstyle);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_END_POINTS, 
							out endpointstyle);
					}

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					ret = (EndPointStyle)endpointstyle;

					return ret;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					// Unlike the other enum getters, this fallback names EndPointStyle.Plain
					// explicitly instead of using default(...).
					return NotateXpress8.EndPointStyle.Plain;
				}
				
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_TOOL_END_POINTS, 
							(int)value);
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_TOOL_END_POINTS, 
							(int)value);
					}

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
		/// <summary>
		/// GaugeLength property
		/// </summary>
		public int GaugeLength
		{
			// GaugeLength is passed as a raw int with no unit conversion, under a ruler-only
			// attribute id.
			get
			{
				int ret=0;
				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_RULER_GAUGE_LENGTH, 
							out ret);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_RULER_GAUGE_LENGTH, 
							out ret);
					}
					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					return ret;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return 0;
				}
				
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_RULER_GAUGE_LENGTH, 
							value);
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_RULER_GAUGE_LENGTH, 
							value);
					}
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
		/// <summary>
		/// MeasurementUnit property
		/// </summary>
		public MeasurementUnit MeasurementUnit
		{
			// MeasurementUnit is exchanged as the enum's integer value under the ruler units
			// attribute, with an unchecked cast on the way back.
			get
			{
				MeasurementUnit ret;
				int measurement=0;
				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_RULER_UNITS, 
							out measurement);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_RULER_UNITS, 
							out measurement);
					}

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					ret = (MeasurementUnit)measurement;

					return ret;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return default(MeasurementUnit);
				}
				
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_RULER_UNITS, 
							(int)value);
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_RULER_UNITS, 
							(int)value);
					}
					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
		/// <summary>
		/// Precision property
		/// </summary>
		public int Precision
		{
			// Precision is passed through as an int, and no bounds are enforced on this side.
			get
			{
				int ret=0;
				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_RULER_PRECISION, 
							out ret);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_RULER_PRECISION, 
							out ret);
					}
					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					return ret;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return 0;
				}
				
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeLong.TA_LONG_RULER_PRECISION, 
							value);
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeLong.TA_LONG_RULER_PRECISION, 
							value);
					}
					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
		/// <summary>
		/// ShowAbbreviation property
		/// </summary>
		public bool ShowAbbreviation
		{
			// Flag settings use the Bool variants of the imports, so the value crosses as a bool
			// rather than an int.
			get
			{
				bool ret=false;
				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeBool(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeBool.TA_BOOL_RULER_ABBREVIATION, 
							out ret);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttributeBool(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeBool.TA_BOOL_RULER_ABBREVIATION, 
							out ret);
					}
					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
					
					
					return ret;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					// false is the fallback when not connected, matching ret's starting value.
					return false;
				}
				
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeBool(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeBool.TA_BOOL_RULER_ABBREVIATION, 
							value);
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttributeBool(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeBool.TA_BOOL_RULER_ABBREVIATION, 
							value);
					}
					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
		/// <summary>
		/// ShowGauge property
		/// </summary>
		public bool ShowGauge
		{
			// ShowGauge switches the ruler gauge flag. It is separate from GaugeLength, which
			// holds the numeric length.
			get
			{
				bool ret=false;
				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeBool(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeBool.TA_BOOL_RULER_GAUGE, 
							out ret);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttributeBool(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeBool.TA_BOOL_RULER_GAUGE, 
							out ret);
					}

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}

					return ret;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return false;
				}
				
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeBool(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeBool.TA_BOOL_RULER_GAUGE, 
							value);
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttributeBool(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeBool.TA_BOOL_RULER_GAUGE, 
							value);
					}

					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
		/// <summary>
		/// ShowLength property
		/// </summary>
		public bool ShowLength
		{
			// ShowLength uses the ruler length flag with the same layer/default split as the other
			// flags.
			get
			{
				bool ret=false;
				if(this.Connected)
				{
					int rc=0;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrGetToolAttributeBool(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeBool.TA_BOOL_RULER_LENGTH, 
							out ret);
					}
					else
					{
						rc=WorkerImports.WrkrGetToolDefaultAttributeBool(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeBool.TA_BOOL_RULER_LENGTH, 
							out ret);
					}

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}

					return ret;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return false;
				}
				
			}
			set
			{
				if(this.Connected)
				{
					int rc;
					if(this.LayerBased)
					{
						rc = WorkerImports.WrkrSetToolAttributeBool(this.NotateId, 
							this.LayerId, 
							(int)ToolType.TOOL_RULER, 
							(int)ToolAttributeBool.TA_BOOL_RULER_LENGTH, 
							value);
					}
					else
					{
						rc=WorkerImports.WrkrSetToolDefaultAttributeBool(this.NotateId, 
							(int)ToolType.TOOL_RULER , 
							(int)ToolAttributeBool.TA_BOOL_RULER_LENGTH, 
							value);
					}

					
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
	}
}
