using System.Drawing;

namespace DorreVik.WinForms.NotateXpress8
{
    /// <summary>
    /// PolygonToolbarDefaults sets the default values for the polygon
    /// surfaces that are used within the NotateXpress. This is used on both a
    /// Layer And ToolBar Basis.
    /// <para>Layer-Plural methods will not have an effect on underlying non layer-based
    /// controls. Please ensure that you have LayerBased property set to true to have
    /// an affect on underlying annotation surfaces and changes.</para>
    /// </summary>
    public class PolygonToolbarDefaults : BaseToolbarDefaults
    {
        /// <summary>
        /// Constructor for the PolygonToolbarDefaults 
        /// </summary>
        public PolygonToolbarDefaults() : base()
        {
            //do nothing more than call the base class
        }//end constructor


        /// <summary>
        /// PenWidth is a property that allows you to get or set the 
        /// PenWidth (width of the border) for this polygon annotation
        /// object to use by default in NotateXpress.
        /// </summary>
        /// <value>PenWidth is an int of the width in pixels, if 0, no border is 
        /// drawn</value>
		/// <returns>int of the PenWidth in pixels, if 0, no border is drawn</returns>
        //penwidth for this polygon
        public int PenWidth
        {
            // Every property here targets AnnoPolygonFixed. LayerBased true reads the tool setting
            // of LayerId; false reads the control-wide default.
            get {
                // This local shadows the property, so PenWidth inside the getter means the local,
                // not a recursive call. 0 is also what comes back when not connected.
                int PenWidth = 0;

                if(base.Connected)
				{
                    int result;
                    
                    // LayerBased picks the scope: LayerId's tool attribute, or the default for the
                    // whole control.
                    if(LayerBased == true)
				    {
                        result = WorkerImports.WrkrGetToolAttributeLong(base.NotateId, base.LayerId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.PenWidth, out PenWidth);
				    }
				    else
				    {
                        result = WorkerImports.WrkrGetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.PenWidth, out PenWidth);
				    }

					// If HandleNotateError returns rather than throws, whatever the out parameter
					// held is still returned.
					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}

                    return PenWidth;
				}
				
