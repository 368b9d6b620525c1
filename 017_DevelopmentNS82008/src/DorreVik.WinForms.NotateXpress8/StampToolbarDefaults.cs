/*
 * Exposes the stamp tool's default drawing settings of a connected NotateXpress control as typed
 * .NET properties. Each getter and setter first checks Connected. It then calls one of two kinds
 * of native worker functions. If LayerBased is true, it uses the per-layer tool functions that
 * take LayerId. Otherwise it uses the control-wide tool-default functions. A nonzero return code
 * goes to ErrorHandler.HandleNotateError. When not connected, each accessor reports
 * Notate.NotConnected instead: a getter returns a fixed fallback value and a setter drops the
 * value. Nothing is cached in this class, so every read and write is a native call.
 */
using System;
using System.Drawing;

/*************************************************************************
'
'  File Name: StampToolbarDefaults.cs
'
'  Description: Allows accessing the Notate NXP object's stamp element settings 
'               that can be accessed through toolbar default interface.
'               These consist of defaults that can also be set on a layer level.
'
'*************************************************************************/

namespace DorreVik.WinForms.NotateXpress8
{
    /// <summary>
    /// Stamp-tool counterpart of BaseToolbarDefaults. Connected, LayerBased, NotateId and LayerId
    /// are not declared here and come from the base class. Their current values pick both whether a
    /// call is made and which native function and layer it targets. Every accessor passes
    /// WorkerImports.StampToolID, so these settings only reach the stamp tool.
    /// </summary>
    public class StampToolbarDefaults : BaseToolbarDefaults
    {

        /// <summary>
        /// Allows accessing NotateXpress stamp element's settings 
        /// accessible through stamp toolbar default tool editing.
        /// 
        /// 
        /// </summary>
        public StampToolbarDefaults()
            : base()
        {
        }

        /// <summary>
        /// Line width of the stamp tool, stored natively as the NXATTR_LINE_WIDTH long attribute.
        /// </summary>
        public int PenWidth
        {
            get
            {
                int retPenWidth = 0;

                if (this.Connected == true)
                {				
                    int rc;
                    
                    // With LayerBased the value is read from the stamp tool settings of the layer
                    // named by LayerId. Otherwise it is read from the control-wide default, which
                    // needs no layer id.
                    if (this.LayerBased == true)
		            {
			            rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_LINE_WIDTH, out retPenWidth);
		            }
		            else
		            {
			            rc = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_LINE_WIDTH, out retPenWidth);		
		            }

                    // The worker returns zero on success. Any other value is passed to the error
                    // handler as a Notate error code.
                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                    }

