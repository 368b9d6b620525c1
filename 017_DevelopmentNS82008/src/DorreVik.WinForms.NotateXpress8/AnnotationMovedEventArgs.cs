using System;

namespace DorreVik.WinForms.NotateXpress8
{
    /// <summary>
    /// AnnotationMovedEventArgs is the event args provided from the AnnotationMoved event
    /// The AnnotationMoved event is fired when an annotation object is moved by the mouse on a layer in
    /// NotateXpress.  No action is taken other than raising the event.
    /// </summary>
    public class AnnotationMovedEventArgs : EventArgs
    {
        //the Element object that has been moved in a Layer in the Elements collection
        private Element lclElement;

        //the layer that contains the object that has been modified
        private Layer lclLayer;

        /// <summary>
        /// Layer is the layer where the element resided that was just redrawn
        /// use this instead of the current layer to make sure
        /// that you are accessing the correct layer
        /// </summary>
        public Layer Layer
        {
            // The layer holding the moved element, as set by the raiser; it may differ from the
            // current layer when the handler runs.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Element is the annotation that was redrawn
        /// </summary>
        public Element Element
        {
            // Only the reference is stored; no copy of the element's earlier position is kept.
            get{ return lclElement; }
            set{ lclElement = value; }
        }
    }//end AnnotationMovedEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
