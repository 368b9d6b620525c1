using System;

namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// UserDrawEventArgs is the event arguments passed with the NotateXpress UserDraw event. 
    /// This event is called from the control when an annotation must be drawn that
    /// does not exist in the list of available annotations built in (such as Circle, Arrow, etc.)
    /// <para>Use the UserLong member to store the enumeration of the annotation that
    /// you are drawing. For example, if you create a layer called "Redactions", you 
    /// can create an enumeration for "GreenRedactBox" to get the 'X' to draw in the middle
    /// of the red box that is automatically drawn.
    /// </para>
    /// </summary>
    public class UserDrawEventArgs : EventArgs
    {
        //handle the device context to the drawable surface
        private int lclHdc;

        //the x coordinate of the surface to draw on
        private	int	lclX;

        //the y coordinate of the surface to draw on
        private	int	lclY;

        //the width of the surface to draw on
        private	int	lclWidth;

        //the height of the surface to draw on
        private	int	lclHeight;

        //the layer where this element resides
        private Layer lclLayer;

        //the element representation of the annotation 
        private Element lclElement;

        //storage for users to store additional identifiers for
        //these annotations
        private int lclUserLong;


        /// <summary>
        /// HandleDeviceContext represents a long value that represents a handle
        /// to the device context of the surface
        /// </summary>
        public int HandleDeviceContext
        {
            // Raw handle held in a 32-bit int; wrap it with new IntPtr(value) before passing it to
            // Graphics.FromHdc.
            get{ return lclHdc; }
            set{ lclHdc = value; }
        }

        /// <summary>
        /// X contains the x coordinate of the left side of the surface
        /// in pixels
        /// </summary>
        public int X
        {
            // Left edge in pixels; the right edge is X + Width, so X 10 and Width 50 give 60.
            get{ return lclX; }
            set{ lclX = value; }
        }

        /// <summary>
        /// Y contains the y coordinate of the top of the surface
        /// in pixels
        /// </summary>
        public int Y
        {
            // Top edge in pixels; the bottom edge is Y + Height.
            get{ return lclY; }
            set{ lclY = value; }
        }
 
        /// <summary>
        /// Width contains the width of the surface in pixels
        /// </summary>
        public int Width
        {
            // Pixel width of the area to draw in.
            get{ return lclWidth; }
            set{ lclWidth = value; }
        }

         /// <summary>
        /// Height contains the height of the surface in pixels
        /// </summary>
        public int Height
        {
            // Pixel height; together with Y it gives the bottom edge, so Y 20 and Height 30 give
            // 50.
            get{ return lclHeight; }
            set{ lclHeight = value; }
        }

        /// <summary>
        /// Layer is the Layer where the element resides
        /// within this Layer, use MoveElement or RotateElement to move the element
        /// </summary>
        public Layer Layer
        {
            // Layer holding the element to draw.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Element represents the actual annotation techology that is being drawn
        /// </summary>
        public Element Element
        {
            // The element being drawn, one not covered by the built-in annotation types.
            get{ return lclElement; }
            set{ lclElement = value; }
        }

        /// <summary>
        /// UserLong is 32-bit that you may use to store information about the 
        /// element that is being drawn
        /// </summary>
        public int UserLong
        {
            // Caller-chosen 32-bit tag, such as an enum value naming the custom annotation to
            // draw.
            get{ return lclUserLong; }
            set{ lclUserLong = value; }
        }

    }//end UserDrawEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
