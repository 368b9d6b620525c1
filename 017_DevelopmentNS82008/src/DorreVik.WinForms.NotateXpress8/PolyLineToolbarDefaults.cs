/*
 * Reads and writes tool default attributes through WorkerImports: pen width, pen color, pen style
 * and pen fill style. Every accessor first checks Connected. When connected, LayerBased picks the
 * per-layer call, which also passes LayerId, or the global default call, and each of them passes
 * the constant 4101. The attribute codes 5, 1, 26 and 27 are the ones PolyLineTool passes for its
 * own width, color, style and fill style. When not connected, no native call is made and error
 * 3100 goes to ErrorHandler.
 */
namespace DorreVik.WinForms.NotateXpress8
{
    using System.Drawing;

    /// <summary>
    /// Sets the tool defaults for the PolyLineTool
    /// </summary>
    public class PolyLineToolbarDefaults : DorreVik.WinForms.NotateXpress8.BaseToolbarDefaults
    {
		/// <summary>
		/// Default Constructor
		///</summary>
        public PolyLineToolbarDefaults()
        {
        }

		/// <summary>
		///This property is used to query/set the pen width.
		///</summary>
		public int PenWidth
		{
			get
			{
				int outValue = 0;
				// Without a connection, NotateId and LayerId are never used; the code after this
				// block reports 3100 and, if the handler returns, yields 0.
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, 4101, 5, out outValue);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttribute(NotateId, 4101, 5, out outValue);
					
					// A nonzero code is reported, but outValue is still returned, so a failed read
					// gives whatever the call left in it, starting from 0.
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
					if (this.LayerBased)
						ret = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, 4101, 5, value);
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttribute(NotateId, 4101, 5, value);
					// This setter keeps no copy of the value, so after a failed or disconnected
					// write nothing here remembers what the caller assigned.
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); return; }

				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}

		/// <summary>
		///This property is used to query/set the tool's pen color.
		///</summary>
		public System.Drawing.Color PenColor
		{
			get
			{
				System.Drawing.Color outValue;
				outValue = new System.Drawing.Color();
				int thecolorval = 0;

				// Black is what a disconnected read returns if the handler returns; the new
				// Color() above is overwritten before any use.
				outValue = System.Drawing.Color.Black;

				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, 4101, 1, out thecolorval);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttribute(NotateId, 4101, 1, out thecolorval);

					// Conversion runs before the error check. The setter's ToWin32 packs R + G*256
					// + B*65536, and FromOle reads that layout back, so FromArgb(255, 32, 128) is
					// stored as 8397055 and returns as 255, 32, 128 with full alpha.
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
						ret = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, 4101, 1, System.Drawing.ColorTranslator.ToWin32(value));
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttribute(NotateId, 4101, 1, System.Drawing.ColorTranslator.ToWin32(value));
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); return; }

				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}

		/// <summary>
		///This property is used to query/set the pen style (default PenStyle.Solid).
		///</summary>
		public DorreVik.WinForms.NotateXpress8.PenStyle PenStyle
		{
			get
			{
				DorreVik.WinForms.NotateXpress8.PenStyle outValue;
                int thestyleval = 0;
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, 4101, 26, out thestyleval);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttribute(NotateId, 4101, 26, out thestyleval);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                    // The integer is cast with no range check, so a code that matches no PenStyle
                    // member still comes back as that number.
                    outValue = (PenStyle)thestyleval;
					return outValue;					
				}
				ErrorHandler.HandleNotateError(3100);
				// The literal 0 converts to PenStyle implicitly, so a disconnected read yields the
				// enum's zero value.
				return 0;
			}
			set
			{
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, 4101, 26, (int)value);
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttribute(NotateId, 4101, 26, (int)value);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); return; }

				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
				}
			}
		}

		/// <summary>
		/// This property is used to query/set the pen's fill style (default
		/// PenFillStyle.Opaque).
		/// </summary>
		public DorreVik.WinForms.NotateXpress8.PenFillStyle PenFillStyle
		{
			get
			{
				DorreVik.WinForms.NotateXpress8.PenFillStyle outValue;
				int thefillstyel = 0;
				if(this.Connected)
				{
					int ret;
					if (this.LayerBased)
						ret = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, 4101, 27, out thefillstyel);
					else
						ret =  WorkerImports.WrkrGetToolDefaultAttribute(NotateId, 4101, 27, out thefillstyel);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                    // Same unchecked cast as PenStyle, here to PenFillStyle.
                    outValue = (PenFillStyle)thefillstyel;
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
					if (this.LayerBased)
						ret = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, 4101, 27, (int)value);
					else
						ret =  WorkerImports.WrkrSetToolDefaultAttribute(NotateId, 4101, 27, (int)value);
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
