/*
 * Gets and sets the freehand tool's default pen width, pen color, pen style and pen fill style
 * through the worker imports, with TOOL_FREEHAND as the tool id. Each accessor follows one path:
 * if Connected is false it raises eWarnNXNotInitialized. Otherwise LayerBased chooses between the
 * per-layer tool attribute call with LayerId and the tool default call without it, and any nonzero
 * status goes to ErrorHandler. No value is cached, so every read goes to the worker.
 */
namespace DorreVik.WinForms.NotateXpress8
{
	public class FreehandToolbarDefaults : BaseToolbarDefaults
	{
		public FreehandToolbarDefaults()
		{
		}



		// properties get and set the tool attributes
		public int PenWidth
		{
			// The width arrives through the out argument; a disconnected read returns 0 after the
			// warning.
			get
			{
				if(Connected)
				{
					int penWidth=0;
					int xx;
	
					if(LayerBased) 
					{
						xx= WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, out penWidth); 		
					}
					else 
					{
						xx = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, out penWidth);				  
					}	
		
					if(xx !=0) {ErrorHandler.HandleNotateError(xx);}

					return penWidth;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
					return 0;
				}
			}
	
			// A write made while disconnected only raises the warning; the value is not kept
			// anywhere for later.
			set
			{
				if(Connected)
				{
					int xx;

					if(LayerBased) 
					{
						xx = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, value);
					}
					else 
					{
						xx = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, value);				  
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
		/// Colors are ints on the worker side: the getter decodes with FromOle and the setter
		/// encodes with ToWin32, so Color.Blue is written as 0xFF0000.
		/// </summary>
		public System.Drawing.Color PenColor
		{
			get
			{
				// Black is what a disconnected read returns.
				System.Drawing.Color penColor = System.Drawing.Color.Black;
				if(Connected)
				{
					int color=0;
					int xx;
				
					if(LayerBased) 
					{
						xx = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, out color); 				
					}
					else 
					{
						xx = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, out color);				  
					}	
					// The color is decoded before the status is checked, so a failed call still
					// yields a Color built from color's value after the call.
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
						xx = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, System.Drawing.ColorTranslator.ToWin32((System.Drawing.Color)value)); 				
					}
					else 
					{
						xx = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, System.Drawing.ColorTranslator.ToWin32((System.Drawing.Color)value));				  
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
		/// The pen style is passed as the enum's int value in both directions.
		/// </summary>
		public PenStyle PenStyle
		{
			get
			{
				// The enum's zero value, returned when not connected.
				PenStyle penStyle = new PenStyle();
				if(Connected)
				{
					int xx;
					int style=0;
							
					if(LayerBased) 
					{
						xx = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_STYLE, out style); 		
					}
					else 
					{
						xx = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_STYLE, out style);				  
					}	
		
					if(xx !=0) {ErrorHandler.HandleNotateError(xx);}

					// This is a plain cast, so an int with no matching PenStyle member is returned
					// unchanged as an undefined value.
					penStyle = (PenStyle)style;
				
					return penStyle;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
					return penStyle;
				}
			}
	
			set
			{
				if(Connected)
				{
			
					int xx;

					if(LayerBased) 
					{
						xx = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_STYLE, (int)value);
					}
					else 
					{
						xx = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_STYLE, (int)value);				  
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
		/// Same shape as PenStyle, for the pen fill style attribute.
		/// </summary>
		public PenFillStyle PenFillStyle
		{
			get
			{
				// The zero value of PenFillStyle, used as the disconnected fallback.
				PenFillStyle penFillStyle = new PenFillStyle();
				if(Connected)
				{
					int xx;
					int style=0;
							
					if(LayerBased) 
					{
						xx = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_FILLSTYLE, out style); 		
					}
					else 
					{
						xx = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_FILLSTYLE, out style);				  
					}	
		
					if(xx !=0) {ErrorHandler.HandleNotateError(xx);}

					penFillStyle = (PenFillStyle)style;
				
					return penFillStyle;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)WRKR_ERROR_CODES.eWarnNXNotInitialized);
					return penFillStyle;
				}
			}
	
			set
			{
				if(Connected)
				{
			
					int xx;

					if(LayerBased) 
					{
						// The layer call carries LayerId; the else branch writes through the
						// default call, which takes no layer.
						xx = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_FILLSTYLE, (int)value);
					}
					else 
					{
						xx = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)TOOL_IDS.TOOL_FREEHAND, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_FILLSTYLE, (int)value);				  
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
