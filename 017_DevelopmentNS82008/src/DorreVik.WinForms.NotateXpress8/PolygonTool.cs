using System.Drawing;

namespace DorreVik.WinForms.NotateXpress8
{
    /// <summary>
    /// PolygonTool is a flexible annotation that allows you to draw a 
    /// polygon on whatever layer you are using
    /// </summary>
    public class PolygonTool : Element
    {
        //the line width of the polygon that is being created
        int	lclPenWidth	= 2;

        //the border color of the polygon that is being created
        Color lclPenColor;

        //the color of the polygon that is being created 
        Color lclFillColor;
        
        //hatch color of the polygon that is being created
		Color lclHatchColor;

        //if an object is transparent or filled 
        BackStyle lclBackStyle = BackStyle.Opaque;

        //style of the hatching to draw (none, cross, etc.)
        HatchStyle lclHatchStyle = HatchStyle.None;

        //the points of the polygon to draw
        Point[] lclPoints = new Point[0];


        /// <summary>
        /// PolygonTool constructor
        /// </summary>
        public PolygonTool() : base()
        {
            // Defaults live only in these fields until the element has a NotateId: pen
            // RGB(0,255,255) at width 2, red fill, black hatch, opaque back, no hatch style, no
            // points.
            lclPenColor = Color.FromArgb(0,255,255);
			lclFillColor = Color.Red;
			lclHatchColor = Color.Black;
		}//end constructor


         //set the attributes for the polygon
       	protected internal	override	void	SetSpecificElement(int InternalNotateID)
		{
            // Pushes the cached fields to the control for this element. Uses the id passed in
            // rather than base.NotateId, and takes no layer id. Colours go as Win32 COLORREF via
            // ToWin32, which drops alpha: Color.Red is sent as 255.
            int result = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, base.ElementId,
                (int)NotateTrait.PenWidth, lclPenWidth);

			// Each step reports its own failure; whether the next attribute is still sent depends
			// on whether HandleNotateError throws.
			if(result != (int)NotateConstants.Successful)
			{
				ErrorHandler.HandleNotateError(result);
			}

            result = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, base.ElementId,
                (int)NotateTrait.PenColor, ColorTranslator.ToWin32(lclPenColor));

			if(result != (int)NotateConstants.Successful)
			{
				ErrorHandler.HandleNotateError(result);
			}

