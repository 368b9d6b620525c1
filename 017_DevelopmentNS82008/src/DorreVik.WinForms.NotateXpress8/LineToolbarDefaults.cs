/*
 * Reads and writes the line tool's default pen width, color, style and fill style by calling the
 * worker imports on every get and set, and declares no fields of its own. Each accessor first
 * checks Connected; when it is false, the accessor reports error 3100 and a getter returns a
 * fallback value. When connected, LayerBased chooses between the per-layer tool attribute calls,
 * which take LayerId, and the tool default calls, which take only NotateId. Any nonzero status
 * returned by a worker call is passed to ErrorHandler.HandleNotateError.
 */
using System.Drawing;
namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// Summary description for LineToolbarDefaults.
	/// </summary>
	public class LineToolbarDefaults : BaseToolbarDefaults
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public LineToolbarDefaults()
		{
		}

		#region Properties

		/// <summary>
		/// Set/Get the pen width for the line tool.
		/// </summary>
		public int PenWidth
		{
			get	
			{
				// Starts at 0 and is filled by the out argument of the worker call, so it holds
				// the width read from the worker, not the status code.
				int retVal = 0;
				if(this.Connected == true)
				{
					int result;
					// A layer-based read takes the line tool's setting on the current LayerId;
					// otherwise the read takes the tool default for the whole NotateId.
					if(this.LayerBased == true)
					{
						result = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_WIDTH, out retVal);
					}
					else
					{
						result = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_WIDTH, out retVal);
					}

					// The status code is kept apart from the value so that a failing call is
					// reported, yet the getter still returns whatever the out argument held if
					// HandleNotateError returns.
					if(result != 0)
					{
						ErrorHandler.HandleNotateError(result);
					}

					return retVal;
				}
				else
				{
					// With no connection there is no worker to query, so the getter reports 3100
					// and returns 0 as the width.
					ErrorHandler.HandleNotateError(3100);
					return 0;
				}
			}
			set 
			{
				// The setter follows the same LayerBased split as the getter, so a value written
				// with LayerBased true is read back only while LayerBased is still true.
				if(this.Connected == true)
				{
					int retVal;
					if(this.LayerBased == true)
					{
						retVal = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_WIDTH, value);
					}
					else
					{
						retVal = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_WIDTH, value);
					}

					if(retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
			}
		}

		/// <summary>
		/// Set/Get the pen color for the line tool.
		/// </summary>
		public Color PenColor
		{
			get	
			{
				// The color starts as Black, so a getter that is not connected returns Black once
				// HandleNotateError returns.
				Color retVal = new Color();
				int tempCol = 0;
				retVal = new Color();
				retVal = Color.Black;
				if(this.Connected == true)
				{
					int result;
					if(this.LayerBased == true)
					{
						result = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_COLOR, out tempCol);
					}
					else
					{
						result = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_COLOR, out tempCol);
					}

					// The worker gives the color as an integer. It is converted with FromOle
					// before the status check, so even a failed call returns whatever the out
					// argument held, converted to a color.
					retVal = ColorTranslator.FromOle(tempCol);

					if(result != 0)
					{
						ErrorHandler.HandleNotateError(result);
						return retVal;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
				return retVal;
			}
			set 
			{
				if(this.Connected == true)
				{
					int retVal;
					if(this.LayerBased == true)
					{
						// The color is written as a Win32 integer through ToWin32, which is the
						// form the getter reads back with FromOle.
						retVal = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_COLOR, 
							ColorTranslator.ToWin32(value));
					}
					else
					{
						retVal = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_COLOR, 
							ColorTranslator.ToWin32(value));
					}

					if(retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
			}
		}


		/// <summary>
		/// Set/Get the pen style for the line tool.
		/// </summary>
		public PenStyle PenStyle
		{
			get	
			{
				// The fallback is the default enum value, numerically 0, whatever member that is.
				PenStyle rVal = new PenStyle();
				int retVal = 0;
				
				if(this.Connected == true)
				{
					int result;
					if(this.LayerBased == true)
					{
						result = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_STYLE, out retVal);
					}
					else
					{
						result = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_STYLE, out retVal);
					}

					if(result != 0)
					{
						ErrorHandler.HandleNotateError(result);
					}

					// The integer from the worker is cast straight to PenStyle with no range
					// check, so a number that matches no member still comes back as a PenStyle
					// value.
					rVal = (PenStyle) retVal;
					return rVal;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					 return new PenStyle();
				}
			}
			set 
			{
				if(this.Connected == true)
				{
					int retVal;
					if(this.LayerBased == true)
					{
						// The enum is passed as its underlying integer, which is the same form the
						// getter casts back.
						retVal = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_STYLE, (int)value);
					}
					else
					{
						retVal = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_STYLE, (int)value);
					}

					if(retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
			}
		}

		/// <summary>
		/// Set/Get the fill style for the line tool.
		/// </summary>
		public PenFillStyle PenFillStyle
		{
			get	
			{
				PenFillStyle rVal = new PenFillStyle();
				int retVal = 0;
				if(this.Connected == true)
				{
					int result;
					if(this.LayerBased == true)
					{
						result = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_FILL_STYLE, out retVal);
					}
					else
					{
						result = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_FILL_STYLE, out retVal);
					}

					if(result != 0)
					{
						ErrorHandler.HandleNotateError(result);
					}

					// As with PenStyle, the integer from the worker is cast to PenFillStyle
					// unchecked, even after a nonzero status has been reported.
					rVal = (PenFillStyle) retVal;
					return rVal;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					// When not connected, the getter returns the default enum value, numerically
					// 0, after reporting 3100.
					return new PenFillStyle();
				}
			}
			set 
			{
				if(this.Connected == true)
				{
					int retVal;
					if(this.LayerBased == true)
					{
						retVal = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_FILL_STYLE, (int)value);
					}
					else
					{
						retVal = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, (int)Tool.NotateToolNames.TOOL_OBJECT_LINE, 
							(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_FILL_STYLE, (int)value);
					}

					// A failed write is reported, and the setter then returns without changing
					// anything locally, because this class stores no copy of the value.
					if(retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
			}
		}
	
		#endregion

	}
}
