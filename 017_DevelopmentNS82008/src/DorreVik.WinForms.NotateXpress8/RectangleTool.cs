namespace DorreVik.WinForms.NotateXpress8
{
    using System.Drawing;
    
    /// <summary>
    /// This element is used to draw a rectangle and highlight a region of an image.  
    /// </summary>
    public class RectangleTool : DorreVik.WinForms.NotateXpress8.Element
    {
        /// <summary>
        /// The reflexive property for PenWidth
        /// </summary>
        private int lclPenWidth = 1;
        
        /// <summary>
        /// The reflexive property for PenColor
        /// </summary>
        private System.Drawing.Color lclPenColor = new System.Drawing.Color();
        
        /// <summary>
        /// The reflexive property for FillColor
        /// </summary>
        private System.Drawing.Color lclFillColor = new System.Drawing.Color();

        /// <summary>
        /// The reflexive property for HatchColor
        /// </summary>
        private System.Drawing.Color lclHatchColor = new System.Drawing.Color();

        /// <summary>
        /// The reflexive property for HighlightFill
        /// </summary>
        private bool lclHighlightFill = false;

        /// <summary>
        /// The reflexive property for UserDraw
        /// </summary>
        private bool lclUserDraw = false;

        /// <summary>
        /// The reflexive property for BackStyle
        /// </summary>
        private DorreVik.WinForms.NotateXpress8.BackStyle lclBackStyle = DorreVik.WinForms.NotateXpress8.BackStyle.Opaque;

        /// <summary>
        /// The reflexive property for HatchStyle
        /// </summary>
        private DorreVik.WinForms.NotateXpress8.HatchStyle lclHatchStyle = DorreVik.WinForms.NotateXpress8.HatchStyle.None;

        ///<summary>
        ///The constructor for RectangleTool
        ///sets pencolor to Blue, fillcolor to Green, and hatchcolor to black
        ///</summary>
        public RectangleTool()
        {
            // The fields start as empty Colors, so the documented defaults are assigned here.
            lclPenColor = System.Drawing.Color.Blue;
            lclFillColor = System.Drawing.Color.Green;
            lclHatchColor = System.Drawing.Color.Black;
        }
        
        /// <include file='Help\NotateXpress8.tech.xml' path='tech/*/members/[@name="RectangleTool.SetSpecific"]/*'/>
        protected internal override void SetSpecificElement(int InternalNotateID)
        {
			//set the pen width

            int ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, 5, lclPenWidth);
            // The attribute numbers here are 5 width, 1 pen color, 4 fill color, 39 hatch color, 9
            // highlight fill, 36 user draw, 16 back style and 38 hatch style. They must stay equal
            // to those the properties below use, or a value set before attachment lands on a
            // different setting than the one read back.
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }
            
            //set the pen color 
            ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, 1, System.Drawing.ColorTranslator.ToWin32(lclPenColor));
            // ToWin32 packs as 0x00BBGGRR without alpha. Color.Blue becomes 0x00FF0000 (16711680),
            // Color.Green (0, 128, 0) becomes 0x00008000 (32768), and Black becomes 0.
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }
            
            //set the fill color 
            ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, 4, System.Drawing.ColorTranslator.ToWin32(lclFillColor));
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }

            //set the hatch color 
            ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, 39, System.Drawing.ColorTranslator.ToWin32(lclHatchColor));
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }

            //set the highlight fill
            ret = WorkerImports.WrkrPrgSetElementAttributeBool(InternalNotateID, this.ElementId, 9, lclHighlightFill);
            // The two flags go through the Bool variant, not the Long one.
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }
            
            //set the user draw
            ret = WorkerImports.WrkrPrgSetElementAttributeBool(InternalNotateID, this.ElementId, 36, lclUserDraw);
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }

            //set the back style
            ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, 16, (int)lclBackStyle);
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }

            //set the hatch style
            ret = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, 38, (int)lclHatchStyle);
            if (ret != 0) { ErrorHandler.HandleNotateError(ret); }
        }

        /// <summary>
        /// This property is used to query/set the thickness (width) of the rectangle's border (default 1).  
        /// </summary>
        public int PenWidth
        {
            get
            {
                // While NotateId is nonzero, the getter reads the native value and refreshes the
                // cache. While it is zero, the cached value is returned.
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
                // The cache is set before the native write, so the value is still sent by
                // SetSpecificElement if the element is attached later.
                lclPenWidth = value; 
                if (NotateId != 0)
                {
					int ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, this.ElementId, 5, value);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                }
            }
        }

        /// <summary>
        /// This property is used to query/set the color of the rectangle border (default Color.Blue).  
        /// </summary>
        public System.Drawing.Color PenColor
        {
            get
            { 
                if (NotateId != 0)
                {
					int tempColor;
					int ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, this.ElementId, 1, out tempColor);
                    // FromOle reverses ToWin32, so 0x00FF0000 reads back as red 0, green 0, blue
                    // 255. Alpha always comes back as 255.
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
        /// This property is used to query/set the color used when highlighting/filling the rectangle (default Color.Green).  
        /// </summary>
        public System.Drawing.Color FillColor
        {
            get
            { 
                if (NotateId != 0)
                {
					int tempColor;
					int ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, this.ElementId, 4, out tempColor);
                    lclFillColor = System.Drawing.ColorTranslator.FromOle(tempColor);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                }
                
                return lclFillColor;
            }
            set 
            { 
                lclFillColor = value; 
                if (NotateId != 0)
                {
                    int ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, this.ElementId, 4, System.Drawing.ColorTranslator.ToWin32(lclFillColor));
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                }
            }
        }

		/// <summary>
		/// This property toggles the highlighting property of the element. Set the fill color in the property window.
		/// </summary>
		public bool HighlightFill
		{
			get
			{
				if (NotateId != 0)
                {
					// The out argument writes straight into the cache field, so the call itself
					// refreshes the cache.
					int ret = WorkerImports.WrkrGetObjectAttributeBool(NotateId, LayerId, this.ElementId, 9, out lclHighlightFill);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                }
                
                return lclHighlightFill;
			}
			set
			{
				lclHighlightFill = value; 
                if (NotateId != 0)
                {
                    int ret = WorkerImports.WrkrSetObjectAttributeBool(NotateId, LayerId, this.ElementId, 9, value);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
				}
			}
		}

		/// <summary>
		///  This property is used to query/set the element's background style (default BackStyle.Opaque).
		/// </summary>
		public DorreVik.WinForms.NotateXpress8.BackStyle BackStyle
		{
			get
			{
				// The seed matters because the cast below runs whether or not the element is
				// attached. When detached, it turns the cached value back into itself.
				int outInfo = (int)lclBackStyle;
				if(NotateId != 0)
				{
					outInfo = (int)lclBackStyle;
					int ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, this.ElementId, 16, out outInfo);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
				}
				// The cast does not check the range. An integer with no matching BackStyle member
				// is cached and returned as is.
				lclBackStyle = (DorreVik.WinForms.NotateXpress8.BackStyle)outInfo;

				return lclBackStyle;
			}
			set
			{
				lclBackStyle = value; 
                if (NotateId != 0)
                {
                    int ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, this.ElementId, 16, (int)value);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                }
			}
		}

		/// <summary>
		///  This property is used to query/set if the element should be drawn with the UserDraw() function(default False).
		/// </summary>
		public bool UserDraw
		{
			get
			{
				if (NotateId != 0)
                {
					int ret = WorkerImports.WrkrGetObjectAttributeBool(NotateId, LayerId, this.ElementId, 36, out lclUserDraw);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                }
                
                return lclUserDraw;
			}
			set
			{
				lclUserDraw = value; 
                if (NotateId != 0)
                {
					int ret = WorkerImports.WrkrSetObjectAttributeBool(NotateId, LayerId, this.ElementId, 36, value);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }

				}
			}
		}

		/// <summary>
		///  This property is used to query/set the element's hatch style (default HatchStyle.None).
		/// </summary>
		public DorreVik.WinForms.NotateXpress8.HatchStyle HatchStyle
		{
			get
			{
				// This is seeded from the cache for the same reason as in BackStyle, since the
				// cast below also runs when detached.
				int outInfo = (int)lclHatchStyle;
				if(NotateId != 0)
				{
					outInfo = (int)lclHatchStyle;
					int ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, this.ElementId, 38, out outInfo);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
				}
				lclHatchStyle = (DorreVik.WinForms.NotateXpress8.HatchStyle)outInfo;

				return lclHatchStyle;
			}
			set
			{
				lclHatchStyle = value; 
                if (NotateId != 0)
                {
                    int ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, this.ElementId, 38, (int)value);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
				}
			}
		}

		/// <summary>
		///  This property is used to query/set the element's hatch color(default Color.Black).
		/// </summary>
		public System.Drawing.Color HatchColor
		{
			get
			{
				// tempColor is only read inside the branch, where the call assigns it.
				int tempColor;
				if (NotateId != 0)
                {
					int ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, this.ElementId, 39, out tempColor);
                    lclHatchColor = System.Drawing.ColorTranslator.FromOle(tempColor);
					if(ret != 0){ ErrorHandler.HandleNotateError(ret); }
                }
                
                return lclHatchColor;
			}
			set
			{
				lclHatchColor = value; 
                if (NotateId != 0)
                {
					int ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, this.ElementId, 39, System.Drawing.ColorTranslator.ToWin32(lclHatchColor));
                    if(ret != 0){ ErrorHandler.HandleNotateError(ret); }

                }
			}
		}
    }
}
