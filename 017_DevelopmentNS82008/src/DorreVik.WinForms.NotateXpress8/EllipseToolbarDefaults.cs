/*
 * Reads and writes the ellipse tool's default drawing attributes through the worker imports: pen
 * width, pen, fill and hatch colors, back style and hatch style. None of these values is stored on
 * the managed side. Every accessor first checks Connected; when it is false it raises
 * eWarnNXNotInitialized, and a getter returns a fixed fallback. When connected, LayerBased picks
 * between two kinds of call: the per-layer tool attribute calls, which take LayerId, and the tool
 * default calls, which do not. Colors cross the boundary as ints, encoded with
 * ColorTranslator.ToWin32 on write and decoded with FromOle on read.
 */
namespace DorreVik.WinForms.NotateXpress8
{
	public class EllipseToolbarDefaults : BaseToolbarDefaults
	{
		/// <summary>
		/// Does no setup; the Connected, LayerBased, NotateId and LayerId values used by the
		/// accessors are inherited from BaseToolbarDefaults.
		/// </summary>
		public EllipseToolbarDefaults()
		{
		}	


		// properties get and set the tool attributes

		public int PenWidth
		{
			// Once connected, the result comes only from the out argument of whichever worker call
			// LayerBased selects, so the initial 0 is overwritten by that call.
			get
			{
				if(Connected)
				{
					int penWidth=0;
					int xx;
	
					// True routes the request to the attribute call that carries LayerId; false
					// uses the default attribute call, which takes no layer id.
					if(LayerBased) 
					{
						xx= WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, out penWidth); 		
					}
					else 
					{
						xx = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, out penWidth);				  
					}	
		
					// A nonzero status goes to ErrorHandler, and if that returns, the getter still
					// returns whatever penWidth holds.
					if(xx !=0) {ErrorHandler.HandleNotateError(xx);}

					return penWidth;
				}
				else
				{
					// When not connected, the warning is raised and 0 is returned, so a caller
					// cannot tell this apart from a real width of 0 by the value alone.
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
					return 0;
				}
			}
	