				// Not connected: the error is reported and 0 comes back, which a caller cannot
				// tell from a real width of 0, meaning no border.
				ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				return 0;
            }
            set {
                // The setter keeps no cache; with no connection the value is reported as an error
                // and discarded.
                if(base.Connected)
				{
                    int result;

                    if(LayerBased == true)
				    {
                        // The write goes to the same scope the getter reads, so changing
                        // LayerBased between set and get reads a different value.
                        result = WorkerImports.WrkrSetToolAttributeLong(base.NotateId, base.LayerId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.PenWidth, value);
				    }
				    else
				    {
                        result = WorkerImports.WrkrSetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.PenWidth, value);
				    }

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
				else
				{
						ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				}				
            }
        }//end PenWidth property

        /// <summary>
        /// PenColor is a property that allows you to get or set the color
        /// border of this polygon annotation object to use by default in NotateXpress.
        /// </summary>
        //pencolor for this polygon
        public Color PenColor
        {
            get {
                // Black is the fallback returned when not connected.
                Color PenColor1 = new Color();
				int tempPenColor = 0;
						
				PenColor1 = Color.Black;

				if(base.Connected)
				{
					int result;
                    
                    if(LayerBased == true)
				    {
                        result = WorkerImports.WrkrGetToolAttributeLong(base.NotateId, base.LayerId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.PenColor, out tempPenColor);
				    }
				    else
				    {
                        result = WorkerImports.WrkrGetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.PenColor, out tempPenColor);
				    }
					
					// The stored COLORREF is converted back: 0x0000FF (255) reads as red.
					PenColor1 = ColorTranslator.FromOle(tempPenColor);

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}

					return PenColor1;
				}
				
				ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				// Disconnected reads return Black, which cannot be told apart from a stored black.
				return PenColor1;
            }
            set {
				if(base.Connected)
				{
                    int result;

                    if(LayerBased == true)
				    {
                        // ToWin32 packs red in the low byte and drops alpha, so a translucent
                        // colour is stored opaque.
                        result = WorkerImports.WrkrSetToolAttributeLong(base.NotateId, base.LayerId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.PenColor, ColorTranslator.ToWin32(value));
				    }
				    else
				    {
                        result = WorkerImports.WrkrSetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.PenColor, ColorTranslator.ToWin32(value));
				    }

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
				else
				{
						ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				}				
            }
        }//end PenColor property

        /// <summary>
        /// FillColor allows you to get or set the background color of the
        /// polygon annotation object to use by default in NotateXpress.
        /// </summary>
        //fillcolor for this polygon
        public Color FillColor
        {
            get
            {
				Color FillColor1 = new Color();
				int tempFillColor = 0;
						
				// Same Black fallback as PenColor.
				FillColor1 = Color.Black;

				if(base.Connected)
				{
					int result;
                    
                    if(LayerBased == true)
				    {
                        result = WorkerImports.WrkrGetToolAttributeLong(base.NotateId, base.LayerId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.FillColor, out tempFillColor);
				    }
				    else
				    {
                        result = WorkerImports.WrkrGetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.FillColor, out tempFillColor);
				    }
					
					// Same COLORREF conversion as PenColor.
					FillColor1 = ColorTranslator.FromOle(tempFillColor);

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}

					return FillColor1;
				}
				
				ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				return FillColor1;
            }
            set
            {
				if(base.Connected)
				{
                    int result;

                    if(LayerBased == true)
				    {
                        // Same scope rule as PenWidth; alpha is dropped by ToWin32.
                        result = WorkerImports.WrkrSetToolAttributeLong(base.NotateId, base.LayerId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.FillColor, ColorTranslator.ToWin32(value));
				    }
				    else
				    {
                        result = WorkerImports.WrkrSetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.FillColor, ColorTranslator.ToWin32(value));
				    }

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
				else
				{
						ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				}				
            }
        }//end FillColor property

		/// <summary>
        /// BackStyle is a property that allows you to tell this polygon
        /// Annotation object if it is to be drawn as a filled box or transparent box
        /// </summary>
        //backstyle for this polygon
        public BackStyle BackStyle
        {
            get {
			
				BackStyle BackStyle1;
				int tempBackStyle = 0;

				// tempBackStyle stays 0 on the disconnected path.
				if(base.Connected)
				{
					int result;
                    
                    if(LayerBased == true)
				    {
                        result = WorkerImports.WrkrGetToolAttributeLong(base.NotateId, base.LayerId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.BookBackStyle, out tempBackStyle);
				    }
				    else
				    {
                        result = WorkerImports.WrkrGetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.BookBackStyle, out tempBackStyle);
				    }
					
					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}

					// The int is cast without a range check; an unknown value becomes an unnamed
					// BackStyle.
					BackStyle1 = (BackStyle)tempBackStyle;

					return BackStyle1;
				}
				
				ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				// Returns whatever BackStyle has value 0, which cannot be told apart from a stored
				// style with that value.
				return (BackStyle)0;
            }
            set {
				if(base.Connected)
				{
                    int result;

                    if(LayerBased == true)
				    {
                        // The enum's int value is stored as is.
                        result = WorkerImports.WrkrSetToolAttributeLong(base.NotateId, base.LayerId, 
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.BookBackStyle, (int)value);
				    }
				    else
				    {
                        result = WorkerImports.WrkrSetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.BookBackStyle, (int)value);
				    }

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
				else
				{
						ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				}				
            }
        }//end BackStyle property

		/// <summary>
        /// HatchStyle allows you to tell this polygon annotation object whether to draw
        /// a cross-hatch or diagonal hatch mark
        /// </summary>
        public HatchStyle HatchStyle
        {
            get
            {
			
				HatchStyle HatchStyle1;
				int tempHatchStyle = 0;

				if(base.Connected)
				{
					int result;
                    
                    if(LayerBased == true)
				    {
                        result = WorkerImports.WrkrGetToolAttributeLong(base.NotateId, base.LayerId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.BookHatchStyle, out tempHatchStyle);
				    }
				    else
				    {
                        result = WorkerImports.WrkrGetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.BookHatchStyle, out tempHatchStyle);
				    }
					
					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}

					// Same unchecked cast as BackStyle.
					HatchStyle1 = (HatchStyle)tempHatchStyle;

					return HatchStyle1;
				}
				
				ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				// Same 0 fallback as BackStyle.
				return (HatchStyle)0;
            }
            set
            {
				if(base.Connected)
				{
                    int result;

                    if(LayerBased == true)
				    {
                        result = WorkerImports.WrkrSetToolAttributeLong(base.NotateId, base.LayerId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.BookHatchStyle, (int)value);
				    }
				    else
				    {
                        result = WorkerImports.WrkrSetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.BookHatchStyle, (int)value);
				    }

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
				else
				{
						ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				}				
            }
        }//end HatchStyle property

        /// <summary>
        /// HatchColor is a property that allows you to get or set the color of 
        /// the Hatch Mark drawn in this polygon annotation object to 
        /// use by default in NotateXpress.
        /// </summary>
        //hatchcolor for this polygon
        public Color HatchColor
        {
            get
            {
				Color HatchColor1 = new Color();
				int tempHatchColor = 0;
						
				// Black fallback, as for the other colours.
				HatchColor1 = Color.Black;

				if(base.Connected)
				{
					int result;
                    
                    if(LayerBased == true)
				    {
                        result = WorkerImports.WrkrGetToolAttributeLong(base.NotateId, base.LayerId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.HatchColor, out tempHatchColor);
				    }
				    else
				    {
                        result = WorkerImports.WrkrGetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.HatchColor, out tempHatchColor);
				    }
					
					// COLORREF back to Color, as in PenColor.
					HatchColor1 = ColorTranslator.FromOle(tempHatchColor);

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}

					return HatchColor1;
				}
				
				ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				return HatchColor1;
            }
            set
            {
				if(base.Connected)
				{
                    int result;

                    if(LayerBased == true)
				    {
                        // Same scope rule as PenWidth; alpha is dropped.
                        result = WorkerImports.WrkrSetToolAttributeLong(base.NotateId, base.LayerId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.HatchColor, ColorTranslator.ToWin32(value));
				    }
				    else
				    {
                        result = WorkerImports.WrkrSetToolDefaultAttribute(base.NotateId,
                        (int)AnnotationTool.AnnoPolygonFixed, (int)NotateTrait.HatchColor, ColorTranslator.ToWin32(value));
				    }

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
				else
				{
						ErrorHandler.HandleNotateError((int)ErrorHandler.NotateXpressControlError.NotateXpressNotConnected);
				}				
            }
        }//end Hatchcolor property
    }//end PolygonToolbarDefaults
}//end namespace DorreVik.WinForms.NotateXpress8
