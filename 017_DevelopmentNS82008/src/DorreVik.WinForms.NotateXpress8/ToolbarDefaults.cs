/*
 * Holds the toolbar settings for one annotation session, bound to it by an integer id. It also
 * owns eleven per-tool defaults objects, created in the constructor. SetNotateID stores the id
 * here and passes it to every one of those objects, and ClearNotateID resets them all to zero. The
 * size, activation, icon and window-handle properties each call a WorkerImports function keyed by
 * NotateId. Each call returns an int code, and any nonzero code is passed to
 * ErrorHandler.HandleNotateError. While NotateId is zero these properties call no worker function
 * and report code 3100 instead, so SetNotateID has to run first.
 */
using System.Resources;

namespace DorreVik.WinForms.NotateXpress8
{
    public class ToolbarDefaults
    {   
        /// <summary>
        /// One defaults object per annotation tool, eleven in all, built once in the constructor.
        /// The tool-defaults properties below return these same instances, so callers change the
        /// defaults through the objects they get back.
        /// </summary>
        private StampToolbarDefaults lclStampToolbarDefaults;
        private TextToolbarDefaults lclTextToolbarDefaults;
        private ButtonToolbarDefaults lclButtonToolbarDefaults;
        private ImageToolbarDefaults lclImageToolbarDefaults;
        private LineToolbarDefaults lclLineToolbarDefaults;
        private FreehandToolbarDefaults lclFreehandToolbarDefaults;
        private PolyLineToolbarDefaults lclPolyLineToolbarDefaults;
        private PolygonToolbarDefaults lclPolygonToolbarDefaults;
        private RectangleToolbarDefaults lclRectangleToolbarDefaults;
        private EllipseToolbarDefaults lclEllipseToolbarDefaults;
        private RulerToolbarDefaults lclRulerToolbarDefaults;

        /// <summary>
        /// Zero means no id is bound. Every toolbar property tests for zero before it calls the
        /// worker. SetNotateID sets the value and ClearNotateID resets it, but being internal it
        /// can also be written directly within the assembly.
        /// </summary>
        internal int NotateId = 0;

        /// <summary>
        /// constructor
        /// </summary>
        public ToolbarDefaults()
        {
            // The children are created here with no id; they get one only when SetNotateID
            // forwards it.
            lclStampToolbarDefaults = new StampToolbarDefaults();
            lclTextToolbarDefaults = new TextToolbarDefaults();
            lclButtonToolbarDefaults = new ButtonToolbarDefaults();
            lclImageToolbarDefaults = new ImageToolbarDefaults();
            lclLineToolbarDefaults = new LineToolbarDefaults();
            lclFreehandToolbarDefaults = new FreehandToolbarDefaults();
            lclPolyLineToolbarDefaults = new PolyLineToolbarDefaults();
            lclPolygonToolbarDefaults = new PolygonToolbarDefaults();
            lclRectangleToolbarDefaults = new RectangleToolbarDefaults();
            lclEllipseToolbarDefaults = new EllipseToolbarDefaults();
            lclRulerToolbarDefaults = new RulerToolbarDefaults();

        }

        
        /// <summary>
        /// Sets the NotateID of the utility
        /// </summary>
        internal void SetNotateID(int NXID)
        {
            // The id is stored on this object first, then the same value goes to each child, so
            // all twelve objects share one id. For example, SetNotateID(5) leaves NotateId at 5
            // here and in every child.
            NotateId = NXID;

            lclStampToolbarDefaults.SetNotateID(NXID);
            lclTextToolbarDefaults.SetNotateID(NXID);
            lclButtonToolbarDefaults.SetNotateID(NXID);
            lclImageToolbarDefaults.SetNotateID(NXID);
            lclLineToolbarDefaults.SetNotateID(NXID);
            lclFreehandToolbarDefaults.SetNotateID(NXID);
            lclPolyLineToolbarDefaults.SetNotateID(NXID);
            lclPolygonToolbarDefaults.SetNotateID(NXID);
            lclRectangleToolbarDefaults.SetNotateID(NXID);
            lclEllipseToolbarDefaults.SetNotateID(NXID);
            lclRulerToolbarDefaults.SetNotateID(NXID);
        }