            result = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, base.ElementId,
                (int)NotateTrait.FillColor, ColorTranslator.ToWin32(lclFillColor));

			if(result != (int)NotateConstants.Successful)
			{
				ErrorHandler.HandleNotateError(result);
			}

            result = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, base.ElementId,
                (int)NotateTrait.HatchColor, ColorTranslator.ToWin32(lclHatchColor));

			if(result != (int)NotateConstants.Successful)
			{
				ErrorHandler.HandleNotateError(result);
			}

            result = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, base.ElementId,
                (int)NotateTrait.BookBackStyle, (int)lclBackStyle);

			if(result != (int)NotateConstants.Successful)
			{
				ErrorHandler.HandleNotateError(result);
			}

            result = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, base.ElementId,
                (int)NotateTrait.BookHatchStyle, (int)lclHatchStyle);

			if(result != (int)NotateConstants.Successful)
			{
				ErrorHandler.HandleNotateError(result);
			}

            //set the polygon points as well
            for(int iPoint = 0; iPoint < lclPoints.Length; iPoint++)
            {
                // Points are added one by one in array order, which sets the edge order of the
                // polygon; the default empty array adds none.
                result = WorkerImports.WrkrElementAddPoint(InternalNotateID, base.ElementId,
                    lclPoints[iPoint].X, lclPoints[iPoint].Y );

		        if(result != (int)NotateConstants.Successful)
		        {
			        ErrorHandler.HandleNotateError(result);
		        }
            }    
        }//end SetSpecificElement


        /// <summary>
        /// PenWidth is the thickness of the borders of this polygon annotation object
        /// </summary>
        public	int	PenWidth
		{
			get
			{
                // With a NotateId the width is read from the control into the cache, so a later
                // read with NotateId 0 returns the last value seen; otherwise only the cache is
                // returned.
                if(base.NotateId != 0)
				{
                    int result = WorkerImports.WrkrGetObjectAttributeLong(base.NotateId, base.LayerId,
                        base.ElementId, (int)NotateTrait.PenWidth, out lclPenWidth);

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}					
				}

                return lclPenWidth;
			}
			set
			{
				// The cache is written before the NotateId check, so a value set while NotateId is
				// 0 is kept and later sent by SetSpecificElement.
				lclPenWidth = value;

                if(base.NotateId != 0)
                {
                    // An element that already has a NotateId is updated through its layer id,
                    // unlike SetSpecificElement.
                    int result = WorkerImports.WrkrSetObjectAttributeLong(base.NotateId, base.LayerId,
                        base.ElementId, (int)NotateTrait.PenWidth, value);

                    if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
            }
		}

        /// <summary>
        /// PenColor is the color for the border of this polygon annotation object
        /// </summary>
        public Color PenColor
		{
			get
			{
				if(base.NotateId != 0)
				{
                    int c;
                    int result = WorkerImports.WrkrGetObjectAttributeLong(base.NotateId, base.LayerId,
                        base.ElementId, (int)NotateTrait.PenColor, out c);

					// FromOle turns the COLORREF back into a Color: 255 reads as red, the inverse
					// of ToWin32 for opaque colours.
					lclPenColor = ColorTranslator.FromOle(c);

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}

                return lclPenColor;
			}
			set
			{
				// Same cache-first pattern as PenWidth.
				lclPenColor = value;

                if(base.NotateId != 0)
                {
                    int result = WorkerImports.WrkrSetObjectAttributeLong(base.NotateId, base.LayerId,
                        base.ElementId, (int)NotateTrait.PenColor, ColorTranslator.ToWin32(lclPenColor));

                    if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
            }
		}

        /// <summary>
        /// FillColor is the background color of this polygon
        /// </summary>
        public Color FillColor
		{
			get
			{
                if(base.NotateId != 0)
				{
                    int c;
                    int result = WorkerImports.WrkrGetObjectAttributeLong(base.NotateId, base.LayerId,
                        base.ElementId, (int)NotateTrait.FillColor, out c);

					lclFillColor = ColorTranslator.FromOle(c); ;

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}					
				}

                return lclFillColor;
			}
			set
			{
				lclFillColor = value;

                if(base.NotateId != 0)
                {
                    int result = WorkerImports.WrkrSetObjectAttributeLong(base.NotateId, base.LayerId,
                        base.ElementId, (int)NotateTrait.FillColor, ColorTranslator.ToWin32(lclFillColor));

                    if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
            }
		}

        /// <summary>
        /// HatchColor is the color of the hatch mark to draw within this polygon
        /// </summary>
        public Color HatchColor
		{
			get
			{
                if(base.NotateId != 0)
				{
                    int c;
                    int result = WorkerImports.WrkrGetObjectAttributeLong(base.NotateId, base.LayerId,
                        base.ElementId, (int)NotateTrait.HatchColor, out c);

					lclHatchColor = ColorTranslator.FromOle(c); ;

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}					
				}

                return lclHatchColor;
			}
			set
			{
				lclHatchColor = value;

                if(base.NotateId != 0)
                {
                    int result = WorkerImports.WrkrSetObjectAttributeLong(base.NotateId, base.LayerId,
                        base.ElementId, (int)NotateTrait.HatchColor, ColorTranslator.ToWin32(lclHatchColor));

                    if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
            }
		}

        /// <summary>
        /// BackStyle tells the annotation object to draw a filled or transparent box
        /// </summary>
        public BackStyle BackStyle
		{
			get
			{
				// Starting from the cache means NotateId 0 returns the last known style unchanged.
				int bs = (int)this.lclBackStyle;

                if(base.NotateId != 0)
				{
                    bs = (int)lclBackStyle;

                    int result = WorkerImports.WrkrGetObjectAttributeLong(base.NotateId, base.LayerId,
                        base.ElementId, (int)NotateTrait.BookBackStyle, out bs);

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}

                // The int is cast to the enum without a range check, so an unknown value comes
                // back as an unnamed BackStyle.
                this.lclBackStyle = (BackStyle)bs;

				return this.lclBackStyle;
			}
			set
			{
				this.lclBackStyle = value;

                if(base.NotateId != 0)
                {
                    int result = WorkerImports.WrkrSetObjectAttributeLong(base.NotateId,
                        base.LayerId, base.ElementId, (int)NotateTrait.BookBackStyle, (int)value);

                    if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
            }
		}

        /// <summary>
        /// HatchStyle allows you to tell this polygon annotation object what hatch
        /// mark (none, cross) to draw within the object
        /// </summary>
        public HatchStyle HatchStyle
		{
			get
			{
				// Same as BackStyle: the cache when NotateId is 0, the control's value otherwise.
				int bs = (int)this.lclHatchStyle;

                if(base.NotateId != 0)
				{
                    bs = (int)lclHatchStyle;

                    int result = WorkerImports.WrkrGetObjectAttributeLong(base.NotateId, base.LayerId,
                        base.ElementId, (int)NotateTrait.BookHatchStyle, out bs);

					if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}

                this.lclHatchStyle = (HatchStyle)bs;

				return this.lclHatchStyle;
			}
			set
			{
				this.lclHatchStyle = value;

                if(base.NotateId != 0)
                {
                    int result = WorkerImports.WrkrSetObjectAttributeLong(base.NotateId,
                        base.LayerId, base.ElementId, (int)NotateTrait.BookHatchStyle, (int)value);

                    if(result != (int)NotateConstants.Successful)
					{
						ErrorHandler.HandleNotateError(result);
					}
				}
            }
		}

        /// <summary>
        /// GetPoints is a method to call to get all the points in this object
        /// </summary>
        public Point[] GetPoints()
        {
            if(base.NotateId != 0)
            {
                Point[] points;
                // Point is a struct, so SetValue copies it and one variable can be reused for
                // every slot.
                Point point = new Point(0);


                int pointCount;
                // The count sizes the array; 0 yields an empty array, not null.
                int result = WorkerImports.WrkrGetObjectAttributeLong(base.NotateId, base.LayerId,
                    base.ElementId, (int)NotateTrait.PolyPtCount, out pointCount);

                if(result != (int)NotateConstants.Successful)
		        {
			        ErrorHandler.HandleNotateError(result);
		        }

                points = new Point[pointCount];

                for(int itemp = 0; itemp < pointCount; itemp++)
                {
                    int xtemp, ytemp;

                    // Points are read in index order, so vertex order is preserved.
                    result = WorkerImports.WrkrPrgGetItemPoint(base.NotateId, base.LayerId,
                        base.ElementId, itemp,out xtemp, out ytemp);

                    if(result != (int)NotateConstants.Successful)
		            {
			            ErrorHandler.HandleNotateError(result);
		            }

                    point.X = xtemp;
                    point.Y = ytemp;
                    points.SetValue(point, itemp);
                }

                // The fresh array replaces the cache, so later reads with NotateId 0 return these
                // points.
                lclPoints = points;
            }

            // Returns the cached array itself, not a copy; changing its items changes what
            // SetSpecificElement later sends.
            return lclPoints;
        }//end GetPoints

        /// <summary>
        /// SetPoints is a method to call to set the points in this 
        /// polygon annotation object
        /// </summary>
        public void SetPoints(Point[] points)
        {
            // Keeps the caller's array by reference with no null check; a null array throws at
            // Length once NotateId is set, and later edits to the array change the cache.
            this.lclPoints = points;

            if(base.NotateId != 0)
            {
                int result;

                for(int iPoint = 0; iPoint < lclPoints.Length; iPoint++)
                {
                    // Each point is written to the vertex at the same index.
                    result = WorkerImports.WrkrPrgSetItemPoint(base.NotateId,
                        base.LayerId, base.ElementId, iPoint, lclPoints[iPoint].X, lclPoints[iPoint].Y);

                    if(result != (int)NotateConstants.Successful)
		            {
			            ErrorHandler.HandleNotateError(result);
		            }
                }
            }
        }//end SetPoints

    }//end PolygonTool

}//end namespace DorreVik.WinForms.NotateXpress8
