using System;

namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// DoubleClickEventArgs is the event arguments delivered with the NotateXpress DoubleClick event. 
    /// </summary>
    public class DoubleClickEventArgs : EventArgs
    {
        //the layer that contains the element
        private Layer lclLayer;

        //the Element that was clicked on
        private Element lclElement;

        /// <summary>
        /// Layer is the Layer where the element resides
        /// within this Layer, use Layer.Remove to remove this element
        /// </summary>
        public Layer Layer
        {
            // Layer holding the double-clicked element; same shape as ClickEventArgs, with no null
            // check on either property.
            get { return lclLayer; }
            set { lclLayer = value; }
        }

        /// <summary>
        /// Element represents the actual annotation techology that was clicked
        /// the element resides on the layer
        /// within this Element, use SelectElement to select this element
        /// </summary>
        public Element Element
        {
            // Double-clicked element, stored and returned unchanged.
            get { return lclElement; }
            set { lclElement = value; }
        }

    }//end DoubleClickEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
