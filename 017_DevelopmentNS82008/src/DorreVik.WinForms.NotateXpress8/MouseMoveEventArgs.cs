using System;


namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// MouseMoveEventArgs is the event arguments provided out of the MouseMove event
    /// </summary>
    public class MouseMoveEventArgs : EventArgs
    {
        //layer that was clicked on
        private Layer lclLayer;

        //keys that are also held down
        private int lclShift;

        //the x coordinate of the point clicked on
        private	int	lclX;

        //the y coordinate of the point clicked on
        private	int	lclY;

        //the element that was clicked on
        private Element lclElement;

        //mouse buttons that contains the valid data
        private System.Windows.Forms.MouseButtons lclMouseButtons;


        /// <summary>
        /// Layer is the Layer where the element resides
        /// over which the mouse is moving
        /// within this Layer, use MoveElement to move the element if token is true
        /// </summary>
        public Layer Layer
        {
            // Layer under the moving pointer, stored as given with no null check.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Element represents the actual annotation techology over which the mouse is moving
        /// </summary>
        public Element Element
        {
            // Element the pointer is over, stored per event with no copy kept.
            get{ return lclElement; }
            set{ lclElement = value; }
        }

        /// <summary>
        /// MouseButtons contains the mouse buttons that are down
        /// when the mouse is moving
        /// </summary>
        public System.Windows.Forms.MouseButtons MouseButtons
        {
            // Buttons held during the move; None means a plain hover, a set bit means a drag.
            get{ return lclMouseButtons; }
            set{ lclMouseButtons = value; }
        }

        /// <summary>
        /// Shift contains what other keys were held down when the mouse moved
        /// the values are:
        /// 0x000000 (0) - No shift key
        /// 0x000001 (1) - Shift key pressed
        /// 0x000002 (2) - Control key pressed
        /// 0x000004 (4) - Alt key pressed
        /// </summary>
        public int Shift
        {
            // Same flag scheme as MouseDown: values add, so Shift with Alt is 5; test each bit
            // with a mask.
            get{ return lclShift; }
            set{ lclShift = value; }
        }	  

        /// <summary>
        /// X contains the x coordinate of the point in pixels
        /// </summary>
        public int X
        {
            // Current pointer position in pixels, not the press position.
            get{ return lclX; }
            set{ lclX = value; }
        }

        /// <summary>
        /// Y contains the y coordinate of the point in pixels
        /// </summary>
        public int Y        
        {
            // Same units as X.
            get{ return lclY; }
            set{ lclY = value; }
        }	
    }//end MouseMoveEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