        /// <summary>
        /// sets the NotateID to nothing
        /// </summary>
        internal void ClearNotateID()
        {
            // Zero is the same value as after construction, so the properties go back to reporting
            // 3100 instead of calling the worker; each child is cleared in turn.
            NotateId = 0;

            lclStampToolbarDefaults.ClearNotateID();
            lclTextToolbarDefaults.ClearNotateID();
            lclButtonToolbarDefaults.ClearNotateID();
            lclImageToolbarDefaults.ClearNotateID();
            lclLineToolbarDefaults.ClearNotateID();
            lclFreehandToolbarDefaults.ClearNotateID();
            lclPolyLineToolbarDefaults.ClearNotateID();
            lclPolygonToolbarDefaults.ClearNotateID();
            lclRectangleToolbarDefaults.ClearNotateID();
            lclEllipseToolbarDefaults.ClearNotateID();
            lclRulerToolbarDefaults.ClearNotateID();
        }

        /// <summary>
        /// ToolbarHeight
        /// </summary>
        public int ToolbarHeight
		{
            get
            {
                // Skips the worker call when no id is bound. The else branch reports 3100 and
                // falls back to 0.
                if (NotateId != 0)
                {
                    int e;
                    int height;

                    // The worker returns an error code, where zero means success, and writes the
                    // height through the out parameter.
                    e = WorkerImports.WrkrGetToolbarHeight(NotateId, out height);
                    if (e != 0)
                    {
                        // There is no return here. If the handler returns instead of throwing,
                        // whatever the worker wrote to height is still returned.
                        ErrorHandler.HandleNotateError(e);
                    }

                    return height;
                }
                else
                {
                    // With no id bound, 3100 goes to the handler, and 0 is returned if the handler
                    // comes back.
                    ErrorHandler.HandleNotateError(3100);
                    return 0;
                }
            }
            set
            {
                if (NotateId != 0)
                {
                    // The value is passed straight to the worker, with no range check in this
                    // code.
                    int e = WorkerImports.WrkrSetToolbarHeight(NotateId, value);
                    if (e != 0)
                    {
                        ErrorHandler.HandleNotateError(e);
                        return;
                    }
                }
                else
                {
                    // Without an id the value is dropped, and only 3100 is reported.
                    ErrorHandler.HandleNotateError(3100);
                }
            }
		}

