using System;


namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// CurrentLayerChangeEventArgs is the event arguments delivered with the NotateXpress CurrentLayerChange event. 
    /// This event is called when the default CurrentLayer is changed, and the current layer returned will of course
    /// be the same layer that has just been made the current layer
    /// </summary>
    public class CurrentLayerChangeEventArgs : EventArgs
    {
        //the current layer
        private Layer lclLayer;

        /// <summary>
        /// Layer is the layer that was changed
        /// if at the end of the operation that caused this event, the current layer 
        /// has been changed, this is the returned new current layer
        /// </summary>
        public Layer Layer
        {
            // The new current layer after the change, not the one it replaced; the previous layer
            // is not carried by these args.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

    }//end CurrentLayerChangeEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
