/*
 * Holds a stamp element's attributes in private fields and keeps them in step with the native
 * worker. While NotateId is 0, setters only update the fields and getters return them, so a stamp
 * can be set up before the worker knows it. SetSpecificElement pushes every field to the worker
 * for the given id and ElementId, one call per attribute, and reports each nonzero code through
 * ErrorHandler. Once NotateId is nonzero, each setter writes both the field and the worker, and
 * each getter reads the worker back into the field before returning it.
 */
using System;
using System.Drawing;


namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// StampTool class - derived from element
	/// </summary>
	public class StampTool:Element
	{
		/// <summary>
		/// These fields are the local copy of each attribute. SetSpecificElement sends them, and
		/// getters return them when NotateId is 0.
		/// </summary>
		private int lclPenWidth=0;
		private TextOrientation lclTextOrientation=TextOrientation.Degree0;
		private string lclText="";
		/// <summary>
		/// Courier New 15 is the starting font. It becomes a GDI handle only when it is sent to the
		/// worker.
		/// </summary>
		private Font lclLogFont = new Font("Courier New",15);
		private bool lclHighlightBack=false;
		/// <summary>
		/// new Color() is the empty color, and the constructor replaces all four color fields.
		/// </summary>
		private Color lclPenColor=new Color();
		private Color lclTextColor=new Color();
		private Color lclBackColor=new Color();
		private Color lclHatchColor=new Color();
		private BackStyle lclBackStyle=BackStyle.Transparent;
		private HatchStyle lclHatchStyle=HatchStyle.None;
		private AutoSize lclAutoSize=AutoSize.ToContents;
		
		
		/// <summary>
		/// Constructor
		/// </summary>
		public StampTool()
		{
			// The starting pen color is RGB 255,0,255, which ToWin32 turns into 0x00FF00FF. The
			// back color RGB 0,0,192 becomes 0x00C00000 (12582912).
			this.lclPenColor=Color.FromArgb(255, 0,255);
			this.lclTextColor=Color.Red;
			this.lclBackColor=Color.FromArgb(0, 0,192);
			this.lclHatchColor=Color.Black;

		}

		/// <summary>
		/// SetSpecificElement - updates the worker with local data
		/// </summary>
		protected internal override void SetSpecificElement(int InternalNotateID)
		{

			// Each attribute is sent and checked on its own. A failing code for one attribute is
			// reported, and the rest are still sent if the handler returns.
			int ReturnCode=WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, 
				this.ElementId, 
				(int)ElementAttributeLong.EA_LONG_PEN_WIDTH, 
				this.lclPenWidth);
			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}


			ReturnCode=WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, 
				this.ElementId, 
				(int)ElementAttributeLong.EA_LONG_TEXT_ORIENTATION, 
				(int)this.lclTextOrientation);
			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}


			// The text goes through the string variant of the element attribute call.
			ReturnCode=WorkerImports.WrkrPrgSetElementAttributeString(InternalNotateID, 
				this.ElementId, 
				(int)ElementAttributeString.EA_STRING_TEXT, 
				this.lclText);
			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}

			// The font goes to the worker as a GDI handle created here from lclLogFont.
			IntPtr ptrRetFont=this.lclLogFont.ToHfont();
			ReturnCode=WorkerImports.WrkrElementSetFont(InternalNotateID, 
				this.ElementId, 
				ptrRetFont);

			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}
			// The handle is deleted only after the worker call and the error check, so it stays
			// valid throughout the call.
			WorkerImports.DeleteObject(ptrRetFont);


			// HighlightBack is sent as the text outline boolean attribute.
			ReturnCode=WorkerImports.WrkrPrgSetElementAttributeBool(InternalNotateID, 
				this.ElementId, 
				(int)ElementAttributeBool.EA_BOOL_TEXT_OUTLINE, 
				this.lclHighlightBack);
			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}


			// Colors are packed with ToWin32 into COLORREF order, with red in the low byte and
			// blue in the third byte.
			ReturnCode=WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, 
				this.ElementId, 
				(int)ElementAttributeLong.EA_LONG_PEN_COLOR, 
				ColorTranslator.ToWin32(this.lclPenColor));

			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}

			ReturnCode=WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, 
				this.ElementId, 
				(int)ElementAttributeLong.EA_LONG_TEXT_COLOR, 
				ColorTranslator.ToWin32(this.lclTextColor));
			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}

			ReturnCode=WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, 
				this.ElementId, 
				(int)ElementAttributeLong.EA_LONG_FILL_COLOR, 
				ColorTranslator.ToWin32(this.lclBackColor));
			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}

			ReturnCode=WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, 
				this.ElementId, 
				(int)ElementAttributeLong.EA_LONG_HATCH_COLOR, 
				ColorTranslator.ToWin32(this.lclHatchColor));
			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}


			// Enum fields are sent as their integer values.
			ReturnCode=WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, 
				this.ElementId, 
				(int)ElementAttributeLong.EA_LONG_FILL_STYLE, 
				(int)this.lclBackStyle);
			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}


			ReturnCode=WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, 
				this.ElementId, 
				(int)ElementAttributeLong.EA_LONG_HATCH_STYLE, 
				(int)this.lclHatchStyle);
			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}


			ReturnCode=WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, 
				this.ElementId,
				(int)ElementAttributeLong.EA_LONG_AUTOSIZE, 
				(int)this.lclAutoSize);
			if(ReturnCode!=0)
			{
				ErrorHandler.HandleNotateError(ReturnCode);
			}
		}



		/// <summary>
		/// PenWidth property
		/// </summary>
		public int PenWidth
		{
			get
			{
				// A NotateId of 0 skips the worker, and the getter returns the field as it stands.
				if(this.NotateId!=0)
				{
					// The out argument writes straight into lclPenWidth, so the field is refreshed
					// as part of the read.
					int rc = WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_PEN_WIDTH, 
						out this.lclPenWidth);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				return this.lclPenWidth;
			}
			set
			{
				// The field is updated first, so the value is kept even with no worker attached
				// and SetSpecificElement can send it later.
				this.lclPenWidth=value;

				if(this.NotateId!=0)
				{
					int rc = WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_PEN_WIDTH, 
						value);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				
			}
		}
		/// <summary>
		/// TextOrientation property
		/// </summary>
		public TextOrientation TextOrientation
		{
			get
			{
				// retorient starts from the field so the unattached path casts it back unchanged.
				// When attached, the out call overwrites it.
				int retorient = (int) this.lclTextOrientation;
				if(this.NotateId!=0)
				{
					retorient=(int) this.lclTextOrientation;
					int rc = WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_TEXT_ORIENTATION, 
						out retorient);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				// Assigning back keeps the field equal to the last value read.
				this.lclTextOrientation=(TextOrientation)retorient;

				return this.lclTextOrientation;

			}
			set
			{
				this.lclTextOrientation=value;

				if(this.NotateId!=0)
				{
					int rc = WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_TEXT_ORIENTATION, 
						(int)value);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
			}
		}

		/// <summary>
		/// Text property
		/// </summary>
		public string Text
		{
			get
			{
				if(this.NotateId!=0)
				{
					// The worker's string replaces lclText through the out parameter.
					int rc = WorkerImports.WrkrGetObjectAttributeString(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeString.EA_STRING_TEXT, 
						out this.lclText);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				return this.lclText;
			}
			set
			{
				this.lclText=value;

				if(this.NotateId!=0)
				{
					int rc = WorkerImports.WrkrSetObjectAttributeString(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeString.EA_STRING_TEXT, 
						value);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}		
			}
		}
		/// <summary>
		/// TextFont property
		/// </summary>
		public Font TextFont
		{
			get
			{
				//get the font from the Worker to update the local logfont
				if(this.NotateId!=0)
				{
					int ReturnCode=0;
					IntPtr lpLogFont;
					ReturnCode=  WorkerImports.WrkrPrgGetItemFont(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						out lpLogFont);

					// On each attached read, the field is replaced by a new Font made from the
					// returned handle.
					this.lclLogFont = System.Drawing.Font.FromHfont(lpLogFont);
					if(ReturnCode!=0)
					{
						ErrorHandler.HandleNotateError(ReturnCode);
					}	
				}
				return this.lclLogFont;
			}
			set
			{
				this.lclLogFont=value;

				if(this.NotateId!=0)
				{
					int ReturnCode=0;
					
					// A new handle is made from the field, passed to the worker, and then deleted.
					IntPtr logfnt = this.lclLogFont.ToHfont();
					ReturnCode=WorkerImports.WrkrPrgSetItemFont(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						logfnt);
					
					WorkerImports.DeleteObject(logfnt);
					if(ReturnCode!=0)
					{
						ErrorHandler.HandleNotateError(ReturnCode);
					}

				}
			}
		}
		/// <summary>
		/// HighlightBack property
		/// </summary>
		public bool HighlightBack
		{
			get
			{
				if(this.NotateId!=0)
				{
					int rc = WorkerImports.WrkrGetObjectAttributeBool(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeBool.EA_BOOL_TEXT_OUTLINE, 
						out this.lclHighlightBack);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				return this.lclHighlightBack;
			}
			set
			{
				this.lclHighlightBack=value;

				if(this.NotateId!=0)
				{
					int rc = WorkerImports.WrkrSetObjectAttributeBool(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeBool.EA_BOOL_TEXT_OUTLINE, 
						value);

					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}				
			}
		}
		/// <summary>
		/// PenColor property
		/// </summary>
		public Color PenColor
		{
			get
			{
				if(this.NotateId!=0)
				{
					int returncolor;
					int rc = WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_PEN_COLOR,
						out returncolor);
					// The worker's COLORREF int is turned back into a Color with FromOle and
					// stored; for example, 255 becomes red.
					this.lclPenColor = ColorTranslator.FromOle(returncolor);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				return this.lclPenColor;
			}
			set
			{
				this.lclPenColor=value;

				if(this.NotateId!=0)
				{
					// The field is converted rather than value, but the two are equal because the
					// field was just assigned.
					int rc = WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_PEN_COLOR, 
						ColorTranslator.ToWin32(this.lclPenColor));
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}	
			}
		}
		/// <summary>
		/// TextColor property
		/// </summary>
		public Color TextColor
		{
			get
			{
				if(this.NotateId!=0)
				{
					int returncolor;
					int rc = WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_TEXT_COLOR,
						out returncolor);
					this.lclTextColor = ColorTranslator.FromOle(returncolor);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				return this.lclTextColor;
			}
			set
			{
				this.lclTextColor=value;

				if(this.NotateId!=0)
				{
					int rc = WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_TEXT_COLOR, 
						ColorTranslator.ToWin32(this.lclTextColor));
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}	
			}
		}
		/// <summary>
		/// BackColor property
		/// </summary>
		public Color BackColor
		{
			get
			{
				if(this.NotateId!=0)
				{
					int returncolor;
					int rc = WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_FILL_COLOR,
						out returncolor);

					// BackColor reads the fill color attribute, the same id SetSpecificElement
					// uses for lclBackColor.
					this.lclBackColor = ColorTranslator.FromOle(returncolor);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				return this.lclBackColor;
			}
			set
			{
				this.lclBackColor=value;

				if(this.NotateId!=0)
				{
					int rc = WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_FILL_COLOR, 
						ColorTranslator.ToWin32(this.lclBackColor));
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}	
			}		
		}
		/// <summary>
		/// HatchColor property
		/// </summary>
		public Color HatchColor
		{
			get
			{
				if(this.NotateId!=0)
				{
					int returncolor;
					int rc = WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_HATCH_COLOR,
						out returncolor);

					// HatchColor follows the same COLORREF round trip under the hatch color id.
					this.lclHatchColor = ColorTranslator.FromOle(returncolor);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				return this.lclHatchColor;
			}
			set
			{
				this.lclHatchColor=value;

				if(this.NotateId!=0)
				{
					int rc = WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_HATCH_COLOR, 
						ColorTranslator.ToWin32(this.lclHatchColor));
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}	
			}
		}
		/// <summary>
		/// BackStyle property
		/// </summary>
		public BackStyle BackStyle
		{
			get
			{
				int retstyle = (int) this.lclBackStyle;
				if(this.NotateId!=0)
				{
					retstyle=(int) this.lclBackStyle;
					int rc = WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_FILL_STYLE, 
						out retstyle);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				// The int is cast to BackStyle without a check, so an unknown worker value is kept
				// as a bare number.
				this.lclBackStyle=(BackStyle)retstyle;

				return this.lclBackStyle;
			}
			set
			{
				this.lclBackStyle=value;

				if(this.NotateId!=0)
				{
					int rc = WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_FILL_STYLE, 
						(int)value);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
			}
		}
		/// <summary>
		/// HatchStyle property
		/// </summary>
		public HatchStyle HatchStyle
		{
			get
			{
				int rethatchstyle = (int) this.lclHatchStyle;
				if(this.NotateId!=0)
				{
					rethatchstyle=(int) this.lclHatchStyle;

					int rc = WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_HATCH_STYLE,
						out rethatchstyle);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				// The same unchecked cast applies to HatchStyle, whose field starts at
				// HatchStyle.None.
				this.lclHatchStyle=(HatchStyle) rethatchstyle;

				return this.lclHatchStyle;

			}
			set
			{
				this.lclHatchStyle=value;

				if(this.NotateId!=0)
				{
					int rc = WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_HATCH_STYLE,
						(int)value);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
			}
		}
		/// <summary>
		/// AutoSize property
		/// </summary>
		public AutoSize AutoSize
		{
			get
			{
				int retautosize = (int) this.lclAutoSize;
				if(this.NotateId!=0)
				{
					retautosize=(int) this.lclAutoSize;
					int rc = WorkerImports.WrkrGetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_AUTOSIZE, 
						out retautosize);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
				// AutoSize starts at ToContents and follows the same read-into-field pattern as
				// the other enums.
				this.lclAutoSize=(AutoSize)retautosize;
				return this.lclAutoSize;
			}
			set
			{
				this.lclAutoSize=value;

				if(this.NotateId!=0)
				{
					int rc = WorkerImports.WrkrSetObjectAttributeLong(this.NotateId, 
						this.LayerId, 
						this.ElementId, 
						(int)ElementAttributeLong.EA_LONG_AUTOSIZE, 
						(int)value);
					if(rc!=0)
					{
						ErrorHandler.HandleNotateError(rc);
					}
				}
			}
		}
	}
}
