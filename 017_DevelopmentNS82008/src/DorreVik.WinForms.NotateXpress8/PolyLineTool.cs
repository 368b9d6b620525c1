namespace DorreVik.WinForms.NotateXpress8
{
    using System.Drawing;
    
    /// <summary>
    ///  PolyLine element class
    ///  A PolyLine element is drawn with one or more line segments.  You can choose the width and
    ///  color of each element.
    /// </summary>
    public class PolyLineTool : DorreVik.WinForms.NotateXpress8.Element
    {
        /// <summary>
        /// The reflexive property for PenWidth
        /// </summary>
        private int lclPenWidth = 2;

        /// <summary>
        /// The reflexive property for PenColor
        /// </summary>
        private System.Drawing.Color lclPenColor = new System.Drawing.Color();

        /// <summary>
        /// The reflexive property for Points
        /// </summary>
        private System.Drawing.Point[] lclPoints = new System.Drawing.Point[0];

        /// <summary>
        /// The reflexive property for PenStyle
        /// </summary>
        private DorreVik.WinForms.NotateXpress8.PenStyle lclPenStyle = DorreVik.WinForms.NotateXpress8.PenStyle.Solid;

        /// <summary>
        /// The reflexive property for PenFillStyle
        /// </summary>
        private DorreVik.WinForms.NotateXpress8.PenFillStyle lclPenFillStyle = DorreVik.WinForms.NotateXpress8.PenFillStyle.Opaque;

        ///<summary>
        /// Constructor for PolyLineTool
        /// sets up default color to FromArgb(255,32,128)
        ///</summary>
        public PolyLineTool()
        {
            // The field starts as an empty Color, so the default is assigned here. FromArgb with
            // three arguments gives red 255, green 32 and blue 128, with full alpha.
            lclPenColor = System.Drawing.Color.FromArgb(255, 32, 128);
        }

        /// <include file='Help\NotateXpress8.tech.xml' path='tech/*/members/[@name="PolyLineTool.SetSpecific"]/*'/>
        protected internal override void SetSpecificElement(int InternalNotateID)
        {
			//set the pen width

            int ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, 5, lclPenWidth);
            // A nonzero return goes to the error handler. If the handler returns, the remaining
            // attributes are still sent.
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }

            //set the pen color 
            ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, 1, System.Drawing.ColorTranslator.ToWin32(lclPenColor));
            // ToWin32 packs the color as 0x00BBGGRR and drops alpha, so the default becomes
            // 0x008020FF (8397055).
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }
            
            //set the points
            for (int x = 0; x < lclPoints.Length; x++)
            {
                // Points are sent in array order, index 0 first. An empty array sends none.
                ret = WorkerImports.WrkrElementAddPoint(InternalNotateID, this.ElementId, lclPoints[x].X , lclPoints[x].Y);
                if (ret != 0) {ErrorHandler.HandleNotateError(ret); }
            }
            
            //set the pen style
            ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, 26, (int)lclPenStyle);
            // The enum is sent as its integer value. Attribute 26 is the same number the PenStyle
            // property reads and writes.
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }
            
            //set the pen fill style
            ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, 27, (int)lclPenFillStyle);
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }
        }

        /// <summary>
        /// This property is used to query/set the thickness (width) of the pen line (default 2).  
        /// </summary>
        public int PenWidth
        {
            get
            {
                // While NotateId is nonzero, the native value is read and replaces the cache.
                // While it is zero, the cached value is returned unchanged.
                if (NotateId != 0)
                {
                    int penWidth;
					int ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, this.ElementId, 5, out penWidth);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
					lclPenWidth = penWidth;
                }
                
                return lclPenWidth;
            }
            set 
            { 
                // The cache is set first, so a value given before attachment is kept and later
                // sent by SetSpecificElement.
                lclPenWidth = value; 
                if (NotateId != 0)
                {
                    int ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, this.ElementId, 5, value);
                    if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                }
            }
        }

        /// <summary>
        /// This property is used to query/set the pen line color (default Color.FromArgb(255, 32, 128)).  
        /// </summary>
        public System.Drawing.Color PenColor
        {
            get
            { 
                if (NotateId != 0)
                {
                    int tempColor;
                    int ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, this.ElementId, 1, out tempColor);
                    // FromOle reverses ToWin32, so 0x008020FF reads back as red 255, green 32,
                    // blue 128. Alpha always comes back as 255, whatever was set.
                    lclPenColor = System.Drawing.ColorTranslator.FromOle(tempColor);
                    if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                }
                
                return lclPenColor;
            }
            set 
            { 
                lclPenColor = value; 
                if (NotateId != 0)
                {
                    int ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, this.ElementId, 1, System.Drawing.ColorTranslator.ToWin32(lclPenColor));
                    if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                }
            }
        }

        /// <summary>
        /// This property is used to query/set the pen style (default PenStyle.Solid). 
        /// </summary>
        public DorreVik.WinForms.NotateXpress8.PenStyle PenStyle
        {
            get
            { 
                int outInfo = (int)lclPenStyle;
                if (NotateId != 0)
                {
                    outInfo = (int)lclPenStyle;
                    int ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, this.ElementId, 26, out outInfo);
                    if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                    // The cast does not check the range, so an integer with no matching PenStyle
                    // member passes through as is.
                    lclPenStyle = (DorreVik.WinForms.NotateXpress8.PenStyle)outInfo;

                }
                
                return lclPenStyle;
            }
            set 
            { 
                
                lclPenStyle = value; 
                if (NotateId != 0)
                {
                    int ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, this.ElementId, 26, (int)value);
                    if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                }
            }
        }

        /// <summary>
        /// This property is used to query/set the pen's fill style (default PenFillStyle.Opaque).  
        /// </summary>
        public DorreVik.WinForms.NotateXpress8.PenFillStyle PenFillStyle
        {
            get
            { 
                int outInfo = (int)lclPenFillStyle; 
                if (NotateId != 0)
                {
                    outInfo = (int)lclPenFillStyle;
                    int ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, this.ElementId, 27, out outInfo);
                    if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                    lclPenFillStyle = (DorreVik.WinForms.NotateXpress8.PenFillStyle)outInfo;
                }
                
                return lclPenFillStyle;
            }
            set 
            { 
                lclPenFillStyle = value; 
                if (NotateId != 0)
                {
                    int ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, this.ElementId, 27, (int)value);
                    if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
				}
            }
        }

        /// <summary>
        /// This method gets the points of the polyline
        /// <returns> points </returns>
        /// </summary>
        public System.Drawing.Point[] GetPoints()
        {
            if (NotateId != 0)
            {
                Point[] inPoints;
                // Point is a struct, so SetValue stores a copy. Reusing one variable across
                // iterations still gives each slot its own values.
                Point tempnt = new Point(0) ;
									
                int count;
                // Attribute 12 gives the point count that sizes the result. A count of 0 yields an
                // empty array, and a negative count makes the array creation throw.
                int ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, this.ElementId, 12, out count);
                if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                inPoints = new Point[count];

				for (int x = 0; x < count; x++)
				{
                    int TempX = 0;
                    int TempY = 0;
                    // Points are fetched by zero-based index, from 0 to count - 1.
                    ret = WorkerImports.WrkrPrgGetItemPoint(NotateId, LayerId, this.ElementId, x, out TempX, out TempY);
                    if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                    tempnt.X = TempX;
                    tempnt.Y = TempY;
					inPoints.SetValue(tempnt, x);
				}
				// The fresh array replaces the cache only while attached. When detached, the
				// cached array itself is returned, so changes a caller makes to it are shared.
				lclPoints = inPoints;
            }
            return lclPoints;
        } //end GetPoints

        /// <summary>
        /// This method sets the points of the polyline
        ///</summary>
        public void SetPoints(System.Drawing.Point[] points)
        {
            // The caller's array is kept by reference, not copied. It must not be null, since its
            // Length is read here when attached and in SetSpecificElement.
            lclPoints = points;
            if (NotateId != 0)
            {
                int itemCount = 0;
                for (int x = 0; x < lclPoints.Length; x++)
                {
                    // Only indices 0 to Length - 1 are written, one call per point. No call here
                    // changes how many points the element holds.
                    itemCount = WorkerImports.WrkrPrgSetItemPoint(NotateId, LayerId, this.ElementId, x, lclPoints[x].X , lclPoints[x].Y);
					if(itemCount != 0){ ErrorHandler.HandleNotateError(itemCount); }
				}
			}
        }//SetPoints
    
    }
}
