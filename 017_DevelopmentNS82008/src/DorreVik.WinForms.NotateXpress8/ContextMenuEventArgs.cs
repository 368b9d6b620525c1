using System;


namespace DorreVik.WinForms.NotateXpress8
{
    /// <summary>
    /// ContextMenuEventArgs is the event args provided from the ContextMenu event
    /// The ContextMenu event is fired when an element is right clicked in NotateXpress
    /// and it provides the ability to create your own custom context menu
    /// </summary>
    public class ContextMenuEventArgs : EventArgs
    {
        //the Layer object that is being sent with this event
        private Layer lclLayer;

        //the element object that has been added to NotateXpress control
        private Element lclElement;

        /// <summary>
        /// Layer is the layer that contains the element that has been changed
        /// use this instead of the current layer to make sure
        /// that you are accessing the correct layer
        /// </summary>
        public Layer Layer
        {
            // Layer of the right-clicked element, set by the raiser; use it rather than the
            // current layer.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Element is the annotation that contains the ContextMenu event
        /// </summary>
        public Element Element
        {
            // Right-clicked element the custom menu acts on; stored without a null check, so
            // handlers should test it before use.
            get{ return lclElement; }
            set{ lclElement = value; }
        }
    }//end ContextMenuEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
