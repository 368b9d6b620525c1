using System;

namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// ClickEventArgs is the event arguments delivered with the NotateXpress Click event. 
    /// This event is called when a notate object is clicked, but NO ACTION
    /// IS TAKEN. You do not have to have the element selected already.
    /// </summary>
    public class ClickEventArgs : EventArgs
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
            // Layer holding the clicked element; the summary says no action is taken, so any
            // removal is up to the handler.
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
            // Clicked element, stored as given; it need not be selected, so selection state should
            // not be assumed.
            get { return lclElement; }
            set { lclElement = value; }
        }

    }//end ClickEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
