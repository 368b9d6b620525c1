/*
 * Reads and writes the rectangle tool's default attributes through WorkerImports: pen width, pen
 * color, fill color, back style, hatch style, hatch color, highlight fill and user draw. Every
 * accessor follows the same steps as the polyline defaults, with 4098 as the constant tool
 * argument. It checks Connected, uses LayerBased to choose the per-layer call (with LayerId) or
 * the global default call, and sends any nonzero return code to ErrorHandler. Attribute codes 5,
 * 1, 4, 16, 38, 39, 9 and 36 match those RectangleTool uses for the same properties. Colors cross
 * as Win32 integers, and the two bool properties use the Bool variants of the calls.
 */
namespace DorreVik.WinForms.NotateXpress8
{
    using System.Drawing;

	/// <summary>
	///  Sets tool defaults for the RectangleTool.
	/// </summary>
	public class RectangleToolbarDefaults : DorreVik.WinForms.NotateXpress8.BaseToolbarDefaults
	{
		/// <summary>
		/// Default constructor for RectangleToolbarDefaults
		/// </summary>
		public RectangleToolbarDefaults()
		{
		}

		/// <summary>
		///This property is used to query/set the pen width (default 1).
		///</summary>
		public int PenWidth
		{
			get
			{
				int outValue = 0;
				// When Connected is false, no attribute is read; the code below reports 3100 and
				// falls back to 0 if the handler returns.
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, 4098, 5, out outValue);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttribute(NotateId, 4098, 5, out outValue);
					
					// Nonzero codes go to ErrorHandler, yet outValue is still returned, so a
					// failed read gives whatever the call left in it.
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
					return outValue;					
				}
				ErrorHandler.HandleNotateError(3100);
				return 0;
			}
			set
			{
				if(this.Connected)
				{
					int ret;
					// Only this branch passes LayerId; the global call takes just NotateId, the
					// tool constant, the attribute code and the value.
					if (this.LayerBased)
						ret = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, 4098, 5, value);
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttribute(NotateId, 4098, 5, value);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); return; }

				}
				else
				{
					// A write made while not connected is dropped after 3100 is reported; nothing
					// is kept to apply later.
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}

		/// <summary>
		///This property is used to query/set the tool's pen color (default Color.Blue).
		///</summary>
		public System.Drawing.Color PenColor
		{
			get
			{
				System.Drawing.Color outValue;
				outValue = new System.Drawing.Color();
				int thecolorval = 0;

				// Black is what a disconnected read returns if the handler returns, whatever
				// default the tool itself holds.
				outValue = System.Drawing.Color.Black;

				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, 4098, 1, out thecolorval);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttribute(NotateId, 4098, 1, out thecolorval);

					// The color is converted before the error check. Color.Blue goes out through
					// ToWin32 as 255*65536 = 16711680, and FromOle turns that back into 0, 0, 255.
					// Alpha never crosses, so FromArgb(128, 0, 0, 255) reads back fully opaque.
					outValue = System.Drawing.ColorTranslator.FromOle(thecolorval);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
					return outValue;					
				}
				ErrorHandler.HandleNotateError(3100);
				return outValue;
			}
			set
			{
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, 4098, 1, System.Drawing.ColorTranslator.ToWin32(value));
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttribute(NotateId, 4098, 1, System.Drawing.ColorTranslator.ToWin32(value));
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); return; }

				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}

		/// <summary>
		///This property is used to query/set the fill color of the element(default Color.Green).
		///</summary>
		public System.Drawing.Color FillColor
		{
			get
			{
				System.Drawing.Color outValue;
				outValue = new System.Drawing.Color();
				int thecolorval = 0;

				outValue = System.Drawing.Color.Black;

				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, 4098, 4, out thecolorval);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttribute(NotateId, 4098, 4, out thecolorval);

					// Same conversion as PenColor: the setter stores Color.Green (0, 128, 0) as
					// 128*256 = 32768, and this read turns it back into an opaque color with those
					// components.
					outValue = System.Drawing.ColorTranslator.FromOle(thecolorval);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
					return outValue;					
				}
				ErrorHandler.HandleNotateError(3100);
				return outValue;
			}
			set
			{
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, 4098, 4, System.Drawing.ColorTranslator.ToWin32(value));
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttribute(NotateId, 4098, 4, System.Drawing.ColorTranslator.ToWin32(value));
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); return; }

				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}

		/// <summary>
		///This property is used to query/set the element background style (default BackStyle.Opaque).
		///</summary>
		public DorreVik.WinForms.NotateXpress8.BackStyle BackStyle
		{
			get
			{
				DorreVik.WinForms.NotateXpress8.BackStyle outValue;
				int thestyle = 0;
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, 4098, 16, out thestyle);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttribute(NotateId, 4098, 16, out thestyle);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
					// The cast has no range check, so an unknown code from the native side passes
					// through as an unnamed BackStyle value.
					outValue = (BackStyle)thestyle;
					return outValue;					
				}
				ErrorHandler.HandleNotateError(3100);
				// A disconnected read returns the enum's zero value, whichever member that is.
				return (BackStyle)0;
			}
			set
			{
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, 4098, 16, (int)value);
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttribute(NotateId, 4098, 16, (int)value);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); return; }

				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}

		/// <summary>
		///This property is used to query/set the hatch style of the element(default HatchStyle.None).
		///</summary>
		public DorreVik.WinForms.NotateXpress8.HatchStyle HatchStyle
		{
			get
			{
				DorreVik.WinForms.NotateXpress8.HatchStyle outValue;
				int thestyle = 0;
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, 4098, 38, out thestyle);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttribute(NotateId, 4098, 38, out thestyle);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
					// Same unchecked cast as BackStyle, here to this namespace's HatchStyle.
					outValue = (HatchStyle)thestyle;
					return outValue;					
				}
				ErrorHandler.HandleNotateError(3100);
				return (HatchStyle)0;
			}
			set
			{
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, 4098, 38, (int)value);
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttribute(NotateId, 4098, 38, (int)value);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); return; }

				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}

		/// <summary>
		///This property is used to query/set the hatch color of the element(default Color.Black).
		///</summary>
		public System.Drawing.Color HatchColor
		{
			get
			{
				System.Drawing.Color outValue;
				outValue = new System.Drawing.Color();
				int thecolorval = 0;

				outValue = System.Drawing.Color.Black;

				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, 4098, 39, out thecolorval);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttribute(NotateId, 4098, 39, out thecolorval);

					// As with the other colors, the value is converted before the error check; a
					// stored 0 reads back as opaque black.
					outValue = System.Drawing.ColorTranslator.FromOle(thecolorval);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
					return outValue;					
				}
				ErrorHandler.HandleNotateError(3100);
				return outValue;
			}
			set
			{
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, 4098, 39, System.Drawing.ColorTranslator.ToWin32(value));
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttribute(NotateId, 4098, 39, System.Drawing.ColorTranslator.ToWin32(value));
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); return; }

				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}

		/// <summary>
		///This property is used to query/set the a value to determine if the rectangle will highlight or use its fill color (default False).
		///</summary>
		public bool HighlightFill
		{
			get
			{
				// The read starts as false, and that is what a failed read returns unless the call
				// wrote to it.
				bool outValue = false;
				if(this.Connected)
				{
					int ret;
					// Booleans use the Bool variants of both calls, which pass a bool directly
					// instead of an integer.
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeBool(NotateId, LayerId, 4098, 9, out outValue);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId, 4098, 9, out outValue);
					
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
					return outValue;					
				}
				ErrorHandler.HandleNotateError(3100);
				// Disconnected reads also give false, so a caller cannot tell a real false from
				// the fallback by the return value alone.
				return false;
			}
			set
			{
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrSetToolAttributeBool(NotateId, LayerId, 4098, 9, value);
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId, 4098, 9, value);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); return; }

				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}

		/// <summary>
		///This property is used to query/set a value to determine if the rectangle will be drawn with the UserDraw() function (default False).
		///</summary>
		public bool UserDraw
		{
			get
			{
				bool outValue = false;
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeBool(NotateId, LayerId, 4098, 36, out outValue);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId, 4098, 36, out outValue);
					
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
					return outValue;					
				}
				ErrorHandler.HandleNotateError(3100);
				return false;
			}
			set
			{
				if(this.Connected)
				{
					int ret;
					// As in every setter here, a failed write is only reported, and no copy of the
					// assigned value is kept on this object.
					if (this.LayerBased)
						ret = WorkerImports.WrkrSetToolAttributeBool(NotateId, LayerId, 4098, 36, value);
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId, 4098, 36, value);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); return; }

				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}
	}
}
