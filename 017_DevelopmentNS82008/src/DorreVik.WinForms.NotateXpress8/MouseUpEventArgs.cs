using System;


namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// MouseUpEventArgs is the event arguments passed out from the NotateXpress MouseUp event
    /// </summary>
    public class MouseUpEventArgs : EventArgs
    {
        //additional keys held down during the mouse up event
        private int lclShift;

        //the x coordinate of the point where the mouse up took place
        private	int	lclX;

        //the y coordinate of the point where the mouse up took place
        private	int	lclY;

        //the layer that was clicked on
        private Layer lclLayer;

        //the element that was clicked on
        private Element lclElement;

        //the mouse buttons that are down
        private System.Windows.Forms.MouseButtons lclMouseButtons;


        /// <summary>
        /// Layer is the Layer where the element resides
        /// over which the mouse is moving
        /// within this Layer, use MoveElement to move the element if token is true
        /// </summary>
        public Layer Layer
        {
            // Layer under the pointer at release, stored without a null check.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Element represents the actual annotation techology over which the mouse is moving
        /// </summary>
        public Element Element
        {
            // Element under the pointer at release, which need not be the one pressed on.
            get{ return lclElement; }
            set{ lclElement = value; }
        }

        /// <summary>
        /// MouseButtons contains the mouse buttons that are down after the mouse up event
        /// </summary>
        public System.Windows.Forms.MouseButtons MouseButtons
        {
            // Per the summary these are the buttons still down after the release, not the one
            // released.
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
            // Flag values add: Ctrl with Alt is 6; test each bit with a mask rather than equality.
            get{ return lclShift; }
            set{ lclShift = value; }
        }	  

        /// <summary>
        /// X contains the x coordinate of the last mouse position
        /// </summary>
        public int X
        {
            // Release position in pixels.
            get{ return lclX; }
            set{ lclX = value; }
        }

        /// <summary>
        /// Y contains the y coordinate of the last mouse position
        /// </summary>
        public int Y        
        {
            // Same units as X.
            get{ return lclY; }
            set{ lclY = value; }
        }	
    }//end MouseUpEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