			// Writes mirror the getter's reads, with LayerBased picking the layer call or the
			// default call. Nothing is cached, so a write made while disconnected is dropped after
			// the warning.
			set
			{
				if(Connected)
				{
					int xx;

					if(LayerBased) 
					{
						xx = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, value);
					}
					else 
					{
						xx = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, value);				  
					}	

					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
				}
			}
		}

		public System.Drawing.Color PenColor
		{
			get
			{
				// Black is the value returned when not connected.
				System.Drawing.Color penColor = System.Drawing.Color.Black;
				if(Connected)
				{
					int color=0;
					int xx;
				
					if(LayerBased) 
					{
						xx = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, out color); 				
					}
					else 
					{
						xx = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, out color);				  
					}	
					// FromOle turns the worker's int back into a Color; for example, 255 (red in
					// the low byte) decodes to red. The conversion runs before the status check,
					// so a failing call still yields a Color built from color as the call left it.
					penColor = System.Drawing.ColorTranslator.FromOle(color);						

					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}

					return penColor;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
					return penColor;
				}
			}

			set
			{
				if(Connected)
				{
					int xx;

					if(LayerBased) 
					{
						// ToWin32 packs the color as 0x00BBGGRR, so red becomes 255 and blue
						// becomes 0xFF0000; alpha is not carried.
						xx = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, System.Drawing.ColorTranslator.ToWin32((System.Drawing.Color)value)); 				
					}
					else 
					{
						xx = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, System.Drawing.ColorTranslator.ToWin32((System.Drawing.Color)value));				  
					}					
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
				}
			}
		}

		/// <summary>
		/// Same read and write paths as PenColor, using the fill color attribute id.
		/// </summary>
		public System.Drawing.Color FillColor
		{
			get
			{
				System.Drawing.Color fillColor = System.Drawing.Color.Black;
				if(Connected)
				{
					int color=0;
					int xx;
				
					if(LayerBased) 
					{
						xx = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_FILL_COLOR, out color); 				
					}
					else 
					{
						xx = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_FILL_COLOR, out color);				  
					}	
					fillColor = System.Drawing.ColorTranslator.FromOle(color);						

					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}

					return fillColor;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
					return fillColor;
				}
			}

			set
			{
				if(Connected)
				{
					int xx;

					if(LayerBased) 
					{
						xx = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_FILL_COLOR, System.Drawing.ColorTranslator.ToWin32((System.Drawing.Color)value)); 				
					}
					else 
					{
						xx = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_FILL_COLOR, System.Drawing.ColorTranslator.ToWin32((System.Drawing.Color)value));				  
					}					
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
				}
			}
		}

		/// <summary>
		/// Styles travel as plain ints: the getter casts the worker's int to BackStyle, and the
		/// setter casts the enum back to int.
		/// </summary>
		public BackStyle BackStyle
		{
			get
			{
				// new BackStyle() is the enum's zero value, which is what a disconnected read
				// returns.
				BackStyle backStyle = new BackStyle();
				if(Connected)
				{
					int xx;
					int style=0;
							
					if(LayerBased) 
					{
						xx = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_BACKSTYLE, out style); 		
					}
					else 
					{
						xx = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_BACKSTYLE, out style);				  
					}	
		
					if(xx !=0) {ErrorHandler.HandleNotateError(xx);}

					// The cast does not check that style matches a defined member, so an unknown
					// int comes back as an undefined enum value.
					backStyle = (BackStyle)style;
				
					return backStyle;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
					return backStyle;
				}
			}
	
			set
			{
				if(Connected)
				{
			
					int xx;

					if(LayerBased) 
					{
						xx = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_BACKSTYLE, (int)value);
					}
					else 
					{
						xx = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_BACKSTYLE, (int)value);				  
					}	

					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
				}
			}
		}

		/// <summary>
		/// Mirrors BackStyle using the hatch style attribute; a disconnected read returns
		/// HatchStyle's zero value.
		/// </summary>
		public HatchStyle HatchStyle
		{
			get
			{
				HatchStyle hatchStyle = new HatchStyle();
				if(Connected)
				{
					int xx;
					int style=0;
							
					if(LayerBased) 
					{
						xx = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCHSTYLE, out style); 		
					}
					else 
					{
						xx = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCHSTYLE, out style);				  
					}	
		
					if(xx !=0) {ErrorHandler.HandleNotateError(xx);}

					hatchStyle = (HatchStyle)style;
				
					return hatchStyle;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
					return hatchStyle;
				}
			}
	
			set
			{
				if(Connected)
				{
			
					int xx;

					if(LayerBased) 
					{
						xx = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCHSTYLE, (int)value);
					}
					else 
					{
						xx = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCHSTYLE, (int)value);				  
					}	

					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
				}
			}
		}

		/// <summary>
		/// Same pattern as PenColor using the hatch color attribute, with Black again as the
		/// disconnected fallback.
		/// </summary>
		public System.Drawing.Color HatchColor
		{
			get
			{
				System.Drawing.Color hatchColor = System.Drawing.Color.Black;
				if(Connected)
				{
					int color=0;
					int xx;
				
					if(LayerBased) 
					{
						xx = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCH_COLOR, out color); 				
					}
					else 
					{
						xx = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCH_COLOR, out color);				  
					}	
					hatchColor = System.Drawing.ColorTranslator.FromOle(color);						

					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}

					return hatchColor;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
					return hatchColor;
				}
			}

			set
			{
				if(Connected)
				{
					int xx;

					if(LayerBased) 
					{
						xx = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCH_COLOR, System.Drawing.ColorTranslator.ToWin32((System.Drawing.Color)value)); 				
					}
					else 
					{
						xx = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_ELLIPSE, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCH_COLOR, System.Drawing.ColorTranslator.ToWin32((System.Drawing.Color)value));				  
					}					
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
				}
			}
		}
	}
}