                    // Execution only reaches this line if HandleNotateError returns. In that case
                    // the getter still returns whatever ended up in retPenWidth.
                    return retPenWidth;
                }
                else
                {
                    // With no connection no native call is made: NotConnected is reported and 0 is
                    // returned.
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    return 0;
                }
                
            }

            // The value is passed through unchanged, with no range check here. When not connected
            // it is dropped, because this class keeps no local copy to apply later.
            set
            {
                if (this.Connected == true)
                {
                    int rc;

                    if (this.LayerBased == true)
                    {
                        rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_LINE_WIDTH, value);
                    }
                    else
                    {
                        rc = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_LINE_WIDTH, value);
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
             
            }
        }

        /// <summary>
        /// Text orientation of stamps. It is stored natively as an integer and cast to and from the
        /// TextOrientation enum.
        /// </summary>
        public TextOrientation TextOrientation
        {
            get
            {
                // Degree0 is the result when disconnected. On the connected path it is replaced by
                // the cast of the integer the worker returns.
                TextOrientation retTextOrientation = TextOrientation.Degree0;
                Int32 retOrientation = 0;

                if (this.Connected == true)
                {
                    int rc;
                    
                    if (this.LayerBased == true)
		            {
			            rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_ORIENTATION, out retOrientation);
		            }
		            else
		            {
			            rc = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_ORIENTATION, out retOrientation);		
		            }

                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                    }

                    // The cast does not validate. An integer that matches no TextOrientation
                    // member still becomes an enum value holding that number, and it is returned
                    // as is.
                    retTextOrientation = (TextOrientation)retOrientation;

                    return retTextOrientation;
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    return TextOrientation.Degree0;
                }
            }

            set
            {
                if (this.Connected == true)
                {
                    int rc;

                    if (this.LayerBased == true)
                    {
                        // The enum is written as its underlying integer, so the same number is
                        // read back by the getter's cast.
                        rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_ORIENTATION, (int)value);
                    }
                    else
                    {
                        rc = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_ORIENTATION, (int)value);
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
            }
        }

        /// <summary>
        /// Stamp text, exchanged through the string variants of the worker functions using the
        /// NXATTR_TEXT_TEXT attribute.
        /// </summary>
        public string Text
        {
            get
            {
                // retText is passed by ref, so it must hold a string before the call. The empty
                // string is what comes back if the call leaves it unchanged.
                string retText = "";

                if (this.Connected == true)
                {
                    int rc;
                    
                    if (this.LayerBased == true)
		            {
			            rc = WorkerImports.WrkrGetToolAttributeString(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_TEXT, ref retText);
		            }
		            else
		            {
			            rc = WorkerImports.WrkrGetToolDefaultAttributeString(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_TEXT, ref retText);		
		            }

                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                    }

                    return retText;
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    // The disconnected fallback is the empty string, not null.
                    return "";
                }
            }

            set
            {
                if (this.Connected == true)
                {
                    int rc;

                    if (this.LayerBased == true)
                    {
                        // The value goes to the worker as given. Nothing here converts or checks a
                        // null string.
                        rc = WorkerImports.WrkrSetToolAttributeString(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_TEXT, value);
                    }
                    else
                    {
                        rc = WorkerImports.WrkrSetToolDefaultAttributeString(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_TEXT, value);
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
            }
        }

        /// <summary>
        /// Stamp font, exchanged as a GDI font handle through font-specific worker calls rather
        /// than an attribute id. The layer path uses WrkrGetLayerFont/WrkrSetLayerFont with the
        /// stamp tool id. The default path uses WrkrGetDefaultStampFont/WrkrSetDefaultStampFont,
        /// which take no tool id.
        /// </summary>
        public Font TextFont
        {
            get
            {
                IntPtr retFontHandle;
                int rc = Notate.RcOK;
                // Courier New 12 is built up front as the fallback. It is returned unchanged only
                // on the disconnected path, and the connected path replaces it.
                Font myFont = new System.Drawing.Font("Courier New", 12);

                if (this.Connected == true)
                {
                    if (this.LayerBased == true)
                    {
                        // The layer font call still names the stamp tool, so it selects that
                        // tool's font within the layer rather than a layer-wide font.
                        rc = WorkerImports.WrkrGetLayerFont(this.NotateId, this.LayerId, WorkerImports.StampToolID, out retFontHandle);
                    }
                    else
                    {
                        rc = WorkerImports.WrkrGetDefaultStampFont(this.NotateId, out retFontHandle);
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }

                    // Font.FromHfont builds a managed Font from the native handle. This line is
                    // reached after a nonzero rc too, whenever HandleNotateError returns.
                    myFont = Font.FromHfont(retFontHandle);

                    return myFont;
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    return myFont;
                }
            }

            set
            {
                if (this.Connected == true)
                {

                    int rc;
                    
                    if (this.LayerBased == true)
                    {
                        // Font.ToHfont creates a new GDI font handle owned by the caller. It is
                        // released with DeleteObject right after the set call, so repeated
                        // assignments do not accumulate GDI objects.
                        IntPtr hFont = value.ToHfont();
			            rc = WorkerImports.WrkrSetLayerFont(this.NotateId, this.LayerId, WorkerImports.StampToolID, hFont);
                        // DeleteObject runs before rc is inspected, so the handle is released
                        // whether or not the set call succeeded.
                        WorkerImports.DeleteObject(hFont);
                    }
                    else
                    {
                        IntPtr hFont = value.ToHfont();			            
                        rc = WorkerImports.WrkrSetDefaultStampFont(this.NotateId, hFont);
                        WorkerImports.DeleteObject(hFont);
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
            }
        }

        /// <summary>
        /// Whether the stamp background is highlighted, exchanged through the Bool variants of the
        /// worker functions using NXATTR_HIGHLIGHTBACK.
        /// </summary>
        public bool HighlightBack
        {
            get
            {
                bool retHighlightBack = false;

                if (this.Connected == true)
                {
                    int rc;
                    
                    if (this.LayerBased == true)
		            {
			            rc = WorkerImports.WrkrGetToolAttributeBool(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HIGHLIGHTBACK, out retHighlightBack);
		            }
		            else
		            {
			            rc = WorkerImports.WrkrGetToolDefaultAttributeBool(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HIGHLIGHTBACK, out retHighlightBack);		
		            }

                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                    }

                    return retHighlightBack;
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    // Disconnected fallback is false.
                    return false;
                }
            }

            set
            {
                if (this.Connected == true)
                {
                    int rc;

                    if (this.LayerBased == true)
                    {
                        rc = WorkerImports.WrkrSetToolAttributeBool(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HIGHLIGHTBACK, (bool)value);
                    }
                    else
                    {
                        rc = WorkerImports.WrkrSetToolDefaultAttributeBool(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HIGHLIGHTBACK, (bool)value);
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
            }
        }

        /// <summary>
        /// Stamp pen colour, stored natively as an integer colour. ColorTranslator.ToWin32 packs it
        /// as 0x00BBGGRR and FromOle reads the same layout back. For example, Color.Red is written
        /// as 255 and read back as a colour with R=255, G=0, B=0.
        /// </summary>
        public Color PenColor
        {
            get
            {
                Color retPenColor = new Color();
                int retNetPenColor = 0;

                // Black is the disconnected fallback. The new Color() assigned above is never
                // returned.
                retPenColor = Color.Black;	

                if (this.Connected == true)
                {
                    int rc;
                    
                    if (this.LayerBased == true)
		            {
			            rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_PEN_COLOR, out retNetPenColor);
		            }
		            else
		            {
                        rc = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_PEN_COLOR, out retNetPenColor);		
		            }

                    // The integer is converted before rc is checked. On failure the result
                    // therefore comes from whatever the out variable holds after the call.
                    retPenColor = ColorTranslator.FromOle((int)retNetPenColor);

                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                        
                    }

                    return retPenColor;
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    return retPenColor;
                }
            }

            set
            {
                if (this.Connected == true)
                {
                    int rc;

                    if (this.LayerBased == true)
                    {
                        // ToWin32 has no alpha channel. A semi-transparent colour is stored
                        // without its alpha and comes back from the getter fully opaque.
                        rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_PEN_COLOR, ColorTranslator.ToWin32(value));
                    }
                    else
                    {
                        rc = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_PEN_COLOR, ColorTranslator.ToWin32(value));
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
            }
        }

        /// <summary>
        /// Stamp text colour. It uses the same integer packing as PenColor but the
        /// NXATTR_TEXT_COLOR attribute.
        /// </summary>
        public Color TextColor
        {
            get
            {
                Color retTextColor = new Color();
                int retNetTextColor = 0;

                // Black is also the disconnected fallback for the text colour.
                retTextColor = Color.Black;

                if (this.Connected == true)
                {
                    int rc;
                    
                    if (this.LayerBased == true)
		            {
			            rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_COLOR, out retNetTextColor);
		            }
		            else
		            {
                        rc = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_COLOR, out retNetTextColor);		
		            }

                    retTextColor = ColorTranslator.FromOle((int)retNetTextColor);

                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                    }

                    return retTextColor;
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    return retTextColor;
                }
            }

            set
            {
                if (this.Connected == true)
                {
                    int rc;

                    if (this.LayerBased == true)
                    {
                        rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_COLOR, ColorTranslator.ToWin32(value));
                    }
                    else
                    {
                        rc = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_TEXT_COLOR, ColorTranslator.ToWin32(value));
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
            }
        }

        /// <summary>
        /// Stamp background colour (NXATTR_BACKGROUND_COLOR), packed the same way as PenColor.
        /// </summary>
        public Color BackColor
        {
            get
            {
                Color retBackColor = new Color();
                int retNetBackColor = 0;

                // The background fallback when disconnected is black as well, not white.
                retBackColor = Color.Black;

                if (this.Connected == true)
                {
                    int rc;
                    
                    if (this.LayerBased == true)
		            {
			            rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_BACKGROUND_COLOR, out retNetBackColor);
		            }
		            else
		            {
                        rc = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_BACKGROUND_COLOR, out retNetBackColor);		
		            }

                    retBackColor = ColorTranslator.FromOle((int)retNetBackColor);

                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                    }

                    return retBackColor;
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    return retBackColor;
                }
            }

            set
            {
                if (this.Connected == true)
                {
                    int rc;

                    if (this.LayerBased == true)
                    {
                        rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_BACKGROUND_COLOR, ColorTranslator.ToWin32(value));
                    }
                    else
                    {
                        rc = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_BACKGROUND_COLOR, ColorTranslator.ToWin32(value));
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
            }
        }

        /// <summary>
        /// Colour of the stamp hatch pattern (NXATTR_HATCH_COLOR), packed the same way as PenColor.
        /// </summary>
        public Color HatchColor
        {
            get
            {
                Color retHatchColor = new Color();
                int retNetHatchColor = 0;

                retHatchColor = Color.Black;

                if (this.Connected == true)
                {
                    int rc;
                    
                    if (this.LayerBased == true)
		            {
			            rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HATCH_COLOR, out retNetHatchColor);
		            }
		            else
		            {
			            rc = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HATCH_COLOR, out retNetHatchColor);		
		            }

                    retHatchColor = ColorTranslator.FromOle((int)retNetHatchColor);

                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                    }

                    return retHatchColor;
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    return retHatchColor;
                }
            }

            set
            {
                if (this.Connected == true)
                {
                    int rc;
                    
                    if (this.LayerBased == true)
		            {
			            rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HATCH_COLOR, ColorTranslator.ToWin32(value));
		            }
		            else
		            {
			            rc = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HATCH_COLOR, ColorTranslator.ToWin32(value));		
		            }

                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
            }
        }

        /// <summary>
        /// Background fill style of stamps, stored natively as the integer NXATTR_BACKCOLOR_STYLE
        /// and cast to BackStyle without validation.
        /// </summary>
        public BackStyle BackStyle
        {
            get
            {
                BackStyle retBackStyle;
                int retStyle = 0;

                if (this.Connected == true)
                {
                    int rc;
                    
                    if (this.LayerBased == true)
		            {
                        rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_BACKCOLOR_STYLE, out retStyle);		
		            }
		            else
		            {
			            rc = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_BACKCOLOR_STYLE, out retStyle);		
		            }

                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                    }

                    retBackStyle = (BackStyle)retStyle;

                    return retBackStyle;
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    // default(BackStyle) is the enum value 0: the member declared with 0, or just
                    // the number 0 if no member has it.
                    return default(BackStyle);
                }
            }

            set
            {
                if (this.Connected == true)
                {
                    int rc;

                    if (this.LayerBased == true)
                    {
                        rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_BACKCOLOR_STYLE, (int)value);
                    }
                    else
                    {
                        rc = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_BACKCOLOR_STYLE, (int)value);
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
            }
        }

        /// <summary>
        /// Hatch pattern of stamps, stored as the integer NXATTR_HATCH_STYLE and cast to HatchStyle
        /// without validation.
        /// </summary>
        public HatchStyle HatchStyle
        {
            get
            {
                HatchStyle retHatchStyle;
                int retStyle = 0;

                if (this.Connected == true)
                {
                    int rc;
                    
                    if (this.LayerBased == true)
		            {
			            rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HATCH_STYLE, out retStyle);
		            }
		            else
		            {
			            rc = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HATCH_STYLE, out retStyle);		
		            }

                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                    }

                    retHatchStyle = (HatchStyle)retStyle;


                    return retHatchStyle;
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    // As with BackStyle, the disconnected result is the enum value 0.
                    return default(HatchStyle);
                }
            }

            set
            {
                if (this.Connected == true)
                {
                    int rc;

                    if (this.LayerBased == true)
                    {
                        rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HATCH_STYLE, (int)value);
                    }
                    else
                    {
                        rc = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_HATCH_STYLE, (int)value);
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
            }
        }

        /// <summary>
        /// Auto-size mode of stamps, stored as the integer NXATTR_AUTOSIZE and cast to AutoSize.
        /// </summary>
        public AutoSize AutoSize
        {
            get
            {
                AutoSize retAutoSize;
                int retSize = 0;

                if (this.Connected == true)
                {
                    int rc;
                    
                    if (this.LayerBased == true)
		            {
                        rc = WorkerImports.WrkrGetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_AUTOSIZE, out retSize);		
		            }
		            else
		            {
			            rc = WorkerImports.WrkrGetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_AUTOSIZE, out retSize);		
		            }

                    if (rc != 0)
                    {
			            ErrorHandler.HandleNotateError(rc);
                    }

                    retAutoSize = (AutoSize)retSize;

                    return retAutoSize;
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);

                    // Unlike BackStyle and HatchStyle, the disconnected fallback here is named
                    // explicitly as AutoSize.None.
                    return AutoSize.None;
                }
            }

            set
            {
                if (this.Connected == true)
                {
                    int rc;

                    if (this.LayerBased == true)
                    {
                        rc = WorkerImports.WrkrSetToolAttributeLong(this.NotateId, this.LayerId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_AUTOSIZE, (int)value);
                    }
                    else
                    {
                        rc = WorkerImports.WrkrSetToolDefaultAttribute(this.NotateId, WorkerImports.StampToolID, (int)NxpToolAttribute.NXATTR_AUTOSIZE, (int)value);
                    }

                    if (rc != 0)
                    {
                        ErrorHandler.HandleNotateError(rc);
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(Notate.NotConnected);
                }
            }
        }

    }
}