        /// <summary>
        /// ToolbarWidth
        /// </summary>
        public int ToolbarWidth
		{
			get
			{
                if (NotateId != 0)
                {
                    int e;
                    int width;

                    // Same pattern as ToolbarHeight: an error code comes back and the width
                    // arrives through the out parameter.
                    e = WorkerImports.WrkrGetToolbarWidth(NotateId, out width);
                    if (e != 0)
                    {
                        ErrorHandler.HandleNotateError(e);
                    }

                    // This is reached after the handler on a failing code too, returning the
                    // worker's out value.
                    return width;
                }
                else
                {
                    ErrorHandler.HandleNotateError(3100);
                    return 0;
                }
			}
			set
			{
                if (NotateId != 0)
                {
                    // A nonzero code from the worker goes to the handler; nothing is cached
                    // locally, so the next get reads the value back from the worker.
                    int e = WorkerImports.WrkrSetToolbarWidth(NotateId, value);
                    if (e != 0)
                    {
                        ErrorHandler.HandleNotateError(e);
                        return;
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(3100);
                }
			}
		}

        /// <summary>
        /// ToolbarActivated
        /// </summary>
        public bool ToolbarActivated
		{
			get
			{
                if (NotateId != 0)
                {
                    int e;
                    bool activated;

                    // The activation state is read from the worker on each get, not kept on this
                    // object.
                    e = WorkerImports.WrkrGetToolbarActivated(NotateId, out activated);
                    if (e != 0)
                    {
                        ErrorHandler.HandleNotateError(e);
                    }

                    return activated;
                }
                else
                {
                    ErrorHandler.HandleNotateError(3100);
                    // When no id is bound, false is returned after 3100 is reported.
                    return false;
                }
			}
			set
			{
				if (NotateId != 0)
                {
                    // The flag is sent straight to the worker, and a failing code is handed to the
                    // error handler.
                    int e = WorkerImports.WrkrSetToolbarActivated(NotateId, value);
                    if (e != 0)
                    {
                        ErrorHandler.HandleNotateError(e);
                        return;
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(3100);
                }
			}
		}

        /// <summary>
        /// large icons
        /// </summary>
        public bool ToolbarLargeIcons
		{
			get
			{
                if (NotateId != 0)
                {
                    int e;
                    bool large;

                    // Reads the large-icon flag for the bound id; the error handling matches the
                    // other getters.
                    e = WorkerImports.WrkrGetLargeIcons(NotateId, out large);
                    if (e != 0)
                    {
                        ErrorHandler.HandleNotateError(e);
                    }

                    return large;
                }
                else
                {
                    ErrorHandler.HandleNotateError(3100);
                    return false;
                }
			}
			set
			{
				if (NotateId != 0)
                {
                    // Writes the large-icon flag for the bound id, and a nonzero code is passed to
                    // the handler.
                    int e = WorkerImports.WrkrSetLargeIcons(NotateId, value);
                    if (e != 0)
                    {
                        ErrorHandler.HandleNotateError(e);
                        return;
                    }
                }
                else
                {
                    ErrorHandler.HandleNotateError(3100);
                }
			}
		}

        /// <summary>
        /// ToolbarWindowHandle
        /// </summary>
        public int ToolbarWindowHandle
		{
			get
			{
                if (NotateId != 0)
                {
                    int e;
                    int wind;

                    // The toolbar window handle comes back from the worker as an int, and 0 is
                    // returned when no id is bound.
                    e = WorkerImports.WrkrGetToolbarHwnd(NotateId, out wind);
                    if (e != 0)
                    {
                        ErrorHandler.HandleNotateError(e);
                    }

                    return wind;
                }
                else
                {
                    ErrorHandler.HandleNotateError(3100);
                    return 0;
                }
			}
			set
			{
			}
		}

        /// <summary>
        /// Sets all defaults for the StampToolbar
        /// </summary>
		public StampToolbarDefaults StampToolbarDefaults
		{
			get
			{  
                // Returns the instance created in the constructor, so changes made through it stay
                // on this object's child, which shares NotateId.
                return lclStampToolbarDefaults;
			}
			set
			{
                lclStampToolbarDefaults = this.StampToolbarDefaults;
			}
		}

        /// <summary>
        /// Sets all defaults for the TextToolbar
        /// </summary>
		public TextToolbarDefaults TextToolbarDefaults
		{
			get
			{
                // Returns the constructor-built text defaults, which receive the same id through
                // SetNotateID.
                return lclTextToolbarDefaults;
			}
			set
			{
				lclTextToolbarDefaults = this.TextToolbarDefaults;
			}
		}

        /// <summary>
        /// Sets all defaults for the ButtonToolbar
        /// </summary>
		public ButtonToolbarDefaults ButtonToolbarDefaults
		{
			get
			{
                // Returns the single button defaults instance held for the life of this object.
                return lclButtonToolbarDefaults;
			}
			set
			{
				lclButtonToolbarDefaults = this.ButtonToolbarDefaults;
			}
		}

        /// <summary>
        /// Sets all defaults for the ImageToolbar
        /// </summary>
		public ImageToolbarDefaults ImageToolbarDefaults
		{
			get
			{
                // Returns the image defaults instance that SetNotateID and ClearNotateID keep in
                // step with this object.
                return lclImageToolbarDefaults;
			}
			set
			{
				lclImageToolbarDefaults = this.ImageToolbarDefaults;
			}
		}

        /// <summary>
        /// Sets all defaults for the LineToolbar
        /// </summary>
		public LineToolbarDefaults LineToolbarDefaults
		{
			get
			{
                return lclLineToolbarDefaults;
			}
			set
			{
				lclLineToolbarDefaults = this.LineToolbarDefaults;
			}
		}

        /// <summary>
        ///  Sets all defaults for the FreehandToolbar
        /// </summary>
		public FreehandToolbarDefaults FreehandToolbarDefaults
		{
			get
			{
                return lclFreehandToolbarDefaults;
			}
			set
			{
				lclFreehandToolbarDefaults = this.FreehandToolbarDefaults;
			}
		}

        /// <summary>
        /// Sets all defaults for the PolyLineToolbar
        /// </summary>
		public PolyLineToolbarDefaults PolyLineToolbarDefaults
		{
			get
			{
                return lclPolyLineToolbarDefaults;
			}
			set
			{
				lclPolyLineToolbarDefaults = this.PolyLineToolbarDefaults;
			}
		}

        /// <summary>
        /// Sets all defaults for the PolygonToolbar
        /// </summary>
		public PolygonToolbarDefaults PolygonToolbarDefaults
		{
			get
			{
                return lclPolygonToolbarDefaults;
			}
			set
			{
				lclPolygonToolbarDefaults = this.PolygonToolbarDefaults;
			}
		}

        
        /// <summary>
        /// Sets all defaults for the RectangleToolbar
        /// </summary>
		public RectangleToolbarDefaults RectangleToolbarDefaults
		{
			get
			{
                return lclRectangleToolbarDefaults;
			}
			set
			{
				lclRectangleToolbarDefaults = this.RectangleToolbarDefaults;
			}
		}

        /// <summary>
        /// Sets all defaults for the EllipseToolbar
        /// </summary>
		public EllipseToolbarDefaults EllipseToolbarDefaults
		{
			get
			{
                return lclEllipseToolbarDefaults;
			}
			set
			{
				lclEllipseToolbarDefaults = this.EllipseToolbarDefaults;
			}
		}

        /// <summary>
        /// Sets all defaults for the RulerToolbar
        /// </summary>
		public RulerToolbarDefaults RulerToolbarDefaults
		{
			get
			{
                // Returns the ruler defaults instance, the last of the eleven children.
                return lclRulerToolbarDefaults;
			}
			set
			{
				lclRulerToolbarDefaults = this.RulerToolbarDefaults;
			}
		}

        /// <summary>
		/// sets the text of the tool tip for a given tool
		/// </summary>
		/// <param name="tool">the tool we are setting the tool tip for</param>
		/// <param name="toolTip">the text we are setting it to</param>
		public void SetToolTip(AnnotationTool tool, string toolTip)
		{		
			// The tool enum is cast to its int value to select the tool in the worker. NotateId is
			// passed as it stands, without the zero check the properties make.
			int e = WorkerImports.WrkrToolbarSetToolTip(NotateId, (int) tool, toolTip);		
			if (e != 0) 
			{
				ErrorHandler.HandleNotateError(e);
			}			
		}

        /// <summary>
        /// gets the text of the tooltip for a given tool
        /// </summary>
        /// <param name="tool">the tool we are getting the tool tip for</param>
        /// <returns>the tooltip for the tool</returns>
		public string GetToolTip(AnnotationTool tool)
		{
			int e;
			string str;

			// The tooltip text comes back through the out parameter, and the handler runs before
			// that text is returned, with no zero-id check here either.
			e = WorkerImports.WrkrToolbarGetToolTip(NotateId, (int) tool, out str);		
			if (e != 0) 
			{
				ErrorHandler.HandleNotateError(e);
			}

			return str;
		}
    }
}
