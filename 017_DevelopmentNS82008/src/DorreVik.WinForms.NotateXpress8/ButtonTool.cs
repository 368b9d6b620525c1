/*
 * Holds the attributes of a button element: pen width, text, font, text, back and bevel colors,
 * and autosize mode. Each is kept in a local field that acts as a cache. While NotateId is zero,
 * setters only update the cache and getters return it. SetSpecificElement later pushes every
 * cached value to the control under a given internal id. Once connected, each getter reloads its
 * field from the control, and each setter writes both the field and the control. Colors cross the
 * native boundary as Win32 integers, converted with ColorTranslator, and fonts cross as GDI font
 * handles.
 */
using System;
using System.Drawing;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// Represents a Button element
	/// </summary>
	public class ButtonTool : Element
	{
		/// <summary>
		/// Default pen width 4. It is sent to the control by SetSpecificElement unless changed
		/// first.
		/// </summary>
		private int lclPenWidth = 4;
		private string lclText = "";
		/// <summary>
		/// This default font is replaced by a font rebuilt from the control's handle when TextFont
		/// is read while connected.
		/// </summary>
		private Font lclLogFont = new Font("Times New Roman", 15	);
		/// <summary>
		/// The four colors start empty and are given fixed values in the constructor.
		/// </summary>
		private Color lclTextColor = new Color();
		private Color lclBackColor = new Color();
		private Color lclBevelLightColor = new Color();
		private Color lclBevelShadowColor = new Color();
		private AutoSize lclAutoSize = AutoSize.None;

		/// <summary>
		/// Default constructor
		/// </summary>
		public ButtonTool()
		{
			lclTextColor = Color.Black;
			// These are plain RGB components. ToWin32 packs them as 0x00BBGGRR, so (236,233,216)
			// is sent as 0x00D8E9EC.
			lclBackColor = Color.FromArgb(236,233,216);
			lclBevelLightColor = Color.FromArgb(241,239,226);
			lclBevelShadowColor = Color.FromArgb(172,168,153);
		}

		/// <summary>
		/// Sets the element to the specified NotateXpress handle (not an absolute)
		/// </summary>
		/// <param name="InternalNotateID">NotateXpress NotateId</param>
		protected internal override void SetSpecificElement(int InternalNotateID)
		{
			int ret;

			// This uses the InternalNotateID argument rather than the NotateId field, and
			// element-level Prg calls without a LayerId. Each attribute is written and checked on
			// its own, so if ErrorHandler returns, later attributes are still sent after an
			// earlier one fails.
			ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID,this.ElementId,
				(int)ElementProperties.NX_PROPERTY_PENWIDTH,this.lclPenWidth);
			if(ret != (int)NotateError.SUCCESS)
			{
				ErrorHandler.HandleNotateError(ret);
			}

			ret = WorkerImports.WrkrPrgSetElementAttributeString(InternalNotateID,this.ElementId,
				(int)ElementProperties.NX_PROPERTY_TEXT,this.lclText);
			if(ret != (int)NotateError.SUCCESS)
			{
				ErrorHandler.HandleNotateError(ret);
			}

			IntPtr hFont;
			// ToHfont creates a GDI font handle. The handle is freed with DeleteObject once the
			// control has been given it.
			hFont = lclLogFont.ToHfont();
			ret = WorkerImports.WrkrElementSetFont(InternalNotateID,this.ElementId,hFont);
			if(ret != (int)NotateError.SUCCESS)
			{
				ErrorHandler.HandleNotateError(ret);
			}
			WorkerImports.DeleteObject(hFont);

			// ColorTranslator.ToWin32 drops alpha and packs the color as 0x00BBGGRR. Color.Black
			// becomes 0.
			ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID,this.ElementId,
				(int)ElementProperties.NX_PROPERTY_TEXTCOLOR,(int)System.Drawing.ColorTranslator.ToWin32(this.lclTextColor));
			if(ret != (int)NotateError.SUCCESS)
			{
				ErrorHandler.HandleNotateError(ret);
			}

			ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID,this.ElementId,
				(int)ElementProperties.NX_PROPERTY_BACKCOLOR,(int)System.Drawing.ColorTranslator.ToWin32(this.lclBackColor));
			if(ret != (int)NotateError.SUCCESS)
			{
				ErrorHandler.HandleNotateError(ret);
			}

			ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID,this.ElementId,
				(int)ElementProperties.NX_PROPERTY_LIGHTCOLOR,(int)System.Drawing.ColorTranslator.ToWin32(this.lclBevelLightColor));
			if(ret != (int)NotateError.SUCCESS)
			{
				ErrorHandler.HandleNotateError(ret);
			}

			ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID,this.ElementId,
				(int)ElementProperties.NX_PROPERTY_SHADOWCOLOR,(int)System.Drawing.ColorTranslator.ToWin32(this.lclBevelShadowColor));
			if(ret != (int)NotateError.SUCCESS)
			{
				ErrorHandler.HandleNotateError(ret);
			}

			// The enum is sent as its underlying integer, and the AutoSize getter casts it back.
			ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID,this.ElementId,
				(int)ElementProperties.NX_PROPERTY_AUTOSIZE,(int)lclAutoSize);
			if(ret != (int)NotateError.SUCCESS)
			{
				ErrorHandler.HandleNotateError(ret);
			}
			
			
		}

		/// <summary>
		/// Gets/Sets the width of the line that the element will be drawn with
		/// </summary>
		public int PenWidth 
		{
			get
			{	
				
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_PENWIDTH,out this.lclPenWidth);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				return this.lclPenWidth; 
			}

			set 
			{
				// The cache is updated before the connection check. A width set while disconnected
				// is therefore kept and sent later by SetSpecificElement.
				this.lclPenWidth = value; 

				
				if(NotateId!=0)
				{	
					
					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_PENWIDTH,value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}

			}
		}



		/// <summary>
		/// Gets/sets the Text string to show in the element
		/// </summary>
		public string Text
		{
			get
			{
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrGetObjectAttributeString(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_TEXT,out this.lclText);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclText; 
			}

			set 
			{
				this.lclText = value; 
					
				if(NotateId!=0)
				{	
					
					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeString(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_TEXT,value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}

		/// <summary>
		/// Gets/Sets the font style and text size of the text of this element
		/// </summary>
		public Font TextFont
		{
			
			get
			{
				if(NotateId!=0)
				{	

					int ret=0;

					IntPtr hFont;
					ret = WorkerImports.WrkrPrgGetItemFont(NotateId,LayerId,ElementId,
						out hFont);
					// The cached font is rebuilt from the returned handle before ret is checked.
					this.lclLogFont = Font.FromHfont(hFont);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}

					
				}
					
				
				return this.lclLogFont; 
			}

			set 
			{
				this.lclLogFont = value; 
					
				if(NotateId!=0)
				{	

					int ret;

					IntPtr hFont;
					hFont = this.lclLogFont.ToHfont();
					ret = WorkerImports.WrkrPrgSetItemFont(NotateId,LayerId,ElementId, hFont);
					// The handle is deleted right after the call and before the error check, so it
					// is released whether or not the call succeeded.
					WorkerImports.DeleteObject(hFont);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}

		/// <summary>
		/// Gets/Sets the color of the text
		/// </summary>
		public Color TextColor
		{
			get
			{
				if(NotateId!=0)
				{	
					
					int color;
					int ret;

					ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_TEXTCOLOR,out color);

					// The control returns a packed Win32 color, which FromOle turns back into a
					// Color. This is the inverse of the ToWin32 used by the setter.
					this.lclTextColor = System.Drawing.ColorTranslator.FromOle(color);

					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclTextColor; 
			}

			set 
			{
				this.lclTextColor = value; 
					
				if(NotateId!=0)
				{	
					
					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_TEXTCOLOR,(int)System.Drawing.ColorTranslator.ToWin32(this.lclTextColor));
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}	

		/// <summary>
		/// Gets/Sets the background color of the text
		/// </summary>
		public Color BackColor
		{
			get
			{
				if(NotateId!=0)
				{	
					
					int color;
					int ret;

					ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_BACKCOLOR,out color);

					this.lclBackColor = System.Drawing.ColorTranslator.FromOle(color);

					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclBackColor; 
			}

			set 
			{
				this.lclBackColor = value; 
					
				if(NotateId!=0)
				{	
					
					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_BACKCOLOR,(int)System.Drawing.ColorTranslator.ToWin32(this.lclBackColor));
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}

		/// <summary>
		/// Gets/Sets the color of the lighter beveled sides
		/// </summary>
		public Color BevelLightColor
		{
			get
			{
				if(NotateId!=0)
				{	
					
					int color;
					int ret;

					ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_LIGHTCOLOR,out color);

					this.lclBevelLightColor = System.Drawing.ColorTranslator.FromOle(color);

					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclBevelLightColor; 
			}

			set 
			{
				this.lclBevelLightColor = value; 
					
				if(NotateId!=0)
				{	
					
					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_LIGHTCOLOR,(int)System.Drawing.ColorTranslator.ToWin32(this.lclBevelLightColor));
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}

		}
		
		/// <summary>
		/// Gets/Sets the color of the darker beveled sides
		/// </summary>
		public Color BevelShadowColor
		{
			get
			{
				if(NotateId!=0)
				{	
					
					int color;
					int ret;

					ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_SHADOWCOLOR,out color);

					this.lclBevelShadowColor = System.Drawing.ColorTranslator.FromOle(color);

					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclBevelShadowColor; 
			}

			set 
			{
				this.lclBevelShadowColor = value; 
					
				if(NotateId!=0)
				{	
					
					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_SHADOWCOLOR,(int)System.Drawing.ColorTranslator.ToWin32(this.lclBevelShadowColor));
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}

		}

		/// <summary>
		/// Gets/Sets the autosize that the element will be drawn in
		/// </summary>
		public AutoSize AutoSize 
		{
			get
			{	
				// The cached mode is the fallback. If disconnected, the getter re-casts and
				// returns the existing value.
				int retsize = (int)lclAutoSize;
				if(NotateId!=0)
				{	
					retsize = (int)lclAutoSize;
					int ret;
					ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_AUTOSIZE,out retsize);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
				
				// The value read (or the cached one) is cast to AutoSize and stored, so the cache
				// follows the control after every connected read.
				lclAutoSize = (AutoSize)retsize;
				return lclAutoSize ; 
			}

			set 
			{
				this.lclAutoSize = value; 

				if(NotateId!=0)
				{	
					
					int ret;
					// The enum is sent as its integer value, matching how SetSpecificElement
					// writes it.
					ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_AUTOSIZE,(int)value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}

			}
		}
	}
}
