using System;


namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// MouseDownEventArgs is the event arguments delivered with the NotateXpress MouseDown event. 
    /// </summary>
    public class MouseDownEventArgs : EventArgs
    {
        //the layer that contains the element that was clicked on
        private Layer lclLayer;

        //the element that was clicked on
        private Element lclElement;

        //the mouse button that was clicked
        private System.Windows.Forms.MouseButtons lclMouseButtons;

        //modifier keys such as Shift, Ctrl, Alt keys
        private int lclShift;

        //X coordinate of the mouse click
        private	int	lclX;

        //Y coordinate of the mouse click
        private int lclY;

        /// <summary>
        /// Layer is the Layer where the element resides
        /// that was single clicked on with the left or right mouse button
        /// within this Layer, use MoveElement to move the element if token is true
        /// </summary>
        public Layer Layer
        {
            // Layer of the element under the pointer, stored without a null check.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Element represents the actual annotation techology that was 
        /// single clicked on with the left or right mouse button
        /// </summary>
        public Element Element
        {
            // Element under the pointer at press time; the class does not check that it is on
            // Layer.
            get{ return lclElement; }
            set{ lclElement = value; }
        }

        /// <summary>
        /// MouseButtons contains what mouse button was clicked
        /// </summary>
        public System.Windows.Forms.MouseButtons MouseButtons
        {
            // WinForms MouseButtons flags; Left and Right are separate bits, so test with a mask.
            get{ return lclMouseButtons; }
            set{ lclMouseButtons = value; }
        }

        /// <summary>
        /// Shift contains what other keys were held down when the mouse button was pressed
        /// the values are:
        /// 0x000000 (0) - No shift key
        /// 0x000001 (1) - Shift key pressed
        /// 0x000002 (2) - Control key pressed
        /// 0x000004 (4) - Alt key pressed
        /// </summary>
        public int Shift
        {
            // Bit flags that add up: Shift plus Ctrl gives 3, all three keys give 7. Test with
            // (Shift & 2) != 0, not equality, to catch Ctrl alone or in a combination.
            get{ return lclShift; }
            set{ lclShift = value; }
        }  

        /// <summary>
        /// X contains the x coordinate of the point that was clicked on 
        /// in pixels
        /// </summary>
        public int X
        {
            // Pixel coordinate as passed by the raiser; no conversion is applied here.
            get{ return lclX; }
            set{ lclX = value; }
        }

        /// <summary>
        /// Y contains the y coordinate of the point that was clicked on 
        /// in pixels
        /// </summary>
        public int Y
        {
            // Same units as X.
            get{ return lclY; }
            set{ lclY = value; }
        }

    }//end MouseDownEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
